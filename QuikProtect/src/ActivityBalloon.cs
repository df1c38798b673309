/*
 * A borderless, topmost form shows copy-engine status near the bottom-right of the screen,
 * imitating a shell balloon tip drawn from a bitmap. Worker threads call message, which marshals
 * onto the UI thread, picks an icon from markers in the status text, queues error messages and
 * sets the message label. The label's TextChanged handler restarts a 10-second timer whose Tick
 * hides the balloon unless an error is shown or a copy has completed. checkErrors shows queued
 * errors with previous/next navigation, and the close button clears them and hides the form,
 * sharing listOfErrors, errorIndex, copyComplete and engineStatus.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.Runtime.InteropServices;
using System.IO;

namespace QuikProtect
{
	/// <summary>
	/// Balloon tip that replicates the functionality of the Shell Balloon Tip
	/// </summary>
	public class ActivityBalloon : System.Windows.Forms.Form
	{
		#region Dependencies
		// for moving the ballon without a title bar
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		/// <summary>
		/// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes the window treat a press as a press on
		/// its caption, so the system runs its normal window drag.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;
        #endregion Dependencies

		#region Form Data
		/// <summary>
		/// Only ShowProgress is read, in BalloonTimer_Tick, to decide whether a completed copy
		/// closes the balloon.
		/// </summary>
		Settings myRegSettings = new Settings(); //gets values
		/// <summary>
		/// Filled by message for statuses containing "error1"; read only by checkErrors and the
		/// previous/next handlers.
		/// </summary>
		ArrayList listOfErrors = new ArrayList();
		/// <summary>
		/// One-based position of the shown error: the label reads "errorIndex/count" and the list
		/// is read at errorIndex - 1, so the second of three errors is listOfErrors[1] shown as
		/// "2/3".
		/// </summary>
		int errorIndex = 1;
		/// <summary>
		/// Set by a "copy complete" status and reset only by the close button; while true the
		/// timer's first hiding branch is skipped.
		/// </summary>
		public bool copyComplete = false;
		/// <summary>
		/// The last status passed to message, kept so lblBalloonMessage_TextChanged can leave the
		/// timer stopped while paused.
		/// </summary>
		string engineStatus = string.Empty;

		/// <summary>
		/// These delegate signatures match closeMe and message so each can re-invoke itself through
		/// Control.Invoke.
		/// </summary>
		private delegate void CloseThisForm();
		private delegate void SetTextCallback(string msg, string status);
		#endregion Form Data

		#region Windows Generated Code
		private System.Windows.Forms.Button btnCloseBalloon;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblBalloonCaption;
		private System.Windows.Forms.Label lblBalloonMessage;
		private System.Windows.Forms.Label lblMoveHandle;
		private System.Windows.Forms.Timer BalloonTimer;
		private System.Windows.Forms.ImageList imgListBalloonIcons;
		private System.Windows.Forms.Label lblBalloonIcon;
		private System.Windows.Forms.Panel pnlErrorControls;
		private System.Windows.Forms.Label lblNumErrors;
		private System.Windows.Forms.Label lblPreviousError;
		private System.Windows.Forms.Label lblNextError;
		private System.Windows.Forms.LinkLabel lnkLogFile;
        #endregion

		#region Constructors and Destructors
		/// <summary>
		/// The size set by loadDefaults is replaced by the background image's size before placing
		/// the form. When the working area is as tall as the primary monitor, 32 pixels are left
		/// below the balloon; when it is shorter, the balloon sits flush on its bottom edge. With a
		/// 1920x1080 monitor, a 1920x1040 working area and a 300x118 image, Location becomes (1620,
		/// 922).
		/// </summary>
		public ActivityBalloon()
		{
			InitializeComponent();
			loadDefaults();
			//localize display text	
			lnkLogFile.Text = QuikProtect.Properties.Resources.TextLogFile;
			FormBorderStyle = FormBorderStyle.None;
			Width = BackgroundImage.Width;
			Height = BackgroundImage.Height;
			StartPosition = FormStartPosition.Manual;
			if (SystemInformation.WorkingArea.Height == SystemInformation.PrimaryMonitorSize.Height)
			{
				Location = new Point(SystemInformation.WorkingArea.Width - Width, SystemInformation.WorkingArea.Height - Height - 32);
			}
			if (SystemInformation.WorkingArea.Height < SystemInformation.PrimaryMonitorSize.Height)
			{
				Location = new Point(SystemInformation.WorkingArea.Width - Width, SystemInformation.WorkingArea.Height - Height);
			}
            // The Region is built from the background bitmap by BmpToRegion.getRegion, so the
            // window's outline follows that image.
            Region = BmpToRegion.getRegion((Bitmap)BackgroundImage);
			// Arabic and Hebrew UI cultures flip the layout to right-to-left.
			if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || 
				CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
			{
				RightToLeft = RightToLeft.Yes;
			}
		}

		/// <summary>
		/// Gives every control equal minimum, maximum and actual sizes so the form's AutoSize and
		/// GrowAndShrink settings cannot resize them; it must run after InitializeComponent, which
		/// creates the controls.
		/// </summary>
		private void loadDefaults()
		{
			//form settings
			Location = new Point(0, 0);
			MaximumSize = new Size(300, 118);
			MinimumSize = new Size(300, 118);
			Size = new Size(300, 118);
            //help balloon icon
			lblBalloonIcon.Location = new Point(7, 4);
			lblBalloonIcon.MaximumSize = new Size(24, 24);
			lblBalloonIcon.MinimumSize = new Size(24, 24);
			lblBalloonIcon.Size = new Size(24, 24);
            //caption
			lblBalloonCaption.Location = new Point(33, 8);
			lblBalloonCaption.Size = new Size(83, 17);
            //close button
			btnCloseBalloon.Location = new Point(273, 6);
			btnCloseBalloon.MaximumSize = new Size(20, 20);
			btnCloseBalloon.MinimumSize = new Size(20, 20);
			btnCloseBalloon.Size = new Size(20, 20);
			btnCloseBalloon.BackgroundImage = QuikProtect.Properties.Resources.sysBtnUP;
            //message
			lblBalloonMessage.Location = new Point(7, 31);
			lblBalloonMessage.MaximumSize = new Size(286, 61);
			lblBalloonMessage.MinimumSize = new Size(286, 61);
			lblBalloonMessage.Size = new Size(286, 61);
            //error controls
			pnlErrorControls.Location = new Point(7, 96);
			pnlErrorControls.MaximumSize = new Size(285, 21);
			pnlErrorControls.MinimumSize = new Size(285, 21);
			pnlErrorControls.Size = new Size(285, 21);
			lblPreviousError.Location = new Point(7, 3);
			lblPreviousError.MaximumSize = new Size(14, 15);
			lblPreviousError.MinimumSize = new Size(14, 15);
			lblPreviousError.Size = new Size(14, 15);
			lblNumErrors.Location = new Point(26, 3);
			lblNumErrors.MaximumSize = new Size(36, 13);
			lblNumErrors.MinimumSize = new Size(36, 13);
			lblNumErrors.Size = new Size(36, 13);
			lblNextError.Location = new Point(68, 3);
			lblNextError.MaximumSize = new Size(14, 15);
			lblNextError.MinimumSize = new Size(14, 15);
			lblNextError.Size = new Size(14, 15);
			lnkLogFile.Location = new Point(154, 3);
			lnkLogFile.MaximumSize = new Size(124, 13);
			lnkLogFile.MinimumSize = new Size(124, 13);
			lnkLogFile.Size = new Size(124, 13);
			//move handel
			lblMoveHandle.Location = new Point(5, 5);
			lblMoveHandle.MaximumSize = new Size(265, 30);
			lblMoveHandle.MinimumSize = new Size(265, 30);
			lblMoveHandle.Size = new Size(265, 30);
		}

		//only this object
		private void resetLocation()
		{
			Width = BackgroundImage.Width;
			Height = BackgroundImage.Height;
            StartPosition = FormStartPosition.Manual;
            if (SystemInformation.WorkingArea.Height == SystemInformation.PrimaryMonitorSize.Height)
			{
				Location = new Point(SystemInformation.WorkingArea.Width - Width, SystemInformation.WorkingArea.Height - Height - 32);
			}
			if (SystemInformation.WorkingArea.Height < SystemInformation.PrimaryMonitorSize.Height)
			{
				Location = new Point(SystemInformation.WorkingArea.Width - Width, SystemInformation.WorkingArea.Height - Height);
			}
		}

		/// <summary>
		/// Leaves the error queue in the same empty state the close button produces.
		/// </summary>
		public void clearErrorList()
		{
			listOfErrors.Clear();
			errorIndex = 1;
			pnlErrorControls.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Form Events
		/// <summary>
		/// Queued errors are cleared only while the error icon and error panel are showing;
		/// otherwise they survive the close and a later checkErrors can still display them.
		/// </summary>
		private void btnCloseBalloon_Click(object sender, System.EventArgs e)
		{
			if (lblBalloonIcon.ImageKey == "iconError.png")
			{	
				if (pnlErrorControls.Visible)
				{
					listOfErrors.Clear();
					errorIndex=1;
					pnlErrorControls.Visible = false;
				}
			}
			Visible = false;
			lblBalloonMessage.Text = string.Empty;
			lblBalloonMessage.Refresh();
			resetLocation();
			lblBalloonMessage.Text = string.Empty;
			lblBalloonMessage.Refresh();
			copyComplete = false;
		}
		#endregion

		#region Threaded Object Methods
		/// <summary>
		/// thread accessed method for external classes to update the text
		/// of the label and have the control manage it's own visibility
		/// </summary>
		/// <param name="msg"></param>
		public void message(string msg, string status)
		{
			// engineStatus is stored before the thread check, so the timer logic sees the new
			// status once the UI-thread pass sets the text.
			engineStatus = status;
			//let the control manage it's InVoke methods
			if (lblBalloonMessage.InvokeRequired)
			{
				SetTextCallback d = new SetTextCallback(this.message);
				// Invoke blocks the calling thread until the UI thread has run this method again
				// with the same arguments.
				this.Invoke(d, new object[] { msg, status });
			}
			else
			{
				//update the ballon
				if (status.Contains("copy in progress"))
				{
					lblBalloonIcon.ImageKey = "iconInfo.png";
					lblBalloonMessage.Refresh();
				}
				if (status.Contains("paused"))
				{
					lblBalloonIcon.ImageKey = "iconWarning.png";
					if (BalloonTimer.Enabled)
					{	//don't time out
						BalloonTimer.Stop();
					}
				}
				if (status.Contains("error0"))
				{
					lblBalloonIcon.ImageKey = "iconInfo.png";
				}
				// The error is queued here, but the navigation panel appears only when checkErrors
				// runs.
				if (status.Contains("error1"))
				{
					lblBalloonIcon.ImageKey = "iconError.png";
					listOfErrors.Add(msg);
				}
				if (status.Contains("copy complete"))
				{
					lblBalloonIcon.ImageKey = "iconInfo.png";
					copyComplete = true;
				}
				// Setting the text last fires TextChanged, which restarts the timer for any icon
				// except the error one, unless the status is paused.
				lblBalloonMessage.Text = msg;
			}
		}

		/// <summary>
		/// With queued errors it shows the first one as "1/N"; setting the message text under the
		/// error icon leaves the timer stopped, so the balloon stays until dismissed. With none, it
		/// starts the timer so the balloon can time out.
		/// </summary>
		public void checkErrors()
		{	//for the status message tray
			if (!this.Visible)
			{	//data available open balloon to see if there are errors or not
				Visible = true;
			}
			if (listOfErrors != null && listOfErrors.Count > 0)
			{
				lblBalloonIcon.ImageKey = "iconError.png";
				lblBalloonMessage.Text = listOfErrors[0].ToString();
				lblNumErrors.Text = "1" + "/" + listOfErrors.Count;
				pnlErrorControls.Visible = true;
				errorIndex = 1;
				this.Refresh();
			}
			else
			{
				listOfErrors.Clear();
				errorIndex = 1;
				pnlErrorControls.Visible = false;
				pnlErrorControls.Refresh();
				if (!BalloonTimer.Enabled)
				{
					BalloonTimer.Start();
				}
			}
		}

		/// <summary>
		/// Hides the form from any thread but leaves the error queue and copyComplete as they are.
		/// </summary>
		public void closeMe()
		{
			if (this.InvokeRequired)
			{
				CloseThisForm closeMyForm = new CloseThisForm(this.closeMe);
				this.Invoke(closeMyForm, new object[] { });
			}
			else
			{
				this.Visible = false;
				lblBalloonMessage.Text = string.Empty;
				lblBalloonMessage.Refresh();
				this.Refresh();
			}
		}
		#endregion

		#region System Tray Balloon Appearance, Display
		private void lblMoveHandle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//we're taking away the titlebar so handle this
			if (e.Button == MouseButtons.Left)
			{
				// ReleaseCapture frees the mouse capture the label took on the press, which the
				// caption drag needs. If the native calls throw TypeLoadException, MoveLoop.Run is
				// called with this form instead.
				try
				{
					ReleaseCapture();
					SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
				}
				catch (TypeLoadException)
				{
					MoveLoop.Run(this);
				}
			}
		}

		/// <summary>
		/// Runs every 10000 ms once started, and both branches require Visible, so ticks after
		/// hiding change nothing.
		/// </summary>
		private void BalloonTimer_Tick(object sender, System.EventArgs e)
		{	//time to make me go away
			if (lblBalloonIcon.ImageKey != "iconError.png" && 
				copyComplete == false && 
				this.Visible == true)
			{	//always leave errors onscreen until dismissed
				this.Visible = false;
				lblBalloonMessage.Text = string.Empty;
				lblBalloonMessage.Refresh();
				this.Refresh();
			}
			// After a completed copy the balloon closes only when ShowProgress is 0, and then even
			// under the error icon.
			if (copyComplete == true && 
				myRegSettings.ShowProgress == 0 && 
				this.Visible)
			{	//provide option to close right away even if errors are on-screen just in case....
				this.Visible = false;
				lblBalloonMessage.Text = string.Empty;
				lblBalloonMessage.Refresh();
				this.Refresh();
				lblBalloonMessage.Text = string.Empty;
				lblBalloonMessage.Refresh();
			}
		}

		/// <summary>
		/// Stop then Start restarts the full countdown. With the error icon or a paused status the
		/// timer stays stopped, so an error stays until it is dismissed and a pause does not time out.
		/// </summary>
		private void lblBalloonMessage_TextChanged(object sender, System.EventArgs e)
		{	//when we get new text restart the clock
			BalloonTimer.Stop();
			// engineStatus holds the last status, so a paused status keeps the timer off for every
			// text change, including clears made by closeMe.
			if (lblBalloonIcon.ImageKey != "iconError.png" && !engineStatus.Contains("paused"))
			{
				if (!BalloonTimer.Enabled)
				{
					BalloonTimer.Start();
				}
			}
		}

		private void btnCloseBalloon_MouseHover(object sender, System.EventArgs e)
		{
			btnCloseBalloon.BackgroundImage = QuikProtect.Properties.Resources.sysBtnOvr;
			btnCloseBalloon.Refresh();
		}

		private void btnCloseBalloon_MouseLeave(object sender, System.EventArgs e)
		{
			//the mouse hover swapped the background image don't forget to swap it back
			btnCloseBalloon.BackgroundImage = QuikProtect.Properties.Resources.sysBtnUP;
			btnCloseBalloon.Refresh();
		}

		private void btnCloseBalloon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{	//use BackgroundImageLayout property to position the bitmap exactly in the center of the button
			btnCloseBalloon.BackgroundImage = QuikProtect.Properties.Resources.sysBtnDwn;
			btnCloseBalloon.Refresh();
		}
		#endregion System Tray Balloon Appearance, Display

		#region Balloon Error Interface
		/// <summary>
		/// At the first error the else branch redisplays it instead of moving. Both branches read
		/// listOfErrors[errorIndex - 1], so they expect at least one queued error; the panel is
		/// shown only when checkErrors found some.
		/// </summary>
		private void lblPreviousError_Click(object sender, System.EventArgs e)
		{
			if (errorIndex > 1)
			{	//move backwards through the errors
				errorIndex--;
				lblBalloonIcon.ImageKey = "iconError.png";				
				lblBalloonIcon.Refresh();
				lblBalloonMessage.Text = listOfErrors[errorIndex - 1].ToString();
				lblBalloonMessage.Refresh();
				lblNumErrors.Text = errorIndex + "/" + listOfErrors.Count;
				lblNumErrors.Refresh();
			}
			else
			{
				lblBalloonIcon.ImageKey = "iconError.png";
				lblBalloonIcon.Refresh();
				lblBalloonMessage.Text = listOfErrors[errorIndex - 1].ToString();
				lblBalloonMessage.Refresh();
				lblNumErrors.Text = errorIndex + "/" + listOfErrors.Count;
				lblNumErrors.Refresh();
			}
		}

		/// <summary>
		/// At the last error the index stays put, so with three errors at index 3 the label remains
		/// "3/3".
		/// </summary>
		private void lblNextError_Click(object sender, System.EventArgs e)
		{
			if (errorIndex < listOfErrors.Count)
			{	//move forwards through the errors
				errorIndex++;
				lblBalloonIcon.ImageKey = "iconError.png";				
				lblBalloonIcon.Refresh();
				lblNumErrors.Text = errorIndex + "/" + listOfErrors.Count;
				lblNumErrors.Refresh();
				lblBalloonMessage.Text = listOfErrors[errorIndex - 1].ToString();
				lblBalloonMessage.Refresh();
			}
			else
			{
				lblBalloonIcon.ImageKey = "iconError.png";				
				lblBalloonIcon.Refresh();
				lblBalloonMessage.Text = listOfErrors[errorIndex - 1].ToString();
				lblBalloonMessage.Refresh();
				lblNumErrors.Text = errorIndex + "/" + listOfErrors.Count;
				lblNumErrors.Refresh();
			}
		}

		private void lnkLogFile_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{	//although this path is set dynamically we set the variable here
			//so that if a log is copied from another installation we always try to read from the correct
			//location and not a hard coded value
			string logFile = string.Empty;
			// The path is read from HKEY_LOCAL_MACHINE on each click. A missing key or value
			// leaves logFile empty, File.Exists returns false and nothing opens.
			string rootKey = "SOFTWARE\\Pribeza Corp\\QuikProtect";
			RegistryKey findOurRoot = Registry.LocalMachine.OpenSubKey(rootKey, false);
			if (findOurRoot != null)
			{
				try
				{
					logFile = Convert.ToString(findOurRoot.GetValue("LogFilePath"));
				}
				catch
				{	//we tried
				}
				finally
				{
					findOurRoot.Close();
				}
			}
			
			if (File.Exists(logFile))
			{	//open the log in the user's favorite text editor
				try
				{
					// Starting a file path hands it to the program associated with its type; any
					// failure is swallowed.
					System.Diagnostics.Process.Start(logFile);
				}
				catch
				{	//not if they don't have one.
				}
			}
		}
		#endregion Balloon Error Interface

		#region Windows Designer Generated Code
		/// <summary>
		/// Sets the 10000 ms timer interval, the three icon keys, the Lime transparency key and an
		/// initially hidden error panel, all of which the handlers above rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityBalloon));
			this.btnCloseBalloon = new System.Windows.Forms.Button();
			this.lblBalloonCaption = new System.Windows.Forms.Label();
			this.lblBalloonMessage = new System.Windows.Forms.Label();
			this.lblMoveHandle = new System.Windows.Forms.Label();
			this.BalloonTimer = new System.Windows.Forms.Timer(this.components);
			this.imgListBalloonIcons = new System.Windows.Forms.ImageList(this.components);
			this.lblBalloonIcon = new System.Windows.Forms.Label();
			this.pnlErrorControls = new System.Windows.Forms.Panel();
			this.lnkLogFile = new System.Windows.Forms.LinkLabel();
			this.lblNumErrors = new System.Windows.Forms.Label();
			this.lblPreviousError = new System.Windows.Forms.Label();
			this.lblNextError = new System.Windows.Forms.Label();
			this.pnlErrorControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCloseBalloon
			// 
			this.btnCloseBalloon.BackColor = System.Drawing.Color.Transparent;
			this.btnCloseBalloon.BackgroundImage = QuikProtect.Properties.Resources.sysBtnUP;
			this.btnCloseBalloon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnCloseBalloon.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.btnCloseBalloon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Silver;
			this.btnCloseBalloon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.btnCloseBalloon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCloseBalloon.Font = new System.Drawing.Font("Arial", 8F);
			this.btnCloseBalloon.Location = new System.Drawing.Point(273, 6);
			this.btnCloseBalloon.Margin = new System.Windows.Forms.Padding(0);
			this.btnCloseBalloon.Name = "btnCloseBalloon";
			this.btnCloseBalloon.Size = new System.Drawing.Size(20, 20);
			this.btnCloseBalloon.TabIndex = 0;
			this.btnCloseBalloon.UseVisualStyleBackColor = false;
			this.btnCloseBalloon.MouseLeave += new System.EventHandler(this.btnCloseBalloon_MouseLeave);
			this.btnCloseBalloon.Click += new System.EventHandler(this.btnCloseBalloon_Click);
			this.btnCloseBalloon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnCloseBalloon_MouseDown);
			this.btnCloseBalloon.MouseHover += new System.EventHandler(this.btnCloseBalloon_MouseHover);
			// 
			// lblBalloonCaption
			// 
			this.lblBalloonCaption.BackColor = System.Drawing.Color.Transparent;
			this.lblBalloonCaption.Font = new System.Drawing.Font("Arial", 9.5F, System.Drawing.FontStyle.Bold);
			this.lblBalloonCaption.Location = new System.Drawing.Point(33, 8);
			this.lblBalloonCaption.Name = "lblBalloonCaption";
			this.lblBalloonCaption.Size = new System.Drawing.Size(83, 17);
			this.lblBalloonCaption.TabIndex = 1;
			this.lblBalloonCaption.Text = "QuikProtect";
			// 
			// lblBalloonMessage
			// 
			this.lblBalloonMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblBalloonMessage.Font = new System.Drawing.Font("Arial", 8F);
			this.lblBalloonMessage.Location = new System.Drawing.Point(7, 31);
			this.lblBalloonMessage.Name = "lblBalloonMessage";
			this.lblBalloonMessage.Size = new System.Drawing.Size(286, 61);
			this.lblBalloonMessage.TabIndex = 3;
			this.lblBalloonMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblBalloonMessage.TextChanged += new System.EventHandler(this.lblBalloonMessage_TextChanged);
			// 
			// lblMoveHandle
			// 
			this.lblMoveHandle.BackColor = System.Drawing.Color.Transparent;
			this.lblMoveHandle.Location = new System.Drawing.Point(5, 5);
			this.lblMoveHandle.Name = "lblMoveHandle";
			this.lblMoveHandle.Size = new System.Drawing.Size(265, 30);
			this.lblMoveHandle.TabIndex = 4;
			this.lblMoveHandle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblMoveHandle_MouseDown);
			// 
			// BalloonTimer
			// 
			this.BalloonTimer.Interval = 10000;
			this.BalloonTimer.Tick += new System.EventHandler(this.BalloonTimer_Tick);
			// 
			// imgListBalloonIcons
			// 
			this.imgListBalloonIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListBalloonIcons.ImageStream")));
			this.imgListBalloonIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListBalloonIcons.Images.SetKeyName(0, "iconError.png");
			this.imgListBalloonIcons.Images.SetKeyName(1, "iconInfo.png");
			this.imgListBalloonIcons.Images.SetKeyName(2, "iconWarning.png");
			// 
			// lblBalloonIcon
			// 
			this.lblBalloonIcon.BackColor = System.Drawing.Color.Transparent;
			this.lblBalloonIcon.ImageKey = "iconInfo.png";
			this.lblBalloonIcon.ImageList = this.imgListBalloonIcons;
			this.lblBalloonIcon.Location = new System.Drawing.Point(7, 4);
			this.lblBalloonIcon.Name = "lblBalloonIcon";
			this.lblBalloonIcon.Size = new System.Drawing.Size(24, 24);
			this.lblBalloonIcon.TabIndex = 5;
			// 
			// pnlErrorControls
			// 
			this.pnlErrorControls.BackColor = System.Drawing.Color.Transparent;
			this.pnlErrorControls.Controls.Add(this.lnkLogFile);
			this.pnlErrorControls.Controls.Add(this.lblNumErrors);
			this.pnlErrorControls.Controls.Add(this.lblPreviousError);
			this.pnlErrorControls.Controls.Add(this.lblNextError);
			this.pnlErrorControls.Location = new System.Drawing.Point(7, 96);
			this.pnlErrorControls.Name = "pnlErrorControls";
			this.pnlErrorControls.Size = new System.Drawing.Size(285, 21);
			this.pnlErrorControls.TabIndex = 9;
			this.pnlErrorControls.Visible = false;
			// 
			// lnkLogFile
			// 
			this.lnkLogFile.BackColor = System.Drawing.Color.Transparent;
			this.lnkLogFile.Font = new System.Drawing.Font("Arial", 8F);
			this.lnkLogFile.Location = new System.Drawing.Point(154, 3);
			this.lnkLogFile.Name = "lnkLogFile";
			this.lnkLogFile.Size = new System.Drawing.Size(124, 13);
			this.lnkLogFile.TabIndex = 10;
			this.lnkLogFile.TabStop = true;
			this.lnkLogFile.Text = "log file";
			this.lnkLogFile.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.lnkLogFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLogFile_LinkClicked);
			// 
			// lblNumErrors
			// 
			this.lblNumErrors.BackColor = System.Drawing.Color.Transparent;
			this.lblNumErrors.Location = new System.Drawing.Point(26, 3);
			this.lblNumErrors.Name = "lblNumErrors";
			this.lblNumErrors.Size = new System.Drawing.Size(36, 13);
			this.lblNumErrors.TabIndex = 11;
			this.lblNumErrors.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblPreviousError
			// 
			this.lblPreviousError.AutoSize = true;
			this.lblPreviousError.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPreviousError.ForeColor = System.Drawing.Color.Blue;
			this.lblPreviousError.Location = new System.Drawing.Point(7, 3);
			this.lblPreviousError.Name = "lblPreviousError";
			this.lblPreviousError.Size = new System.Drawing.Size(14, 15);
			this.lblPreviousError.TabIndex = 10;
			this.lblPreviousError.Text = "<";
			this.lblPreviousError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPreviousError.Click += new System.EventHandler(this.lblPreviousError_Click);
			// 
			// lblNextError
			// 
			this.lblNextError.AutoSize = true;
			this.lblNextError.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.lblNextError.ForeColor = System.Drawing.Color.Blue;
			this.lblNextError.Location = new System.Drawing.Point(68, 3);
			this.lblNextError.Name = "lblNextError";
			this.lblNextError.Size = new System.Drawing.Size(14, 15);
			this.lblNextError.TabIndex = 9;
			this.lblNextError.Text = ">";
			this.lblNextError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNextError.Click += new System.EventHandler(this.lblNextError_Click);
			// 
			// ActivityBalloon
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackgroundImage = QuikProtect.Properties.Resources.balloon;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(300, 118);
			this.Controls.Add(this.pnlErrorControls);
			this.Controls.Add(this.lblBalloonIcon);
			this.Controls.Add(this.lblBalloonMessage);
			this.Controls.Add(this.lblBalloonCaption);
			this.Controls.Add(this.btnCloseBalloon);
			this.Controls.Add(this.lblMoveHandle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximumSize = new System.Drawing.Size(300, 118);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 118);
			this.Name = "ActivityBalloon";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Balloon";
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.Lime;
			this.pnlErrorControls.ResumeLayout(false);
			this.pnlErrorControls.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
