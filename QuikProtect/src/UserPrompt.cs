/*
 * Shows a fixed-layout modal dialog with a message, a "Do not show this again" check box and an OK
 * button. showUserPrompt puts the text in, unticks the box, blocks until the dialog ends, and then
 * reads the box. If it is ticked, it sets UserPrompts to 0 on a new Settings object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuikProtect
{
    /// <summary>
    /// Tells the user what a tray command has done. Ticking "Do not show this again" turns the
    /// prompts off (Settings.UserPrompts = 0).
    /// </summary>
    public class UserPrompt : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.CheckBox chkDontShowAgain;
        private System.Windows.Forms.Button btnOK;

        public UserPrompt()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.chkDontShowAgain = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();

            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Size = new System.Drawing.Size(336, 60);

            this.chkDontShowAgain.Location = new System.Drawing.Point(12, 80);
            this.chkDontShowAgain.Size = new System.Drawing.Size(250, 24);
            this.chkDontShowAgain.Text = "Do not show this again";

            this.btnOK.Location = new System.Drawing.Point(273, 80);
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.Text = "OK";
            // Giving OK a DialogResult makes a click end ShowDialog, with no click handler needed.
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;

            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.chkDontShowAgain);
            this.Controls.Add(this.btnOK);
            // Enter presses OK, so the prompt can be dismissed from the keyboard.
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(360, 116);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Properties.Resources.TextQuikProtect;
        }

        /// <summary>
        /// Shows the message modally; if the box was ticked, further prompts are turned off.
        /// </summary>
        public void showUserPrompt(string message)
        {
            this.lblMessage.Text = message;
            // The same form can be shown again, and a tick left from an earlier call would then
            // turn the prompts off without the user asking.
            this.chkDontShowAgain.Checked = false;
            this.ShowDialog();
            // The box is read however the dialog ended (OK, Enter or the window's close button),
            // since the result of ShowDialog is not checked.
            if (this.chkDontShowAgain.Checked)
            {
                Settings mySettings = new Settings();
                mySettings.UserPrompts = 0;
            }
        }
    }
}
