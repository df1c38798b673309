using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuikProtect
{
    /// <summary>
    /// Start-up window that shows what is being loaded. It runs on its own thread (frmMain.ShowSplash),
    /// which disposes it once the dialog has ended, whether closed or failed: Mono's X11 driver can
    /// throw out of the dialog's message loop. So loadstatus only posts its text to that thread, or
    /// leaves it to OnLoad while the window has not loaded yet, and closeMe waits for the disposal.
    /// </summary>
    public class SplashScreen : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label lblStatus;
        private readonly object sync = new object();
        private volatile bool closed = false;
        private volatile bool ended = false;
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
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new SetTextCallback(this.loadstatus), new object[] { status });
                    return;
                }
            }
            this.lblStatus.Text = status;
            this.lblStatus.Refresh();
        }

        public void closeMe()
        {
            lock (this.sync)
            {
                // Before OnLoad has run, OnLoad closes it.
                if (!this.closed && this.loaded)
                    this.BeginInvoke(new CloseThisForm(this.Close));
                this.closed = true;
            }
            while (!this.ended)
                System.Threading.Thread.Sleep(10);
        }

        protected override void Dispose(bool disposing)
        {
            lock (this.sync)
                this.closed = true;
            try
            {
                base.Dispose(disposing);
            }
            finally
            {
                this.ended = true;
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
