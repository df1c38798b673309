using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace QuikProtect
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        #region Method - btnStartBackup Click
        private void btnStartBackup_Click(object sender, System.EventArgs e)
        {
            // The timer is stopped while the click is handled. It is restarted only on the Finish
            // path at the end; on the Next path it stays stopped.
            timer1.Stop();
            
            // The caption of btnStart picks the step: "Next" moves through the setup views, and
            // "Finish" applies the settings.
            if (btnStart.Text == Properties.Resources.TextNext)
            {

                //See if there are any errors before continuing
                if (lblErrorResults.Visible == true)
                {
                    switch (CurrentView)
                    {
                        case MyViews.WHAT:
                            MessageBox.Show(Properties.Resources.ERROR_NO_FOLDERS_SELECTED, Properties.Resources.TextQuikProtect, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        case MyViews.WHERE:
                            // The error label text tells apart the two errors the WHERE view can
                            // show. Each is repeated to the user in a message box.
                            if (this.lblErrorResults.Text == Properties.Resources.ERROR_SOURCE_MATCHES_TARGET)
                            {
                                MessageBox.Show(Properties.Resources.ERROR_SOURCE_MATCHES_TARGET, Properties.Resources.TextQuikProtect, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            if (this.lblErrorResults.Text == Properties.Resources.TextChooseTargetLocation) {
                                MessageBox.Show(Properties.Resources.TextChooseTargetLocation, Properties.Resources.TextQuikProtect, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            return;
                        default:
                            return;
                        
                     }//end switch     
                }

                if (CurrentView == MyViews.WHERE)
                {
                    #region "Variable Declarations"
                    string myBackupPath;
                    #endregion "Variable Declarations"

                    string strUser = backUpLocationTree1.targetUser;
                    string strPass = backUpLocationTree1.targetPass;
                    myBackupPath = backUpLocationTree1.SavePath;
                    // The target is checked only when a save path has been chosen. Otherwise
                    // TargetVerified keeps whatever value it had before.
                    if (myBackupPath != null && myBackupPath != String.Empty)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        
                        TargetVerified = backUpLocationTree1.checkTarget;
                        
                        this.Cursor = Cursors.Default;
                    }//end if
                    if (TargetVerified == true)
                    {
                        // The views are numbered in the order of the setup steps, and SUMMARY and
                        // above are not advanced past. For example, WHERE moves to the next view,
                        // while SUMMARY stays where it is.
                        if (CurrentView < MyViews.SUMMARY)
                        {   //Change current view, only if current view is is less than the custom view (While setting up quikprotect)
                            CurrentView = CurrentView + 1;
                        }//end if
                        checkCurrentView(CurrentView);
                        lblChkDaysVerify.Visible = false;
                    }
                }
                else
                {
                        if (CurrentView < MyViews.SUMMARY)
                        {   //Change current view, only if current view is is less than the custom view (While setting up quikprotect)
                            CurrentView = CurrentView + 1;
                        }//end if
                        checkCurrentView(CurrentView);
                        lblChkDaysVerify.Visible = false;
                }//end if
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                if (btnStart.Text == Properties.Resources.TextFinish)
                {

                    // bring location tree to back and make it visable
                    pnlBackUpWhereMain.SendToBack();
                    pnlBackUpWhereMain.Visible = true;

                    TargetVerified= backUpLocationTree1.checkTarget;

                    //hide location tree
                    pnlBackUpWhereMain.Visible = false;

                    // A target that cannot be verified opens the control panel, but validation
                    // below still decides whether the settings are applied.
                    if (TargetVerified == false)
                    {
                        openControlPanel();
                    }//end if
                    // validation() returns true when the setup is invalid, so this branch runs
                    // only for a valid setup.
                    if (validation() == false)
                    {
                        //Before applying the new setting, let's compare with the ones we originally got from the myRegSettings.
                        checkForChanges();
                        if (SettingsChanged == true)
                        {
                            finishRoutine();
                        }
                        // The original snapshot is cleared after finishing so that the next
                        // summary load records the settings as they now stand.
                        SettingsChanged = false;
                        resetChangeVariables(); //reset the original settings so we can check again if we need to.
                        closeMainWindow();
                    }
                }

                this.Refresh();
                this.Cursor = Cursors.Default;
                timer1.Start();
            }
        }
        #endregion Method - btnStartBackup Click

        #region Method - closeMainWindow
        /* Method Name: closeMainWindow
         *  This method will close the main window and/or bring it to the background.
         */

        public void closeMainWindow()
        {
                // TopMost is set before minimizing so that the window comes back in front when it
                // is restored.
                this.TopMost = true;
                this.WindowState = FormWindowState.Minimized;
        }//end method
        #endregion Method - closeMainWindow

        #region Method - finishRoutine
        private void finishRoutine()
        {
            // This runs before the SettingsChanged checks because it sets bSourceFileEmpty, which
            // is read in the condition further down.
            checkSourceFile();

            //We make sure the SettingsChanged variable has been set.
            if (SettingsChanged == false && myRegSettings.FirstTime == 1)
            {
                SettingsChanged = true;
            }

            //If the Target Setting is null, then it has not been set, and we can set it.
            if (myRegSettings.TargetPath != null)
            {
                //We want to force the recopy of all files if the target changed, so if the previous string was blank, then we set it.
                if (myRegSettings.TargetPath == String.Empty)
                {
                    SettingsChanged = true;
                }
            }
            else
            {
                SettingsChanged = true;
            }

            //Setting the Recopy value if this is the first time we are setting up our application.
            if (myRegSettings.FirstTime == 1)
            {
                //Allow for all files to me copied.
                myRegSettings.RecopyAll = 1;
                myRegSettings.RunOnce = 1;
                myRegSettings.FirstTime = 0;

            }

            //Only do a reset feedback if the settings were changed.  Otherwise this will do it by itself without a command.
            if (SettingsChanged == true || bSourceFileEmpty == true)
            {
                customTreeView1.writingFiles = true;
                #region "ServiceStart"
                // The service status is compared with the literal strings "stopped" and "running".
                // Any other reply skips the pause, save and restart steps entirely.
                string serviceStatus = myRegSettings.getServiceStatus();
                if (serviceStatus == "stopped")
                {
                    //start the QuikProtectService
                    myRegSettings.enableQuikProtect();

                    //Now get the status of the service so that we know it is running.
                    serviceStatus = myRegSettings.getServiceStatus();
                }//end if
                // Settings are saved only while the service reports "running". If starting it does
                // not bring it to "running", nothing is written here.
                if (serviceStatus == "running")
                {
                    //We need to stop the service if it is not paused already.
                    
                    //Pause the engine so we can save setttings
                    string pauseCommand = myRegSettings.sendServiceCommand("PauseCopyEngine");
                    //getting the pause state
                    pauseCommand = myRegSettings.sendServiceCommand("GetPauseState");
                    // Ten polls one second apart give the service about 10 seconds to report it is
                    // paused. If the last poll still finds it not paused, the service is reset.
                    int pauseCount = 10; //Only wait 10 seconds for the service to stop or we quit;
                    if (pauseCommand.Contains("false"))
                    {
                        //We are not paused yet so we need to wait for the service to respond about it's status.
                        for (; pauseCommand.Contains("false") == true && pauseCount > 0; pauseCount--)
                        {
                            System.Threading.Thread.Sleep(1000);
                            pauseCommand = myRegSettings.sendServiceCommand("GetPauseState");
                        }//end for

                        //Restart the service if it takes more than the allotted time to pause.
                        if (pauseCommand.Contains("false"))
                        {
                            myRegSettings.resetQuikProtect();
                        }//end if
                    }//end if
                    pauseCommand = myRegSettings.sendServiceCommand("GetPauseState");
                    #endregion "ServiceStart"
                    
                    //Save settings to the registry, and check to see if they saved before moving on.. 
                    bool settingsSaved = saveRegSettings();
                    int regWrite = 5; //try 5 times to save to the registry
                    // Each failed save is retried up to 5 more times with a 100 ms pause, so the
                    // loop gives up after about half a second and the code carries on even if the
                    // last save still failed.
                    while (settingsSaved == false && regWrite > 0)
                    {
                        settingsSaved = saveRegSettings();
                        regWrite--;
                        System.Threading.Thread.Sleep(100);
                    }//end while

                    //Checking for a secure install
                    checkForSecureInstall();

                    #region "Start Service"
                    //Reset our ability to pause the engine
                    regWrite = 5;   //try 5 times to reset the engine
                    string resetCommand = myRegSettings.sendServiceCommand("ResetCopyEngine");
                    // The first ResetCopyEngine is sent before the loop, so a service that keeps
                    // replying "false" gets 1 + 5 = 6 attempts, and the service is then reset.
                    while (resetCommand.Contains("false") && regWrite > 0)
                    {
                        resetCommand = myRegSettings.sendServiceCommand("ResetCopyEngine");
                        regWrite--;
                        System.Threading.Thread.Sleep(100);
                    }//end while

                    //Restart the service if it takes more than the allotted time to pause.
                    if (resetCommand.Contains("false"))
                    {
                        myRegSettings.resetQuikProtect();
                    }//end if

                    //Get our status again to see if it ran.
                    string status = myRegSettings.sendServiceCommand("CopyEngineStatus");
                    // The copy engine status is polled once a second for at most 60 seconds. After
                    // that the method returns whether or not the reply still contains "false".
                    int recopyCount = 60; //Only wait 60 seconds for the service to start or we quit;
                    for (; status.Contains("false") && recopyCount > 0; recopyCount--)
                    {
                        System.Threading.Thread.Sleep(1000);
                        status = myRegSettings.sendServiceCommand("CopyEngineStatus");
                    }//end for
                    #endregion "Start Service"
                }//end if
            }//end settings changed
        }//end method
        #endregion Method - finishRoutine

        #region Method - checkForSecureInstall
        /* Method Name: checkForSecureInstall
         *  If a target user and password are set and the secure install has not been done,
         *      the credentials dialog is shown.
         */
        private void checkForSecureInstall()
        {
            string targetUser = backUpLocationTree1.targetUser;
            string targetPass = backUpLocationTree1.targetPass;
            bool hasCredentials = false;
            // Credentials count only when both the user and the password are non-empty. If either
            // one is missing, the dialog is skipped.
            if (targetUser != null && targetPass != null && targetUser != String.Empty && targetPass != String.Empty)
            {
                hasCredentials = true;
            }//end if

            // The credentials dialog opens only while SecureInstalled is 0, and it is modal, so
            // the save sequence waits until it is closed.
            if (hasCredentials == true && myRegSettings.SecureInstalled == 0)
            {
                using (userCreditials credentialsForm = new userCreditials())
                    credentialsForm.ShowDialog();
            }//end if
        }//end method
        #endregion Method - checkForSecureInstall

        #region Method - load Home Page
        private void loadHomePage()
        {
            // loadSummaryPage fills txtSumWhatResult and sizes it, so it must run before its text,
            // height and scroll bars are copied here.
            loadSummaryPage();
            txtHomeFoldersToBackup.Text = txtSumWhatResult.Text;
            txtHomeFoldersToBackup.Height = txtSumWhatResult.Height;
            if (RTLLanguage)
            {
                // In right-to-left layouts the box is placed a fixed 205 pixels to the left of the
                // heading. In left-to-right layouts the current position is kept.
                txtHomeFoldersToBackup.Location = new System.Drawing.Point(lblHomeFirstHeading.Location.X - 205, txtHomeFoldersToBackup.Location.Y);
            }
            else
            {
                txtHomeFoldersToBackup.Location = new System.Drawing.Point(txtHomeFoldersToBackup.Location.X, txtHomeFoldersToBackup.Location.Y);
            }
            txtHomeFoldersToBackup.ScrollBars = txtSumWhatResult.ScrollBars;
            // Every folder line ends with a newline, which adds one empty line at the end. Two
            // lines therefore means exactly one folder, and that gets the singular heading.
            if (txtHomeFoldersToBackup.Lines.Length - 1 == 1)
            {
                this.lblHomeFirstHeading.Text = Properties.Resources.TextQuikProtectSetToProtectFolder;
            }
            else
            {
                this.lblHomeFirstHeading.Text = Properties.Resources.TextQuikProtectSetToProtectFolders;
            }//end if

            Point location = this.txtHomeFoldersToBackup.Location;
            int newlocationY = location.Y + this.txtHomeFoldersToBackup.Height;
            // Each section below is placed from the bottom of the one above it, so the home page
            // grows with the length of the folder list.
            lblHomeCopyTo.Location = new System.Drawing.Point(lblHomeCopyTo.Location.X, newlocationY + 18);

            // Right-to-left layouts show the target in the txtWhereResult box; left-to-right
            // layouts show it in lblHomeBackupLocation. Only one of the two is visible at a time.
            if (RTLLanguage)
            {
                lblHomeBackupLocation.Hide();
                txtWhereResult.Show();
                txtWhereResult.Location = new System.Drawing.Point(txtHomeFoldersToBackup.Location.X + 65, lblHomeCopyTo.Location.Y + lblHomeCopyTo.Size.Height + 5);
            }
            else
            {
                lblHomeBackupLocation.Show();
                txtWhereResult.Hide();
                lblHomeBackupLocation.Location = new System.Drawing.Point(lblHomeBackupLocation.Location.X, lblHomeCopyTo.Location.Y + 18);
            }

            #region "Backup Setting Variables"
            #region "Target Location"
            string useThisPath = backUpLocationTree1.SavePath;

            mySavePathName = useThisPath;
            if (mySavePathName != null && mySavePathName != String.Empty)
            {   //Set the path in a summary label.
                lblSumWhereResult.Text = mySavePathName;
                lblSumWhereResult.ForeColor = System.Drawing.Color.Black;
                lblHomeBackupLocation.Text = mySavePathName;
                lblHomeBackupLocation.ForeColor = System.Drawing.Color.Black;
                txtWhereResult.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                lblSumWhereResult.Text = String.Empty; //Set the path in a summary label.
                lblHomeBackupLocation.Text = String.Empty;
                lblHomeBackupLocation.ForeColor = System.Drawing.Color.Red;
                txtWhereResult.ForeColor = System.Drawing.Color.Red;
            } //end if
            txtWhereResult.Text = lblSumWhereResult.Text;
            #endregion
            #region "When to Save"
            if (RTLLanguage)
            {
                lblHomeBackUpWhen.Location = new System.Drawing.Point(lblHomeFirstHeading.Location.X + 135, txtWhereResult.Location.Y + 18);
            }
            else
            {
                lblHomeBackUpWhen.Location = new System.Drawing.Point(lblHomeBackUpWhen.Location.X, lblHomeBackupLocation.Location.Y + 18);
            }
            lblHomeBackUpWhen.Text = getBackupWhen();
            #endregion
            #region "Revisions"
            lblHomeRevisions.Location = new System.Drawing.Point(lblHomeCopyTo.Location.X, lblHomeBackUpWhen.Location.Y + 20);
            if (RTLLanguage)
            {
                lblHomeNumRevisions.Location = new System.Drawing.Point(lblHomeRevisions.Location.X - 15, lblHomeRevisions.Location.Y);
            }
            else
            {
                lblHomeNumRevisions.Location = new System.Drawing.Point((lblHomeRevisions.Location.X + lblHomeRevisions.Width), lblHomeRevisions.Location.Y);
            }
            lblHomeNumRevisions.Text = getMaxRevisions().ToString();
            #endregion
            #endregion
            lblHomeBackupLocation.Refresh();
        }
        #endregion Method - load Home Page

        #region Method - configureBackUpSummInfo
        private void loadSummaryPage()
        {
            //Display the current settings that have been configured
            #region "Making Summary Text Box"

            txtSumWhatResult.Text = String.Empty;
            txtSumWhatResult.ForeColor = System.Drawing.Color.Black;

            //need to reset the text for the buttons if hitting next
            btnStart.Text = Properties.Resources.TextFinish;

            backupWhatTxtBoxHeight = txtSumWhatResult.Height;
            // The folder list is loaded from the tree only while it is empty, so a list that is
            // already filled is reused as it is.
            if (myBackUpFolders.Count == 0)
            {
                myBackUpFolders = customTreeView1.getBackUpFolders;
            }
            int iCounter = 0;
            String myDrive = String.Empty;
            String myFolder = String.Empty;

            if (myBackUpFolders != null)
            {
                for (; iCounter < myBackUpFolders.Count; iCounter++)
                {
                    // The first null entry ends the listing, and any entries after it are not
                    // shown.
                    if (myBackUpFolders[iCounter] == null)
                    { //Stop the count once we reach a null [there shouldn't be any but a few blanks]
                        break;
                    }//end if
                    
                    // Paths shorter than three characters leave myDrive and myFolder as they were,
                    // so the previous entry's text is repeated for them.
                    if (myBackUpFolders[iCounter].ToString().Length >= 3)
                    {
                        myDrive = myBackUpFolders[iCounter].ToString().Substring(0, 3);
                        myFolder = myBackUpFolders[iCounter].ToString().Substring(3);
                    }

                    txtSumWhatResult.Text += myDrive + myFolder + System.Environment.NewLine;
                }//end for
            }//end if

            string useThisPath = backUpLocationTree1.SavePath;
            if (useThisPath != null && useThisPath != String.Empty)
            {   //Set the path in a summary label.
                lblSumWhereResult.Text = useThisPath;
                lblSumWhereResult.ForeColor = System.Drawing.Color.Black;
                lblSumWhereResult.Refresh();
            }//end if
            else
            {
                lblSumWhereResult.Text = String.Empty; //Set the path in a summary label.
            }//end if

            lblSumWhenResult.Text = getBackupWhen();
            // validation() returns true for an invalid setup. Only a valid setup enables the
            // Finish button.
            if (validation() == false)
            {   //If the validation verifies a correct setup then change color to black (default) and enable button
                lblSummaryTitle.ForeColor = System.Drawing.Color.Black;
                btnStart.Enabled = true;
            }//end if
            else
            {
                //Disable the button and show the error.
                lblSummaryTitle.ForeColor = System.Drawing.Color.Gray;
                btnStart.Enabled = false;
            }//end if
            lblSumNumRevisions.Text = getMaxRevisions().ToString();
            #endregion

            sumTextBoxResize();

            //Make sure to make a copy of the original settings in case nothing changed from the service settings.
            saveOriginalSettings();
        }//end method
        #endregion Method - configureBackUpSummInfo

        #region Method - Save Original Settings
         private void saveOriginalSettings()
         {
             if (OriginalBackupWhat == null)
             {
                 OriginalBackupWhat = customTreeView1.getSourceFiles();
             }//End if

             // "-1" for the strings and -1 for the revision count mean "not captured yet";
             // resetChangeVariables puts these markers back.
             if (OriginalBackupWhere == "-1")
             {
                 // A null or empty stored target is kept as an empty string, so it matches an
                 // empty summary label in checkForChanges.
                 if (myRegSettings.TargetPath != null && myRegSettings.TargetPath != String.Empty)
                 {
                     OriginalBackupWhere = myRegSettings.TargetPath;
                 }
                 else
                 {
                     OriginalBackupWhere = String.Empty;
                 }
             }

             if (OriginalBackupWhen == "-1")
             {
                 OriginalBackupWhen = lblSumWhenResult.Text;
             }

             if (OriginalNumRevisions == -1)
             {
                 OriginalNumRevisions = (int)getMaxRevisions();
             }

             if (OriginalUserName == "-1")
             {
                 OriginalUserName = myRegSettings.TargetUser;
             }

             if (OriginalPassword == "-1")
             {
                 OriginalPassword = myRegSettings.TargetPassword;
             }
         }
        #endregion Method - Save Original Settings

        #region Method - Check For Changes
         private void checkForChanges()
         {
             bool is_changed = false;

             //What to backup
             for (int i = 0; i < clbBasicBackupSum.Items.Count && OriginalBackupWhat != null; i++)
             {
                 // If the list length differs from the originals the list counts as changed.
                 // Otherwise entries are compared one by one, in order, so a list that has only
                 // been reordered also counts as changed.
                 if (clbBasicBackupSum.Items.Count == OriginalBackupWhat.Count)
                 {
                     if (clbBasicBackupSum.Items[i].ToString() != OriginalBackupWhat[i].ToString())
                     {
                         is_changed = true;
                         // A change in the folder list turns a pending full recopy into a single
                         // run.
                         if (myRegSettings.RecopyAll == 1)
                         {   //Set if the whole list is diff
                             myRegSettings.RecopyAll = 0; /* On the first save, this will turn off all files being recopied */
                         }
                         myRegSettings.RunOnce = 1;   /* On the first save, this will run the service for the first time */
                     }
                 }
                 else
                 {
                     is_changed = true;
                     if (myRegSettings.RecopyAll == 1)
                     {   //Set if the whole list is diff
                         myRegSettings.RecopyAll = 0; /* On the first save, this will turn off all files being recopied */
                     }
                     myRegSettings.RunOnce = 1;   /* On the first save, this will run the service for the first time */
                 }
             }

             //Where to backup
             if (lblSumWhereResult.Text != OriginalBackupWhere)
             {
                 is_changed = true;
                 myRegSettings.RecopyAll = 1;
                 myRegSettings.RunOnce = 1;
                 deleteTag();
             }

             //When to backup
             if (lblSumWhenResult.Text != OriginalBackupWhen)
             {
                 is_changed = true;
             }

             //Maximum number of revisions to save
             int myRevisions = (int)getMaxRevisions();
             if (myRevisions != OriginalNumRevisions)
             {
                 is_changed = true;
             }

             //Target Username
             if (backUpLocationTree1.targetUser != OriginalUserName)
             {
                 is_changed = true;
             }

             //Target Password
             if (backUpLocationTree1.targetPass != OriginalPassword)
             {
                 is_changed = true;
             }
             SettingsChanged = is_changed;
         }
        #endregion Method - Check For Changes

        #region Method - deleteTarget

         private void deleteTag()
         {
             System.IO.DriveInfo[] myDrives = System.IO.DriveInfo.GetDrives();
             for (int iCounter = 0; iCounter < myDrives.Length; iCounter++)
             {
                 //Get Drive Information
                 if (myDrives[iCounter].IsReady == true)
                 {
                     // The tag file is looked for only on fixed and removable drives, and on
                     // drives whose format reads "REV UDF". It is deleted from every one of them
                     // that has it.
                     if (myDrives[iCounter].DriveType == DriveType.Fixed || myDrives[iCounter].DriveType == DriveType.Removable || myDrives[iCounter].DriveFormat == "REV UDF")
                     {
                        string Name = myDrives[iCounter].RootDirectory.ToString(); 
                        string BackupTag = Name + "QPTarget.tag";
                        if (File.Exists(BackupTag))
                        {
                            File.Delete(BackupTag);
                        } 
                     }
                 }
             }
         }
        #endregion Method - deleteTarget

        #region Method - resetChangeVariables
         private void resetChangeVariables()
         {
             OriginalBackupWhat = null;
             OriginalBackupWhere = "-1";
             OriginalBackupWhen = "-1";
             OriginalNumRevisions = -1;
             OriginalUserName = "-1";
             OriginalPassword = "-1";
         }
        #endregion Method - resetChangeVariables

        #region Method - getBackupWhen
        private String getBackupWhen()
        {
            StringBuilder whenToSave = null;
            //Restore the color when creating the summary link
            lblSumWhenResult.ForeColor = System.Drawing.Color.Black;

            whenToSave = new StringBuilder();
            // Only one schedule option is expected to be checked. If several are, the last one
            // checked in this order replaces the text.
            if (radCopyOnSave.Checked == true)
            {
                //While this could be considered wasteful, the processing to perform a trim and then compare is slower
                whenToSave = new StringBuilder();
                whenToSave.Append(Properties.Resources.TextEveryTimeYouMakeChanges);
            }//end if
            if (radCheckAtTime.Checked == true)
            {
                whenToSave = new StringBuilder();
                // The unit list is compared in both its singular and plural forms, so either
                // choice leads to the same branch.
                if (drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextHour || drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextHours)
                {
                    whenToSave.Append(Properties.Resources.TextEvery + " ");
                    whenToSave.Append(drpHours.SelectedItem.ToString());
                    if (drpHours.SelectedItem.ToString() == "1")
                    {
                        whenToSave.Append(" " + Properties.Resources.TextHour);
                    }
                    else
                    {
                        whenToSave.Append(" " + Properties.Resources.TextHours);
                    }
                }//end if
                //need a check to see if the getter is not empty before moving forward
                if (drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextDay || drpTimePeriod.SelectedItem.ToString() == Properties.Resources.TextDays)
                {
                    whenToSave.Append(Properties.Resources.TextEvery + " ");
                    // When no day count is selected the text is only "Every " followed by a space.
                    if (drpDays.SelectedItem != null)
                    {
                        whenToSave.Append(drpDays.SelectedItem.ToString());
                        if (drpDays.SelectedItem.ToString() == "1")
                        {
                            whenToSave.Append(" " + Properties.Resources.TextDay);
                        }
                        else
                        {
                            whenToSave.Append(" " + Properties.Resources.TextDays);
                        }
                    }
                }//end if
            }//end if
            if (radCheckOnDay.Checked == true)
            {
                int NumDaysChecked = 0;
                whenToSave = new StringBuilder();
                whenToSave.Append(Properties.Resources.TextEvery + " ");
                if (chkSunday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDaySundayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                if (chkMonday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDayMondayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                if (chkTuesday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDayTuesdayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                if (chkWednesday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDayWednesdayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                if (chkThursday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDayThursdayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                if (chkFriday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDayFridayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                if (chkSaturday.Checked == true)
                {
                    whenToSave.Append(Properties.Resources.TextDaySaturdayShort + " ");
                    NumDaysChecked += 1;
                }//end if
                // With all seven days checked, the list of short day names is replaced by the text
                // for every day. The time is then appended as usual, for example "every day at 9
                // AM".
                if (NumDaysChecked == 7)
                {
                    whenToSave = new StringBuilder();
                    whenToSave.Append(Properties.Resources.TextEveryDay);
                }//end if
                whenToSave.Append(" " + Properties.Resources.TextAt + " "); 
                whenToSave.Append(drpOnTheHour.SelectedItem.ToString() + " " );
                whenToSave.Append(drpAmPm.SelectedItem.ToString());
            }//end if            

            return whenToSave.ToString();
        }
        #endregion Method - getBackupWhen

        #region Method - Validation
        /*
         * This method validates the back setup including: What, Where, When and Numbr of Revisions
         * In most cases, when CurrentView = Home or Summary method should perform validation
         *      When choosing to visit the other views > Home
           */
        public bool validation()
        {
            bool IsInValid = false; //The setup has problems?
            switch (CurrentView)
            {
                case MyViews.HOME:
                case MyViews.SUMMARY:
                    if (txtSumWhatResult.Text == String.Empty)
                    {
                        lblHomeWhatVal.Visible = true;
                        lblSumWhatValidation.Visible = true;
                        lblErrorResults.Text = Properties.Resources.ERROR_NO_SOURCES_SELECTED;
                        lblBackUpWhatBtn.ForeColor = System.Drawing.Color.Red;
                        if (RTLLanguage)
                        {
                            lblBackUpWhatBtn.Image = global::QuikProtect.Properties.Resources.WhatNavButton_ov_rtl;
                        }
                        else
                        {
                            lblBackUpWhatBtn.Image = global::QuikProtect.Properties.Resources.WhatNavButton_ov;
                        }
                        lblErrorResults.Visible = true;
                        btnStart.Enabled = false;
                        btnStart.Visible = false;
                        IsInValid = true;
                    }//end if
                    else
                    {
                        lblBackUpWhatBtn.ForeColor = System.Drawing.Color.Black;
                        lblHomeWhatVal.Visible = false;
                        lblSumWhatValidation.Visible = false;
                        lblErrorResults.Visible = false;
                        btnStart.Enabled = true;
                        btnStart.Visible = true;
                        IsInValid = false;
                    }//end if

                   // The target is checked only once the source list is valid, so at most one
                   // error is shown at a time, and the source error comes first.
                   if (IsInValid == false)
                    {
                        if (lblSumWhereResult.Text == String.Empty)
                        {
                            lblSumWhereValidation.Visible = true;
                            lblErrorResults.Text = Properties.Resources.ERROR_NO_TARGET_SELECTED;
                            if (RTLLanguage)
                            {
                                txtWhereResult.Text = Properties.Resources.ERROR_NO_TARGET_SELECTED;
                                txtWhereResult.ForeColor = System.Drawing.Color.Red;
                                lblHomeBackupLocation.Hide();
                                txtWhereResult.Show();
                            }
                            else
                            {
                                this.lblHomeBackupLocation.Text = Properties.Resources.ERROR_NO_TARGET_SELECTED;
                                lblBackUpWhereBtn.ForeColor = System.Drawing.Color.Red;
                                lblHomeBackupLocation.Show();
                                txtWhereResult.Hide();
                            }
                            if (RTLLanguage)
                            {
                                lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_ov_rtl;
                            }
                            else
                            {
                                lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_ov;
                            }
                            lblErrorResults.Visible = true;
                            btnStart.Enabled = false;
                            btnStart.Visible = false;
                            IsInValid = true;
                        }//end if
                        else if (checkTargetPath())
                        {
                            lblSumWhereValidation.Visible = true;
                            lblErrorResults.Text = Properties.Resources.ERROR_SOURCE_MATCHES_TARGET;
                            lblBackUpWhereBtn.ForeColor = System.Drawing.Color.Red;
                            if (RTLLanguage)
                            {
                                lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_ov_rtl;
                            }
                            else
                            {
                                lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_ov;
                            }
                            lblErrorResults.Visible = true;
                            btnStart.Enabled = false;
                            btnStart.Visible = false;
                            IsInValid = true;
                        }
                        else
                        {
                            lblBackUpWhereBtn.ForeColor = System.Drawing.Color.Black;
                            lblSumWhereValidation.Visible = false;
                            lblErrorResults.Visible = false;
                            btnStart.Enabled = true;
                            btnStart.Visible = true;
                            IsInValid = false;

                            // Only paths that start with a backslash, which are network paths,
                            // still need checking. Any other path is taken as verified.
                            if (backUpLocationTree1.txtSavePath.Text.StartsWith("\\") == false)
                            {
                                TargetVerified = true;
                            }

                            if (TargetVerified == false)
                            {
                                lblSumWhereValidation.Visible = true;
                                lblErrorResults.Text = Properties.Resources.ERROR_CANNOT_VERIFY_TARGET;
                                lblErrorResults.Visible = true;
                                lblBackUpWhereBtn.ForeColor = System.Drawing.Color.Red;
                                if (RTLLanguage)
                                {
                                    lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_ov_rtl;
                                }
                                else
                                {
                                    lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_ov;
                                }
                                lblBackUpWhereBtn.Refresh();
                                if (CurrentView == MyViews.SUMMARY)
                                {
                                    if (RTLLanguage)
                                    {
                                        lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_sel_rtl;
                                    }
                                    else
                                    {
                                        lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_sel;
                                    }
                                    lblBackUpSummaryBtn.ForeColor = System.Drawing.Color.White;
                                }
                                else
                                {
                                    lblBackUpSummaryBtn.ForeColor = System.Drawing.Color.Black;
                                    if (RTLLanguage)
                                    {
                                        lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_up_rtl;
                                    }
                                    else
                                    {
                                        lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_up;
                                    }
                                }
                                lblBackUpSummaryBtn.Refresh();
                                btnStart.Enabled = false;
                                btnStart.Visible = false;
                                IsInValid = true;
                            }
                            else if (lblErrorResults.Text == Properties.Resources.ERROR_CANNOT_VERIFY_TARGET || lblErrorResults.Text == Properties.Resources.ERROR_SOURCE_MATCHES_TARGET)
                            {
                                lblSumWhereValidation.Visible = false;
                                lblErrorResults.Text = String.Empty;
                                lblErrorResults.Visible = false;
                            }
                        }

                        // A source-matches-target error that is still set keeps the setup
                        // invalid; one left from an earlier target is cleared above once the
                        // checks pass.
                        if (lblErrorResults.Text == Properties.Resources.ERROR_SOURCE_MATCHES_TARGET)
                        {
                            IsInValid = true;
                        }
                    }//end if
                    break;
                case MyViews.WHAT:
                    if (clbBasicBackupSum.Items.Count == 0)
                    {
                        lblWhatValidation.Visible = true;
                        lblNextToChangeBtn.Visible = true;
                        lblErrorResults.Text = Properties.Resources.ERROR_NO_FOLDERS_SELECTED;
                        lblErrorResults.Visible = true;
                        IsInValid = true;
                    }
                    else
                    {
                        lblWhatValidation.Visible = false;
                        lblNextToChangeBtn.Visible = false;
                        lblErrorResults.Visible = false;
                        IsInValid = false;
                     }//end if
                    break;
                case MyViews.WHERE:
                    // An empty save path shows the error, but IsInValid stays false on this
                    // branch.
                    if (backUpLocationTree1.SavePath == String.Empty)
                    {
                        backUpLocationTree1.BackupPathVerify = Properties.Resources.TextAstericks;
                        backUpLocationTree1.setBackupPathVerifyVisable = true;
                        lblErrorResults.Text = Properties.Resources.TextChooseTargetLocation;
                        if (RTLLanguage)
                        {
                            lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_sel_rtl;
                        }
                        else
                        {
                            lblBackUpWhereBtn.Image = global::QuikProtect.Properties.Resources.WhereNavButton_sel;
                        }
                        lblBackUpWhereBtn.Refresh();
                        lblErrorResults.Visible = true;
                    }
                    else if (checkTargetPath())
                    {
                        backUpLocationTree1.BackupPathVerify = Properties.Resources.TextAstericks;
                        backUpLocationTree1.setBackupPathVerifyVisable = true;
                        lblErrorResults.Text = Properties.Resources.ERROR_SOURCE_MATCHES_TARGET;
                        lblErrorResults.Visible = true;
                        IsInValid = true;
                    }
                    else
                    {
                        backUpLocationTree1.setBackupPathVerifyVisable = false;
                        lblErrorResults.Visible = false;
                        btnStart.Enabled = true;
                        btnStart.Visible = true;

                        // see if the pnlAuthenticate is visible or not. 
                        // If not visible then it must be a local drive.
                        if (backUpLocationTree1.pnlAuthenticateVisible == false)
                        {
                            TargetVerified = true;
                        }

                        IsInValid = false;
                    }

                    break;
                case MyViews.WHEN:
                    if (radCheckOnDay.Checked == true)
                    {
                        if (chkSunday.Checked == false && chkMonday.Checked == false && chkTuesday.Checked == false && chkWednesday.Checked == false && chkThursday.Checked == false && chkFriday.Checked == false && chkSaturday.Checked == false)
                        {
                           lblChkDaysVerify.Visible = true;
                           this.buttonControl("disable");
                           IsInValid = true;
                        }
                        else
                        {
                            lblChkDaysVerify.Visible = false;
                            this.buttonControl("enable");
                            IsInValid = false;
                        }
                    }
                    else
                    {
                        lblChkDaysVerify.Visible = false;
                        this.buttonControl("enable");
                        IsInValid = false;
                    }
                    break;
            }//end swhitch
            return IsInValid;
        }//end method
        #endregion Method - Validation

        #region Method - checkTargetPath
        /* Method Name: checkTargetPath
         *  This method checks to see if the source folder is the same as the target folder.
         */
        private bool checkTargetPath()
        {
            bool foundMatch = false;
            String TargetFolder = backUpLocationTree1.SavePath;
            if (clbBasicBackupSum != null)
            {  //First check to see if the listbox is empty.
                // An empty summary list is filled from the tree first, so that the comparison has
                // sources to check.
                if (clbBasicBackupSum.Items.Count == 0)
                {
                   //if there are no items in the list, then we have no sources in the Setup so we should grab the list box items from the normal tree
                    loadBasicBackupList();
                }//end if

                if (clbBasicBackupSum.Items.Count > 0)
                {   //New Backup Summary
                    if (TargetFolder != null && TargetFolder != String.Empty)
                    {   
                        String[] sourceFolders = new String[clbBasicBackupSum.Items.Count];
                        for (int i = 0; i < clbBasicBackupSum.Items.Count; i++)
                        {
                            sourceFolders[i] = clbBasicBackupSum.Items[i].ToString();
                        }	//Load the sources from our listbox to an array.

                        for (int i = 0; i < sourceFolders.Length; i++)
                        {
                            // Only targets with a drive colon are compared. Other targets never
                            // match a source.
                            if (TargetFolder.Contains(":"))
                            {
                                //Append a slash to the end of the target if there is not one.
                                if (TargetFolder.Contains("\\") == false)
                                {
                                    TargetFolder += "\\";
                                    backUpLocationTree1.setSavePathText = TargetFolder;
                                }

                                //Split the source and target into their drive and path parts so we can compare
                                String[] Target = TargetFolder.Split('\\');
                                String[] Source = sourceFolders[i].Split('\\');

                                //Check the Drive/Model First.
                                if (Source != null && Target != null)
                                {
                                    // A match needs the same first path part, and either one
                                    // folder inside the other or a target that is the drive root.
                                    // For example, source C:\Docs\A matches target C:\, C:\Docs and
                                    // C:\Docs\A\Old, but not C:\Other or C:\Docs\B. A source that is
                                    // itself a drive root is never matched.
                                    if (Source[0] == Target[0]) //Checking Drive Letters or Model Numbers of Connected devices
                                    {
                                        if (Source.Length >= 2 && Source[1] != null && Source[1] != String.Empty)
                                        {   //Check the Root Folder if it exists
                                            if (Target.Length >= 2)
                                            {
                                                if (Target[1] != null && Target[1] != String.Empty)
                                                {
                                                    string sourcePath = sourceFolders[i].TrimEnd('\\') + "\\", targetPath = TargetFolder.TrimEnd('\\') + "\\";
                                                    if (sourcePath.StartsWith(targetPath, StringComparison.Ordinal) || targetPath.StartsWith(sourcePath, StringComparison.Ordinal))
                                                    {
                                                        foundMatch = true;
                                                        break;
                                                    }//end 3rd if
                                                }
                                                else
                                                {
                                                    foundMatch = true;
                                                    break;
                                                }
                                            }
                                        }//end if ^Source
                                    }//end inner if
                                }//end if 
                            }//end if contains :
                        }//end for

                    }//end if      
                }//end if
            }//end if

            return foundMatch;
        }//end method
        #endregion Method - checkTargetPath

        #region Method - sumbackuptextboxes
        private void sumTextBoxResize()
        {
            bool isHorizontalScroll = false;
            backupWhatTxtBoxHeight = 0;
            System.Collections.ArrayList newLines = new System.Collections.ArrayList(txtSumWhatResult.Lines);
            if (newLines.Count == 0)
            {
                backupWhatTxtBoxHeight = 12;
            }
            else
            {
                string tempLine = String.Empty;
                int tempLength = 0;
                for (int i = 0; i < newLines.Count; i++)
                {
                    tempLine = newLines[i].ToString();
                    tempLength = tempLine.Length;
                    // A line longer than 100 characters adds a horizontal scroll bar and 12 extra
                    // pixels of height for it.
                    if (tempLength > 100)
                    {
                        txtSumWhatResult.ScrollBars = ScrollBars.Horizontal;
                        isHorizontalScroll = true;
                    }
                }
                if (isHorizontalScroll == true)
                {
                    // The height is 12 pixels per line plus 12, or plus 24 with a horizontal bar.
                    // For example, 5 lines give 72, or 84. It is capped at 135, from where
                    // scrolling takes over.
                    backupWhatTxtBoxHeight = (newLines.Count) * 12 +24;
                }
                else
                {
                    backupWhatTxtBoxHeight = (newLines.Count) * 12 +12;
                }
            }

            if (backupWhatTxtBoxHeight <= 135 && isHorizontalScroll == false)
            {   
                txtSumWhatResult.ScrollBars = ScrollBars.None;
            }

            if(backupWhatTxtBoxHeight >= 135 && isHorizontalScroll == false)
            {
                txtSumWhatResult.ScrollBars = ScrollBars.Vertical;
            }

            if (backupWhatTxtBoxHeight >= 135)
            {
                 if (isHorizontalScroll == true)
                 {
                     txtSumWhatResult.ScrollBars = ScrollBars.Both;
                 }
            }
            
            if (backupWhatTxtBoxHeight > 135)
            {
                    txtSumWhatResult.Height = 135;
            }
            else
            {
                txtSumWhatResult.Height = backupWhatTxtBoxHeight;
            }
            txtSumWhatResult.Refresh();
            
            //Properly displaying next section in sync with the source listbox.
            Point location = txtSumWhatResult.Location;
            // The where, when and revisions rows are placed 12 pixels below the resized box, so
            // they follow its height.
            int newlocationY = location.Y + txtSumWhatResult.Height + 12;
            lblSummaryWhere.Location = new System.Drawing.Point(lblSummaryWhere.Location.X, newlocationY);
            lblSumWhereResult.Location = new System.Drawing.Point(lblSumWhereResult.Location.X, newlocationY);
            lblSumWhereValidation.Location = new System.Drawing.Point(lblSumWhereValidation.Location.X, lblSumWhereResult.Location.Y);
            lblSummaryWhen.Location = new System.Drawing.Point(lblSummaryWhen.Location.X, newlocationY + 22);
            lblSumWhenResult.Location = new System.Drawing.Point(lblSumWhenResult.Location.X, newlocationY + 22);
            lblSummaryRevisions.Location = new System.Drawing.Point(lblSummaryRevisions.Location.X, lblSummaryWhen.Location.Y +20);
            if (RTLLanguage)
            {
                lblSumNumRevisions.Location = new System.Drawing.Point(lblSummaryRevisions.Location.X -20, lblSummaryWhen.Location.Y +20);
            }
            else
            {
                lblSumNumRevisions.Location = new System.Drawing.Point(lblSumWhenResult.Location.X, lblSummaryWhen.Location.Y + 20);
            }
        }//end method
        #endregion Method - sumbackuptextboxes

        #region Properties
        public double BackupSize
        {
            get
            {
                return dBackupSize;
            }
            set
            {
                dBackupSize = value;
            }
        }
        #endregion Properties

        #region Method - btnBrowse_Click
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            pnlCustomizeBackup.Visible = true;
            btnStart.Visible = false;
            buttonControl("disable");
        }//end method
        #endregion Method - btnBrowse_Click


    }//End class
}//End namespace
