/*
 * Shows a borderless, always-on-top About window shaped to its background bitmap.
 * InitializeComponent builds the controls and sets the background image, the constructor then
 * sizes and shapes the window from that image, and the Load handler fills in the version, exit and
 * language text. Clicking the form or the exit link closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace QuikProtect
{
	/// <summary>
	/// Summary description for AboutQuikProtect.
	/// </summary>
	public class frmAboutQuikProtect : System.Windows.Forms.Form
	{
        private System.Windows.Forms.PictureBox picAboutPribezaLogo;
        private System.Windows.Forms.Label lblAboutTitleText;
        private System.Windows.Forms.Label lblAboutVersionNum;
        private System.Windows.Forms.Label lblAboutCopyRight;
        private System.Windows.Forms.LinkLabel lnkExit;
        private System.Windows.Forms.Label lblCurrentLanguage;

		private System.ComponentModel.IContainer components;

		public frmAboutQuikProtect()
		{
			InitializeComponent();
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            // BackgroundImage is assigned inside InitializeComponent, so this sizing must come
            // after that call or BackgroundImage would still be null.
            Width = BackgroundImage.Width;
            Height = BackgroundImage.Height;
			// The window takes the shape of the region that BmpToRegion.getRegion returns for the
			// background bitmap.
			Region = QuikProtect.BmpToRegion.getRegion((Bitmap)BackgroundImage);

            // Only Arabic and Hebrew cultures switch the controls to right-to-left, as in the main window.
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0
                || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                RightToLeft = RightToLeft.Yes;
            }
		}

        /// <summary>
        /// Wired to the form's Click event, so clicking anywhere on the form background closes the
        /// window.
        /// </summary>
        private void about_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void about_Load(object sender, System.EventArgs e)
        {
            System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            string fullName = currentAssembly.FullName;
            string[] nameAndVersion;
            nameAndVersion = fullName.Split(',');
            string version = null;
            version = nameAndVersion[1];
            lblAboutVersionNum.Text = version;
            lnkExit.Text = QuikProtect.Properties.Resources.TextExit;
            lblCurrentLanguage.Text = QuikProtect.Properties.Resources.TextLanguage;
            lblCurrentLanguage.Location = new System.Drawing.Point(189, 25);
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void lnkExit_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The child components are disposed only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuikProtect.frmAboutQuikProtect));
            this.picAboutPribezaLogo = new System.Windows.Forms.PictureBox();
            this.lblAboutTitleText = new System.Windows.Forms.Label();
            this.lblAboutVersionNum = new System.Windows.Forms.Label();
            this.lblAboutCopyRight = new System.Windows.Forms.Label();
            this.lnkExit = new System.Windows.Forms.LinkLabel();
            this.lblCurrentLanguage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picAboutPribezaLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // picAboutPribezaLogo
            // 
            this.picAboutPribezaLogo.BackColor = System.Drawing.Color.Transparent;
            this.picAboutPribezaLogo.BackgroundImage = global::QuikProtect.Properties.Resources.pribeza_logo2;
            this.picAboutPribezaLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picAboutPribezaLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picAboutPribezaLogo.Location = new System.Drawing.Point(10, 84);
            this.picAboutPribezaLogo.Name = "picAboutPribezaLogo";
            this.picAboutPribezaLogo.Size = new System.Drawing.Size(50, 50);
            this.picAboutPribezaLogo.TabIndex = 27;
            this.picAboutPribezaLogo.TabStop = false;
            // 
            // lblAboutTitleText
            // 
            this.lblAboutTitleText.AutoSize = true;
            this.lblAboutTitleText.BackColor = System.Drawing.Color.Transparent;
            this.lblAboutTitleText.Font = new System.Drawing.Font("Arial", 9F);
            this.lblAboutTitleText.Location = new System.Drawing.Point(69, 61);
            this.lblAboutTitleText.Name = "lblAboutTitleText";
            this.lblAboutTitleText.Size = new System.Drawing.Size(115, 15);
            this.lblAboutTitleText.TabIndex = 28;
            this.lblAboutTitleText.Text = "Pribeza QuikProtect";
            // 
            // lblAboutVersionNum
            // 
            this.lblAboutVersionNum.AutoSize = true;
            this.lblAboutVersionNum.BackColor = System.Drawing.Color.Transparent;
            this.lblAboutVersionNum.Location = new System.Drawing.Point(69, 85);
            this.lblAboutVersionNum.Name = "lblAboutVersionNum";
            this.lblAboutVersionNum.Size = new System.Drawing.Size(0, 13);
            this.lblAboutVersionNum.TabIndex = 29;
            // 
            // lblAboutCopyRight
            // 
            this.lblAboutCopyRight.AutoSize = true;
            this.lblAboutCopyRight.BackColor = System.Drawing.Color.Transparent;
            this.lblAboutCopyRight.Font = new System.Drawing.Font("Arial", 7F);
            this.lblAboutCopyRight.Location = new System.Drawing.Point(33, 140);
            this.lblAboutCopyRight.Name = "lblAboutCopyRight";
            this.lblAboutCopyRight.Size = new System.Drawing.Size(182, 13);
            this.lblAboutCopyRight.TabIndex = 30;
            this.lblAboutCopyRight.Text = "Copyright 2010 - Pribeza Corporation";
            // 
            // lnkExit
            // 
            this.lnkExit.ActiveLinkColor = System.Drawing.Color.Black;
            this.lnkExit.AutoSize = true;
            this.lnkExit.BackColor = System.Drawing.Color.Transparent;
            this.lnkExit.DisabledLinkColor = System.Drawing.Color.Black;
            this.lnkExit.Font = new System.Drawing.Font("Arial", 9F);
            this.lnkExit.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkExit.LinkColor = System.Drawing.Color.Blue;
            this.lnkExit.Location = new System.Drawing.Point(99, 114);
            this.lnkExit.Name = "lnkExit";
            this.lnkExit.Size = new System.Drawing.Size(0, 15);
            this.lnkExit.TabIndex = 31;
            this.lnkExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkExit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkExit_LinkClicked);
            // 
            // lblCurrentLanguage
            // 
            this.lblCurrentLanguage.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCurrentLanguage.Location = new System.Drawing.Point(189, 25);
            this.lblCurrentLanguage.Name = "lblCurrentLanguage";
            this.lblCurrentLanguage.Size = new System.Drawing.Size(35, 13);
            this.lblCurrentLanguage.TabIndex = 65;
            this.lblCurrentLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmAboutQuikProtect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lime;
            this.BackgroundImage = global::QuikProtect.Properties.Resources.about;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(237, 161);
            this.Controls.Add(this.lblCurrentLanguage);
            this.Controls.Add(this.lnkExit);
            this.Controls.Add(this.lblAboutCopyRight);
            this.Controls.Add(this.lblAboutVersionNum);
            this.Controls.Add(this.lblAboutTitleText);
            this.Controls.Add(this.picAboutPribezaLogo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAboutQuikProtect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.about_Load);
            this.Click += new System.EventHandler(this.about_Click);
            ((System.ComponentModel.ISupportInitialize)(this.picAboutPribezaLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
