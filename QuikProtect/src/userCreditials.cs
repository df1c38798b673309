using System;
using System.Drawing;
using System.Management;
using System.Windows.Forms;

namespace QuikProtect
{
    /// <summary>
    /// Secure install: a secured network target can only be reached by the copy-engine service
    /// when it runs under a user account. This dialog asks for that account, makes it the
    /// service's log-on account (WMI Win32_Service.Change), restarts the service and records
    /// SecureInstalled = 1. A reinstall of the service clears the mark (Settings.reInstallService).
    /// </summary>
    public class userCreditials : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        public userCreditials()
        {
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();

            this.lblUserName.Location = new System.Drawing.Point(12, 15);
            this.lblUserName.Size = new System.Drawing.Size(100, 20);
            this.lblUserName.Text = Properties.Resources.TextUserName;
            this.txtUserName.Location = new System.Drawing.Point(115, 12);
            this.txtUserName.Size = new System.Drawing.Size(200, 20);
            this.txtUserName.Text = Environment.UserDomainName + "\\" + Environment.UserName;

            this.lblPassword.Location = new System.Drawing.Point(12, 45);
            this.lblPassword.Size = new System.Drawing.Size(100, 20);
            this.lblPassword.Text = Properties.Resources.TextPassword;
            this.txtPassword.Location = new System.Drawing.Point(115, 42);
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            // Masks the typed password.
            this.txtPassword.UseSystemPasswordChar = true;

            this.btnOK.Location = new System.Drawing.Point(159, 75);
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.Text = "OK";
            // Unlike Cancel, OK has no DialogResult, so a click does not close the form. Only
            // btnOK_Click closes it, by setting DialogResult after the account change has
            // succeeded.
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);

            this.btnCancel.Location = new System.Drawing.Point(240, 75);
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            // Enter runs the same checks as clicking OK, and Escape acts as Cancel.
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 111);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Properties.Resources.TextQuikProtect;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The name is checked first, so with both fields empty only the user-name message
            // appears. The password is checked only once a name is given.
            if (this.txtUserName.Text == String.Empty)
            {
                MessageBox.Show(Properties.Resources.TextUserCannotBeBlank);
                return;
            }
            if (this.txtPassword.Text == String.Empty)
            {
                MessageBox.Show(Properties.Resources.TextPasswordCannotBeBlank);
                return;
            }

            try
            {
                // The path selects the service instance by its Name key. Any exception from
                // binding to it or from the call lands in the catch below.
                ManagementObject service = new ManagementObject(new ManagementPath("Win32_Service.Name='QPCopyEngine'"));
                // Change(DisplayName, PathName, ServiceType, ErrorControl, StartMode, DesktopInteract,
                // StartName, StartPassword, ...); null leaves a value as it is.
                Object[] w = new Object[] { null, null, null, null, null, null, this.txtUserName.Text, this.txtPassword.Text };
                // InvokeMethod with an argument array returns the method's ReturnValue, where 0
                // means success. For example, a return of 2 shows "(error 2)" and leaves the
                // dialog open for another try.
                uint result = Convert.ToUInt32(service.InvokeMethod("Change", w));
                if (result != 0)
                {
                    MessageBox.Show("The service account could not be changed (error " + result + ").");
                    return;
                }

                // The new account takes effect when the service starts again.
                Settings mySettings = new Settings();
                // Runs only after Change returned 0, so a failed change never marks the secure
                // install as done.
                mySettings.resetQuikProtect();
                mySettings.SecureInstalled = 1;
                // Setting DialogResult on a form shown modally closes it, and ShowDialog returns
                // OK to the caller.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception)
            {
                // Every exception in the block shows this one message, whether it came from WMI,
                // resetQuikProtect or Settings. The dialog then stays open.
                MessageBox.Show(Properties.Resources.ERROR_NO_ADMIN_PRIVILEDGES);
            }
        }
    }
}
