/*
 * Lays out, localizes and initializes the main window. rtlSupport and setDefaultLocations both
 * write Location values for many of the same controls, so whichever runs later decides the final
 * layout. setDefaultLocations also creates customTreeView1 and adds it to pnlCustomizeBackup, and
 * checkSourceFile reads that tree's SourcePath, so it needs setDefaultLocations to have run first.
 * LoadDefaults fills control text from Properties.Resources, chooses the tray menu from
 * m_bVMResult, reads the service state through Settings and puts the form in the Home view with
 * default scheduling and revision choices, with timer1 stopped until it finishes.
 */
using System.Collections;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.ServiceProcess;
using System.Management;


using System.IO;

namespace QuikProtect
{
    public partial class frmMain : Form
    {
        #region Right to Left Support
        /// <summary>
        /// Switches the form to right-to-left: swaps in the _rtl background images and moves the
        /// controls of each panel to fixed mirrored coordinates, often keeping their current Y. It
        /// changes positions only and leaves sizes alone.
        /// </summary>
        private void rtlSupport()
        {
            // txtWhereResult is made visible here, and the Home region below gives it a left-side
            // X of 30.
            txtWhereResult.Show();
            // RightToLeft is an ambient property, so child controls that do not set their own
            // value inherit it from the form.
            this.RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;

            #region Main Window & Title Bar
            // Only the main background and the two flyout tabs have _rtl images; the title bar
            // keeps the same image, and the move handle is hidden.
            picMainWindow.BackgroundImage = Properties.Resources.mainbackgroundopen_rtl;
            pictitlebar.BackgroundImage = Properties.Resources.titlebar;
            picMoveHandle.Hide();
            picFlyoutTab.BackgroundImage = Properties.Resources.right_flyouttab_up_rtl;
            picLefttab.BackgroundImage = Properties.Resources.left_flyouttab_up_rtl;
            #endregion
            #region BackUpWhat Window
            lblSelectSourceFolders.Location = new Point(420, 10);
            // With AutoSize off the label keeps its current size instead of resizing to fit its
            // text, so the fixed X set next stays where it is put.
            lblBasicBackupTitle.AutoSize = false;
            lblBasicBackupTitle.Location = new Point(370, 40);
            lblWhatValidation.Location = new Point(482, 66);

            lblCustomizeBackup.AutoSize = false;
            lblCustomizeBackup.Location = new Point(228, lblCustomizeBackup.Location.Y);
            btnAddFolders.Location = new Point(410, btnAddFolders.Location.Y);
            lblNextToChangeBtn.Location = new Point(380, lblNextToChangeBtn.Location.Y);

            lblCalcSize.Location = new Point(450, lblCalcSize.Location.Y);
            lblSizeOfBackupTitle.Location = new Point(420, lblSizeOfBackupTitle.Location.Y);
            lblBackUpSize.Location = new Point(420, lblBackUpSize.Location.Y);
            #endregion
            #region BackUpWhere Window
            lblBackupWhereTitle.AutoSize = false;
            // Measures the label's right edge and reflects it from a 552-pixel line, plus 30.
            // Example: X = 20 and Width = 200 gives 552 - 220 + 30 = 362. The Y is unchanged.
            lblBackupWhereTitle.Location = new Point(552 - (lblBackupWhereTitle.Location.X +
                lblBackupWhereTitle.Size.Width) + 30, lblBackupWhereTitle.Location.Y);
            #endregion
            #region BackupWhen Window
            lblScheduling.Location = new Point(485, 16);

            radCheckOnDay.Location = new Point(156, 145);
            radCheckOnDay.AutoSize = false;
            radCheckOnDay.Location = new Point(156, 145);

            lblChkDaysVerify.AutoSize = false;
            lblChkDaysVerify.Location = new Point(250, lblChkDaysVerify.Location.Y); ;
            drpTimePeriod.Location = new Point(150, drpTimePeriod.Location.Y);
            drpDays.Location = new Point(100, drpDays.Location.Y);
            drpHours.Location = new Point(100, drpHours.Location.Y);
            drpOnTheHour.Location = new Point(90, drpOnTheHour.Location.Y);
            lblAt.Location = new Point(65, lblAt.Location.Y);
            drpAmPm.Location = new Point(150, drpAmPm.Location.Y);

            // The day boxes run from Saturday at 400 down to Sunday at 220, about 30 px apart,
            // which reverses the left-to-right order set in setDefaultLocations (Sunday at 24
            // through Saturday at 222).
            chkSaturday.Location = new Point(400, chkSaturday.Location.Y);
            chkFriday.Location = new Point(372, chkFriday.Location.Y);
            chkThursday.Location = new Point(340, chkThursday.Location.Y);
            chkWednesday.Location = new Point(310, chkWednesday.Location.Y);
            chkTuesday.Location = new Point(280, chkTuesday.Location.Y);
            chkMonday.Location = new Point(250, chkMonday.Location.Y);
            chkSunday.Location = new Point(220, chkSunday.Location.Y);
            #endregion
            #region Summary Window
            lblSummaryTitle.AutoSize = false;
            lblSummaryTitle.Location = new Point(348, 39);

            lblSummaryWhere.AutoSize = false;
            lblSummaryWhere.Location = new Point(472, lblSummaryWhere.Location.Y);

            // Puts the validation mark 2 px past the right edge of lblSummaryWhere, which was
            // moved on the line before. Example: X 472 and width 60 gives 534. It also makes the
            // mark visible.
            lblSumWhereValidation.Location = new Point(lblSummaryWhere.Location.X + lblSummaryWhere.Size.Width + 2, lblSumWhereValidation.Location.Y);
            lblSumWhereValidation.Visible = true;

            lblSumWhereResult.Location = new Point(30, 130);

            lblSummaryWhat.AutoSize = false;
            lblSummaryWhat.Location = new Point(480, lblSummaryWhat.Location.Y);
            // Copies the X just computed for lblSumWhereValidation, so this line has to stay after
            // it.
            lblSumWhatValidation.Location = new Point(lblSumWhereValidation.Location.X, lblSumWhatValidation.Location.Y);
            txtSumWhatResult.Location = new Point(30, txtSumWhatResult.Location.Y);
            lblSummaryWhen.AutoSize = false;
            lblSummaryWhen.Location = new Point(478, lblSummaryWhen.Location.Y);
            lblSumWhenResult.Location = new Point(30, 160);
            lblSummaryRevisions.AutoSize = false;
            lblSummaryRevisions.Location = new Point(455, lblSummaryRevisions.Location.Y);
            // Uses the X of 30 given to lblSumWhereResult earlier in this region, so the revision
            // count lines up with the other summary results.
            lblSumNumRevisions.Location = new Point(lblSumWhereResult.Location.X, lblSumNumRevisions.Location.Y);
            #endregion
            #region Home Window
            lnklblLearnMore.Location = new Point(40, 30);
            lblHomeMainTitle.AutoSize = false;
            lblHomeMainTitle.Location = new Point(310, 25);
            lblHomeFirstHeading.AutoSize = false;
            lblHomeFirstHeading.Location = new Point(205, 59);

            txtHomeFoldersToBackup.Location = new Point(30, txtHomeFoldersToBackup.Location.Y);

            txtWhereResult.Location = new Point(30, txtWhereResult.Location.Y);
            lblHomeWhatVal.AutoSize = false;
            lblHomeWhatVal.Location = new Point(280, 80);
            lblHomeCopyTo.Location = new Point(443, 130);
            lblHomeBackupLocation.Location = new Point(237, 162);

            lblHomeBackUpWhen.Location = new Point(237, 190);
            lblHomeRevisions.Location = new Point(440, 230);
            lblHomeNumRevisions.Location = new Point(410, 230);
            #endregion
            #region Set Revisions Window
            lblRevisionOptions.Location = new Point(458, 45);
            radNoRevisions.AutoSize = false;
            radNoRevisions.Location = new Point(247, 15);
            radSaveRevisions.AutoSize = false;
            radSaveRevisions.Location = new Point(276, 39);
            lblNumRevisions.AutoSize = false;
            lblNumRevisions.Location = new Point(380, 69);
            drpMaxRevisions.Location = new Point(340, 65);
            #endregion
        }
        #endregion
        #region Load Defaults
        /// <summary>
        /// Fixes the form at 710x460 and each content panel at 559x339, placed at (150, 84) to the
        /// right of the 145-pixel left navigation column. The panel spans 150 + 559 = 709 across
        /// and 84 + 339 = 423 down, inside the 710x460 client area. It also sets the default
        /// left-to-right positions of the inner controls.
        /// </summary>
        private void setDefaultLocations()
        {
            #region From LoadDefaults() method
            // Making the minimum and maximum sizes equal stops the user from resizing the window.
            this.Location = new Point(100, 100);
            this.MinimumSize = new Size(710, 460);
            this.MaximumSize = new Size(710, 460);
            ClientSize = new System.Drawing.Size(710, 460);
            this.Size = new System.Drawing.Size(710, 460);

            #endregion
            #region Home Window
            // Fixing the minimum, maximum and current size all at 16x16 keeps the status icon from
            // resizing. At (683, 435) it sits in the bottom-right corner of the 710x460 client
            // area.
            picHomeCurrentStatus.Location = new Point(683, 435);
            picHomeCurrentStatus.MaximumSize = new Size(16, 16);
            picHomeCurrentStatus.MinimumSize = new Size(16, 16);
            picHomeCurrentStatus.Size = new Size(16, 16);
            picMoveHandle.Location = new Point(143, 1);
            #endregion
            #region What Window
            pnlBackUpWhatMain.Location = new Point(150, 84);
            pnlBackUpWhatMain.MaximumSize = new Size(559, 339);
            pnlBackUpWhatMain.MinimumSize = new Size(559, 339);
            pnlBackUpWhatMain.Size = new Size(559, 339);

            lblBasicBackupTitle.Location = new Point(50, 42);
            lblNextToChangeBtn.Location = new Point(13, 236);
            btnAddFolders.Location = new Point(47, 235);
            lblSelectSourceFolders.Location = new Point(37, 10);
            lblCalcSize.Location = new Point(86, 290);
            lblWhatValidation.Location = new Point(62, 71);

            clbBasicBackupSum.Location = new Point(53, 65);
            clbBasicBackupSum.MaximumSize = new Size(444, 124);
            clbBasicBackupSum.MinimumSize = new Size(444, 124);
            clbBasicBackupSum.Size = new Size(444, 124);
            lblCustomizeBackup.Location = new Point(51, 212);
            lblBackUpSize.Location = new Point(4, 312);
            lblSizeOfBackupTitle.Location = new Point(3, 295);
            #endregion
            #region Backup What Navigation Tab
            #region Customize Move Left Flyout
            pnlCustomizeBackup.Location = new Point(6, 11);
            pnlCustomizeBackup.MaximumSize = new Size(559, 339);
            pnlCustomizeBackup.MinimumSize = new Size(559, 339);
            pnlCustomizeBackup.Size = new Size(559, 339);
            btnFlyOutFinished.Location = new Point(229, 253);
            // A new tree is created and added on each call, so calling this twice leaves two trees
            // in the panel, with the field pointing at the newer one.
            customTreeView1 = new CustomTreeView();
            pnlCustomizeBackup.Controls.Add(customTreeView1);
            customTreeView1.MaximumSize = new Size(479, 218);
            customTreeView1.MinimumSize = new Size(479, 218);
            customTreeView1.Size = new Size(479, 218);
            customTreeView1.Location = new Point(34, 28);
            #endregion
            #endregion
            #region Backup Where
            pnlBackUpWhereMain.Location = new Point(150, 84);
            pnlBackUpWhereMain.MaximumSize = new Size(559, 339);
            pnlBackUpWhereMain.MinimumSize = new Size(559, 339);
            pnlBackUpWhereMain.Size = new Size(559, 339);

            // The tree starts at -18 and is 591 wide, so it spans -18 to 573. The 559-wide panel
            // clips 18 px on the left and 14 px on the right.
            backUpLocationTree1.Location = new Point(-18, 1);
            backUpLocationTree1.MaximumSize = new Size(591, 338);
            backUpLocationTree1.MinimumSize = new Size(591, 338);
            backUpLocationTree1.Size = new Size(591, 338);
            #endregion
            #region Backup When
            pnlBackUpWhenMain.Location = new Point(150, 84);
            pnlBackUpWhenMain.MaximumSize = new Size(559, 339);
            pnlBackUpWhenMain.MinimumSize = new Size(559, 339);
            pnlBackUpWhenMain.Size = new Size(559, 339);
            pnlScheduling.Location = new Point(33, 42);
            pnlScheduling.MaximumSize = new Size(488, 258);
            pnlScheduling.MinimumSize = new Size(488, 258);
            pnlScheduling.Size = new Size(488, 258);
            // drpHours and drpDays share the same spot and size. LoadDefaults hides drpDays, so
            // only one of them shows at a time.
            drpHours.Location = new Point(311, 109);
            drpHours.MaximumSize = new Size(48, 23);
            drpHours.MinimumSize = new Size(48, 23);
            drpHours.Size = new Size(48, 23);
            drpDays.Location = new Point(311, 109);
            drpDays.MaximumSize = new Size(48, 23);
            drpDays.MinimumSize = new Size(48, 23);
            drpDays.Size = new Size(48, 23);
            drpTimePeriod.Location = new Point(362, 109);
            drpTimePeriod.MaximumSize = new Size(72, 23);
            drpTimePeriod.MinimumSize = new Size(72, 23);
            drpTimePeriod.Size = new Size(72, 23);
            pnlDaysTimeOptions.Location = new Point(28, 174);
            pnlDaysTimeOptions.MaximumSize = new Size(457, 75);
            pnlDaysTimeOptions.MinimumSize = new Size(457, 75);
            pnlDaysTimeOptions.Size = new Size(457, 75);
            drpOnTheHour.Location = new Point(282, 15);
            drpOnTheHour.MaximumSize = new Size(57, 23);
            drpOnTheHour.MinimumSize = new Size(57, 23);
            drpOnTheHour.Size = new Size(57, 23);
            drpAmPm.Location = new Point(342, 15);
            drpAmPm.MaximumSize = new Size(112, 23);
            drpAmPm.MinimumSize = new Size(45, 23);
            // The width follows the current text length: Length * 35 - 20. For example, 2
            // characters give 50 and 4 give 120. The minimum and maximum sizes set just above keep
            // the width between 45 and 112, so 120 becomes 112.
            drpAmPm.Size = new Size((drpAmPm.Text.Length * 35) - 20, 23); ;
            lblChkDaysVerify.Location = new Point(16, 51);
            lblAt.Location = new Point(250, 19);
            lblAt.Size = new Size(31, 18);
            chkFriday.Location = new Point(193, 4);
            chkTuesday.Location = new Point(92, 4);
            chkWednesday.Location = new Point(124, 4);
            chkSaturday.Location = new Point(222, 4);
            chkMonday.Location = new Point(57, 4);
            chkThursday.Location = new Point(161, 4);
            chkSunday.Location = new Point(24, 4);
            lblScheduling.Location = new Point(34, 16);
            radCopyOnSave.Location = new Point(42, 22);
            radCheckAtTime.Location = new Point(42, 85);
            radCheckOnDay.Location = new Point(42, 148);
            #endregion
            #region BackupOptions
            pnlBackupOptions.Location = new Point(150, 84);
            pnlBackupOptions.MaximumSize = new Size(559, 339);
            pnlBackupOptions.MinimumSize = new Size(559, 339);
            pnlBackupOptions.Size = new Size(559, 339);
            pnlRevisions.Location = new Point(44, 65);
            pnlRevisions.MaximumSize = new Size(456, 100);
            pnlRevisions.MinimumSize = new Size(456, 100);
            pnlRevisions.Size = new Size(456, 100);
            lblNumRevisions.Location = new Point(116, 65);
            drpMaxRevisions.Location = new Point(186, 62);
            radSaveRevisions.Location = new Point(14, 40);
            radNoRevisions.Location = new Point(14, 15);
            lblRevisionOptions.Location = new Point(41, 47);
            #endregion
            #region backupSummary
            pnlBackupSummary.Location = new Point(150, 84);
            pnlBackupSummary.MaximumSize = new Size(559, 339);
            pnlBackupSummary.MinimumSize = new Size(559, 339);
            pnlBackupSummary.Size = new Size(559, 339);
            lblSumNumRevisions.Location = new Point(91, 187);
            lblSummaryRevisions.Location = new Point(28, 186);
            lblDivideLine.Location = new Point(9, 73);
            lblSumWhatValidation.Location = new Point(36, 104);
            lblSumWhereValidation.Location = new Point(29, 135);

            txtSumWhatResult.Location = new Point(109, 106);
            lblSumWhenResult.Location = new Point(109, 161);
            lblSumWhereResult.Location = new Point(109, 135);

            lblSummaryWhen.Location = new Point(50, 160);
            lblSummaryWhere.Location = new Point(45, 134);
            lblSummaryWhat.Location = new Point(53, 104);

            lblSummaryTitle.Location = new Point(36, 34);
            #endregion
            #region Home
            pnlHomePage.Location = new Point(150, 84);
            pnlHomePage.MaximumSize = new Size(559, 339);
            pnlHomePage.MinimumSize = new Size(559, 339);
            pnlHomePage.Size = new Size(559, 339);

            lblHomeNumRevisions.Location = new Point(111, 231);
            lblHomeRevisions.Location = new Point(47, 230);
            lblHomeBackUpWhen.Location = new Point(47, 199);
            lblHomeWhatVal.Location = new Point(43, 87);
            lblHomeCopyTo.Location = new Point(41, 155);
            lblHomeMainTitle.Location = new Point(36, 23);
            lblHomeBackupLocation.Location = new Point(47, 175);

            txtHomeFoldersToBackup.Location = new Point(47, 87);

            lblHomeFirstHeading.Location = new Point(41, 68);
            picHomeCurrentStatus.Location = new Point(683, 435);
            lnklblLearnMore.Size = new Size(175, 15);
            lnklblLearnMore.Location = new Point(370, 30);
            #endregion
            #region Flyouts
            // The left column is 145 wide. The flyout panel starts at 11 and is 134 wide, so it
            // also ends at 145, and the 12-wide tab at 0 overlaps its first pixel.
            pnlLeftControls.Location = new Point(0, 0);
            pnlLeftControls.MaximumSize = new Size(145, 460);
            pnlLeftControls.MinimumSize = new Size(145, 460);
            pnlLeftControls.Size = new Size(145, 460);
            pnlLeftFlyout.Location = new Point(11, 0);
            pnlLeftFlyout.MaximumSize = new Size(134, 460);
            pnlLeftFlyout.MinimumSize = new Size(134, 460);
            pnlLeftFlyout.Size = new Size(134, 460);
            picLefttab.Location = new Point(0, 0);
            picLefttab.MaximumSize = new Size(12, 460);
            picLefttab.MinimumSize = new Size(12, 460);
            picLefttab.Size = new Size(12, 460);
            picFlyoutTab.MaximumSize = new Size(12, 460);
            picFlyoutTab.MinimumSize = new Size(12, 460);
            picFlyoutTab.Size = new Size(12, 460);
            // The 1-pixel separator sits at y 83, directly above the first navigation button at y
            // 84.
            lblSeparatorLine.Location = new Point(1, 83);
            lblSeparatorLine.MaximumSize = new Size(132, 1);
            lblSeparatorLine.MinimumSize = new Size(132, 1);
            lblSeparatorLine.Size = new Size(132, 1);
            #endregion
            #region LeftButtons
            // The first four navigation buttons each have a fixed size of 132x41 and follow each
            // other every 41 px (84, 125, 166, 207).
            lblBackUpWhatBtn.Location = new Point(1, 84);
            lblBackUpWhatBtn.Size = new Size(132, 41);
            lblBackUpWhatBtn.MinimumSize = new Size(132, 41);
            lblBackUpWhatBtn.MaximumSize = new Size(132, 41);
            lblBackUpWhereBtn.Location = new Point(1, 125);
            lblBackUpWhereBtn.Size = new Size(132, 41);
            lblBackUpWhereBtn.MinimumSize = new Size(132, 41);
            lblBackUpWhereBtn.MaximumSize = new Size(132, 41);
            lblBackupWhenBtn.Location = new Point(1, 166);
            lblBackupWhenBtn.Size = new Size(132, 41);
            lblBackupWhenBtn.MinimumSize = new Size(132, 41);
            lblBackupWhenBtn.MaximumSize = new Size(132, 41);
            lblAdvSettingsBtn.Location = new Point(1, 207);
            lblAdvSettingsBtn.Size = new Size(132, 41);
            lblAdvSettingsBtn.MinimumSize = new Size(132, 41);
            lblAdvSettingsBtn.MaximumSize = new Size(132, 41);
            lblBackUpSummaryBtn.Location = new Point(1, 246);
            lblBackUpSummaryBtn.Size = new Size(132, 41);
            lblBackUpSummaryBtn.MinimumSize = new Size(132, 41);
            lblBackUpSummaryBtn.MaximumSize = new Size(132, 41);
            // The error label runs from y 288 with a fixed height of 172, reaching 460, the bottom
            // of the client area.
            lblErrorResults.Location = new Point(3, 288);
            lblErrorResults.MaximumSize = new Size(128, 172);
            lblErrorResults.MinimumSize = new Size(128, 172);
            lblErrorResults.Size = new Size(128, 172);
            #endregion
            btnStart.Location = new Point(431, 431);
            btnCustomize.Location = new Point(304, 431);
            btnClose.Location = new Point(681, 3);
            btnHelp.Location = new Point(163, 429);
            pictureBox2.Location = new Point(169, 7);
            pictureBox1.Location = new Point(30, 5);
            // The 12-wide flyout tab at x 132 ends at 144, just inside the 145-pixel left column.
            picFlyoutTab.Location = new Point(132, 0);
        }

        /// <summary>
        /// Prepares the form at startup: it sets every localized string, picks the tray menu and
        /// icons, reads the backup service state and resets the navigation flags, panels and
        /// drop-downs to the Home-view defaults. Exceptions are not caught here.
        /// </summary>
        private void LoadDefaults()
        {
            // TopMost keeps the window above all windows that are not topmost.
            TopMost = true;

            #region StringLibrary Stuff
            // Every visible string comes from Properties.Resources, so the UI language follows the
            // resource set that is loaded.
            lblBackupWhereTitle.Text = Properties.Resources.TextCopyProtectedFoldersTo;
            lblSpaceAvailable.Text = Properties.Resources.UNITS_GIGABYTES_FREE;
            lblLegendAvailable.Text = Properties.Resources.LegendTextFree;
            lblLegendUsed.Text = Properties.Resources.LegendTextUsed;
            lblDriveSpace.Text = Properties.Resources.TextDriveSpace;
            lblChkDaysVerify.Text = Properties.Resources.TextPleaseCheckDays;
            chkFriday.Text = Properties.Resources.TextDayFridayShort;
            lblAt.Text = Properties.Resources.TextAt;
            chkTuesday.Text = Properties.Resources.TextDayTuesdayShort;
            chkWednesday.Text = Properties.Resources.TextDayWednesdayShort;
            chkSaturday.Text = Properties.Resources.TextDaySaturdayShort;
            chkMonday.Text = Properties.Resources.TextDayMondayShort;
            chkThursday.Text = Properties.Resources.TextDayThursdayShort;
            chkSunday.Text = Properties.Resources.TextDaySundayShort;
            lblScheduling.Text = Properties.Resources.TextScheduling;
            radCopyOnSave.Text = Properties.Resources.TextCopyOnChange;
            radCheckAtTime.Text = Properties.Resources.TextCheckChangesEvery;
            radCheckOnDay.Text = Properties.Resources.TextScanOnSchedule;
            lblNumRevisions.Text = Properties.Resources.TextHowMany;
            radSaveRevisions.Text = Properties.Resources.TextSaveRevisions;
            radNoRevisions.Text = Properties.Resources.TextDontSaveRevisions;
            lblRevisionOptions.Text = Properties.Resources.TextRevisions;
            lblBasicBackupTitle.Text = Properties.Resources.TextProtectTheseFolders;
            btnFlyOutFinished.Text = Properties.Resources.TextFinished;
            lblSelectSourceFolders.Text = Properties.Resources.TextProtectTheseFolders;
            // The validation labels start with the asterisk text from resources. lblErrorResults
            // below gets the same text plus a trailing space.
            lblWhatValidation.Text = Properties.Resources.TextAstericks;
            lblCustomizeBackup.Text = Properties.Resources.TextCustomizeBackup;
            btnAddFolders.Text = Properties.Resources.TextChange;
            lblBackUpSize.Text = Properties.Resources.TextBackupSizeBlank;
            lblSizeOfBackupTitle.Text = Properties.Resources.TextSizeofFolders;
            lblSumWhatValidation.Text = Properties.Resources.TextAstericks;
            lblSumWhereValidation.Text = Properties.Resources.TextAstericks;
            lblSummaryWhen.Text = Properties.Resources.TextWhenSummary;
            lblSummaryWhere.Text = Properties.Resources.TextWhereSummary;
            lblSummaryWhat.Text = Properties.Resources.TextWhatSummary;
            lblSummaryTitle.Text = Properties.Resources.TextBackupSummary;
            btnStart.Text = Properties.Resources.TextFinish;
            btnCustomize.Text = Properties.Resources.TextCustomize;

            sysTrayIcon.Text = Properties.Resources.TextQuikProtect;
            openQuikProtectToolStripMenuItem.Text = Properties.Resources.TextOpenQuikProtect;
            backupNowToolStripMenuItem.Text = Properties.Resources.TextCopyNow;
            reCopyAllToolStripMenuItem.Text = Properties.Resources.TextReCopyAll;
            disableToolStripMenuItem.Text = Properties.Resources.TextEnableQuikProtect;
            pauseToolStripMenuItem.Text = Properties.Resources.TextPauseQuikProtect;
            showActivityToolStripMenuItem.Text = Properties.Resources.TextShowActivity;
            aboutToolStripMenuItem.Text = Properties.Resources.TextAboutQuikProtect;
            // The exit item joins two resource strings with a single space.
            exitToolStripMenuItem.Text = Properties.Resources.TextExit + " " + Properties.Resources.TextQuikProtect;
            lblErrorResults.Text = Properties.Resources.TextAstericks + " ";
            //Left Tab
            lblAdvSettingsBtn.Text = Properties.Resources.TextOptions;
            lblBackUpWhatBtn.Text = Properties.Resources.TextWhat;
            lblBackUpWhereBtn.Text = Properties.Resources.TextWhere;
            lblBackUpSummaryBtn.Text = Properties.Resources.TextSummary;
            lblBackupWhenBtn.Text = Properties.Resources.TextWhen;
            //Pad text
            lblAdvSettingsBtn.Padding = new Padding(1, 0, 3, 0);
            // Padding of 1 on the left and 3 on the right applies to all five navigation buttons
            // alike.
            lblBackUpWhatBtn.Padding = new Padding(1, 0, 3, 0);
            lblBackUpWhereBtn.Padding = new Padding(1, 0, 3, 0);
            lblBackUpSummaryBtn.Padding = new Padding(1, 0, 3, 0);
            lblBackupWhenBtn.Padding = new Padding(1, 0, 3, 0);
            //Home Stuff
            lblHomeBackUpWhen.Text = Properties.Resources.TextWhen;
            lblHomeWhatVal.Text = Properties.Resources.TextChooseFoldersToProtect;
            lblHomeCopyTo.Text = Properties.Resources.TextCopyingTo;
            lblHomeMainTitle.Text = Properties.Resources.TextCurrentSettings;
            lblHomeBackupLocation.Text = Properties.Resources.TextWhere;
            lblHomeFirstHeading.Text = Properties.Resources.TextQuikProtectSetToProtectFolders;
            this.Text = Properties.Resources.TextQuikProtect;
            lblSummaryRevisions.Text = Properties.Resources.TextRevisions + ":";
            lblHomeRevisions.Text = Properties.Resources.TextRevisions + ":";
            lnklblLearnMore.Text = Properties.Resources.TextLearnMore;
            #endregion

            // The save path starts empty. mySavePathName and lblSumWhereResult read it back
            // further down.
            backUpLocationTree1.SavePath = string.Empty;

            TargetVerified = true;

            // Replaces the first two existing items with localized text, so drpAmPm must already
            // hold at least two items. Otherwise the indexer throws and LoadDefaults stops here.
            drpAmPm.Items[0] = Properties.Resources.TextAM;
            drpAmPm.Items[1] = Properties.Resources.TextPM;
            drpAmPm.SelectedIndex = 0;

            // Puts lblCalcSize right after the title's right edge. Example: title X 3 and width
            // 120 gives X 123. This replaces whatever X the layout methods gave it earlier,
            // including the mirrored value from rtlSupport.
            lblCalcSize.Location = new Point(lblSizeOfBackupTitle.Location.X +
                lblSizeOfBackupTitle.Width, lblCalcSize.Location.Y);

            // Stop followed by the Start at the end of the method restarts timer1's interval, so
            // its first tick comes a full interval after loading ends, whatever the outcome of the
            // bError block.
            timer1.Stop();

            #region check if VM
            // When m_bVMResult is true, the tray gets contextMenuStrip2, and the backup service is
            // stopped through disableQuikProtect if it reports "running". Otherwise the tray gets
            // contextMenuStrip1.
            if (m_bVMResult)
            {
                sysTrayIcon.ContextMenuStrip = contextMenuStrip2;
                // Creates a Settings object only if none exists yet, so the service status query
                // that follows has something to call.
                if (myRegSettings == null)
                {
                    myRegSettings = new Settings();
                }
                if (myRegSettings.getServiceStatus() == "running")
                {
                    //if service is running, then stop it.
                    myRegSettings.disableQuikProtect();
                }
            }
            else
            {
                sysTrayIcon.ContextMenuStrip = contextMenuStrip1;
            }
            #endregion

            // Appends five tray icons in a fixed order: blue, gray, yellow, green, red, at
            // positions 0 to 4. Each call appends again, so a second run leaves ten entries.
            systrayIconList.Add(Properties.Resources.logoblue);
            systrayIconList.Add(Properties.Resources.logogray);
            systrayIconList.Add(Properties.Resources.logoyellow);
            systrayIconList.Add(Properties.Resources.logogreen);
            systrayIconList.Add(Properties.Resources.logored);

            #region Get Service Status
            // A fresh Settings object and an empty folder list replace any earlier ones, whatever
            // the VM branch above created.
            myRegSettings = new Settings();
            bError = false;
            myBackUpFolders = new ArrayList();

            // Only the strings "running" and "stopped" change the shown status, to ENABLED or
            // DISABLED. Any other value skips BackupStatus and leaves the status display as it
            // was.
            switch (myRegSettings.getServiceStatus())
            {
                case "running":
                    bError = false;
                    BackupStatus(AppStatus.ENABLED);
                    break;
                case "stopped":
                    bError = false;
                    BackupStatus(AppStatus.DISABLED);
                    break;
            }

            #endregion
            // bError is cleared above and in both switch cases, so this block is skipped only if
            // something called in between sets it.
            if (!bError)
            {
                mySavePathName = backUpLocationTree1.SavePath;
                lblSumWhereResult.Text = mySavePathName;

                CurrentView = MyViews.HOME;

                // All sub-panels are hidden here and CurrentView is set to HOME, leaving the Home
                // panel as the only content shown.
                pnlCustomizeBackup.Visible = false;

                pnlBackUpWhatMain.Visible = false;
                pnlBackUpWhereMain.Visible = false;
                pnlBackupOptions.Visible = false;
                pnlBackUpWhenMain.Visible = false;
                pnlBackupSummary.Visible = false;

                // The summary navigation button gets its _dn image and white text, and the four
                // bWhat, bWhere, bSummary and bWhen click flags are cleared.
                lblBackUpSummaryBtn.Image = Properties.Resources.SummaryNavButton_dn;
                lblBackUpSummaryBtn.ForeColor = Color.White;
                bWhatClicked = false;
                bWhereClicked = false;
                bSummaryClicked = false;
                bWhenClicked = false;

                // Copy-on-save is the default choice. With it selected, the day/time options and
                // the interval drop-downs are disabled so they cannot be edited.
                radCopyOnSave.Checked = true;
                radCheckAtTime.Checked = false;
                radCheckOnDay.Checked = false;
                if (radCopyOnSave.Checked)
                {
                    pnlDaysTimeOptions.Enabled = false;
                    drpTimePeriod.Enabled = false;
                    drpHours.Enabled = false;
                    drpDays.Enabled = false;
                }

                //Default the drop down values
                drpAmPm.SelectedIndex = 0;
                drpAmPm.Select();
                drpOnTheHour.SelectedIndex = 0;
                drpOnTheHour.Select();
                drpTimePeriod.SelectedIndex = 0;
                drpTimePeriod.Select();
                drpHours.SelectedIndex = 0;
                drpHours.Select();
                drpDays.Visible = false;

                drpMaxRevisions.SelectedIndex = 0;
                drpMaxRevisions.Select();
                drpMaxRevisions.Refresh();
            }

            timer1.Start();
        }
        #endregion

        /// <summary>
        /// Sets bSourceFileEmpty from the file named by customTreeView1.SourcePath: true when the
        /// whole file reads as zero characters, false when it holds anything, including only
        /// whitespace. A missing file or any exception leaves the flag unchanged, and no exception
        /// reaches the caller.
        /// </summary>
        private void checkSourceFile()
        {
            try
            {
                // customTreeView1 is created in setDefaultLocations. If that has not run, the
                // field is null here, and the exception thrown is absorbed by the empty catch.
                string _sInputFile = customTreeView1.SourcePath;
                StreamReader sr;
                if (File.Exists(_sInputFile))
                {
                    sr = new StreamReader(_sInputFile);
                }
                else
                {
                    return;
                }

                string line = string.Empty;
                // ReadToEnd loads the whole file into memory just to test whether it is empty.
                line = sr.ReadToEnd();
                if (line.Length == 0)
                {
                    bSourceFileEmpty = true;
                }
                else
                {
                    bSourceFileEmpty = false;
                }

                sr.Close();
            }
            catch
            {
            }
        }
    }
}
