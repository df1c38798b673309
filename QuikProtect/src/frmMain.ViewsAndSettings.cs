/*
 * Drives the main window's page navigation, button images and the scheduling and revision settings
 * that are moved between the form's controls and the Settings object in myRegSettings.
 * checkCurrentView switches the visible panel, sets the wizard button labels and the selected-page
 * flags, and calls validation() to show or hide the error label and control panel. loadRegSettings
 * builds myRegSettings, copies its values into the controls and then calls checkCurrentView.
 * saveRegSettings reads them back through helpers that convert between minute counts, hour or day
 * counts, 12-hour clock strings and a DaysOfWeek flag set. btnClose_Click ties these together when
 * the window is closed.
 */
using System;
using System.Drawing;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ServiceProcess;
using TreeViewMS;

namespace QuikProtect
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        #region UI Interaction Methods

        /// <summary>
        /// Shared hover handler that swaps the sender's background to its hover image; the match is
        /// by control name, so a button whose name is not listed gets no image change. validation()
        /// is run first, so hovering also refreshes the error state.
        /// </summary>
        private void Button_MouseHover(object sender, System.EventArgs e)
        {

            validation();

            System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;

            switch (btn.Name.ToString())
            {

                case "btnCustomize":
                    btnCustomize.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_ov;
                    break;

                case "btnStart":
                    btnStart.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_ov;
                    break;

                case "btnAddFolders":
                    btnAddFolders.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_ov;
                    break;

                case "btnClose":
                    btnClose.BackgroundImage = global::QuikProtect.Properties.Resources.sysBtnOvr;
                    break;

                case "btnHelp":
                    btnHelp.BackgroundImage = global::QuikProtect.Properties.Resources.help_ov;
                    break;
            }

        }

        /// <summary>
        /// Shows the pressed image for the button under the mouse, chosen by the same name match as
        /// the hover handler.
        /// </summary>
        private void Button_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;

            switch (btn.Name.ToString())
            {

                case "btnCustomize":
                    btnCustomize.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_dn;
                    break;

                case "btnStart":
                    btnStart.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_dn;
                    break;

                case "btnAddFolders":
                    btnAddFolders.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_dn;
                    break;

                case "btnClose":
                    btnClose.BackgroundImage = global::QuikProtect.Properties.Resources.sysBtnDwn;
                    break;

                case "btnHelp":
                    btnHelp.BackgroundImage = global::QuikProtect.Properties.Resources.help_dn;
                    break;
            }

        }

        /// <summary>
        /// Restores each button's resting image when the pointer leaves.
        /// </summary>
        private void Button_MouseLeave(object sender, System.EventArgs e)
        {

            System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;

            switch (btn.Name.ToString())
            {
                case "btnCustomize":
                    btnCustomize.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
                    break;

                case "btnStart":
                    btnStart.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
                    break;

                case "btnAddFolders":
                    btnAddFolders.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
                    break;

                case "btnClose":
                    btnClose.BackgroundImage = global::QuikProtect.Properties.Resources.sysBtnUP;
                    break;

                case "btnHelp":
                    btnHelp.BackgroundImage = global::QuikProtect.Properties.Resources.help_up;
                    break;
            }

        }

        /// <summary>
        /// Returns a released button to its hover image, since the pointer is still over it.
        /// btnCustomize and btnStart only do this while the error label is hidden. btnClose has no
        /// case here, so it keeps its pressed image until the pointer leaves.
        /// </summary>
        private void Button_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;
            switch (btn.Name.ToString())
            {

                case "btnCustomize":
                    if (!this.lblErrorResults.Visible)
                    {
                        btnCustomize.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_ov;
                    }
                    break;

                case "btnStart":
                    if (!this.lblErrorResults.Visible)
                    {
                        btnStart.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_ov;
                    }
                    break;

                case "btnAddFolders":
                    btnAddFolders.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_ov;
                    break;

                case "btnHelp":
                    btnHelp.BackgroundImage = global::QuikProtect.Properties.Resources.help_ov;
                    break;

            }

        }

        /// <summary>
        /// Switches the main area to the requested page. For each page it shows that panel, sets
        /// the Start and Customize button captions and visibility, and sets the selected-page
        /// flags. On HOME all flags are false; on each other page only its own flag is true.
        /// prevButtonClick records the page shown. The wait cursor covers the switch, and
        /// validation() runs again once the switch is done.
        /// </summary>
        private void checkCurrentView(frmMain.MyViews CurrentView)
        {

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string serviceStatus;
            switch (CurrentView)
            {
                // The home page shows Start only when the service reports "stopped"; otherwise the
                // button is hidden, because the service is already active.
                case MyViews.HOME:
                    this.loadHomePage();

                    //We should make sure that the Service Status is
                    //Updated before we check it.
                    timer1.Stop();
                    serviceStatus = myRegSettings.getServiceStatus();
                    timer1.Start();

                    if (serviceStatus == "stopped")
                    {
                        //Then we need to allow users to turn it on again.
                        btnStart.Text = Properties.Resources.TextFinish;
                        btnStart.Enabled = true;
                        btnStart.Visible = true;
                    }
                    else
                    {
                        btnStart.Enabled = false;
                        btnStart.Visible = false;
                    }

                    btnCustomize.Text = Properties.Resources.TextCustomize;
                    btnCustomize.Visible = true;

                    bWhatClicked = false;
                    bWhereClicked = false;
                    bWhenClicked = false;
                    bSummaryClicked = false;
                    bAdvSettingsClicked = false;

                    this.ResetNavButtons();
                    this.prevButtonClick = CurrentView;

                    this.pnlHomePage.BringToFront();
                    this.pnlHomePage.Visible = true;


                    // A true result from validation() marks an error: the error label is shown and
                    // the control panel is opened if strPanelState says it is closed. A false
                    // result hides the label and closes an open panel, so the panel state follows
                    // the error state.
                    if (validation() == true)
                    {

                        this.lblErrorResults.Visible = true;

                        if (strPanelState == "closed")
                        {
                            openControlPanel();
                        }
                    }
                    else
                    {

                        this.lblErrorResults.Visible = false;

                        if (strPanelState == "opened")
                        {
                            closeControlPanel();


                        }

                    }
                    this.Refresh();
                    break;

                case MyViews.WHAT:
                    // The page list is reloaded each time the What page is opened, before its
                    // panel is shown.
                    this.loadBasicBackupList();

                    // Right-to-left languages use mirrored nav images; the same choice is made for
                    // every page below.
                    if (RTLLanguage == true)
                    {
                        lblBackUpWhatBtn.Image = global::QuikProtect.Properties.Resources.WhatNavButton_sel_rtl;
                    }
                    else
                    {
                        lblBackUpWhatBtn.Image = global::QuikProtect.Properties.Resources.WhatNavButton_sel;
                    }
                    lblBackUpWhatBtn.ForeColor = System.Drawing.Color.White;
                    lblBackUpWhatBtn.Refresh();

                    this.ResetNavButtons();
                    btnStart.Text = Properties.Resources.TextNext;
                    btnStart.Enabled = true;
                    btnStart.Visible = true;
                    btnCustomize.Text = Properties.Resources.TextPrevious;
                    // Customize is labelled Previous but hidden here, because What is the first
                    // wizard step and has nothing before it.
                    btnCustomize.Visible = false;

                    this.pnlBackUpWhatMain.Visible = true;
                    this.pnlBackUpWhatMain.BringToFront();
                    this.pnlBackupSummary.Visible = false;

                    this.Refresh();

                    bWhatClicked = true;
                    bWhereClicked = false;
                    bWhenClicked = false;
                    bSummaryClicked = false;
                    bAdvSettingsClicked = false;
                    this.prevButtonClick = CurrentView;
                    break;

                case MyViews.WHERE:
                    if (RTLLanguage == true)
                    {
                        lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_sel_rtl;
                    }
                    else
                    {
                        lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_sel;
                    }
                    lblBackUpWhereBtn.ForeColor = System.Drawing.Color.White;
                    lblBackUpWhereBtn.Refresh();

                    this.ResetNavButtons();
                    btnStart.Text = Properties.Resources.TextNext;
                    btnStart.Enabled = true;
                    btnStart.Visible = true;
                    btnCustomize.Text = Properties.Resources.TextPrevious;
                    btnCustomize.Enabled = true;
                    btnCustomize.Visible = true;

                    this.pnlBackUpWhereMain.Visible = true;
                    this.pnlBackUpWhereMain.BringToFront();
                    this.pnlBackupSummary.Visible = false;

                    this.Refresh();

                    bWhatClicked = false;
                    bWhereClicked = true;
                    bWhenClicked = false;
                    bSummaryClicked = false;
                    bAdvSettingsClicked = false;

                    this.prevButtonClick = CurrentView;

                    this.Refresh();

                    break;

                case MyViews.WHEN:

                    if (RTLLanguage == true)
                    {
                        lblBackupWhenBtn.Image = global::QuikProtect.Properties.Resources.WhenNavButton_sel_rtl;
                    }
                    else
                    {
                        lblBackupWhenBtn.Image = global::QuikProtect.Properties.Resources.WhenNavButton_sel;
                    }

                    lblBackupWhenBtn.ForeColor = System.Drawing.Color.White;
                    lblBackupWhenBtn.Refresh();

                    this.ResetNavButtons();
                    btnStart.Text = Properties.Resources.TextNext;
                    btnStart.Enabled = true;
                    btnStart.Visible = true;
                    btnCustomize.Text = Properties.Resources.TextPrevious;
                    btnCustomize.Enabled = true;
                    btnCustomize.Visible = true;

                    this.pnlBackUpWhenMain.BringToFront();
                    this.pnlBackUpWhenMain.Visible = true;
                    // The copy-on-save radio is relabelled from resources each time this page is
                    // shown.
                    this.radCopyOnSave.Text = Properties.Resources.TextCopyOnChange;
                    this.pnlBackupSummary.Visible = false;

                    this.Refresh();
                    bWhatClicked = false;
                    bWhereClicked = false;
                    bWhenClicked = true;
                    bSummaryClicked = false;
                    bAdvSettingsClicked = false;
                    this.prevButtonClick = CurrentView;
                    break;

                case MyViews.SUMMARY:
                    if (RTLLanguage == true)
                    {
                        lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_sel_rtl;
                    }
                    else
                    {
                        lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_sel;
                    }
                    lblBackUpSummaryBtn.ForeColor = System.Drawing.Color.White;
                    lblBackUpSummaryBtn.Refresh();

                    this.ResetNavButtons();
                    // Summary leaves the Start and Customize captions as they were; only their
                    // visibility and enabled state are set here.
                    btnStart.Enabled = true;
                    btnStart.Visible = true;
                    btnCustomize.Enabled = true;
                    btnCustomize.Visible = true;

                    // The summary text is rebuilt before its panel is brought to the front.
                    this.loadSummaryPage();
                    this.pnlBackupSummary.Visible = true;
                    this.pnlBackupSummary.BringToFront();

                    this.Cursor = Cursors.WaitCursor;
                    // The Where panel is sent behind the summary and made visible only while
                    // backUpLocationTree1.checkTarget is read into TargetVerified. It is then
                    // hidden again, so the summary stays the page on screen.
                    pnlBackUpWhereMain.SendToBack();
                    pnlBackUpWhereMain.Visible = true;
                    TargetVerified = backUpLocationTree1.checkTarget;
                    pnlBackUpWhereMain.Visible = false;
                    this.Cursor = Cursors.Default;
                    this.Refresh();

                    bWhatClicked = false;
                    bWhereClicked = false;
                    bWhenClicked = false;
                    bSummaryClicked = true;
                    bAdvSettingsClicked = false;
                    this.prevButtonClick = CurrentView;
                    break;

                case MyViews.OPTIONS:
                    if (RTLLanguage == true)
                    {
                        lblAdvSettingsBtn.Image = global::QuikProtect.Properties.Resources.AdvSetNavButton_sel_rtl;
                    }
                    else
                    {
                        lblAdvSettingsBtn.Image = global::QuikProtect.Properties.Resources.AdvSetNavButton_sel;
                    }
                    lblAdvSettingsBtn.ForeColor = System.Drawing.Color.White;
                    lblAdvSettingsBtn.Refresh();

                    this.ResetNavButtons();
                    btnStart.Text = Properties.Resources.TextNext;
                    btnStart.Enabled = true;
                    btnStart.Visible = true;
                    btnCustomize.Text = Properties.Resources.TextPrevious;
                    btnCustomize.Enabled = true;
                    btnCustomize.Visible = true;

                    this.pnlBackupOptions.Visible = true;
                    this.pnlBackupOptions.BringToFront();
                    this.pnlBackupSummary.Visible = false;

                    this.Refresh();

                    bWhatClicked = false;
                    bWhereClicked = false;
                    bWhenClicked = false;
                    bSummaryClicked = false;
                    bAdvSettingsClicked = true;
                    this.prevButtonClick = CurrentView;
                    break;
            }

            this.Cursor = Cursors.Default;
            this.validation();
        }
        /// <summary>
        /// Lets a left-button drag on a control move the borderless form. Releasing the mouse
        /// capture and posting a caption hit-test button-down makes Windows run its normal
        /// title-bar move.
        /// </summary>
        private void moveForm_Event(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                try
                {
                    ReleaseCapture();
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
                catch (TypeLoadException)
                {
                    // DllNotFoundException and EntryPointNotFoundException both derive from
                    // TypeLoadException, so a failed native call lands here and MoveLoop.Run(this)
                    // is used instead.
                    MoveLoop.Run(this);
                }
            }
        }

        /// <summary>
        /// Closes the main window. The refresh timer is stopped for the whole routine and restarted
        /// at the end. lblBackupSummary_Click runs first, before the state is checked.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            timer1.Stop();
            lblBackupSummary_Click(sender, null);

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


            #region minimize to systray
            // With no validation error, the service must be running before the window may close. A
            // stopped service is enabled and then polled up to 5 times, one second apart, so this
            // can block the UI for about five seconds. If it is still not "running" after that,
            // nothing below runs and the window stays open.
            if (validation() == false)
            {
                string status = myRegSettings.getServiceStatus();
                int retries = 5;
                if (status == "stopped")
                {
                    myRegSettings.enableQuikProtect();
                    for (; retries > 0 && status == "stopped"; retries--)
                    {
                        System.Threading.Thread.Sleep(1000);
                        status = myRegSettings.getServiceStatus();
                    }
                }

                if (status == "running")
                {
                    // checkForChanges sets SettingsChanged. On Yes the settings are finished and
                    // saved; on No the GUI is reset to the saved values; on Cancel the window
                    // stays open. In every case the change flags are cleared afterwards.
                    checkForChanges();
                    if (SettingsChanged == true)
                    {
                        DialogResult dr = System.Windows.Forms.MessageBox.Show(Properties.Resources.TextSaveSettingsPrompt, Properties.Resources.TextCloseQuikProtect, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Information);
                        this.Refresh();

                        if (dr == System.Windows.Forms.DialogResult.Yes)
                        {
                            finishRoutine();
                            closeMainWindow();
                        }
                        if (dr == System.Windows.Forms.DialogResult.No)
                        {
                            resetGuiSettings();
                            closeMainWindow();
                        }
                    }
                    else
                    {
                        closeMainWindow();
                    }
                    SettingsChanged = false;
                    resetChangeVariables();
                }
            }

            #endregion
            else
            {

                // When validation reports an error, the user is warned and may still close on Yes;
                // the service is not started on this path.
                DialogResult dr = System.Windows.Forms.MessageBox.Show(Properties.Resources.TextMinimizeWarning, Properties.Resources.TextCloseQuikProtect, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    closeMainWindow();
                }
            }
            this.Refresh();
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.timer1.Start();
        }
        #endregion
        #region Settings Methods
        /// <summary>
        /// Turns the revision controls into the count to store. No revisions gives 0. Save
        /// revisions gives the chosen list value, for example "5" gives 5. An empty selected entry
        /// falls back to 0 and switches the radio to no revisions. If nothing is selected, the
        /// count already in myRegSettings is returned; this is the case loadRegSettings creates
        /// when the saved count is not a list entry. Convert.ToUInt32 throws on non-numeric text,
        /// which saveRegSettings catches.
        /// </summary>
        private uint getMaxRevisions()
        {
            uint maxRevisions = 0;
            if (radNoRevisions.Checked == true)
            {
                maxRevisions = 0;
            }
            if (radSaveRevisions.Checked == true)
            {
                if (drpMaxRevisions.SelectedItem != null)
                {
                    if (drpMaxRevisions.SelectedItem.ToString() == string.Empty)
                    {
                        maxRevisions = 0;
                        radNoRevisions.Checked = true;
                    }
                    else
                    {
                        maxRevisions = Convert.ToUInt32(drpMaxRevisions.SelectedItem.ToString());
                    }
                }
                else
                {
                    // A saved count that is not in the list is kept.
                    maxRevisions = myRegSettings.MaxRevisions;
                }
            }
            return maxRevisions;
        }
        /// <summary>
        /// Builds a new Settings object, creates and loads its options in that order, and copies
        /// every value into the controls. Splash updates are skipped when the splash is null or
        /// already disposed. It ends by redrawing the current page, so the page reflects the loaded
        /// values.
        /// </summary>
        private void loadRegSettings()
        {
            if ((mySplash != null) && !mySplash.IsDisposed)
            {
                this.mySplash.loadstatus(Properties.Resources.SplashStatusLoadRegistry);
            }
            myRegSettings = new Settings();
            myRegSettings.CreateRegOptions();
            myRegSettings.LoadRegOptions();
            // An empty target path leaves the location tree's path untouched.
            if (myRegSettings.TargetPath != string.Empty)
            {
                if ((mySplash != null) && !mySplash.IsDisposed)
                {
                    this.mySplash.loadstatus(Properties.Resources.SplashStatusCheckingTarget);
                }
                this.backUpLocationTree1.SavePath = myRegSettings.TargetPath;
                this.backUpLocationTree1.txtSavePath.Text = myRegSettings.TargetPath;
            }

            // A saved count found in the list is selected. Otherwise the selection is cleared and
            // the number is put in the text box, where getMaxRevisions later picks it up through
            // myRegSettings.MaxRevisions.
            if (myRegSettings.MaxRevisions > 0)
            {
                this.radSaveRevisions.Checked = true;
                this.drpMaxRevisions.Text = string.Empty;
                bool itemfound = false;
                for (int i = 0; i < drpMaxRevisions.Items.Count; i++)
                {
                    drpMaxRevisions.Items[i].ToString();
                    if (drpMaxRevisions.Items[i].ToString() == myRegSettings.MaxRevisions.ToString())
                    {
                        drpMaxRevisions.SelectedItem = myRegSettings.MaxRevisions.ToString();
                        drpMaxRevisions.Select();
                        drpMaxRevisions.Refresh();
                        itemfound = true;
                        break;
                    }
                }
                if (!itemfound)
                {
                    drpMaxRevisions.SelectedIndex = -1;
                    drpMaxRevisions.Text = myRegSettings.MaxRevisions.ToString();
                }
            }
            else
            {
                this.radNoRevisions.Checked = true;
            }
            if (myRegSettings.RecopyAll == 1)
            {
                reCopyAllToolStripMenuItem.Checked = true;
            }
            else
            {
                reCopyAllToolStripMenuItem.Checked = false;
            }

            #region checkTimesAndDays

            // CheckTime is in minutes after midnight. For example, 810 becomes {"1","30",PM},
            // which is rebuilt as "1:30" below to match a drpOnTheHour entry.
            string[] time = convertTime((int)myRegSettings.CheckTime);
            // Days are saved only with a time, which may be 0 for midnight.
            if (myRegSettings.CheckDays != 0)
            {
                string clocktime = time[0].ToString() + ":" + time[1].ToString();

                drpOnTheHour.SelectedItem = clocktime;
                drpAmPm.SelectedItem = time[2].ToString();

                // The day check boxes are set from the saved flags before the on-day radio is
                // checked.
                getDays(Convert.ToInt32(myRegSettings.CheckDays));
                radCheckOnDay.Checked = true;
            }

            if (myRegSettings.CopyOnSave == 1)
            {
                this.radCopyOnSave.Checked = true;
            }
            else
            {
                this.radCopyOnSave.Checked = false;
            }

            // CheckEveryXmin is a minute count. Below 1440 it is shown in hours, from 1440 up in
            // days. For example, 180 gives "3" hours and 2880 gives "2" days; exactly 60 or 1440
            // uses the singular label. A value under 60 gives 0 hours.
            if (myRegSettings.CheckEveryXmin != 0)
            {
                int i = 0;
                int j = 0;
                j = (int)myRegSettings.CheckEveryXmin;

                i = getHoursOrDays((int)myRegSettings.CheckEveryXmin);
                //check to see if it's a day value or a minute value...
                radCheckAtTime.Checked = true;
                if (j < 1440)
                {
                    this.drpHours.Visible = true;
                    this.drpHours.SelectedItem = i.ToString();
                    this.drpDays.Visible = false;
                    if (j == 60)
                    {
                        this.drpTimePeriod.Text = Properties.Resources.TextHour;
                    }
                    else
                    {
                        this.drpTimePeriod.Text = Properties.Resources.TextHours;
                    }
                }
                if (j >= 1440)
                {
                    this.drpDays.Visible = true;
                    this.drpDays.SelectedItem = i.ToString();
                    this.drpHours.Visible = false;

                    if (j == 1440)
                    {
                        this.drpTimePeriod.Text = Properties.Resources.TextDay;
                    }
                    else
                    {
                        this.drpTimePeriod.Text = Properties.Resources.TextDays;
                    }
                }
            }
            // With no schedule saved, copy-on-save is chosen, so one schedule radio is always
            // selected after loading.
            if ((radCheckOnDay.Checked == false) && (radCheckAtTime.Checked == false) && (radCopyOnSave.Checked == false))
            {
                radCopyOnSave.Checked = true;
            }

            // The menu text acts as the show-progress flag: when progress is shown it offers
            // "hide", and saveRegSettings reads the text back.
            if (myRegSettings.ShowProgress == 1)
            {
                this.showActivityToolStripMenuItem.Text = Properties.Resources.TextHideActivity;
            }
            else
            {
                this.showActivityToolStripMenuItem.Text = Properties.Resources.TextShowActivity;
            }

            checkCurrentView(CurrentView);
            #endregion

        }
        /// <summary>
        /// Copies the controls into myRegSettings and saves them, returning the result of
        /// SaveRegOptions. Any exception gives false, with details shown only when debugging is
        /// set. For example, a blank hour or day text makes Convert.ToInt32 throw, and so does a
        /// null time or AM/PM selection while the on-day radio is checked. strComputerName is read
        /// but not used below.
        /// </summary>
        private bool saveRegSettings()
        {
            string strComputerName = System.Environment.MachineName;

            try
            {
                this.myRegSettings.TargetPath = this.backUpLocationTree1.SavePath;
                this.myRegSettings.TargetUser = this.backUpLocationTree1.targetUser;
                this.myRegSettings.TargetPassword = this.backUpLocationTree1.targetPass;
                this.myRegSettings.MaxRevisions = getMaxRevisions();

                //CheckOnCopy
                if (this.radCopyOnSave.Checked == true)
                {
                    this.myRegSettings.CopyOnSave = 1;
                }
                else
                {
                    this.myRegSettings.CopyOnSave = 0;
                }


                //CheckEveryXmin
                if (this.radCheckAtTime.Checked == true)
                {
                    int i;

                    if ((this.drpTimePeriod.Text == Properties.Resources.TextHours) || (this.drpTimePeriod.Text == Properties.Resources.TextHour))
                    {
                        i = getMinutes(Convert.ToInt32(this.drpHours.Text), Properties.Resources.TextHours);
                        this.myRegSettings.CheckEveryXmin = Convert.ToUInt32(i);
                    }
                    if ((this.drpTimePeriod.Text == Properties.Resources.TextDays) || (this.drpTimePeriod.Text == Properties.Resources.TextDay))
                    {
                        i = getMinutes(Convert.ToInt32(this.drpDays.Text), Properties.Resources.TextDays);
                        this.myRegSettings.CheckEveryXmin = Convert.ToUInt32(i);
                    }

                }
                else
                {
                    this.myRegSettings.CheckEveryXmin = 0;
                }

                //CheckDays and CheckTime
                if (this.radCheckOnDay.Checked == true)
                {
                    this.myRegSettings.CheckDays = (uint)getDays();
                    this.myRegSettings.CheckTime = (uint)convertTime(this.drpOnTheHour.SelectedItem.ToString(), this.drpAmPm.SelectedItem.ToString());
                }
                else
                {
                    this.myRegSettings.CheckDays = 0;
                    this.myRegSettings.CheckTime = 0;

                }

                //FilterFile
                if (myRegSettings.FilterFile == null)
                {
                    this.myRegSettings.FilterFile = sApplicationPath + @"\settings\filter.qp";

                }
                if (myRegSettings.FilterFile == string.Empty)
                {
                    this.myRegSettings.FilterFile = sApplicationPath + @"\settings\filter.qp";
                }
                //SourceFile
                if (myRegSettings.SourceFile == null)
                {
                    this.myRegSettings.SourceFile = sApplicationPath + @"\settings\source.qp";
                }
                if (myRegSettings.SourceFile == string.Empty)
                {
                    this.myRegSettings.SourceFile = sApplicationPath + @"\settings\source.qp";
                }
                //LogFilePath
                if (myRegSettings.LogFilePath == null)
                {
                    myRegSettings.LogFilePath = sApplicationPath + @"\settings\LogFile.txt";
                }
                if (myRegSettings.LogFilePath == string.Empty)
                {
                    myRegSettings.LogFilePath = sApplicationPath + @"\settings\LogFile.txt";
                }

                if (showActivityToolStripMenuItem.Text == Properties.Resources.TextHideActivity)
                {
                    myRegSettings.ShowProgress = 1;
                }
                else
                {
                    myRegSettings.ShowProgress = 0;
                }
                bool retval = this.myRegSettings.SaveRegOptions();
                return retval;

            }
            catch (Exception ex)
            {
                if (debugging)
                {
                    MessageBox.Show(ex.ToString());
                }
                return false;

            }
        }
        /// <summary>
        /// Inverse of getMinutes, using integer division. For example, 150 gives 2 hours, 1440
        /// gives 1 day and 4000 gives 2 days. Values below 60 give 0.
        /// </summary>
        private int getHoursOrDays(int value)
        {
            int i = 0;
            if ((value >= 60) && (value < 1440))
            {
                i = value / 60;
            }
            if (value >= 1440)
            {
                i = value / 60 / 24;
            }
            return i;
        }
        /// <summary>
        /// Converts a count and its unit label to minutes, for example 3 hours to 180 and 2 days to
        /// 2880. A label that is neither unit gives 0.
        /// </summary>
        private int getMinutes(int value, string itemType)
        {

            int i = 0;
            if (itemType == Properties.Resources.TextHour || itemType == Properties.Resources.TextHours)
            {

                i = value * 60;
            }
            if (itemType == Properties.Resources.TextDay || itemType == Properties.Resources.TextDays)
            {

                i = value * 24 * 60;
            }
            return i;

        }

        /// <summary>
        /// Rebuilds the myDays flag set from the seven check boxes and returns it as an int. For
        /// example, Monday and Wednesday checked gives Mon|Wed, and none checked gives 0.
        /// </summary>
        private int getDays()
        {
            int i = 0;
            this.myDays = 0;
            if (this.chkSunday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Sun;
            }
            if (this.chkMonday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Mon;
            }
            if (this.chkTuesday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Tue;
            }
            if (this.chkWednesday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Wed;
            }
            if (this.chkThursday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Thu;
            }
            if (this.chkFriday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Fri;
            }
            if (this.chkSaturday.Checked == true)
            {
                this.myDays |= frmMain.DaysOfWeek.Sat;
            }
            i = (int)this.myDays;
            return i;
        }
        /// <summary>
        /// Sets myDays from a stored flag value and checks the box of each day present. It never
        /// unchecks, so boxes for absent days keep their current state.
        /// </summary>
        private void getDays(int days)
        {
            this.myDays = (frmMain.DaysOfWeek)days;

            if ((this.myDays & frmMain.DaysOfWeek.Sun) == frmMain.DaysOfWeek.Sun)
            {
                this.chkSunday.Checked = true;
            }
            if ((this.myDays & frmMain.DaysOfWeek.Mon) == frmMain.DaysOfWeek.Mon)
            {
                this.chkMonday.Checked = true;
            }
            if ((this.myDays & frmMain.DaysOfWeek.Tue) == frmMain.DaysOfWeek.Tue)
            {
                this.chkTuesday.Checked = true;
            }
            if ((this.myDays & frmMain.DaysOfWeek.Wed) == frmMain.DaysOfWeek.Wed)
            {
                this.chkWednesday.Checked = true;
            }
            if ((this.myDays & frmMain.DaysOfWeek.Thu) == frmMain.DaysOfWeek.Thu)
            {
                this.chkThursday.Checked = true;
            }
            if ((this.myDays & frmMain.DaysOfWeek.Fri) == frmMain.DaysOfWeek.Fri)
            {
                this.chkFriday.Checked = true;
            }
            if ((this.myDays & frmMain.DaysOfWeek.Sat) == frmMain.DaysOfWeek.Sat)
            {
                this.chkSaturday.Checked = true;
            }

        }
        /// <summary>
        /// Turns "h:mm" plus an AM/PM label into minutes after midnight. For example, "1:30" PM
        /// gives 810, "12:00" PM gives 720 and "12:15" AM gives 15. Empty time text gives 0, as
        /// does a label matching neither AM nor PM. Text without a colon throws, and
        /// saveRegSettings catches that.
        /// </summary>
        private int convertTime(string time, string ampm)
        {
            int i = 0;
            int hours = 0;
            int minutes = 0;
            if (time != string.Empty)
            {

                string[] words = time.Split(':');
                hours = Convert.ToInt32(words[0]);
                minutes = Convert.ToInt32(words[1]);
                if (ampm == Properties.Resources.TextAM)
                {
                    // 12 AM is midnight, the start of the day.
                    i = ((hours % 12) * 60) + minutes;
                }
                if (ampm == Properties.Resources.TextPM)
                {
                    if ((hours == 12))
                    {
                        i = (hours * 60) + minutes;
                    }
                    else
                    {
                        i = ((hours + 12) * 60) + minutes;
                    }
                }

            }
            return i;
        }
        /// <summary>
        /// Inverse of the string overload: returns {hour 1-12, two-digit minutes, AM/PM label}. For
        /// example, 0 gives {"12","00",AM}, 720 gives {"12","00",PM} and 1385 gives {"11","05",PM}.
        /// Hours are not padded, to match the "1:00" style dropdown entries.
        /// </summary>
        private string[] convertTime(int minutes)
        {
            string[] time = new string[3];

            int hours = 0;
            int mins = 0;
            string ampm = string.Empty;

            hours = (minutes / 60);
            mins = (minutes % 60);
            if (hours >= 12)
            {
                if (hours > 12)
                    hours -= 12;
                ampm = Properties.Resources.TextPM;
            }
            else
            {
                if (hours == 0)
                    hours = 12;
                ampm = Properties.Resources.TextAM;
            }
            if (hours < 10)
            {
                time[0] = hours.ToString();
            }
            else
            {
                time[0] = hours.ToString();
            }

            if (mins < 10)
            {
                time[1] = "0" + mins.ToString();
            }
            else
            {
                time[1] = mins.ToString();
            }

            time[2] = ampm;
            return time;
        }
        #endregion
        #region Page Control
        #region Page_Summary
        /// <summary>
        /// Exposes the summary page's backup-size label; the setter repaints at once so the new
        /// size shows without waiting for the next paint.
        /// </summary>
        public string setBackupSize
        {
            get
            {
                return this.lblBackUpSize.Text;
            }
            set
            {
                this.lblBackUpSize.Text = value;
                this.lblBackUpSize.Refresh();
            }
        }
        #endregion
        #region Page_AdvOptions
        /// <summary>
        /// Choosing a revision count also selects the save-revisions radio.
        /// </summary>
        private void drpMaxRevisions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.radSaveRevisions.Checked = true;
        }
        /// <summary>
        /// Runs on both checking and unchecking, disabling the count dropdown;
        /// radSaveRevisions_CheckedChanged enables it again.
        /// </summary>
        private void radNoRevisions_CheckedChanged(object sender, System.EventArgs e)
        {
            this.drpMaxRevisions.Enabled = false;
        }
        private void radSaveRevisions_CheckedChanged(object sender, System.EventArgs e)
        {
            this.drpMaxRevisions.Enabled = true;
        }

        #endregion
        #region Page_BackUpWhen
        /// <summary>
        /// Editing this text selects the interval schedule.
        /// </summary>
        private void txtTime1_TextChanged(object sender, System.EventArgs e)
        {
            this.radCheckAtTime.Checked = true;
        }
        /// <summary>
        /// Runs on every change of this radio, whether it is being checked or unchecked. It
        /// disables all interval and day/time inputs; the other schedule radios' handlers re-enable
        /// their own controls.
        /// </summary>
        private void radCopyOnSave_CheckedChanged(object sender, System.EventArgs e)
        {
            this.drpHours.Enabled = false;
            this.drpDays.Enabled = false;
            this.drpTimePeriod.Enabled = false;

            this.pnlDaysTimeOptions.Enabled = false;
        }
        private void radCheckAtTime_CheckedChanged(object sender, System.EventArgs e)
        {

            // Choosing the interval schedule enables its dropdowns and keeps the day/time panel
            // disabled. Leaving it resets the interval to 1 hour, so a stale interval is not shown
            // when it is chosen again.
            if (this.radCheckAtTime.Checked == true)
            {
                this.drpHours.Enabled = true;
                this.drpDays.Enabled = true;
                this.drpTimePeriod.Enabled = true;

                this.pnlDaysTimeOptions.Enabled = false;
            }
            else
            {

                this.drpHours.SelectedItem = "1";
                this.drpDays.SelectedItem = "1";
                this.drpDays.Refresh();
                this.drpTimePeriod.Text = Properties.Resources.TextHours;
            }
        }
        /// <summary>
        /// Choosing the on-day schedule enables the day/time panel and disables the interval
        /// inputs. Leaving it clears every day and resets the time to 1:00 AM. Both paths re-run
        /// validation(), since the chosen days affect it.
        /// </summary>
        private void radCheckOnDay_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.radCheckOnDay.Checked == true)
            {
                this.pnlDaysTimeOptions.Enabled = true;

                this.drpDays.Enabled = false;
                this.drpHours.Enabled = false;
                this.drpTimePeriod.Enabled = false;

                this.validation();

            }
            else
            {

                this.chkSunday.Checked = false;
                this.chkMonday.Checked = false;
                this.chkTuesday.Checked = false;
                this.chkWednesday.Checked = false;
                this.chkThursday.Checked = false;
                this.chkFriday.Checked = false;
                this.chkSaturday.Checked = false;

                this.drpOnTheHour.SelectedItem = "1:00";
                this.drpAmPm.SelectedItem = Properties.Resources.TextAM;

                this.validation();

            }
        }
        /// <summary>
        /// Swaps between the hour and day count dropdowns when the unit changes. It then relabels
        /// the unit list so it reads singular when the count is "1" and plural otherwise. Item 0
        /// always holds the hour label and item 1 the day label. Both labels are replaced together,
        /// so saveRegSettings and getMinutes can still match either form.
        /// </summary>
        private void drpTimePeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            if ((this.drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextHours) || (this.drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextHour))
            {

                this.drpHours.Visible = true;
                this.drpDays.Visible = false;

                // When no hour count is selected, "1" is selected; when one already is, the hidden
                // day dropdown is set to "1" instead.
                if ((this.drpHours.SelectedItem == null) || (this.drpHours.SelectedIndex == -1))
                {
                    this.drpHours.SelectedItem = "1";
                }
                else
                {
                    this.drpDays.SelectedItem = "1";
                }
                //Fix the xxx's checkedbox - to check/uncheck number.

                if (this.drpHours.Text == "1")
                {
                    if (this.drpTimePeriod.Items[0].ToString() != Properties.Resources.TextHour)
                    {
                        this.drpTimePeriod.Items[0] = Properties.Resources.TextHour;
                        this.drpTimePeriod.Items[1] = Properties.Resources.TextDay;

                    }
                }
                else if (this.drpTimePeriod.Items[0].ToString() != Properties.Resources.TextHours)
                {
                    this.drpTimePeriod.Items[0] = Properties.Resources.TextHours;
                    this.drpTimePeriod.Items[1] = Properties.Resources.TextDays;
                }
                this.drpTimePeriod.Refresh();

            }
            if ((this.drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextDays) || (this.drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextDay))
            {

                this.drpHours.Visible = false;
                this.drpDays.Visible = true;

                // Same defaulting as the hour branch, with the dropdown roles swapped.
                if ((this.drpDays.SelectedItem == null) || (this.drpDays.SelectedIndex == -1))
                {
                    this.drpDays.SelectedItem = "1";
                }
                else
                {
                    this.drpHours.SelectedItem = "1";
                }
                //Fix the xxx's checkedbox - to check/uncheck number.
                this.drpTimePeriod.SelectedItem = Properties.Resources.TextDays;

                if (this.drpDays.Text == "1")
                {
                    if (this.drpTimePeriod.Items[1].ToString() != Properties.Resources.TextDay)
                    {
                        this.drpTimePeriod.Items[0] = Properties.Resources.TextHour;
                        this.drpTimePeriod.Items[1] = Properties.Resources.TextDay;

                    }
                }
                else if (this.drpTimePeriod.Items[1].ToString() != Properties.Resources.TextDays)
                {
                    this.drpTimePeriod.Items[0] = Properties.Resources.TextHours;
                    this.drpTimePeriod.Items[1] = Properties.Resources.TextDays;
                }
                this.drpTimePeriod.Refresh();


            }
        }
        #endregion
        #endregion
    }
}
