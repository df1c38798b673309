using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuikProtect
{
    /// <summary>
    /// Start-up window that shows what is being loaded. It runs on its own thread, so loadstatus
    /// and closeMe pass themselves to that thread when called from another one, or leave their
    /// work to OnLoad while it has not loaded yet.
    /// </summary>
    public class SplashScreen : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblStatus;
        private readonly object sync = new object();
        private volatile bool closed = false;
        private bool loaded = false;
        private string status;

        private delegate void CloseThisForm();
        private delegate void SetTextCallback(string text);

        public SplashScreen()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Controls.Add(this.lblStatus);
            this.Name = "SplashScreen";
            this.Text = Properties.Resources.TextQuikProtect;
            this.ClientSize = new System.Drawing.Size(360, 80);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        public void loadstatus(string status)
        {
            // Until the window has loaded on its own thread, no control may be touched from here:
            // the text waits for OnLoad.
            lock (this.sync)
            {
                if (this.closed)
                    return;
                if (!this.loaded)
                {
                    this.status = status;
                    return;
                }
            }
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(this.loadstatus);
                this.Invoke(d, new object[] { status });
            }
            else
            {
                this.lblStatus.Text = status;
                this.lblStatus.Refresh();
            }
        }

        public void closeMe()
        {
            lock (this.sync)
            {
                if (this.closed)
                    return;
                if (!this.loaded)
                {
                    // OnLoad then closes it.
                    this.closed = true;
                    return;
                }
            }
            if (this.InvokeRequired)
            {
                CloseThisForm closeMyForm = new CloseThisForm(this.closeMe);
                this.Invoke(closeMyForm, new object[] { });
            }
            else
            {
                this.closed = true;
                this.Close();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lock (this.sync)
            {
                this.loaded = true;
                this.lblStatus.Text = this.status;
                if (this.closed)
                    this.Close();
            }
        }
    }
}
