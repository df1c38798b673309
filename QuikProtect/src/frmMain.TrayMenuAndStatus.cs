/*
 * Runs the main form's tray menu, its status display and the slide-out control panel. timer1_Tick
 * polls the background service through myRegSettings.sendServiceCommand for copy status, pause
 * state and the last copy error. It passes what it finds to BackupStatus, which sets the tray menu
 * items, the tray icon and the home-panel logo, and to activityBalloon for progress, completion
 * and error messages. The enable/disable, pause, copy-now and recopy-all handlers stop timer1,
 * talk to the service or registry settings, then start it again. openControlPanel and
 * closeControlPanel swap the window artwork, rebuild the window Region from it and record the
 * result in strPanelState, while btnCustomize_Click either opens the panel or steps CurrentView
 * back one view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Management;
using System.Windows.Forms;
using System.Resources;
using System.ServiceProcess;
namespace QuikProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// No changes made to backup list
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public bool compareArrays(ArrayList list1, ArrayList list2)
        {
            // Lists of different length never match. Otherwise entries are compared pairwise by
            // their ToString text, so order matters: ["A","B"] against ["B","A"] returns false,
            // while two separate objects with the same text count as equal.
            if (list1.Count != list2.Count)
                return false;

            for (int i = 0; i < list1.Count; i++)
                if (list1[i].ToString() != list2[i].ToString())
                    return false;

            return true;
        }
        /// <summary>
        /// Load Basic List
        /// </summary>
        public void loadBasicBackupList()
        {
            // The folders now chosen in the tree are compared with the cached myBackUpFolders,
            // which is the list from the previous rebuild.
            ArrayList currentFolders = customTreeView1.getBackUpFolders;

            // The checked list is rebuilt when the folder set changed or the list box is empty,
            // which covers the first load. When neither holds, backupListChanged is cleared and
            // the list is left alone.
            if (!compareArrays(myBackUpFolders, currentFolders) || this.clbBasicBackupSum.Items.Count == 0)
            {
                this.clbBasicBackupSum.Items.Clear();
                backupListChanged = true;
                myBackUpFolders = null;
                // Whatever the getter returns now becomes the baseline that the next call compares
                // against.
                myBackUpFolders = customTreeView1.getBackUpFolders;
                int i = 0;
                if (myBackUpFolders.Count > 0)
                {
                    // Filling stops at the first null entry, so entries after a null are never
                    // listed. Each added folder starts out checked.
                    for (; i < myBackUpFolders.Count; i++)
                    {
                        if (myBackUpFolders[i] == null)
                            break;
                        this.clbBasicBackupSum.Items.Add(myBackUpFolders[i]);
                        // Index i is the item just added, because the list was cleared before the
                        // loop.
                        this.clbBasicBackupSum.SetItemChecked(i, true);
                    }
                }
            }
            else
                backupListChanged = false;
        }
        /// <summary>
        /// Handles the functionality of the Customize / Previous (back) button.
        /// </summary>
        private void btnCustomize_Click(object sender, EventArgs e)
        {
            //if we're on the customize panel going back to the summary panel
            if (btnCustomize.Text == Properties.Resources.TextPrevious)
            {
                //if the current view is where and there has been an error
                if (CurrentView == MyViews.WHERE && lblErrorResults.Visible == true)
                {
                    //if the lblErrorResults is that the source matches the target
                    //BUGZILLA 1010
                    if (lblErrorResults.Text == Properties.Resources.ERROR_SOURCE_MATCHES_TARGET)
                    {
                        // While the WHERE view shows one of these two errors, the same text is
                        // repeated in a message box and the view does not move. Any other error
                        // text makes the click do nothing.
                        MessageBox.Show(Properties.Resources.ERROR_SOURCE_MATCHES_TARGET, Properties.Resources.TextQuikProtect, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    //if the lblErrorResults is that the user has not selected a target
                    //BUGZILLA 950
                    if (lblErrorResults.Text == Properties.Resources.TextChooseTargetLocation)
                    {
                        MessageBox.Show(Properties.Resources.TextChooseTargetLocation, Properties.Resources.TextQuikProtect, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else if (CurrentView == MyViews.WHERE)
                {
                    //if the originalTarget is not the same as what you currently have, then
                    //re-check the target to make sure you aren't selecting the same as source.
                    //BUGZILLA 1400
                    if (OriginalBackupWhere != backUpLocationTree1.SavePath)
                    {
                        // A target path that differs from OriginalBackupWhere voids any earlier
                        // verification, so the check below runs again.
                        TargetVerified = false;
                    }

                    //if the target has not been verified and you have selected a path
                    if (TargetVerified == false && backUpLocationTree1.SavePath != null && backUpLocationTree1.SavePath != string.Empty)
                    {
                        // The wait cursor covers checkTarget. pnlBackUpWhereMain is sent behind
                        // the other controls and made visible before the check runs.
                        Cursor = Cursors.WaitCursor;

                        pnlBackUpWhereMain.SendToBack();
                        pnlBackUpWhereMain.Visible = true;

                        //BUGZILLA 1400 where source = target
                        TargetVerified = backUpLocationTree1.checkTarget;
                        Cursor = Cursors.Default;
                    }
                    //go back
                    if (TargetVerified == true)
                    {
                        // Stepping back needs a verified target. If checkTarget fails, or no path
                        // is chosen while TargetVerified is false, the user stays on WHERE.
                        // Otherwise the view value drops by one but never below HOME, and
                        // checkCurrentView shows the panel for the new value.
                        if (CurrentView > MyViews.HOME)
                            CurrentView = CurrentView - 1;

                        checkCurrentView(CurrentView);
                    }
                }
                else
                {
                    // Views other than WHERE step back without any checks.
                    if (CurrentView > MyViews.HOME)
                        CurrentView = CurrentView - 1;

                    checkCurrentView(CurrentView);
                }
            }
            //otherwise we're on the summary panel going to the customize panel
            else if (btnCustomize.Text == Properties.Resources.TextCustomize)
            {
                //put up the customize panel
                openControlPanel();
            }
        }

        private void openControlPanel()
        {

            // Right-to-left layouts use mirrored artwork, and only picMainWindow's image changes
            // there. The left-to-right branch also sets the form's own BackgroundImage. In both
            // branches the form's Region is replaced by what BmpToRegion.getRegion returns for the
            // bitmap now shown.
            if (RTLLanguage == true)
            {
                picMainWindow.BackgroundImage = Properties.Resources.mainbackgroundopen_rtl;
                Region = QuikProtect.BmpToRegion.getRegion((Bitmap)picMainWindow.BackgroundImage);
            }
            else
            {
                picMainWindow.BackgroundImage = Properties.Resources.mainbackgroundopen;
                BackgroundImage = Properties.Resources.mainbackgroundopen;
                Region = QuikProtect.BmpToRegion.getRegion((Bitmap)BackgroundImage);
            }

            // The right-hand flyout tab is hidden while the left controls are open.
            // closeControlPanel reverses both.
            picFlyoutTab.Visible = false;

            pnlLeftControls.Visible = true;

            // From now on btnCustomize_Click reads this text as "go back one view" instead of
            // "open the panel".
            btnCustomize.Text = Properties.Resources.TextPrevious;


            // bSummaryClicked records whether the panel was opened from SUMMARY. From any other
            // view the button is also hidden.
            if (CurrentView == MyViews.SUMMARY)
                bSummaryClicked = true;
            else
            {
                bSummaryClicked = false;
                btnCustomize.Visible = false; // from this point on you can't go back to the customize panel
            }

            Refresh();



            // Panel state is kept as the exact strings "opened" and "closed", so any code that
            // tests strPanelState must use the same spelling.
            strPanelState = "opened";
        }
        private void closeControlPanel()
        {
            // This mirrors openControlPanel with the closed artwork. Only the right-to-left branch
            // repaints immediately.
            if (RTLLanguage == true)
            {
                picMainWindow.BackgroundImage = Properties.Resources.mainbackground_rtl;
                Region = QuikProtect.BmpToRegion.getRegion((Bitmap)picMainWindow.BackgroundImage);
                Refresh();
            }
            else
            {
                picMainWindow.BackgroundImage = Properties.Resources.mainbackground;
                BackgroundImage = Properties.Resources.mainbackground;
                Region = QuikProtect.BmpToRegion.getRegion((Bitmap)BackgroundImage);
            }
            pnlLeftControls.Visible = false;

            picFlyoutTab.Visible = true;
            btnCustomize.Text = Properties.Resources.TextCustomize;

            // Every view except HOME falls back to SUMMARY, but checkCurrentView is not called
            // here. picLefttab_Click calls it right after this method.
            if (CurrentView != MyViews.HOME)
                CurrentView = MyViews.SUMMARY;

            strPanelState = "closed";

        }
        private void daysChecked_Click(object sender, EventArgs e)
        {
            // validation is run for its effects; its return value is ignored here.
            validation();
        }

        /// <summary>
        /// Control the buttons from another class if certain actions are
        /// taken.
        /// </summary>
        /// <param name="state">Enable the customize panel</param>
        public void buttonControl(String state)
        {
            // Only the exact lowercase strings "enable" and "disable" do anything; any other text,
            // such as "Enable", changes nothing. Disabling also hides btnStart, and enabling shows
            // it again.
            switch (state)
            {
                case "enable":
                    lblBackUpWhatBtn.Enabled = true;
                    lblBackUpWhereBtn.Enabled = true;
                    lblBackupWhenBtn.Enabled = true;
                    lblBackUpSummaryBtn.Enabled = true;
                    lblAdvSettingsBtn.Enabled = true;
                    btnStart.Enabled = true;
                    btnStart.Visible = true;
                    btnCustomize.Enabled = true;
                    btnAddFolders.Enabled = true;
                    btnClose.Enabled = true;
                    break;
                case "disable":
                    lblBackUpWhatBtn.Enabled = false;
                    lblBackUpWhereBtn.Enabled = false;
                    lblBackupWhenBtn.Enabled = false;
                    lblBackUpSummaryBtn.Enabled = false;
                    lblAdvSettingsBtn.Enabled = false;
                    btnStart.Enabled = false;
                    btnStart.Visible = false;
                    btnCustomize.Enabled = false;
                    btnAddFolders.Enabled = false;
                    btnClose.Enabled = false;
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Exit the application.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A MaximizeWindow thread that is still running is aborted before the application is
            // asked to exit.
            if (MaximizeWindow.IsAlive)
                MaximizeWindow.Abort();

            Application.Exit();

        }
        /// <summary>
        /// Disable the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void disableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's current text decides the direction of the toggle. timer1 is started
            // again only when the registry call returns true, so after a failed call polling stays
            // stopped until another handler or timerStart starts it.
            timer1.Stop();

            if (disableToolStripMenuItem.Text == Properties.Resources.TextEnableQuikProtect)
            {
                // Errors collected by the balloon are dropped before the app is enabled again.
                if (activityBalloon != null && !activityBalloon.IsDisposed)
                    activityBalloon.clearErrorList();

                if (myRegSettings.enableQuikProtect() == true)
                {
                    BackupStatus(AppStatus.ENABLED);

                    disableToolStripMenuItem.Text = Properties.Resources.TextDisableQuikProtect;

                    timer1.Start();
                }
            }
            else if (disableToolStripMenuItem.Text == Properties.Resources.TextDisableQuikProtect)
            {
                // A false result from validation sets RunOnce to 1 and a true result sets it to 0.
                // The copy-now and recopy-all handlers use the same pattern.
                if (!validation())
                    myRegSettings.RunOnce = 1;
                else
                    myRegSettings.RunOnce = 0;

                // The prompt is shown before disableQuikProtect is called, whatever that call
                // later returns.
                if (myRegSettings.UserPrompts == 1)
                    userPrompt.showUserPrompt(Properties.Resources.TextMenuDisableQuikProtect);

                if (myRegSettings.disableQuikProtect() == true)
                {
                    BackupStatus(AppStatus.DISABLED);

                    disableToolStripMenuItem.Text = Properties.Resources.TextEnableQuikProtect;

                    timer1.Start();
                }
            }
        }
        private void openQuikProtectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Settings are reloaded before the form is shown. The form then always opens on HOME,
            // in the normal window state and not topmost.
            loadRegSettings();

            Show();

            //put us on the home panel
            CurrentView = MyViews.HOME;
            checkCurrentView(CurrentView);

            this.WindowState = FormWindowState.Normal;
            Refresh();

            this.TopMost = false;
        }

        /// <summary>
        /// When the user minimizes the app it will hide the application
        /// and show the notification balloon.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysTray_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the form, leaving only the tray icon, and starts timerVerifyTarget
            // if it isn't already running.
            if (FormWindowState.Minimized == this.WindowState)
            {
                if (!timerVerifyTarget.Enabled) timerVerifyTarget.Start();
                this.Hide();
            }
            if (FormWindowState.Maximized == this.WindowState)
            {
                // A maximized window is shown and placed by the same centering arithmetic as the
                // normal branch below. For right-to-left layouts the control panel is opened as
                // well.
                this.Show();
                int ScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                int ScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                int deltaX = ScreenWidth - this.Width;
                int deltaY = ScreenHeight - this.Height;

                this.DesktopLocation = new Point(deltaX / 2, deltaY / 2);

                //if the window is maximized (right after installing) and it's Hebrew/Arabic
                //we need to get the control panel popped up
                if (RTLLanguage == true)
                    openControlPanel();

            }
            // The form is centered on the primary screen. For example, a 1920x1080 screen and a
            // 640x480 form give deltaX 1280 and deltaY 600, so the location is (640, 300).
            // Returning to normal closes the right-to-left control panel.
            if (FormWindowState.Normal == this.WindowState)
            {
                int ScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                int ScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                int deltaX = ScreenWidth - this.Width;
                int deltaY = ScreenHeight - this.Height;

                this.DesktopLocation = new Point(deltaX / 2, deltaY / 2);

                //the window is back to normal, we need to close the control panel    
                if (RTLLanguage == true)
                    closeControlPanel();
            }

        }
        /// <summary>
        /// This is a plain pass-through to sTmpDocs with no checks on the value.
        /// </summary>
        public string tmpDocumentsFolder
        {
            get
            {
                return sTmpDocs;
            }
            set
            {
                sTmpDocs = value;
            }
        }
        private void BackupStatus(AppStatus myStatus)
        {
            // The status value only sets menu items, icon and logo; the service itself is not
            // called, except to read its status for ENABLED.
            switch (myStatus)
            {
                case frmMain.AppStatus.ENABLED:
                    // ENABLED does nothing at all unless getServiceStatus returns exactly
                    // "running". The Open menu item is enabled only while the form is hidden.
                    if (myRegSettings.getServiceStatus() == "running")
                    {
                        if (!this.Visible)
                            openQuikProtectToolStripMenuItem.Enabled = true;
                        disableToolStripMenuItem.Text = Properties.Resources.TextDisableQuikProtect;
                        disableToolStripMenuItem.Enabled = true;
                        pauseToolStripMenuItem.Text = Properties.Resources.TextPauseQuikProtect;
                        pauseToolStripMenuItem.Enabled = true;
                        reCopyAllToolStripMenuItem.Enabled = true;
                        backupNowToolStripMenuItem.Enabled = true;
                        showActivityToolStripMenuItem.Enabled = true;
                        sysTrayIcon.Text = "QuikProtect: " + Properties.Resources.TextStatusEnabled;
                        // The icon is compared by reference with the red entry, so a red error
                        // icon survives ENABLED updates. Only DISABLED or PAUSED, which set their
                        // icons unconditionally, replace it.
                        if ((Icon)systrayIconList[RED] != sysTrayIcon.Icon)
                        {
                            sysTrayIcon.Icon = (Icon)systrayIconList[BLUE];
                            picHomeCurrentStatus.Image = Properties.Resources.logoblue1;
                            picHomeCurrentStatus.Refresh();

                        }
                    }
                    break;
                case frmMain.AppStatus.DISABLED:
                    // Disabling leaves the disable item itself enabled, because its text now
                    // offers to enable again. Pause, copy-now and recopy-all are switched off.
                    disableToolStripMenuItem.Text = Properties.Resources.TextEnableQuikProtect;
                    pauseToolStripMenuItem.Text = Properties.Resources.TextPauseQuikProtect;
                    pauseToolStripMenuItem.Enabled = false;
                    reCopyAllToolStripMenuItem.Enabled = false;
                    backupNowToolStripMenuItem.Enabled = false;
                    sysTrayIcon.Text = "QuikProtect: " + Properties.Resources.TextStatusDisabled;
                    sysTrayIcon.Icon = (Icon)systrayIconList[GRAY];
                    picHomeCurrentStatus.Image = Properties.Resources.logogray1;
                    picHomeCurrentStatus.Refresh();
                    break;
                case frmMain.AppStatus.PAUSED:
                    // While paused the disable item is greyed out, so the app must be unpaused
                    // before it can be disabled.
                    pauseToolStripMenuItem.Text = Properties.Resources.TextUnPauseQuikProtect;
                    pauseToolStripMenuItem.Enabled = true;
                    disableToolStripMenuItem.Enabled = false;
                    reCopyAllToolStripMenuItem.Enabled = false;
                    backupNowToolStripMenuItem.Enabled = false;
                    sysTrayIcon.Text = "QuikProtect: " + Properties.Resources.TextPaused;
                    sysTrayIcon.Icon = (Icon)systrayIconList[YELLOW];
                    picHomeCurrentStatus.Image = Properties.Resources.logoyellow1;
                    picHomeCurrentStatus.Refresh();
                    break;
                // COPYING leaves the display unchanged; the copying display is handled in
                // timer1_Tick and AnimateIcon.
                case frmMain.AppStatus.COPYING:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// These wrappers let other classes suspend and resume the polling timer.
        /// </summary>
        public void timerStop()
        {
            timer1.Stop();
        }
        public void timerStart()
        {
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

            // When m_bVMResult is true the whole tick is skipped and the timer keeps running
            // unchanged.
            if (!m_bVMResult)
            {
                // The interval is set to 100 ms and the timer is stopped while the service is
                // polled. It is restarted only at the end of the minimized branch, so a tick while
                // the form isn't minimized leaves polling stopped until something calls
                // timer1.Start.
                timer1.Interval = 100;

                timer1.Stop();

                if (this.WindowState == FormWindowState.Minimized)
                {


                    // The menu text offers to hide activity when progress balloons are on, and to
                    // show it when they are off.
                    if (myRegSettings.ShowProgress == 1)
                    {
                        this.showActivityToolStripMenuItem.Text = Properties.Resources.TextHideActivity;
                    }
                    else
                    {
                        this.showActivityToolStripMenuItem.Text = Properties.Resources.TextShowActivity;
                    }
                    bool isPaused = false;
                    string result = string.Empty;
                    string errResult = string.Empty;
                    string errFields = string.Empty;
                    // Each check below is a separate if, so when several match the later one wins.
                    // For example, a status reply with "Pause=1" first tests for ENABLED, then
                    // ends as PAUSED.
                    string statusCheck = myRegSettings.sendServiceCommand("CopyEngineStatus");

                    string pauseResult = myRegSettings.sendServiceCommand("GetPauseState");
                    string fileName = string.Empty;

                    if ((statusCheck.Contains("status")) && (pauseResult.Contains("Pause=0")))
                    {
                        BackupStatus(AppStatus.ENABLED);
                    }

                    if (statusCheck.Contains("false"))
                    {
                        BackupStatus(AppStatus.DISABLED);
                    }


                    if (pauseResult.Contains("Pause=1"))
                    {
                        BackupStatus(AppStatus.PAUSED);
                        isPaused = true;
                    }

                    // The status is asked for a second time to read the file being copied, which
                    // is the text after the first newline. A remainder of exactly " \n" is treated
                    // as no file.
                    result = myRegSettings.sendServiceCommand("CopyEngineStatus");
                    if (result.Contains("\n"))
                    {
                        fileName = result.Substring(result.IndexOf('\n') + 1);
                        

                        
                        if (fileName == " \n")
                        {
                            fileName = String.Empty;
                        }
                    }

                    //COPYING NOW
                    if ((result.Contains("status = 1")) || (isPaused == true))
                    {
                        if ((Icon)systrayIconList[RED] != sysTrayIcon.Icon)
                        {
                            if (!isPaused)
                                sysTrayIcon.Text = "QuikProtect: " + Properties.Resources.TextCopying;

                            if (myRegSettings.ShowProgress == 1 && BalloonPause == false)
                            {
                                if (isPaused)
                                {
                                    string balloonMessage = Properties.Resources.TextPaused + "...";


                                    if (activityBalloon != null && activityBalloon.IsDisposed == false)
                                    {
                                        if (myRegSettings.ShowProgress == 1)
                                        {
                                            // The paused balloon is shown once per pause:
                                            // m_bPaused is set after the first pass even when
                                            // there is no file name, and it is cleared only when
                                            // unpausing succeeds in pauseToolStripMenuItem_Click.
                                            if (m_bPaused == false)
                                            {
                                                if (fileName != null && fileName != String.Empty)
                                                {
                                                    activityBalloon.message(balloonMessage + fileName, "paused");
                                                    activityBalloon.Visible = true;
                                                }

                                                m_bPaused = true;
                                            }
                                        }
                                        else
                                        {
                                            activityBalloon.Visible = false;
                                        }

                                        activityBalloon.Refresh();
                                    }
                                }
                                else
                                {
                                    string ballonText = Properties.Resources.TextCopying;

                                    string balloonMessage = ballonText + fileName;


                                    // Messages of 160 characters or more are shortened by
                                    // trimMessage to roughly 140 characters.
                                    if (balloonMessage.Length >= 160)
                                        balloonMessage = trimMessage(balloonMessage);


                                    if (activityBalloon != null && activityBalloon.IsDisposed == false)
                                    {
                                        if (myRegSettings.ShowProgress == 1)
                                        {
                                            activityBalloon.message(balloonMessage, "copy in progress");
                                            activityBalloon.Visible = true;
                                        }
                                        else
                                        {
                                            activityBalloon.Visible = false;
                                        }

                                        activityBalloon.Refresh();
                                    }
                                }

                            }

                            // AnimateIcon also runs while paused. It then skips the flashing
                            // because the icon is yellow, but it still disables the copy menu
                            // items.
                            AnimateIcon();
                        }
                    }
                    // Copy errors are not polled while paused. The error text is the part after
                    // the first newline, and it is trimmed only if it holds another newline.
                    if (isPaused == false)
                    {
                        errResult = myRegSettings.sendServiceCommand("GetLastCopyError");
                        if (errResult.Contains("\n"))
                        {
                            errFields = errResult.Substring(errResult.IndexOf('\n') + 1);

                            if (errFields.Contains("\n"))
                            {
                                errFields = errFields.Trim();
                            }
                        }
                        else
                        {
                            errFields = string.Empty;
                        }

                        //ERROR FOUND
                        if (errResult.Contains("status = 1"))
                        {
                            // cleanUp error here to get rid of status = 0 + error string
                            if (errFields.Contains("<!>"))
                            {
                                // Everything from the last "<" onward is cut away. For example,
                                // "disk full<!>" becomes "disk full".
                                errFields = errFields.Substring(0, errFields.LastIndexOf("<"));
                            }
                            //SUCCESS
                            if (errFields.Contains("<*>"))
                            {
                                // The "<*>" marker is removed and the halves are joined:
                                // "Copied<*> 12 files" becomes "Copied 12 files".
                                // ClearLastCopyError is sent only when the balloon exists and
                                // isn't disposed.
                                string first = errFields.Substring(0, errFields.IndexOf("<*>"));
                                string second = errFields.Substring(errFields.IndexOf("<*>") + 3);
                                string completeMessage = first + second;

                                this.reCopyAllToolStripMenuItem.Enabled = true;
                                this.backupNowToolStripMenuItem.Enabled = true;

                                if (activityBalloon != null)
                                {
                                    if (activityBalloon.IsDisposed == false)
                                    {
                                        activityBalloon.message(completeMessage, "copy complete");

                                        activityBalloon.Visible = true;
                                        myRegSettings.sendServiceCommand("ClearLastCopyError");
                                    }

                                    activityBalloon.Refresh();
                                }

                            }

                            else
                            {

                                // The list is emptied once it holds more than 10 entries, before
                                // the new one is added. It therefore never holds more than 11: at
                                // 11 it is cleared and restarts at 1.
                                if (copyErrorList.Count > 10)
                                {
                                    copyErrorList.Clear();
                                }

                                copyErrorList.Add(errFields);

                                // This red icon is the one that BackupStatus and AnimateIcon
                                // refuse to overwrite.
                                sysTrayIcon.Icon = (Icon)systrayIconList[RED];
                                sysTrayIcon.Text = Properties.Resources.TextQuikProtect + ": " + Properties.Resources.TextError;
                                picHomeCurrentStatus.Image = Properties.Resources.logored1;
                                picHomeCurrentStatus.Refresh();
                                if (errFields != null && errFields.Length > 0)
                                {
                                    string balloonMessage = String.Empty;

                                    balloonMessage = balloonMessage + errFields;
                                    if (balloonMessage.Length >= 160)
                                        balloonMessage = trimMessage(balloonMessage);

                                    if (activityBalloon != null && activityBalloon.IsDisposed == false)
                                    {
                                        activityBalloon.message(balloonMessage, "error1");

                                        // Errors are shown when progress balloons are on, or when
                                        // the message contains the backup target path, so target
                                        // problems appear even with progress off.
                                        // ClearLastCopyError is sent either way, so the service
                                        // stops reporting this error.
                                        if ((myRegSettings.ShowProgress == 1) || balloonMessage.Contains(backUpLocationTree1.SavePath))
                                        {

                                            activityBalloon.Visible = true;
                                            myRegSettings.sendServiceCommand("ClearLastCopyError");
                                        }
                                        else
                                        {
                                            activityBalloon.Visible = false;
                                            myRegSettings.sendServiceCommand("ClearLastCopyError");
                                        }
                                        activityBalloon.Refresh();

                                    }

                                }
                            }
                        }
                        else if ((errResult.Contains("status = 0")) &&
                                 (errFields != null && errFields != string.Empty && !errFields.Contains("<.>") && errFields != lastErrorMessage))
                        {
                            if (myRegSettings.ShowProgress == 1 && BalloonPause == false)
                            {
                                string ballonText = Properties.Resources.TextCopying;

                                string balloonMessage = ballonText + errFields;



                                if (balloonMessage.Length >= 160)
                                    balloonMessage = trimMessage(balloonMessage);
                                if (activityBalloon != null && activityBalloon.IsDisposed == false)
                                {
                                    if (myRegSettings.ShowProgress == 1)
                                    {
                                        activityBalloon.message(balloonMessage, "error0");

                                        activityBalloon.Visible = true;
                                        myRegSettings.sendServiceCommand("ClearLastCopyError");
                                    }
                                    else
                                    {
                                        activityBalloon.Visible = false;
                                        myRegSettings.sendServiceCommand("ClearLastCopyError");
                                    }

                                    activityBalloon.Refresh();
                                }
                            }

                            // The icon animates and lastErrorMessage is updated even when the
                            // balloon itself was suppressed.
                            AnimateIcon();

                            lastErrorMessage = errFields;
                        }
                    }

                    timer1.Start();


                }
            }
        }
        /// <summary>
        /// The middle of a long message is replaced with six dots so that both ends stay readable.
        /// For a 200-character message, total is 206 and half is (206-160)/2+10 = 33. The result
        /// keeps characters 0..66, adds "......", then keeps characters 133..199, for 140
        /// characters in all. An empty message returns empty.
        /// </summary>
        private string trimMessage(string fileName)
        {

            string trim = "......";

            int total = fileName.Length + trim.Length;

            int half = ((total - 160) / 2) + 10;

            string result = string.Empty;

            if (fileName != null && fileName != string.Empty)
            {
                result = fileName.Substring(0, (fileName.Length / 2) - half);
                result = result + trim + fileName.Substring(fileName.Length / 2 + half);

            }
            return result;

        }

        /// <summary>
        /// Use singular or plural time period labels depending on the hours drop-down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void drpHours_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items 0 and 1 of drpTimePeriod are relabeled singular when the value is exactly "1"
            // and plural otherwise. drpDays_SelectedIndexChanged does the same, so the labels
            // follow whichever drop-down changed last.
            drpHours.Refresh();

            if (drpHours.Text == "1")
            {
                drpTimePeriod.Items[0] = Properties.Resources.TextHour;
                drpTimePeriod.Items[1] = Properties.Resources.TextDay;
            }
            else
            {
                drpTimePeriod.Items[0] = Properties.Resources.TextHours;
                drpTimePeriod.Items[1] = Properties.Resources.TextDays;
            }
        }
        private void drpDays_SelectedIndexChanged(object sender, EventArgs e)
        {
            drpDays.Refresh();

            if (drpDays.Text == "1")
            {
                drpTimePeriod.Items[0] = Properties.Resources.TextHour;
                drpTimePeriod.Items[1] = Properties.Resources.TextDay;
            }
            else
            {
                drpTimePeriod.Items[0] = Properties.Resources.TextHours;
                drpTimePeriod.Items[1] = Properties.Resources.TextDays;
            }
        }
        /// <summary>
        /// Show help per panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Polling is paused while the help file is found and its viewer is started.
            timer1.Stop();

            string filename = String.Empty;
            String path = String.Empty;
            // Each view has its own page under the help folder next to the application.
            switch (CurrentView)
            {
                case MyViews.HOME:
                    filename = "home.html";
                    break;
                case MyViews.WHAT:
                    filename = "what.html";
                    break;
                case MyViews.WHERE:
                    filename = "where.html";
                    break;
                case MyViews.WHEN:
                    filename = "when.html";
                    break;
                case MyViews.OPTIONS:
                    filename = "options.html";
                    break;
                case MyViews.SUMMARY:
                    filename = "summary.html";
                    break;
                default:
                    break;
            }

            path = sApplicationPath + "\\help\\" + filename;
            // A view with no mapping leaves the file name empty, so the path names the help folder
            // itself. File.Exists returns false for a folder, so nothing opens in that case.
            if (File.Exists(path))
            {
                // The dialog runs on its own STA thread, so its modal loop doesn't block this
                // form. The path is handed to the thread as the Start argument.
                helpBrowserThread = new Thread(showHelpDialog);
                helpBrowserThread.SetApartmentState(ApartmentState.STA);
                helpBrowserThread.Start(path);
            }

            Refresh();

            timer1.Start();
        }

        private void showHelpDialog(Object URL)
        {

            // The argument is the help file path passed to Thread.Start. The browser is disposed
            // once its dialog closes.
            Browser myBrowser = new Browser();



            myBrowser.loadURL((string)URL);

            myBrowser.ShowDialog();
            myBrowser.Dispose();

        }

        private void copyChangesNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            timer1.Stop();

            if (activityBalloon != null && activityBalloon.IsDisposed == false)
                activityBalloon.clearErrorList();

            // This is the copy-changes run: RecopyAll is 0, where reCopyAllToolStripMenuItem_Click
            // sets it to 1. startRunOnce is called only when validation returns false.
            if (validation() == false)
            {
                myRegSettings.RecopyAll = 0;
                myRegSettings.RunOnce = 1;
                myRegSettings.startRunOnce();
            }
            else
                myRegSettings.RunOnce = 0;

            timer1.Start();

        }
        private void picFlyoutTab_Click(object sender, EventArgs e)
        {
            openControlPanel();
        }
        private void picFlyoutTab_MouseDown(object sender, MouseEventArgs e)
        {
            // The flyout tab images follow the pointer with three states: down, hover and up (on
            // leave). Each state has a right-to-left variant.
            if (RTLLanguage == true)
                picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_dn_rtl;
            else
                picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_dn;
        }
        private void picFlyoutTab_MouseHover(object sender, EventArgs e)
        {
            if (RTLLanguage == true)
                picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_ov_rtl;
            else
                picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_ov;
        }
        private void picFlyoutTab_MouseLeave(object sender, EventArgs e)
        {
            if (RTLLanguage == true)
                picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_up_rtl;
            else
                picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_up;
        }
        private void picLefttab_Click(object sender, EventArgs e)
        {
            // After the panel closes, checkCurrentView shows the view that closeControlPanel
            // chose, either HOME or SUMMARY.
            closeControlPanel();
            checkCurrentView(CurrentView);
        }
        private void picLefttab_MouseDown(object sender, MouseEventArgs e)
        {
            if (RTLLanguage == true)
                picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_dn_rtl;
            else
                picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_dn;
        }
        private void picLefttab_MouseHover(object sender, EventArgs e)
        {
            if (RTLLanguage == true)
                picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_ov_rtl;
            else
                picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_ov;
        }
        private void picLefttab_MouseLeave(object sender, EventArgs e)
        {
            if (RTLLanguage == true)
                picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_up_rtl;
            else
                picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_up;
        }
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Open is offered only while the form is minimized, which is the only state besides
            // Normal and Maximized.
            if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
            {
                openQuikProtectToolStripMenuItem.Enabled = false;
            }
            else
            {
                openQuikProtectToolStripMenuItem.Enabled = true;

            }

        }



        /// <summary>
        /// Pause the function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            if (pauseToolStripMenuItem.Text == Properties.Resources.TextPauseQuikProtect)
            {

                // The pause is trusted only after an "S_OK" reply and a follow-up GetPauseState
                // containing "Pause=1", asked 200 ms later. Otherwise the menu text stays as it
                // was.
                string result = myRegSettings.sendServiceCommand("PauseCopyEngine");

                if (result.Contains("S_OK"))
                {
                    Thread.Sleep(200);
                    string pauseResult = myRegSettings.sendServiceCommand("GetPauseState");

                    if (pauseResult.Contains("Pause=1"))
                    {
                        BackupStatus(AppStatus.PAUSED);
                        pauseToolStripMenuItem.Text = Properties.Resources.TextUnPauseQuikProtect;

                        if (myRegSettings.UserPrompts == 1)
                            userPrompt.showUserPrompt(Properties.Resources.TextMenuPausedQuikProtect);
                    }

                }
            }
            else
            {
                // Unpausing waits 500 ms, cuts the reply at its first carriage return
                // ("Pause=0\r\n" becomes "Pause=0") and requires an exact match. Clearing
                // m_bPaused lets the next pause show its balloon again.
                string result = myRegSettings.sendServiceCommand("UnPauseCopyEngine");
                if (result.Contains("S_OK"))
                {
                    Thread.Sleep(500);
                    string pauseResult = myRegSettings.sendServiceCommand("GetPauseState");

                    if (pauseResult.Contains("\r"))
                        pauseResult = pauseResult.Substring(0, pauseResult.IndexOf('\r'));

                    if (pauseResult == "Pause=0")
                    {
                        BackupStatus(AppStatus.ENABLED);
                        pauseToolStripMenuItem.Text = Properties.Resources.TextPauseQuikProtect;
                        m_bPaused = false;
                    }
                }
            }
            timer1.Start();

        }
        /// <summary>
        /// Leave the customize panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFlyOutFinished_Click(object sender, EventArgs e)
        {
            // Both searches run on myDocsPath, one for each resource folder name, before
            // loadBasicBackupList, so the list is built from the tree after they finish.
            customTreeView1.findInternetFiles(customTreeView1.myDocsPath, Properties.Resources.TextTemporaryInternetFiles);


            customTreeView1.findInternetFiles(customTreeView1.myDocsPath, Properties.Resources.TextTempFolder);

            loadBasicBackupList();

            // The navigation buttons are enabled again, then the customize panel is hidden.
            buttonControl("enable");

            this.pnlCustomizeBackup.Visible = false;

        }
        private void btnFlyOutFinished_MouseDown(object sender, MouseEventArgs e)
        {
            // These handlers swap the large button image for down, hover and up states.
            btnFlyOutFinished.BackgroundImage = Properties.Resources.mybutton_lrg_dn;
        }
        private void btnFlyOutFinished_MouseHover(object sender, EventArgs e)
        {
            btnFlyOutFinished.BackgroundImage = Properties.Resources.mybutton_lrg_ov;
        }
        private void btnFlyOutFinished_MouseLeave(object sender, EventArgs e)
        {
            btnFlyOutFinished.BackgroundImage = Properties.Resources.mybutton_lrg_up;
        }
        private void btnFlyOutFinished_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse returns to the hover image, since the pointer is still over the
            // button.
            btnFlyOutFinished.BackgroundImage = Properties.Resources.mybutton_lrg_ov;
        }



        /// <summary>
        /// Causes the systray icon to animate
        /// </summary>
        private void AnimateIcon()
        {
            // The copy menu items are disabled whenever this runs, even if no animation follows.
            backupNowToolStripMenuItem.Enabled = false;
            reCopyAllToolStripMenuItem.Enabled = false;
            // There is no flashing over the red error icon or the yellow paused icon. Otherwise
            // the icon flashes green then blue twice, with 50 ms sleeps, which blocks the calling
            // thread for about 200 ms before it settles on blue with the enabled text.
            if ((Icon)systrayIconList[RED] != sysTrayIcon.Icon && (Icon)systrayIconList[YELLOW] != sysTrayIcon.Icon)
            {
                for (int i = 2; i > 0; i--)
                {
                    sysTrayIcon.Icon = (Icon)systrayIconList[GREEN];
                    picHomeCurrentStatus.Image = Properties.Resources.logogreen1;
                    picHomeCurrentStatus.Refresh();
                    System.Threading.Thread.Sleep(50);
                    sysTrayIcon.Icon = (Icon)systrayIconList[BLUE];
                    picHomeCurrentStatus.Image = Properties.Resources.logoblue1;
                    picHomeCurrentStatus.Refresh();
                    System.Threading.Thread.Sleep(50);
                }
                sysTrayIcon.Icon = (Icon)systrayIconList[BLUE];
                picHomeCurrentStatus.Image = Properties.Resources.logoblue1;
                picHomeCurrentStatus.Refresh();
                sysTrayIcon.Text = Properties.Resources.TextQuikProtect + ": " + Properties.Resources.TextStatusEnabled;
            }

        }

        private void reCopyAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            timer1.Stop();

            //insert this to clear the text of the balloon or it will reappear on the next
            //timer "tick".

            if (activityBalloon != null && activityBalloon.IsDisposed == false)
            {
                activityBalloon.clearErrorList();
                activityBalloon.message(string.Empty, string.Empty);
                activityBalloon.Visible = false;
            }
            // This differs from copyChangesNowToolStripMenuItem_Click only in setting RecopyAll to
            // 1 and in blanking and hiding the balloon first.
            if (validation() == false)
            {
                myRegSettings.RecopyAll = 1;
                myRegSettings.RunOnce = 1;
                myRegSettings.startRunOnce();
            }
            else
                myRegSettings.RunOnce = 0;


            timer1.Start();


        }
        private void PaintPanelBorders(object sender, PaintEventArgs e)
        {
            // This is a shared paint handler, and the sender is cast to Panel, so it must only be
            // attached to Panel Paint events. A 2-pixel gray rectangle is drawn over the panel's
            // full bounds.
            Panel currentPanel = (Panel)sender;
            // A new brush and pen are created on every paint of every panel that uses this
            // handler, and disposed once the border is drawn.
            panelBrush = new SolidBrush(Color.FromArgb(171, 169, 170));
            panelPen = new Pen(panelBrush, 2);
            e.Graphics.DrawRectangle(panelPen, new Rectangle(0, 0, currentPanel.Width, currentPanel.Height));
            panelPen.Dispose();
            panelBrush.Dispose();
            base.OnPaint(e);
        }
    }
}
