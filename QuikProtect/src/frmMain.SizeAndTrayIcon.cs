/*
 * Handles the main form's size calculation, tray icon, tray menu, help link, target-folder opening
 * and closing. Clicking the size label stops timer1, asks for confirmation and then calculateSize,
 * which uses getBackupSize to add up the bytes under every checked folder on the UI thread while
 * the buttons are disabled. lblBackUpSize_TextChanged re-enables the buttons and restarts timer1
 * once the label no longer shows the calculating text. Tray clicks, balloon events and the context
 * menu stop and restart timer1 and timerBalloon in pairs, and the menu sets and clears
 * BalloonPause. Network targets are connected through net.exe before being opened.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Collections;
using System.Globalization;
using System.Management;
using System.ServiceProcess;
using System.Threading;
using System.Security;
using System.Net.NetworkInformation;

namespace QuikProtect
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form 
	{
        #region Visuals and tests for client feedback
        private void lblCalcSize_Click(object sender, System.EventArgs e)
        {
            // timer1 stays stopped while the confirmation is open; on No it is restarted here, and
            // on Yes lblBackUpSize_TextChanged restarts it.
            timer1.Stop();

            DialogResult dialogResult;
            string sMessageTitle = QuikProtect.Properties.Resources.TextCalculateSize;
            string sMessageText = QuikProtect.Properties.Resources.TextCalculateSizeWarning + Environment.NewLine + QuikProtect.Properties.Resources.TextCalculateSizeContinue;

            dialogResult = MessageBox.Show(sMessageText, sMessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

            if (dialogResult == DialogResult.Yes)
            {
                // The repaint and short pause let the form redraw where the dialog was before
                // calculateSize blocks the UI thread.
                this.Refresh();
                System.Threading.Thread.Sleep(100);
                calculateSize();
            }
            else
            {
                timer1.Start();
            }
        }

        private void calculateSize()
        {
            // Everything below runs on the UI thread, so the wait cursor and the disabled buttons
            // are all the user sees until the walk ends.
            this.Cursor = Cursors.WaitCursor;

            buttonControl("disable");

            setBackupSize = QuikProtect.Properties.Resources.TextCalculating;

            lblBackUpSize.Refresh();

            // Each checked item's text is taken as a directory path.
            System.Collections.ArrayList checkedFolders = new System.Collections.ArrayList();

            for (int i = 0; i < clbBasicBackupSum.Items.Count; i++)
            {
                if (clbBasicBackupSum.GetItemChecked(i))
                {
                    string sTmpSizeItem = clbBasicBackupSum.Items[i].ToString();
                    checkedFolders.Add(sTmpSizeItem);
                }
            }

            // dBackupSize and dTmpSize are form fields shared with getBackupSize, so both are
            // reset before a new run.
            dBackupSize = 0.00;
            dTmpSize = 0.00;

            for (int i = 0; i < checkedFolders.Count; i++)
            {
                // getBackupSize adds into dTmpSize instead of starting its own sum, so it must be
                // zeroed before each folder or one folder's bytes would be counted again in the
                // next.
                dTmpSize = 0.00;
                DirectoryInfo myDirInfo;

                string arrayVal = checkedFolders[i].ToString();

                myDirInfo = new DirectoryInfo(arrayVal);

                dTmpSize = getBackupSize(myDirInfo);

                dBackupSize = dBackupSize + dTmpSize;
            }

            // Thresholds are 1024² and 1024³ bytes. For example, 512,000 bytes gives 500.00 KB,
            // and 5,242,880 bytes gives 5.00 MB.
            if (dBackupSize < 1048576.0)
            {
                dTmpSize = dBackupSize / 1024.0;
                setBackupSize = dTmpSize.ToString("0.00") + " KB";
            }

            if (dBackupSize >= 1048576.0 && dBackupSize < 1073741824.0)
            {
                dTmpSize = dBackupSize / 1048576.0;
                setBackupSize = dTmpSize.ToString("0.00") + " MB";
            }

            if (dBackupSize >= 1073741824.0)
            {
                dTmpSize = dBackupSize / 1073741824.0;
                setBackupSize = dTmpSize.ToString("0.00") + " GB";
            }

            lblBackUpSize.Refresh();
            lblCalcSize.Image = QuikProtect.Properties.Resources.calculate;
            lblCalcSize.Refresh();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Adds file lengths into the dTmpSize field and recurses into each subfolder. The
        /// recursive calls' return values are not used because they add into the same field. Each
        /// call catches its own exceptions, so an unreadable subfolder loses only its own bytes. If
        /// GetDirectories throws, the subfolders of that folder are skipped, but files already
        /// counted stay in the sum.
        /// </summary>
        private double getBackupSize(DirectoryInfo myDirectory)
        {
            try
            {
                FileInfo[] fi = myDirectory.GetFiles();
                foreach (FileInfo currentFile in fi)
                {
                    dTmpSize = dTmpSize + currentFile.Length;
                }

                DirectoryInfo[] diArr = myDirectory.GetDirectories();

                foreach (DirectoryInfo currentDir in diArr)
                {
                    getBackupSize(currentDir);
                }
            }
            catch
            {
            }

            return dTmpSize;
        }

        private void lblBackUpSize_TextChanged(object sender, System.EventArgs e)
        {
            // Runs on every text change. It releases what calculateSize disabled only when the
            // text is anything other than the calculating resource.
            if (lblBackUpSize.Text != QuikProtect.Properties.Resources.TextCalculating)
            {
                buttonControl("enable");
                timer1.Start();
            }
        }

        /// <summary>
        /// Created on first hover, so it stays null until then.
        /// </summary>
        private ToolTip toolTipCalcSize;

        private void lblCalcSize_MouseHover(object sender, System.EventArgs e)
        {
            string myTip = QuikProtect.Properties.Resources.TextCalculateSize;

            // One tip serves every hover.
            if (toolTipCalcSize == null)
                toolTipCalcSize = new ToolTip(components);
            // The hover image set here is put back by lblCalcSize_MouseLeave.
            toolTipCalcSize.SetToolTip(lblCalcSize, myTip);
            lblCalcSize.Image = QuikProtect.Properties.Resources.calculate_ov;
        }

        private void sysTrayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // When m_bVMResult is set, double-clicking the tray icon does nothing and the window
            // stays hidden.
            if (m_bVMResult == false)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (!this.Visible)
                    {
                        // timer1 is stopped here and not restarted by this handler.
                        if (timer1.Enabled == true)
                        {
                            timer1.Stop();
                        }

                        // Registry settings are reloaded before the window is shown, so it
                        // reflects any changes made while it was hidden.
                        loadRegSettings();

                        if (RTLLanguage)
                        {
                            strPanelState = "opened";
                        }

                        this.Visible = true;

                        // The window always reopens on the home view, whichever view was open
                        // before.
                        CurrentView = MyViews.HOME;

                        checkCurrentView(CurrentView);

                        if (pnlHomePage.Visible == false)
                        {
                            pnlHomePage.Visible = true;
                        }

                        backUpLocationTree1.selectTarget();

                        WindowState = FormWindowState.Normal;
                        this.Refresh();

                        TopMost = false;

                    }
                }
            }

        }

        private void sysTrayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_bVMResult == false)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The icon is compared by object reference with the red entry, so only that
                    // exact Icon instance counts as the error state.
                    if (sysTrayIcon.Icon == systrayIconList[RED])
                    {
                        if (activityBalloon != null && !activityBalloon.IsDisposed)
                        {
                            activityBalloon.checkErrors();
                        }
                        // Acknowledging the error swaps both the tray icon and the home status
                        // picture back to blue.
                        sysTrayIcon.Icon = (System.Drawing.Icon)systrayIconList[BLUE];
                        picHomeCurrentStatus.Image = QuikProtect.Properties.Resources.logoblue1;
                        picHomeCurrentStatus.Refresh();
                        return;
                    }
                }
                else
                {
                    // A non-left click pauses balloons and stops timer1; contextMenuStrip1_Closed
                    // undoes both.
                    BalloonPause = true;

                    if (timer1.Enabled == true)
                    {
                        timer1.Stop();
                    }

                    sysTrayIcon.ContextMenuStrip = contextMenuStrip1;
                    return;
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    // With m_bVMResult set, a left click shows the clone warning in
                    // activityBalloon, which is used here without a null check.
                    activityBalloon.Visible = true;
                    activityBalloon.message(QuikProtect.Properties.Resources.TextvCloneWarning, "error1");
                }
            }
        }

        private void showActivityToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Toggles on the menu item's own text; text that matches neither resource string
            // leaves everything unchanged.
            if (showActivityToolStripMenuItem.Text == QuikProtect.Properties.Resources.TextShowActivity)
            {
                showActivityToolStripMenuItem.Text = QuikProtect.Properties.Resources.TextHideActivity;
                // ShowProgress records the choice as 1 for show and 0 for hide.
                myRegSettings.ShowProgress = 1;
            }
            else if (showActivityToolStripMenuItem.Text == QuikProtect.Properties.Resources.TextHideActivity)
            {
                showActivityToolStripMenuItem.Text = QuikProtect.Properties.Resources.TextShowActivity;

                if (activityBalloon != null && !activityBalloon.IsDisposed)
                {
                    if (activityBalloon.Visible)
                    {
                        activityBalloon.Visible = false;
                    }
                }

                myRegSettings.ShowProgress = 0;
                activityBalloon.copyComplete = false;

            }
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmAboutQuikProtect frmAbout = new frmAboutQuikProtect();
            frmAbout.ShowDialog();
        }

        private void lnklblLearnMore_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            timer1.Stop();
            // The help page lives in a help folder under sApplicationPath; when it is missing, the
            // click only refreshes and restarts timer1.
            string sUrl = sApplicationPath + "\\help\\home.html"; ;
            if (File.Exists(sUrl))
            {
                helpBrowserThread = new Thread(new ParameterizedThreadStart(showHelpDialog));
                // The help dialog runs on its own single-threaded apartment thread, which Windows
                // Forms UI on that thread requires, so the main form stays responsive.
                helpBrowserThread.SetApartmentState(ApartmentState.STA);
                helpBrowserThread.Start(sUrl);
            }
            this.Refresh();

            timer1.Start();
        }

        private void sysTrayIcon_BalloonTipShown(object sender, System.EventArgs e)
        {
            // Stopping first means the balloon timer always restarts from a full interval.
            timerBalloon.Stop();

            // Once stopped, Enabled is false, so this effectively restarts the timer only when the
            // icon is not red. A red icon keeps its balloon until clicked.
            if (sysTrayIcon.Icon != systrayIconList[RED] && !timerBalloon.Enabled)
            {
                timerBalloon.Start();
            }
        }

        private void picHomeCurrentStatus_MouseHover(object sender, System.EventArgs e)
        {
        }

        private void lblCalcSize_MouseLeave(object sender, System.EventArgs e)
        {
            lblCalcSize.Image = QuikProtect.Properties.Resources.calculate;
            lblCalcSize.Refresh();
        }

        private void sysTrayIcon_BalloonTipClicked(object sender, System.EventArgs e)
        {
            timer1.Stop();

            timerBalloon.Stop();

            // Clicking the balloon acknowledges an error the same way a left click on the red tray
            // icon does.
            if (sysTrayIcon.Icon == systrayIconList[RED])
            {
                sysTrayIcon.Icon = (System.Drawing.Icon)systrayIconList[BLUE];
                picHomeCurrentStatus.Image = QuikProtect.Properties.Resources.logoblue1;
                picHomeCurrentStatus.Refresh();
            }

            timer1.Start();
        }

        private void openTargettoolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //check language
            string sCurrentLanguage = System.Globalization.CultureInfo.CurrentCulture.Name;

            string sTargetLocation = lblSumWhereResult.Text;
            // A target containing a colon is treated as a local path and opened in Explorer.
            // Anything else is treated as a network path that needs connecting first.
            if (sTargetLocation.Contains(":"))
            {
               

                if (Directory.Exists(sTargetLocation))
                {
                    System.Diagnostics.Process.Start(sTargetLocation);
                }
                else
                {
                    // For the culture names "de" and "fr", the quoted path comes before the
                    // cannot-find text; for all others it comes after.
                    if (sCurrentLanguage == "de" || sCurrentLanguage == "fr")
                    {
                        MessageBox.Show("'" + sTargetLocation + "' " + QuikProtect.Properties.Resources.TextCannotFind + "." + QuikProtect.Properties.Resources.TextMakeSureItIsValid, sTargetLocation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(QuikProtect.Properties.Resources.TextCannotFind + " '" + sTargetLocation + "'." + QuikProtect.Properties.Resources.TextMakeSureItIsValid, sTargetLocation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Only the last path segment is dropped. For example, \\server\share\folder
                // becomes \\server\share, and that is what gets connected and opened.
                if (sTargetLocation.Contains("\\"))
                    sTargetLocation = sTargetLocation.Remove(sTargetLocation.LastIndexOf('\\'));

                // Connects with the credentials held by backUpLocationTree1 so the shell can open
                // the share. The result is not checked, and a failed open is reported by the catch
                // below.
                MapDrive("P", sTargetLocation, backUpLocationTree1.targetUser, backUpLocationTree1.targetPass);

                try
                {
                    var psi = new ProcessStartInfo(sTargetLocation)
                    {
                        UseShellExecute = true,
                    };
                    Process.Start(psi);
                }
                catch
                {
                    MessageBox.Show(sCurrentLanguage == "de" || sCurrentLanguage == "fr"
                        ? "'" + sTargetLocation + "' " + QuikProtect.Properties.Resources.TextCannotFind + "." + QuikProtect.Properties.Resources.TextMakeSureItIsValid
                        : QuikProtect.Properties.Resources.TextCannotFind + " '" + sTargetLocation + "'." + QuikProtect.Properties.Resources.TextMakeSureItIsValid, sTargetLocation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return;
            }
        }

        /// <summary>
        /// Runs "net use" with the path, password and user, each quoted by QuoteArgument, then
        /// waits for it to exit. Any exception is swallowed, and the output is read but not
        /// examined.
        /// </summary>
        private bool MapDrive(string DriveLetter, string Path, string Username, string Password)
        {
            bool bRetVal = false;

            try
            {
                Process p = new Process();
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.FileName = "net.exe";
                p.StartInfo.Arguments = " use " + QuoteArgument(Path) + " " + QuoteArgument(Password) + " /user:" + QuoteArgument(Username);
                p.Start();
                p.WaitForExit();

                string stderr = p.StandardError.ReadToEnd();
                string stdout = p.StandardOutput.ReadToEnd();
            }
            catch
            { }

            return bRetVal;
        }

        /// <summary>
        /// Wraps a value in quotes under the usual Windows command-line rules. Backslashes run in
        /// as-is, except before a quote or the closing quote, where they are doubled. Null or empty
        /// input is returned as an empty string, with no quotes. For example, a"b becomes "a\"b",
        /// and C:\x\ becomes "C:\x\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? "";
            }

            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    // Backslashes before a literal quote are doubled and one more is added to
                    // escape the quote itself.
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                backslashes = 0;
                sb.Append(c);
            }
            // Trailing backslashes are doubled so they do not escape the closing quote.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        /// <summary>
        /// Runs "net use" with the letter and a colon, quoted, and /DELETE. Any text on standard
        /// error becomes an exception; otherwise it returns true.
        /// </summary>
        public bool DisconnectDrive(string DriveLetter)
        {
            bool bRetVal = false;

            Process p = new Process();
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.FileName = "net.exe";

            // removes a mapped drive
            p.StartInfo.Arguments = " use " + QuoteArgument(DriveLetter + ":") + " /DELETE";
            p.Start();
            p.WaitForExit();

            string stderr = p.StandardError.ReadToEnd();
            string stdout = p.StandardOutput.ReadToEnd();
            if (stderr.Length > 0)
            {
                throw new Exception("Error:" + stderr);
            }

            bRetVal = true;
            return bRetVal;
        }
        #endregion

        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            if (timer1.Enabled == false)
            {
                timer1.Start();
            }
            // Pairs with the non-left tray click: timer1 is restarted only if stopped, and
            // balloons are allowed again.
            BalloonPause = false;
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as an owner closing the form, pass through untouched.
            if (e.CloseReason == CloseReason.WindowsShutDown ||
                e.CloseReason == CloseReason.TaskManagerClosing ||
                e.CloseReason == CloseReason.UserClosing ||
                e.CloseReason == CloseReason.ApplicationExitCall)
            {
                // Hiding the tray icon before the process ends keeps it from staying in the
                // notification area.
                sysTrayIcon.Visible = false;

                Process currentProcess = Process.GetCurrentProcess();

                Process[] processes = Process.GetProcesses();

                foreach (Process process in processes)
                {
                    //Check if process is "this" process...
                    if ((currentProcess.Id == process.Id) && (currentProcess.ProcessName == process.ProcessName))
                    {
                        //Ok, close this process..
                        try
                        {
                            process.CloseMainWindow();
                            // Ends the whole process right after asking its main window to close,
                            // so nothing after this in the closing path runs.
                            process.Kill();
                            process.WaitForExit();
                        }
                        catch(Exception exc)
                        {
                            // Errors are shown only when debugging is set; otherwise they are
                            // ignored and closing continues.
                            if (debugging)
                            {
                                MessageBox.Show(exc.Message);
                            }
                        }
                        break;
                    }
                }
            }
        }

        #region Backup Form
        private void BackupListChanged(object sender, ItemCheckEventArgs e)
        {
            // Does nothing unless the backupListChanged flag is set.
            if (backupListChanged)
            {
                // Any check change invalidates the calculated size, so the label goes back to its
                // blank text.
                lblBackUpSize.Text = QuikProtect.Properties.Resources.TextBackupSizeBlank;

                StringBuilder strbWhat = new StringBuilder();

                if (clbBasicBackupSum != null)
                {
                    // An empty list shows all validation labels with the no-folders error; a
                    // non-empty list hides them.
                    if (clbBasicBackupSum.Items.Count == 0)
                    {
                        lblWhatValidation.Visible = true;
                        lblNextToChangeBtn.Visible = true;
                        lblErrorResults.Visible = true;
                        lblErrorResults.Text = QuikProtect.Properties.Resources.ERROR_NO_FOLDERS_SELECTED;
                    }
                    else
                    {
                        lblWhatValidation.Visible = false;
                        lblNextToChangeBtn.Visible = false;
                        lblErrorResults.Visible = false;

                        // The singular title depends on myBackUpFolders.Count, not on how many
                        // items the list shows.
                        if (myBackUpFolders.Count == 1)
                        {
                            lblBasicBackupTitle.Text = QuikProtect.Properties.Resources.TextProtectThisFolder;
                        }
                        else
                        {
                            lblBasicBackupTitle.Text = QuikProtect.Properties.Resources.TextProtectTheseFolders;
                        }
                    }
                }
            }
        }

        private void clbBasicBackupSum_Click(object sender, System.EventArgs e)
        {
        }

        private void pnlBackUpWhatMain_VisibleChanged(object sender, System.EventArgs e)
        {
            // Runs on both show and hide. Each unchecked item is selected in turn, and its text is
            // passed to customTreeView1.MarkSelections before the list is reloaded.
            for (int ii = 0; ii < clbBasicBackupSum.Items.Count; ii++)
            {
                if (clbBasicBackupSum.GetItemChecked(ii) == false)
                {
                    clbBasicBackupSum.SetSelected(ii, true);

                    string getFolderName = clbBasicBackupSum.SelectedItem.ToString();

                    customTreeView1.MarkSelections(getFolderName);
                }
            }
            loadBasicBackupList();
        }

        private void exittoolStripMenu2Item_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Backup Where
        private void drpAmPm_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        private void timerVerifyTarget_Tick(object sender, System.EventArgs e)
        {
            // The target is verified only while the window is minimized; ticks while it is open or
            // hidden do nothing.
            if (WindowState == FormWindowState.Minimized)
            {
                myRegSettings.sendServiceCommand("VerifyTarget");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which also owns the lazily created size
            // tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
