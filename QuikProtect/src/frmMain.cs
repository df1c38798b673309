/*
 * Runs the main window of a backup tool. It is a borderless form shaped to its background image,
 * and its left-hand nav labels switch between the Home, What, Where, When, Summary and Options
 * panels. The constructor starts a loopback listener thread that brings a minimized window back to
 * the Home view when a local client sends "MaximizeWindow". Unless the form starts minimized or in
 * a virtual machine, it also shows a splash dialog on its own STA thread, which frmMain_Load
 * closes after loading defaults and registry settings. Nav clicks set CurrentView and call
 * checkCurrentView, while ResetNavButtons hides the panel and restores the button image of the
 * view held in prevButtonClick; the b*Clicked flags gate the nav handlers and RTLLanguage selects
 * mirrored images.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Windows;
using System.Globalization;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;

namespace QuikProtect
{
    public partial class frmMain : Form
    {
        #region Dll's and Stuff
        //For Move Functionality
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// Paired with SendMessage and the WM_NCLBUTTONDOWN / HT_CAPTION constants below, this is
        /// the usual Win32 way to drag a window that has no title bar: release the mouse capture,
        /// then tell the window that the left button went down on its caption.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        #endregion

        #region Constants
        //Newly defined constants for window move
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Hit-test code for the caption area, sent as wParam with WM_NCLBUTTONDOWN so that Windows
        /// starts a normal window move.
        /// </summary>
        public const int HT_CAPTION = 0x2;
        private const uint TRUE = 0x1;
        private const uint FALSE = 0x0;

        
        #endregion

        #region Member Vars
        /// <summary>
        /// Created anew by each newActivityBalloon call and aborted by killActivityBalloon; only
        /// the most recent thread is tracked, so an earlier one is no longer reachable through this
        /// field.
        /// </summary>
        Thread BalloonThread;
        
        /// <summary>
        /// A single balloon form reused for every show. Forms closed after ShowDialog are hidden
        /// rather than disposed, so the same instance can be shown again on a new thread.
        /// </summary>
        private ActivityBalloon activityBalloon = new ActivityBalloon();
        private bool BalloonPause;
        //For testing purposes
        private bool debugging;
        private DaysOfWeek myDays;

        //Settings holder for registry
        private Settings myRegSettings;
        // Status of the buttons clicked
        private bool bWhatClicked = false;
        /// <summary>
        /// Together with bWhatClicked, bWhenClicked, bWhereClicked and bAdvSettingsClicked, while
        /// one of these is true, that nav button's click, hover, press and leave handlers leave its
        /// view and image untouched.
        /// </summary>
        private bool bSummaryClicked = false;
        private bool bWhenClicked = false;
        private bool bWhereClicked = false;

        private bool bAdvSettingsClicked = false;

        private UserPrompt userPrompt = new UserPrompt();

        //Views is an enum to handle changing window views
        private MyViews prevButtonClick = MyViews.BLANK;

        // Current View
        private MyViews CurrentView = MyViews.WHAT;

        Thread helpBrowserThread;

        //Determines QuikProtect status
        private bool m_bPaused = false;
        const int BLUE = 0;//for icon
        const int GRAY = 1;
        const int YELLOW = 2;
        const int GREEN = 3;
        const int RED = 4;

        private ArrayList systrayIconList = new ArrayList();//has the corresponding icons to be used in tray

        private double dBackupSize;
        private bool bError;               

        //Helper array list that stores the locations that need to be backed up.
        private ArrayList myBackUpFolders;

        string sTmpDocs = String.Empty;
        /// <summary>
        /// Folder that holds the running executable, computed once when the form is constructed.
        /// </summary>
        string sApplicationPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
        Icon[] iconList = new Icon[2]; //normal and paused
        

        //Height of Bounding Box for Backup From TextBox.
        int backupWhatTxtBoxHeight;
       
        /// <summary>
        /// Starts as "closed"; it is a plain string flag, so any comparisons must match this exact
        /// text.
        /// </summary>
        String strPanelState = "closed";

        //The file path of where to save settings
        string mySavePathName;

        /// <summary>
        /// RTL related code
        /// </summary>
        private bool RTLLanguage = false;

        /// <summary>
        /// Copied from the constructor argument. When true, no splash is shown and the window
        /// starts minimized, hidden and out of the taskbar, whatever state was requested.
        /// </summary>
        private bool m_bVMResult = false;
        
        #endregion

        #region Prompt Vars
        ArrayList copyErrorList = new ArrayList();
        String lastErrorMessage = String.Empty;
       
        #endregion

        /// <summary>
        /// Stays null when the form starts minimized or in a virtual machine, which is why
        /// frmMain_Load checks for null before closing the splash.
        /// </summary>
        Thread SplashThread;

        SolidBrush panelBrush;
        Pen panelPen;
        private double dTmpSize;

        #region Undo Vars
        String OriginalBackupWhere = "-1";
        String OriginalBackupWhen = "-1";
        int OriginalNumRevisions = -1;
        String OriginalUserName = "-1";
        String OriginalPassword = "-1";

        // changes backup policy
        private bool backupListChanged = false;
        #endregion

        bool SettingsChanged = false;

        ArrayList OriginalBackupWhat = new ArrayList();

        bool bSourceFileEmpty = false;
        bool TargetVerified = false;

        // Crypt class that handles encryption
        Crypt crypt = new Crypt();
        /// <summary>
        /// Thread running MaximizeWindowOperation. The null check in the constructor is the only
        /// guard; it is always null at that point for a new instance.
        /// </summary>
        private Thread MaximizeWindow;
        private TcpListener serverSocket;
        /// <summary>
        /// Holds only the connection currently being served; it is replaced by each AcceptTcpClient
        /// and closed after a single read.
        /// </summary>
        private TcpClient clientSocket;

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBackUpWhereMain;
        private System.Windows.Forms.Label lblSpaceAvailable;
        private System.Windows.Forms.Label lblLegendAvailable;
        private System.Windows.Forms.Label lblLegendUsed;
        private System.Windows.Forms.PictureBox picLegendAvailable;
        private System.Windows.Forms.PictureBox picLegendUsed;
        private System.Windows.Forms.Label lblDriveSpace;
        private System.Windows.Forms.PictureBox picRedProgressBar;
        private System.Windows.Forms.PictureBox picWhiteProgressBar;
        private System.Windows.Forms.Panel pnlBackUpWhenMain;
        private System.Windows.Forms.Label lblScheduling;
        private System.Windows.Forms.Panel pnlBackupOptions;
        private System.Windows.Forms.Panel pnlRevisions;
        private System.Windows.Forms.ComboBox drpMaxRevisions;
        private System.Windows.Forms.RadioButton radSaveRevisions;
        private System.Windows.Forms.RadioButton radNoRevisions;
        private System.Windows.Forms.Label lblRevisionOptions;
        private System.Windows.Forms.PictureBox picMoveHandle;
        private System.Windows.Forms.Label lblBasicBackupTitle;
        private System.Windows.Forms.Panel pnlBackUpWhatMain;
        private System.Windows.Forms.Label lblBackUpSize;
        private System.Windows.Forms.Label lblSizeOfBackupTitle;
        private System.Windows.Forms.Panel pnlBackupSummary;
        private System.Windows.Forms.TextBox txtSumWhatResult;
        private System.Windows.Forms.Label lblSumWhenResult;
        private System.Windows.Forms.Label lblSumWhereResult;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnCustomize;
        private System.Windows.Forms.Label lblSummaryWhen;
        private System.Windows.Forms.Label lblSummaryWhere;
        private System.Windows.Forms.Label lblSummaryWhat;
        private System.Windows.Forms.Label lblSummaryTitle;
        private System.Windows.Forms.Button btnAddFolders;
        private System.Windows.Forms.Label lblCustomizeBackup;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblWhatValidation;
        private System.Windows.Forms.Label lblSumWhereValidation;
        private System.Windows.Forms.Label lblSumWhatValidation;
        private System.Windows.Forms.NotifyIcon sysTrayIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem openQuikProtectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolStripMenuItem backupNowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox picFlyoutTab;
        private System.Windows.Forms.Panel pnlLeftControls;
        private System.Windows.Forms.Panel pnlLeftFlyout;
        private System.Windows.Forms.Label lblAdvSettingsBtn;
        private System.Windows.Forms.Label lblSeparatorLine;
        private System.Windows.Forms.Label lblBackUpWhatBtn;
        private System.Windows.Forms.Label lblBackUpWhereBtn;
        private System.Windows.Forms.Label lblBackUpSummaryBtn;
        private System.Windows.Forms.Label lblBackupWhenBtn;
        private System.Windows.Forms.PictureBox picLefttab;
        private System.Windows.Forms.Panel pnlHomePage;
        private System.Windows.Forms.Label lblHomeFirstHeading;
        private System.Windows.Forms.TextBox txtHomeFoldersToBackup;
        private System.Windows.Forms.Label lblHomeBackupLocation;
        private System.Windows.Forms.Label lblHomeMainTitle;
        private System.Windows.Forms.Panel pnlCustomizeBackup;
        private System.Windows.Forms.Button btnFlyOutFinished;
        private CustomTreeView customTreeView1;
        private System.Windows.Forms.Label lblSelectSourceFolders;
        private System.Windows.Forms.Label lblHomeCopyTo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label lblHomeWhatVal;
        private System.Windows.Forms.Label lblHomeBackUpWhen;
        private System.Windows.Forms.Label lblNumRevisions;
        private System.Windows.Forms.ToolStripMenuItem reCopyAllToolStripMenuItem;
        private System.Windows.Forms.Label lblBackupWhereTitle;
        private System.Windows.Forms.ToolStripMenuItem showActivityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ImageList imglistQSlogos;
        private System.Windows.Forms.Label lblCalcSize;
        private System.Windows.Forms.Label lblErrorResults;
        private System.Windows.Forms.Label lblNextToChangeBtn;
        private System.Windows.Forms.Label lblDivideLine;
        private System.Windows.Forms.LinkLabel lnklblLearnMore;
        private System.Windows.Forms.Label lblHomeNumRevisions;
        private System.Windows.Forms.Label lblHomeRevisions;
        private System.Windows.Forms.Label lblSumNumRevisions;
        private System.Windows.Forms.Label lblSummaryRevisions;
        private System.Windows.Forms.PictureBox picHomeCurrentStatus;
        private System.Windows.Forms.Timer timerBalloon;
        private System.Windows.Forms.ToolStripMenuItem openTargettoolStripMenuItem;
        private BackUpLocationTree backUpLocationTree1;
        private System.Windows.Forms.Timer ErrorBalloonTimer;
        private System.Windows.Forms.Panel pnlScheduling;
        private System.Windows.Forms.ComboBox drpDays;
        private System.Windows.Forms.ComboBox drpHours;
        private System.Windows.Forms.Panel pnlDaysTimeOptions;
        private System.Windows.Forms.Label lblChkDaysVerify;
        private System.Windows.Forms.ComboBox drpOnTheHour;
        private System.Windows.Forms.ComboBox drpAmPm;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.Label lblAt;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.ComboBox drpTimePeriod;
        private System.Windows.Forms.RadioButton radCopyOnSave;
        private System.Windows.Forms.RadioButton radCheckAtTime;
        private System.Windows.Forms.RadioButton radCheckOnDay;
        private System.Windows.Forms.CheckedListBox clbBasicBackupSum;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem abouttoolStripMenu2Item;
        private System.Windows.Forms.ToolStripMenuItem exittoolStripMenu2Item;
        private System.Windows.Forms.Timer timerVerifyTarget;
        private System.Windows.Forms.PictureBox picMainWindow;
        private System.Windows.Forms.PictureBox pictitlebar;
        private System.Windows.Forms.PictureBox picWhenBackground;
        private System.Windows.Forms.TextBox txtWhereResult;
        #endregion

        /// <summary>
        /// Creates the main window. When started minimized or inside a
        /// virtual machine, the window is kept hidden in the SysTray.
        /// </summary>
        /// <param name="windowState">initial window state</param>
        /// <param name="vmresult">true if running in a virtual machine</param>
        public frmMain(FormWindowState windowState, bool vmresult)
        {
            // Stored first because both the splash decision and the hide-at-startup decision below
            // read it.
            m_bVMResult = vmresult;

            // The wait cursor remains until frmMain_Load sets it back to Default at its end.
            this.Cursor = Cursors.WaitCursor;

            // Determine if we're in debug mode.
            if (Program.debugMain || Program.debug)
            {
                debugging = true;
            }

            // Listens for requests to restore the window.
            if (MaximizeWindow == null)
            {
                // The listener binds to the loopback interface on port 27815, so the restore
                // request can come only from this machine. Only one instance can bind the port; a
                // second bind fails inside the listener thread and ends that thread quietly.
                serverSocket = new TcpListener(System.Net.IPAddress.Loopback, 27815);
                // The thread is started before InitializeComponent. A restore request that arrives
                // this early reaches BeginInvoke before the window handle exists, which throws and
                // ends the listener thread through its catch.
                MaximizeWindow = new Thread(new ThreadStart(MaximizeWindowOperation));
                MaximizeWindow.Start();
            }

            // A splash appears only for a visible start on a real machine. For example,
            // windowState Normal with vmresult false shows it, while Minimized, or vmresult true,
            // skips it.
            if (windowState != FormWindowState.Minimized && m_bVMResult == false)
            {
                SplashThread = new Thread(new ThreadStart(ShowSplash));
                // WinForms dialogs need a single-threaded apartment, so the apartment must be set
                // before Start; once the thread runs, it can no longer be changed.
                SplashThread.SetApartmentState(ApartmentState.STA);
                try
                {
                    SplashThread.Start();
                }
                catch (Exception ex)
                {
                    if (debugging)
                        MessageBox.Show(ex.Message);
                }
            }

            // Creates every control field. The Mono check, setDefaultLocations and the RTL and
            // hide calls below all touch controls, so they must come after this call.
            InitializeComponent();

            // Mono never draws a drop-down menu's background image, nor its own background when
            // one is set, so the tray menus would show black; there they keep their plain look.
            if (Type.GetType("Mono.Runtime") != null)
                contextMenuStrip1.BackgroundImage = contextMenuStrip2.BackgroundImage = null;

            // Set window state.
            this.WindowState = windowState;

            this.setDefaultLocations();

            // A VM start is forced to Minimized even when Normal was requested. Hide and
            // ShowInTaskbar = false then leave only the tray icon as a way in, until a restore
            // request arrives over the socket.
            if (FormWindowState.Minimized == this.WindowState || m_bVMResult == true)
            {
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                this.Hide();
                this.Refresh();
            }

            // Matches only the two-letter codes "ar" and "he", so any Arabic or Hebrew regional
            // culture (for example ar-SA or he-IL) turns on right-to-left layout.
            if (CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 ||
                CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                RTLLanguage = true;
                rtlSupport();
            }
            else
            {
                // In left-to-right cultures these three controls are hidden and rtlSupport is not
                // called.
                this.txtWhereResult.Hide();
                this.pictitlebar.Hide();
                this.picMainWindow.Hide();                
            }

            // Removing the border and sizing the form to the background image lets the region
            // taken from that bitmap clip the window to the image's outline; this needs
            // BackgroundImage to be set by InitializeComponent.
            this.FormBorderStyle = FormBorderStyle.None;
            this.Width = this.BackgroundImage.Width;
            this.Height = this.BackgroundImage.Height;
            this.Region = BmpToRegion.getRegion((Bitmap)this.BackgroundImage);
        }

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// Load defaults.
			LoadDefaults();

            // bError is read right after LoadDefaults. When it is set, registry settings are not
            // loaded and Application.Exit is requested, but Exit returns, so the splash cleanup
            // and timer start below still run.
            if (!bError)
            {
                // Load settings from registry if they exist.
                loadRegSettings();
            }
            else
            {
                Application.Exit();
            }

            // Close the splash screen.
            try
            {
                // closeMe asks the splash to close by itself first. Only if its thread is still
                // alive afterwards is it aborted, and Join waits until ShowSplash has disposed the
                // dialog, so the splash is gone before the main window continues.
                if (SplashThread != null && SplashThread.IsAlive == true)
                    this.mySplash.closeMe();
                
                if (SplashThread != null && SplashThread.IsAlive == true)
                {
                    SplashThread.Abort();                    
                    SplashThread.Join();
                }

            }

            catch (Exception ex)
            {
                if (debugging)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            // Ends the wait cursor set in the constructor, then starts timer1 only once settings
            // are loaded.
            this.Cursor = Cursors.Default;

            this.TopMost = false;
            this.timer1.Start();
            return;
		}

        /// <summary>
        /// Constructed as a field initializer on the creating thread, before the constructor body
        /// runs, but shown and disposed on the splash thread.
        /// </summary>
        SplashScreen mySplash = new SplashScreen();

        /// <summary>
        /// Runs on the splash thread. However the dialog ends, closed, aborted, or failed in Mono's
        /// X11 driver, the splash is disposed here on its own thread, so its window leaves the screen
        /// and closeMe stops waiting. If that thread is aborted while the dialog is shown,
        /// ResetAbort cancels the abort so the exception does not propagate further; any other
        /// exception just ends the splash thread.
        /// </summary>
        private void ShowSplash()
        {
            try
            {
                try
                {
                    this.mySplash.ShowDialog();
                }
                finally
                {
                    this.mySplash.Dispose();
                }
            }
            catch (Exception e)
            {
                if (e is ThreadAbortException)
                    Thread.ResetAbort();                
            }
        }
        
        /// <summary>
        /// Serves restore requests one connection at a time for the life of the process. Each
        /// client gets one read of up to 1024 bytes. Only a payload exactly equal to
        /// "MaximizeWindow" acts; anything else, including a connection that sends nothing, is
        /// simply closed.
        /// </summary>
        private void MaximizeWindowOperation()
        {
            try
            {
                // A request must arrive whole in one Read and match exactly. "MaximizeWindow"
                // gives count 14 and matches, while "MaximizeWindow\n" gives count 15, decodes to
                // a different string and is ignored.
                Byte[] bytes = new Byte[1024];
                int count = 0;

                clientSocket = null;

                //Repeat indefinitely.
                serverSocket.Start();

                // AcceptTcpClient blocks between requests, so this loop only ends through an
                // exception, such as an abort or a socket error.
                while (true)
                {
                    //Listen for connections
                    clientSocket = this.serverSocket.AcceptTcpClient();

                    // Get the stream
                    System.Net.Sockets.NetworkStream stream = clientSocket.GetStream();

                    // Get the data
                    count = stream.Read(bytes, 0, 1024);

                    // Convert it to a string
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    // Bytes above 127 decode to '?' with ASCIIEncoding, so non-ASCII input can
                    // never match the command.
                    string data = asciiEncoding.GetString(bytes, 0, count);

                    // If the spirit is right...
                    if (data.CompareTo("MaximizeWindow") == 0)
                    {
                        // The window is touched only on its own thread.
                        this.BeginInvoke(new MethodInvoker(delegate
                        {
                            // And if the window is currently minimized...
                            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                            {
                                // Set the view to Home.
                                this.Show();
                                // Show runs before the state change so a window hidden at startup
                                // becomes visible again. Then CurrentView is set to HOME and
                                // checkCurrentView switches panels before the window is restored
                                // to Normal.
                                CurrentView = MyViews.HOME;
                                checkCurrentView(CurrentView);
                                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                                this.Refresh();
                                TopMost = false;
                            }
                        }));
                    }
                    // Closed whether or not the command matched, so each client connection serves
                    // exactly one message.
                    clientSocket.Close();
                } // while(true) -- go back to listening.
            }
            catch (Exception e)
            {
                // ResetAbort applies only to a ThreadAbortException on this thread (it throws for
                // any other); for any other exception the thread simply ends, and the listener is
                // not restarted.
                if (e is ThreadAbortException)
                    Thread.ResetAbort();                
            }
        }

        /// <summary>
        /// Each call starts a new STA thread for the balloon dialog and overwrites BalloonThread.
        /// killActivityBalloon only reaches the last thread started.
        /// </summary>
        private void newActivityBalloon()
        {
            // Delegate a balloon
            BalloonThread = new Thread(new ThreadStart(ShowActivityBalloon));
            BalloonThread.SetApartmentState(ApartmentState.STA);
            BalloonThread.Start();
        }

        /// <summary>
        /// closeMe is tried first so the dialog can end normally. Abort and Join are the fallback
        /// for a thread still alive afterwards, and Join blocks the caller until that thread has
        /// ended.
        /// </summary>
        private void killActivityBalloon()
        {
            // Kick the balloon off of the desktop.
            activityBalloon.closeMe();

            // Kill the thread.
            if (BalloonThread != null && BalloonThread.IsAlive == true)
            {
                BalloonThread.Abort();
                BalloonThread.Join();
            }
        }

        // Activity Balloon
        private void ShowActivityBalloon()
        {
            // ShowDialog blocks this thread until the balloon closes, so the thread's lifetime
            // equals the balloon's time on screen.
            activityBalloon.ShowDialog();

        }

        #region nav Buttons
        /// <summary>
        /// A null sender records the WHAT view without calling checkCurrentView, letting code
        /// preselect a view silently. The Where, Summary and When click handlers follow the same
        /// pattern.
        /// </summary>
        private void lblBackUpWhat_Click(object sender, System.EventArgs e)
        {
            if (!bWhatClicked)
            {
                CurrentView = MyViews.WHAT;
                if (sender != null)
                    checkCurrentView(CurrentView);
                
            }
        }
        /// <summary>
        /// This resets the gui settings based on the counter values.
        /// </summary>
        private void resetGuiSettings()
        {            
            // Registry settings are reloaded before the comparison, and the source list is read
            // from customTreeView1 afterwards.
            loadRegSettings();
            ArrayList srcfiles = this.customTreeView1.getSourceFiles();


            if (this.clbBasicBackupSum != null)
            {
                // If the checked list and the source list have the same count, a reload happens
                // when any index holds different text, for example "C:\Docs" versus "C:\Work" at
                // index 0. If the counts differ, a reload happens on every pass. If srcfiles is
                // empty, the loop never runs and the checked list is left as it is.
                for (int i = 0; i < srcfiles.Count; i++)               
                {//check for the Items count since it's a static list and cannot be compared unless they have same size.
                    if (this.clbBasicBackupSum.Items.Count == srcfiles.Count)
                    {
                        if (this.clbBasicBackupSum.Items[i].ToString() != srcfiles[i].ToString())
                        {
                            
                            this.customTreeView1.CustomTreeView_Load();
                            this.loadBasicBackupList();
                        }
                    }
                    else
                    {
                        this.customTreeView1.CustomTreeView_Load();
                        this.loadBasicBackupList();
                    }                
                }
            }
            // The backup target is reselected after any list reload, whether or not a reload took
            // place.
            this.backUpLocationTree1.selectTarget();
        }


        private void lblBackUpWhat_MouseHover(object sender, System.EventArgs e)
        {
            // validation runs on every hover, even when this button's view is already the clicked
            // one; only the image change is gated by the flag.
            validation();
            if (!bWhatClicked)
            {
                // Update background.
                if (RTLLanguage)
                    lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_ov_rtl;
                else
                    lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_ov;
            }
        }

        private void lblBackUpWhat_MouseLeave(object sender, System.EventArgs e)
        {
            if (!bWhatClicked)
            {
                if (RTLLanguage)
                    lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_up_rtl;
                else
                    lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_up;
            }
        }

        private void lblBackUpWhatBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (!bWhatClicked)
            {
                if (RTLLanguage)
                    lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_dn_rtl;
                else
                    lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_dn;
            }
        }

        

        private void lblBackUpWhere_Click(object sender, System.EventArgs e)
        {
            if (!bWhereClicked)
            {
                CurrentView = MyViews.WHERE;
                if (sender != null)
                    checkCurrentView(CurrentView);
            }
        }

        private void lblBackUpWhereBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (!bWhereClicked)
            {
                if (RTLLanguage)
                    lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_dn_rtl;
                else
                    lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_dn;
            }
        }

        private void lblBackUpWhere_MouseHover(object sender, System.EventArgs e)
        {
            validation();
            if (!bWhereClicked)
            {
                // Update background.
                if (RTLLanguage)
                    lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_ov_rtl;
                else
                    lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_ov;
            }
        }

        private void lblBackUpWhere_Leave(object sender, System.EventArgs e)
        {
            if (!bWhereClicked)
            {
                if (RTLLanguage)
                    lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_up_rtl;
                else
                    lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_up;
            }
        }

        private void lblBackupSummary_Click(object sender, System.EventArgs e)
        {
            if (!bSummaryClicked)
            {
                CurrentView = MyViews.SUMMARY;
                if (sender != null)
                    checkCurrentView(CurrentView);
            }
        }

        private void lblBackUpSummaryBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (!bSummaryClicked)
            {
                if (RTLLanguage)
                    lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_dn_rtl;
                else
                    lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_dn;
            }
        }

        private void lblBackUpSummary_MouseHover(object sender, System.EventArgs e)
        {
            validation();
            if (!bSummaryClicked)
            {
                // Update background.
                if (RTLLanguage)
                    lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_ov_rtl;
                else
                    lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_ov;
            }
        }

        private void lblBackUpSummary_MouseLeave(object sender, System.EventArgs e)
        {
            if (!bSummaryClicked)
            {
                if (RTLLanguage)
                    lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_up_rtl;
                else
                    lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_up;
            }
        }

        /// <summary>
        /// Unlike the other nav clicks, a null sender does nothing here. CurrentView is not even
        /// updated, so the Options view cannot be preselected silently this way.
        /// </summary>
        private void lblAdvSettingsBtn_Click(object sender, System.EventArgs e)
        {
            if (!bAdvSettingsClicked && sender != null)
            {
                CurrentView = MyViews.OPTIONS;
                checkCurrentView(CurrentView);
            }
        }

        private void lblAdvSettingsBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (!bAdvSettingsClicked)
            {
                if (RTLLanguage)
                    lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_dn_rtl;
                else
                    lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_dn;
            }
        }

        private void lblAdvSettings_MouseHover(object sender, System.EventArgs e)
        {
            validation();
            if (!bAdvSettingsClicked)
            {
                // Update background.
                if (RTLLanguage)
                    lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_ov_rtl;
                else
                    lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_ov;
            }
        }

        private void lblAdvSettings_MouseLeave(object sender, System.EventArgs e)
        {
            if (!bAdvSettingsClicked)
            {
                if (RTLLanguage)
                    lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_up_rtl;
                else
                    lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_up;
            }
        }

        private void lblBackUpWhen_Click(object sender, System.EventArgs e)
        {
            if (!bWhenClicked)
            {
                CurrentView = MyViews.WHEN;
                if (sender != null)
                    checkCurrentView(CurrentView);
            }
        }

        private void lblBackupWhenBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (!bWhenClicked)
            {
                if (RTLLanguage)
                    lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_dn_rtl;
                else
                    lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_dn;
            }
        }

        private void lblBackUpWhen_MouseHover(object sender, System.EventArgs e)
        {
            validation();
            if (!bWhenClicked)
            {
                // Update background.
                if (RTLLanguage)
                    lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_ov_rtl;
                else
                    lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_ov;
            }
        }

        private void lblBackUpWhen_MouseLeave(object sender, System.EventArgs e)
        {
            if (!bWhenClicked)
            {
                if (RTLLanguage)
                    lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_up_rtl;
                else
                    lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_up;
            }
        }




        #endregion

        /// <summary>
        /// Undoes the selection of the view in prevButtonClick: it hides that view's panel and
        /// restores its normal button image and black text. It does not update prevButtonClick
        /// itself, and the SUMMARY case reads CurrentView, so the new view must be set before this
        /// runs.
        /// </summary>
        void ResetNavButtons()
        {
            // Hide red error text.
            lblErrorResults.Visible = false;
            // Only the previous view is reset, so the other buttons keep whatever image they
            // already had.
            switch (prevButtonClick)
            {
                // HOME has no nav button, so only its panel is hidden.
                case MyViews.HOME:
                    {
                        pnlHomePage.Visible = false;
                        break;
                    }
                case MyViews.OPTIONS:
                    {
                        if (RTLLanguage)
                            lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_up_rtl;
                        else
                            lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_up;
                        lblAdvSettingsBtn.ForeColor = Color.Black;
                        lblAdvSettingsBtn.Refresh();
                        pnlBackupOptions.Visible = false;
                        break;
                    }

                case MyViews.SUMMARY:
                    {
                        // When Summary is chosen again, its panel and pressed image are kept; they
                        // are reset only when moving to a different view.
                        if (CurrentView != MyViews.SUMMARY)
                        {
                            if (RTLLanguage)
                                lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_up_rtl;
                            else
                                lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_up;
                            lblBackUpSummaryBtn.ForeColor = Color.Black;
                            lblBackUpSummaryBtn.Refresh();
                            pnlBackupSummary.Visible = false;
                        }
                        break;
                    }

                case MyViews.WHAT:
                    {
                        if (RTLLanguage)
                            lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_up_rtl;
                        else
                            lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_up;
                        lblBackUpWhatBtn.ForeColor = Color.Black;
                        lblBackUpWhatBtn.Refresh();
                        pnlBackUpWhatMain.Visible = false;
                        break;
                    }

                case MyViews.WHEN:
                    {
                        if (RTLLanguage)
                            lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_up_rtl;
                        else
                            lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_up;
                        lblBackupWhenBtn.ForeColor = Color.Black;
                        lblBackupWhenBtn.Refresh();
                        pnlBackUpWhenMain.Visible = false;
                        break;
                    }

                case MyViews.WHERE:
                    {
                        if (RTLLanguage)
                            lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_up_rtl;
                        else
                            lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_up;
                        lblBackUpWhereBtn.ForeColor = Color.Black;
                        lblBackUpWhereBtn.Refresh();
                        pnlBackUpWhereMain.Visible = false;
                        break;
                    }

                // BLANK is the starting value of prevButtonClick, so the first call restores all
                // five buttons to their normal images. It hides no panel and does not call
                // Refresh.
                case MyViews.BLANK:
                    {
                        if (RTLLanguage)
                        {
                            lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_up_rtl;
                            lblAdvSettingsBtn.ForeColor = Color.Black;
                            lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_up_rtl;
                            lblBackUpSummaryBtn.ForeColor = Color.Black;
                            lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_up_rtl;
                            lblBackUpWhatBtn.ForeColor = Color.Black;
                            lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_up_rtl;
                            lblBackupWhenBtn.ForeColor = Color.Black;
                            lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_up_rtl;
                            lblBackUpWhereBtn.ForeColor = Color.Black;
                        }
                        else
                        {
                            lblAdvSettingsBtn.Image = QuikProtect.Properties.Resources.AdvSetNavButton_up;
                            lblAdvSettingsBtn.ForeColor = Color.Black;

                            lblBackUpSummaryBtn.Image = QuikProtect.Properties.Resources.SummaryNavButton_up;
                            lblBackUpSummaryBtn.ForeColor = Color.Black;

                            lblBackUpWhatBtn.Image = QuikProtect.Properties.Resources.WhatNavButton_up;
                            lblBackUpWhatBtn.ForeColor = Color.Black;

                            lblBackupWhenBtn.Image = QuikProtect.Properties.Resources.WhenNavButton_up;
                            lblBackupWhenBtn.ForeColor = Color.Black;

                            lblBackUpWhereBtn.Image = QuikProtect.Properties.Resources.WhereNavButton_up;
                            lblBackUpWhereBtn.ForeColor = Color.Black;
                        }
                        break;
                    }
            }
        }
    }//frmMain
}
