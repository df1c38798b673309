namespace QuikProtect 
{
    public partial class frmMain : System.Windows.Forms.Form 
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.lblSpaceAvailable = new System.Windows.Forms.Label();
            this.lblLegendAvailable = new System.Windows.Forms.Label();
            this.lblLegendUsed = new System.Windows.Forms.Label();
            this.picLegendAvailable = new System.Windows.Forms.PictureBox();
            this.picLegendUsed = new System.Windows.Forms.PictureBox();
            this.lblDriveSpace = new System.Windows.Forms.Label();
            this.picRedProgressBar = new System.Windows.Forms.PictureBox();
            this.picWhiteProgressBar = new System.Windows.Forms.PictureBox();
            this.pnlBackUpWhenMain = new System.Windows.Forms.Panel();
            this.pnlScheduling = new System.Windows.Forms.Panel();
            this.drpDays = new System.Windows.Forms.ComboBox();
            this.drpHours = new System.Windows.Forms.ComboBox();
            this.pnlDaysTimeOptions = new System.Windows.Forms.Panel();
            this.lblChkDaysVerify = new System.Windows.Forms.Label();
            this.drpOnTheHour = new System.Windows.Forms.ComboBox();
            this.drpAmPm = new System.Windows.Forms.ComboBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.lblAt = new System.Windows.Forms.Label();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.drpTimePeriod = new System.Windows.Forms.ComboBox();
            this.radCopyOnSave = new System.Windows.Forms.RadioButton();
            this.radCheckAtTime = new System.Windows.Forms.RadioButton();
            this.radCheckOnDay = new System.Windows.Forms.RadioButton();
            this.lblScheduling = new System.Windows.Forms.Label();
            this.pnlBackupOptions = new System.Windows.Forms.Panel();
            this.pnlRevisions = new System.Windows.Forms.Panel();
            this.lblNumRevisions = new System.Windows.Forms.Label();
            this.drpMaxRevisions = new System.Windows.Forms.ComboBox();
            this.radSaveRevisions = new System.Windows.Forms.RadioButton();
            this.radNoRevisions = new System.Windows.Forms.RadioButton();
            this.lblRevisionOptions = new System.Windows.Forms.Label();
            this.picMoveHandle = new System.Windows.Forms.PictureBox();
            this.lblBasicBackupTitle = new System.Windows.Forms.Label();
            this.pnlBackUpWhatMain = new System.Windows.Forms.Panel();
            this.pnlCustomizeBackup = new System.Windows.Forms.Panel();
            this.btnFlyOutFinished = new System.Windows.Forms.Button();
            this.lblSelectSourceFolders = new System.Windows.Forms.Label();
            this.lblNextToChangeBtn = new System.Windows.Forms.Label();
            this.lblCalcSize = new System.Windows.Forms.Label();
            this.lblCustomizeBackup = new System.Windows.Forms.Label();
            this.btnAddFolders = new System.Windows.Forms.Button();
            this.lblBackUpSize = new System.Windows.Forms.Label();
            this.lblSizeOfBackupTitle = new System.Windows.Forms.Label();
            this.lblWhatValidation = new System.Windows.Forms.Label();
            this.clbBasicBackupSum = new System.Windows.Forms.CheckedListBox();
            this.picMainWindow = new System.Windows.Forms.PictureBox();
            this.pnlBackupSummary = new System.Windows.Forms.Panel();
            this.lblSumNumRevisions = new System.Windows.Forms.Label();
            this.lblSummaryRevisions = new System.Windows.Forms.Label();
            this.lblDivideLine = new System.Windows.Forms.Label();
            this.lblSumWhatValidation = new System.Windows.Forms.Label();
            this.lblSumWhereValidation = new System.Windows.Forms.Label();
            this.txtSumWhatResult = new System.Windows.Forms.TextBox();
            this.lblSumWhenResult = new System.Windows.Forms.Label();
            this.lblSumWhereResult = new System.Windows.Forms.Label();
            this.lblSummaryWhen = new System.Windows.Forms.Label();
            this.lblSummaryWhere = new System.Windows.Forms.Label();
            this.lblSummaryWhat = new System.Windows.Forms.Label();
            this.lblSummaryTitle = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCustomize = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.sysTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.openQuikProtectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reCopyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openTargettoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.picFlyoutTab = new System.Windows.Forms.PictureBox();
            this.pnlLeftControls = new System.Windows.Forms.Panel();
            this.pnlLeftFlyout = new System.Windows.Forms.Panel();
            this.lblErrorResults = new System.Windows.Forms.Label();
            this.lblAdvSettingsBtn = new System.Windows.Forms.Label();
            this.lblSeparatorLine = new System.Windows.Forms.Label();
            this.lblBackUpWhatBtn = new System.Windows.Forms.Label();
            this.lblBackUpWhereBtn = new System.Windows.Forms.Label();
            this.lblBackUpSummaryBtn = new System.Windows.Forms.Label();
            this.lblBackupWhenBtn = new System.Windows.Forms.Label();
            this.picLefttab = new System.Windows.Forms.PictureBox();
            this.pnlHomePage = new System.Windows.Forms.Panel();
            this.lnklblLearnMore = new System.Windows.Forms.LinkLabel();
            this.lblHomeNumRevisions = new System.Windows.Forms.Label();
            this.lblHomeRevisions = new System.Windows.Forms.Label();
            this.lblHomeBackUpWhen = new System.Windows.Forms.Label();
            this.lblHomeWhatVal = new System.Windows.Forms.Label();
            this.lblHomeCopyTo = new System.Windows.Forms.Label();
            this.lblHomeMainTitle = new System.Windows.Forms.Label();
            this.lblHomeBackupLocation = new System.Windows.Forms.Label();
            this.txtHomeFoldersToBackup = new System.Windows.Forms.TextBox();
            this.lblHomeFirstHeading = new System.Windows.Forms.Label();
            this.txtWhereResult = new System.Windows.Forms.TextBox();
            this.imglistQSlogos = new System.Windows.Forms.ImageList(this.components);
            this.picHomeCurrentStatus = new System.Windows.Forms.PictureBox();
            this.timerBalloon = new System.Windows.Forms.Timer(this.components);
            this.ErrorBalloonTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlBackUpWhereMain = new System.Windows.Forms.Panel();
            this.lblBackupWhereTitle = new System.Windows.Forms.Label();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.abouttoolStripMenu2Item = new System.Windows.Forms.ToolStripMenuItem();
            this.exittoolStripMenu2Item = new System.Windows.Forms.ToolStripMenuItem();
            this.timerVerifyTarget = new System.Windows.Forms.Timer(this.components);
            this.pictitlebar = new System.Windows.Forms.PictureBox();
            this.backUpLocationTree1 = new BackUpLocationTree();
            this.picWhenBackground = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendUsed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRedProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWhiteProgressBar)).BeginInit();
            this.pnlBackUpWhenMain.SuspendLayout();
            this.pnlScheduling.SuspendLayout();
            this.pnlDaysTimeOptions.SuspendLayout();
            this.pnlBackupOptions.SuspendLayout();
            this.pnlRevisions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMoveHandle)).BeginInit();
            this.pnlBackUpWhatMain.SuspendLayout();
            this.pnlCustomizeBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMainWindow)).BeginInit();
            this.pnlBackupSummary.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlyoutTab)).BeginInit();
            this.pnlLeftControls.SuspendLayout();
            this.pnlLeftFlyout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLefttab)).BeginInit();
            this.pnlHomePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHomeCurrentStatus)).BeginInit();
            this.pnlBackUpWhereMain.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictitlebar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWhenBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSpaceAvailable
            // 
            this.lblSpaceAvailable.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lblSpaceAvailable, "lblSpaceAvailable");
            this.lblSpaceAvailable.Name = "lblSpaceAvailable";
            // 
            // lblLegendAvailable
            // 
            resources.ApplyResources(this.lblLegendAvailable, "lblLegendAvailable");
            this.lblLegendAvailable.Name = "lblLegendAvailable";
            // 
            // lblLegendUsed
            // 
            resources.ApplyResources(this.lblLegendUsed, "lblLegendUsed");
            this.lblLegendUsed.Name = "lblLegendUsed";
            // 
            // picLegendAvailable
            // 
            this.picLegendAvailable.BackgroundImage = global::QuikProtect.Properties.Resources.LegendWhite;
            resources.ApplyResources(this.picLegendAvailable, "picLegendAvailable");
            this.picLegendAvailable.Name = "picLegendAvailable";
            this.picLegendAvailable.TabStop = false;
            // 
            // picLegendUsed
            // 
            this.picLegendUsed.BackgroundImage = global::QuikProtect.Properties.Resources.LegendRed;
            resources.ApplyResources(this.picLegendUsed, "picLegendUsed");
            this.picLegendUsed.Name = "picLegendUsed";
            this.picLegendUsed.TabStop = false;
            // 
            // lblDriveSpace
            // 
            resources.ApplyResources(this.lblDriveSpace, "lblDriveSpace");
            this.lblDriveSpace.Name = "lblDriveSpace";
            // 
            // picRedProgressBar
            // 
            this.picRedProgressBar.BackgroundImage = global::QuikProtect.Properties.Resources.SpaceBarRed;
            resources.ApplyResources(this.picRedProgressBar, "picRedProgressBar");
            this.picRedProgressBar.Name = "picRedProgressBar";
            this.picRedProgressBar.TabStop = false;
            // 
            // picWhiteProgressBar
            // 
            this.picWhiteProgressBar.BackgroundImage = global::QuikProtect.Properties.Resources.SpaceBarWhite;
            resources.ApplyResources(this.picWhiteProgressBar, "picWhiteProgressBar");
            this.picWhiteProgressBar.Name = "picWhiteProgressBar";
            this.picWhiteProgressBar.TabStop = false;
            // 
            // pnlBackUpWhenMain
            // 
            this.pnlBackUpWhenMain.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlBackUpWhenMain, "pnlBackUpWhenMain");
            this.pnlBackUpWhenMain.Controls.Add(this.pnlScheduling);
            this.pnlBackUpWhenMain.Controls.Add(this.lblScheduling);
            this.pnlBackUpWhenMain.Controls.Add(this.picWhenBackground);
            this.pnlBackUpWhenMain.Name = "pnlBackUpWhenMain";
            // 
            // pnlScheduling
            // 
            this.pnlScheduling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(242)))), ((int)(((byte)(243)))));
            this.pnlScheduling.Controls.Add(this.drpDays);
            this.pnlScheduling.Controls.Add(this.drpHours);
            this.pnlScheduling.Controls.Add(this.pnlDaysTimeOptions);
            this.pnlScheduling.Controls.Add(this.drpTimePeriod);
            this.pnlScheduling.Controls.Add(this.radCopyOnSave);
            this.pnlScheduling.Controls.Add(this.radCheckAtTime);
            this.pnlScheduling.Controls.Add(this.radCheckOnDay);
            resources.ApplyResources(this.pnlScheduling, "pnlScheduling");
            this.pnlScheduling.Name = "pnlScheduling";
            this.pnlScheduling.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintPanelBorders);
            // 
            // drpDays
            // 
            this.drpDays.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.drpDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.drpDays, "drpDays");
            this.drpDays.FormattingEnabled = true;
            this.drpDays.Items.AddRange(new object[] {
            resources.GetString("drpDays.Items"),
            resources.GetString("drpDays.Items1"),
            resources.GetString("drpDays.Items2"),
            resources.GetString("drpDays.Items3"),
            resources.GetString("drpDays.Items4"),
            resources.GetString("drpDays.Items5"),
            resources.GetString("drpDays.Items6"),
            resources.GetString("drpDays.Items7"),
            resources.GetString("drpDays.Items8"),
            resources.GetString("drpDays.Items9")});
            this.drpDays.Name = "drpDays";
            this.drpDays.SelectedIndexChanged += new System.EventHandler(this.drpDays_SelectedIndexChanged);
            // 
            // drpHours
            // 
            this.drpHours.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.drpHours.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.drpHours, "drpHours");
            this.drpHours.FormattingEnabled = true;
            this.drpHours.Items.AddRange(new object[] {
            resources.GetString("drpHours.Items"),
            resources.GetString("drpHours.Items1"),
            resources.GetString("drpHours.Items2"),
            resources.GetString("drpHours.Items3"),
            resources.GetString("drpHours.Items4"),
            resources.GetString("drpHours.Items5"),
            resources.GetString("drpHours.Items6"),
            resources.GetString("drpHours.Items7"),
            resources.GetString("drpHours.Items8"),
            resources.GetString("drpHours.Items9"),
            resources.GetString("drpHours.Items10"),
            resources.GetString("drpHours.Items11")});
            this.drpHours.Name = "drpHours";
            this.drpHours.SelectedIndexChanged += new System.EventHandler(this.drpHours_SelectedIndexChanged);
            // 
            // pnlDaysTimeOptions
            // 
            this.pnlDaysTimeOptions.Controls.Add(this.lblChkDaysVerify);
            this.pnlDaysTimeOptions.Controls.Add(this.drpOnTheHour);
            this.pnlDaysTimeOptions.Controls.Add(this.drpAmPm);
            this.pnlDaysTimeOptions.Controls.Add(this.chkFriday);
            this.pnlDaysTimeOptions.Controls.Add(this.lblAt);
            this.pnlDaysTimeOptions.Controls.Add(this.chkTuesday);
            this.pnlDaysTimeOptions.Controls.Add(this.chkWednesday);
            this.pnlDaysTimeOptions.Controls.Add(this.chkSaturday);
            this.pnlDaysTimeOptions.Controls.Add(this.chkMonday);
            this.pnlDaysTimeOptions.Controls.Add(this.chkThursday);
            this.pnlDaysTimeOptions.Controls.Add(this.chkSunday);
            resources.ApplyResources(this.pnlDaysTimeOptions, "pnlDaysTimeOptions");
            this.pnlDaysTimeOptions.Name = "pnlDaysTimeOptions";
            // 
            // lblChkDaysVerify
            // 
            resources.ApplyResources(this.lblChkDaysVerify, "lblChkDaysVerify");
            this.lblChkDaysVerify.ForeColor = System.Drawing.Color.Red;
            this.lblChkDaysVerify.Name = "lblChkDaysVerify";
            // 
            // drpOnTheHour
            // 
            this.drpOnTheHour.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.drpOnTheHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.drpOnTheHour, "drpOnTheHour");
            this.drpOnTheHour.FormattingEnabled = true;
            this.drpOnTheHour.Items.AddRange(new object[] {
            resources.GetString("drpOnTheHour.Items"),
            resources.GetString("drpOnTheHour.Items1"),
            resources.GetString("drpOnTheHour.Items2"),
            resources.GetString("drpOnTheHour.Items3"),
            resources.GetString("drpOnTheHour.Items4"),
            resources.GetString("drpOnTheHour.Items5"),
            resources.GetString("drpOnTheHour.Items6"),
            resources.GetString("drpOnTheHour.Items7"),
            resources.GetString("drpOnTheHour.Items8"),
            resources.GetString("drpOnTheHour.Items9"),
            resources.GetString("drpOnTheHour.Items10"),
            resources.GetString("drpOnTheHour.Items11")});
            this.drpOnTheHour.Name = "drpOnTheHour";
            // 
            // drpAmPm
            // 
            this.drpAmPm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.drpAmPm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.drpAmPm, "drpAmPm");
            this.drpAmPm.Items.AddRange(new object[] {
            resources.GetString("drpAmPm.Items"),
            resources.GetString("drpAmPm.Items1")});
            this.drpAmPm.Name = "drpAmPm";
            this.drpAmPm.SelectedIndexChanged += new System.EventHandler(this.drpAmPm_SelectedIndexChanged);
            // 
            // chkFriday
            // 
            resources.ApplyResources(this.chkFriday, "chkFriday");
            this.chkFriday.BackColor = System.Drawing.Color.Transparent;
            this.chkFriday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Text = global::QuikProtect.Properties.Resources.TextDayFridayShort;
            this.chkFriday.UseVisualStyleBackColor = false;
            this.chkFriday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // lblAt
            // 
            this.lblAt.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblAt, "lblAt");
            this.lblAt.Name = "lblAt";
            // 
            // chkTuesday
            // 
            resources.ApplyResources(this.chkTuesday, "chkTuesday");
            this.chkTuesday.BackColor = System.Drawing.Color.Transparent;
            this.chkTuesday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Text = global::QuikProtect.Properties.Resources.TextDayTuesdayShort;
            this.chkTuesday.UseVisualStyleBackColor = false;
            this.chkTuesday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // chkWednesday
            // 
            resources.ApplyResources(this.chkWednesday, "chkWednesday");
            this.chkWednesday.BackColor = System.Drawing.Color.Transparent;
            this.chkWednesday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Text = global::QuikProtect.Properties.Resources.TextDayWednesdayShort;
            this.chkWednesday.UseVisualStyleBackColor = false;
            this.chkWednesday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // chkSaturday
            // 
            resources.ApplyResources(this.chkSaturday, "chkSaturday");
            this.chkSaturday.BackColor = System.Drawing.Color.Transparent;
            this.chkSaturday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Text = global::QuikProtect.Properties.Resources.TextDaySaturdayShort;
            this.chkSaturday.UseVisualStyleBackColor = false;
            this.chkSaturday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // chkMonday
            // 
            resources.ApplyResources(this.chkMonday, "chkMonday");
            this.chkMonday.BackColor = System.Drawing.Color.Transparent;
            this.chkMonday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Text = global::QuikProtect.Properties.Resources.TextDayMondayShort;
            this.chkMonday.UseVisualStyleBackColor = false;
            this.chkMonday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // chkThursday
            // 
            resources.ApplyResources(this.chkThursday, "chkThursday");
            this.chkThursday.BackColor = System.Drawing.Color.Transparent;
            this.chkThursday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Text = global::QuikProtect.Properties.Resources.TextDayThursdayShort;
            this.chkThursday.UseVisualStyleBackColor = false;
            this.chkThursday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // chkSunday
            // 
            resources.ApplyResources(this.chkSunday, "chkSunday");
            this.chkSunday.BackColor = System.Drawing.Color.Transparent;
            this.chkSunday.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Text = global::QuikProtect.Properties.Resources.TextDaySundayShort;
            this.chkSunday.UseVisualStyleBackColor = false;
            this.chkSunday.Click += new System.EventHandler(this.daysChecked_Click);
            // 
            // drpTimePeriod
            // 
            this.drpTimePeriod.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.drpTimePeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.drpTimePeriod, "drpTimePeriod");
            this.drpTimePeriod.Items.AddRange(new object[] {
            resources.GetString("drpTimePeriod.Items"),
            global::QuikProtect.Properties.Resources.TextDays});
            this.drpTimePeriod.Name = "drpTimePeriod";
            this.drpTimePeriod.SelectedIndexChanged += new System.EventHandler(this.drpTimePeriod_SelectedIndexChanged);
            // 
            // radCopyOnSave
            // 
            this.radCopyOnSave.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.radCopyOnSave, "radCopyOnSave");
            this.radCopyOnSave.Checked = true;
            this.radCopyOnSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radCopyOnSave.Name = "radCopyOnSave";
            this.radCopyOnSave.TabStop = true;
            this.radCopyOnSave.Text = global::QuikProtect.Properties.Resources.TextCopyOnChange;
            this.radCopyOnSave.UseVisualStyleBackColor = false;
            this.radCopyOnSave.CheckedChanged += new System.EventHandler(this.radCopyOnSave_CheckedChanged);
            // 
            // radCheckAtTime
            // 
            this.radCheckAtTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.radCheckAtTime, "radCheckAtTime");
            this.radCheckAtTime.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radCheckAtTime.Name = "radCheckAtTime";
            this.radCheckAtTime.Text = global::QuikProtect.Properties.Resources.TextCheckChangesEvery;
            this.radCheckAtTime.UseVisualStyleBackColor = false;
            this.radCheckAtTime.CheckedChanged += new System.EventHandler(this.radCheckAtTime_CheckedChanged);
            // 
            // radCheckOnDay
            // 
            resources.ApplyResources(this.radCheckOnDay, "radCheckOnDay");
            this.radCheckOnDay.BackColor = System.Drawing.Color.Transparent;
            this.radCheckOnDay.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radCheckOnDay.Name = "radCheckOnDay";
            this.radCheckOnDay.Text = global::QuikProtect.Properties.Resources.TextScanOnSchedule;
            this.radCheckOnDay.UseVisualStyleBackColor = false;
            this.radCheckOnDay.CheckedChanged += new System.EventHandler(this.radCheckOnDay_CheckedChanged);
            // 
            // lblScheduling
            // 
            resources.ApplyResources(this.lblScheduling, "lblScheduling");
            this.lblScheduling.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.lblScheduling.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblScheduling.Name = "lblScheduling";
            // 
            // pnlBackupOptions
            // 
            this.pnlBackupOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            resources.ApplyResources(this.pnlBackupOptions, "pnlBackupOptions");
            this.pnlBackupOptions.Controls.Add(this.pnlRevisions);
            this.pnlBackupOptions.Controls.Add(this.lblRevisionOptions);
            this.pnlBackupOptions.Name = "pnlBackupOptions";
            // 
            // pnlRevisions
            // 
            this.pnlRevisions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(242)))), ((int)(((byte)(243)))));
            this.pnlRevisions.Controls.Add(this.lblNumRevisions);
            this.pnlRevisions.Controls.Add(this.drpMaxRevisions);
            this.pnlRevisions.Controls.Add(this.radSaveRevisions);
            this.pnlRevisions.Controls.Add(this.radNoRevisions);
            resources.ApplyResources(this.pnlRevisions, "pnlRevisions");
            this.pnlRevisions.Name = "pnlRevisions";
            this.pnlRevisions.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintPanelBorders);
            // 
            // lblNumRevisions
            // 
            resources.ApplyResources(this.lblNumRevisions, "lblNumRevisions");
            this.lblNumRevisions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblNumRevisions.Name = "lblNumRevisions";
            // 
            // drpMaxRevisions
            // 
            this.drpMaxRevisions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.drpMaxRevisions, "drpMaxRevisions");
            this.drpMaxRevisions.FormattingEnabled = true;
            this.drpMaxRevisions.Items.AddRange(new object[] {
            resources.GetString("drpMaxRevisions.Items"),
            resources.GetString("drpMaxRevisions.Items1"),
            resources.GetString("drpMaxRevisions.Items2"),
            resources.GetString("drpMaxRevisions.Items3"),
            resources.GetString("drpMaxRevisions.Items4"),
            resources.GetString("drpMaxRevisions.Items5"),
            resources.GetString("drpMaxRevisions.Items6"),
            resources.GetString("drpMaxRevisions.Items7"),
            resources.GetString("drpMaxRevisions.Items8"),
            resources.GetString("drpMaxRevisions.Items9")});
            this.drpMaxRevisions.Name = "drpMaxRevisions";
            this.drpMaxRevisions.SelectedIndexChanged += new System.EventHandler(this.drpMaxRevisions_SelectedIndexChanged);
            // 
            // radSaveRevisions
            // 
            resources.ApplyResources(this.radSaveRevisions, "radSaveRevisions");
            this.radSaveRevisions.BackColor = System.Drawing.Color.Transparent;
            this.radSaveRevisions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radSaveRevisions.Name = "radSaveRevisions";
            this.radSaveRevisions.Text = global::QuikProtect.Properties.Resources.TextSaveRevisions;
            this.radSaveRevisions.UseVisualStyleBackColor = false;
            this.radSaveRevisions.CheckedChanged += new System.EventHandler(this.radSaveRevisions_CheckedChanged);
            // 
            // radNoRevisions
            // 
            resources.ApplyResources(this.radNoRevisions, "radNoRevisions");
            this.radNoRevisions.BackColor = System.Drawing.Color.Transparent;
            this.radNoRevisions.Checked = true;
            this.radNoRevisions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radNoRevisions.Name = "radNoRevisions";
            this.radNoRevisions.TabStop = true;
            this.radNoRevisions.Text = global::QuikProtect.Properties.Resources.TextDontSaveRevisions;
            this.radNoRevisions.UseVisualStyleBackColor = false;
            this.radNoRevisions.CheckedChanged += new System.EventHandler(this.radNoRevisions_CheckedChanged);
            // 
            // lblRevisionOptions
            // 
            resources.ApplyResources(this.lblRevisionOptions, "lblRevisionOptions");
            this.lblRevisionOptions.BackColor = System.Drawing.Color.Transparent;
            this.lblRevisionOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblRevisionOptions.Name = "lblRevisionOptions";
            // 
            // picMoveHandle
            // 
            this.picMoveHandle.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.picMoveHandle, "picMoveHandle");
            this.picMoveHandle.Name = "picMoveHandle";
            this.picMoveHandle.TabStop = false;
            this.picMoveHandle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.moveForm_Event);
            // 
            // lblBasicBackupTitle
            // 
            resources.ApplyResources(this.lblBasicBackupTitle, "lblBasicBackupTitle");
            this.lblBasicBackupTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblBasicBackupTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBasicBackupTitle.Name = "lblBasicBackupTitle";
            // 
            // pnlBackUpWhatMain
            // 
            this.pnlBackUpWhatMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            resources.ApplyResources(this.pnlBackUpWhatMain, "pnlBackUpWhatMain");
            this.pnlBackUpWhatMain.Controls.Add(this.pnlCustomizeBackup);
            this.pnlBackUpWhatMain.Controls.Add(this.lblNextToChangeBtn);
            this.pnlBackUpWhatMain.Controls.Add(this.lblCalcSize);
            this.pnlBackUpWhatMain.Controls.Add(this.lblCustomizeBackup);
            this.pnlBackUpWhatMain.Controls.Add(this.btnAddFolders);
            this.pnlBackUpWhatMain.Controls.Add(this.lblBackUpSize);
            this.pnlBackUpWhatMain.Controls.Add(this.lblSizeOfBackupTitle);
            this.pnlBackUpWhatMain.Controls.Add(this.lblBasicBackupTitle);
            this.pnlBackUpWhatMain.Controls.Add(this.lblWhatValidation);
            this.pnlBackUpWhatMain.Controls.Add(this.clbBasicBackupSum);
            this.pnlBackUpWhatMain.Name = "pnlBackUpWhatMain";
            this.pnlBackUpWhatMain.VisibleChanged += new System.EventHandler(this.pnlBackUpWhatMain_VisibleChanged);
            // 
            // pnlCustomizeBackup
            // 
            this.pnlCustomizeBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.pnlCustomizeBackup.Controls.Add(this.btnFlyOutFinished);
            this.pnlCustomizeBackup.Controls.Add(this.lblSelectSourceFolders);
            resources.ApplyResources(this.pnlCustomizeBackup, "pnlCustomizeBackup");
            this.pnlCustomizeBackup.Name = "pnlCustomizeBackup";
            // 
            // btnFlyOutFinished
            // 
            this.btnFlyOutFinished.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
            resources.ApplyResources(this.btnFlyOutFinished, "btnFlyOutFinished");
            this.btnFlyOutFinished.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.btnFlyOutFinished.FlatAppearance.BorderSize = 0;
            this.btnFlyOutFinished.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFlyOutFinished.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFlyOutFinished.Name = "btnFlyOutFinished";
            this.btnFlyOutFinished.Text = global::QuikProtect.Properties.Resources.TextFinished;
            this.btnFlyOutFinished.UseVisualStyleBackColor = true;
            this.btnFlyOutFinished.MouseLeave += new System.EventHandler(this.btnFlyOutFinished_MouseLeave);
            this.btnFlyOutFinished.Click += new System.EventHandler(this.btnFlyOutFinished_Click);
            this.btnFlyOutFinished.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnFlyOutFinished_MouseDown);
            this.btnFlyOutFinished.MouseHover += new System.EventHandler(this.btnFlyOutFinished_MouseHover);
            this.btnFlyOutFinished.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnFlyOutFinished_MouseUp);
            // 
            // lblSelectSourceFolders
            // 
            resources.ApplyResources(this.lblSelectSourceFolders, "lblSelectSourceFolders");
            this.lblSelectSourceFolders.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectSourceFolders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblSelectSourceFolders.Name = "lblSelectSourceFolders";
            // 
            // lblNextToChangeBtn
            // 
            this.lblNextToChangeBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.lblNextToChangeBtn.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.lblNextToChangeBtn, "lblNextToChangeBtn");
            this.lblNextToChangeBtn.Name = "lblNextToChangeBtn";
            // 
            // lblCalcSize
            // 
            this.lblCalcSize.Image = global::QuikProtect.Properties.Resources.calculate;
            resources.ApplyResources(this.lblCalcSize, "lblCalcSize");
            this.lblCalcSize.Name = "lblCalcSize";
            this.lblCalcSize.MouseLeave += new System.EventHandler(this.lblCalcSize_MouseLeave);
            this.lblCalcSize.Click += new System.EventHandler(this.lblCalcSize_Click);
            this.lblCalcSize.MouseHover += new System.EventHandler(this.lblCalcSize_MouseHover);
            // 
            // lblCustomizeBackup
            // 
            resources.ApplyResources(this.lblCustomizeBackup, "lblCustomizeBackup");
            this.lblCustomizeBackup.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomizeBackup.Name = "lblCustomizeBackup";
            // 
            // btnAddFolders
            // 
            resources.ApplyResources(this.btnAddFolders, "btnAddFolders");
            this.btnAddFolders.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
            this.btnAddFolders.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.btnAddFolders.FlatAppearance.BorderSize = 0;
            this.btnAddFolders.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddFolders.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddFolders.Name = "btnAddFolders";
            this.btnAddFolders.Text = global::QuikProtect.Properties.Resources.TextChange;
            this.btnAddFolders.UseVisualStyleBackColor = true;
            this.btnAddFolders.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.btnAddFolders.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            this.btnAddFolders.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnAddFolders.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.btnAddFolders.MouseHover += new System.EventHandler(this.Button_MouseHover);
            // 
            // lblBackUpSize
            // 
            resources.ApplyResources(this.lblBackUpSize, "lblBackUpSize");
            this.lblBackUpSize.BackColor = System.Drawing.Color.Transparent;
            this.lblBackUpSize.ForeColor = System.Drawing.Color.Black;
            this.lblBackUpSize.Name = "lblBackUpSize";
            this.lblBackUpSize.TextChanged += new System.EventHandler(this.lblBackUpSize_TextChanged);
            // 
            // lblSizeOfBackupTitle
            // 
            resources.ApplyResources(this.lblSizeOfBackupTitle, "lblSizeOfBackupTitle");
            this.lblSizeOfBackupTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSizeOfBackupTitle.ForeColor = System.Drawing.Color.Black;
            this.lblSizeOfBackupTitle.Name = "lblSizeOfBackupTitle";
            // 
            // lblWhatValidation
            // 
            resources.ApplyResources(this.lblWhatValidation, "lblWhatValidation");
            this.lblWhatValidation.BackColor = System.Drawing.SystemColors.Window;
            this.lblWhatValidation.ForeColor = System.Drawing.Color.Red;
            this.lblWhatValidation.Name = "lblWhatValidation";
            // 
            // clbBasicBackupSum
            // 
            this.clbBasicBackupSum.CheckOnClick = true;
            this.clbBasicBackupSum.FormattingEnabled = true;
            resources.ApplyResources(this.clbBasicBackupSum, "clbBasicBackupSum");
            this.clbBasicBackupSum.Name = "clbBasicBackupSum";
            this.clbBasicBackupSum.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.BackupListChanged);
            this.clbBasicBackupSum.Click += new System.EventHandler(this.clbBasicBackupSum_Click);
            // 
            // picMainWindow
            // 
            this.picMainWindow.BackgroundImage = global::QuikProtect.Properties.Resources.mainbackgroundopen_rtl;
            resources.ApplyResources(this.picMainWindow, "picMainWindow");
            this.picMainWindow.Name = "picMainWindow";
            this.picMainWindow.TabStop = false;
            // 
            // pnlBackupSummary
            // 
            this.pnlBackupSummary.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            resources.ApplyResources(this.pnlBackupSummary, "pnlBackupSummary");
            this.pnlBackupSummary.Controls.Add(this.lblSumNumRevisions);
            this.pnlBackupSummary.Controls.Add(this.lblSummaryRevisions);
            this.pnlBackupSummary.Controls.Add(this.lblDivideLine);
            this.pnlBackupSummary.Controls.Add(this.lblSumWhatValidation);
            this.pnlBackupSummary.Controls.Add(this.lblSumWhereValidation);
            this.pnlBackupSummary.Controls.Add(this.txtSumWhatResult);
            this.pnlBackupSummary.Controls.Add(this.lblSumWhenResult);
            this.pnlBackupSummary.Controls.Add(this.lblSumWhereResult);
            this.pnlBackupSummary.Controls.Add(this.lblSummaryWhen);
            this.pnlBackupSummary.Controls.Add(this.lblSummaryWhere);
            this.pnlBackupSummary.Controls.Add(this.lblSummaryWhat);
            this.pnlBackupSummary.Controls.Add(this.lblSummaryTitle);
            this.pnlBackupSummary.Name = "pnlBackupSummary";
            // 
            // lblSumNumRevisions
            // 
            resources.ApplyResources(this.lblSumNumRevisions, "lblSumNumRevisions");
            this.lblSumNumRevisions.Name = "lblSumNumRevisions";
            // 
            // lblSummaryRevisions
            // 
            resources.ApplyResources(this.lblSummaryRevisions, "lblSummaryRevisions");
            this.lblSummaryRevisions.ForeColor = System.Drawing.Color.Black;
            this.lblSummaryRevisions.Name = "lblSummaryRevisions";
            // 
            // lblDivideLine
            // 
            this.lblDivideLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(137)))), ((int)(((byte)(135)))), ((int)(((byte)(136)))));
            resources.ApplyResources(this.lblDivideLine, "lblDivideLine");
            this.lblDivideLine.Name = "lblDivideLine";
            // 
            // lblSumWhatValidation
            // 
            resources.ApplyResources(this.lblSumWhatValidation, "lblSumWhatValidation");
            this.lblSumWhatValidation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.lblSumWhatValidation.ForeColor = System.Drawing.Color.Red;
            this.lblSumWhatValidation.Name = "lblSumWhatValidation";
            // 
            // lblSumWhereValidation
            // 
            resources.ApplyResources(this.lblSumWhereValidation, "lblSumWhereValidation");
            this.lblSumWhereValidation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.lblSumWhereValidation.ForeColor = System.Drawing.Color.Red;
            this.lblSumWhereValidation.Name = "lblSumWhereValidation";
            // 
            // txtSumWhatResult
            // 
            this.txtSumWhatResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.txtSumWhatResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtSumWhatResult, "txtSumWhatResult");
            this.txtSumWhatResult.ForeColor = System.Drawing.Color.Black;
            this.txtSumWhatResult.MaximumSize = new System.Drawing.Size(420, 135);
            this.txtSumWhatResult.Name = "txtSumWhatResult";
            this.txtSumWhatResult.ReadOnly = true;
            // 
            // lblSumWhenResult
            // 
            resources.ApplyResources(this.lblSumWhenResult, "lblSumWhenResult");
            this.lblSumWhenResult.ForeColor = System.Drawing.Color.Black;
            this.lblSumWhenResult.Name = "lblSumWhenResult";
            // 
            // lblSumWhereResult
            // 
            resources.ApplyResources(this.lblSumWhereResult, "lblSumWhereResult");
            this.lblSumWhereResult.ForeColor = System.Drawing.Color.Black;
            this.lblSumWhereResult.Name = "lblSumWhereResult";
            // 
            // lblSummaryWhen
            // 
            resources.ApplyResources(this.lblSummaryWhen, "lblSummaryWhen");
            this.lblSummaryWhen.BackColor = System.Drawing.Color.Transparent;
            this.lblSummaryWhen.ForeColor = System.Drawing.Color.Black;
            this.lblSummaryWhen.Name = "lblSummaryWhen";
            // 
            // lblSummaryWhere
            // 
            resources.ApplyResources(this.lblSummaryWhere, "lblSummaryWhere");
            this.lblSummaryWhere.BackColor = System.Drawing.Color.Transparent;
            this.lblSummaryWhere.ForeColor = System.Drawing.Color.Black;
            this.lblSummaryWhere.Name = "lblSummaryWhere";
            // 
            // lblSummaryWhat
            // 
            resources.ApplyResources(this.lblSummaryWhat, "lblSummaryWhat");
            this.lblSummaryWhat.BackColor = System.Drawing.Color.Transparent;
            this.lblSummaryWhat.ForeColor = System.Drawing.Color.Black;
            this.lblSummaryWhat.Name = "lblSummaryWhat";
            // 
            // lblSummaryTitle
            // 
            resources.ApplyResources(this.lblSummaryTitle, "lblSummaryTitle");
            this.lblSummaryTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSummaryTitle.Name = "lblSummaryTitle";
            // 
            // btnStart
            // 
            this.btnStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.btnStart.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
            resources.ApplyResources(this.btnStart, "btnStart");
            this.btnStart.CausesValidation = false;
            this.btnStart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnStart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStart.Name = "btnStart";
            this.btnStart.Text = global::QuikProtect.Properties.Resources.TextFinish;
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.btnStart.Click += new System.EventHandler(this.btnStartBackup_Click);
            this.btnStart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.btnStart.MouseHover += new System.EventHandler(this.Button_MouseHover);
            this.btnStart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // btnCustomize
            // 
            resources.ApplyResources(this.btnCustomize, "btnCustomize");
            this.btnCustomize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.btnCustomize.BackgroundImage = global::QuikProtect.Properties.Resources.mybutton_lrg_up;
            this.btnCustomize.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.btnCustomize.FlatAppearance.BorderSize = 0;
            this.btnCustomize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCustomize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCustomize.Name = "btnCustomize";
            this.btnCustomize.Text = global::QuikProtect.Properties.Resources.TextCustomize;
            this.btnCustomize.UseVisualStyleBackColor = false;
            this.btnCustomize.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.btnCustomize.Click += new System.EventHandler(this.btnCustomize_Click);
            this.btnCustomize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.btnCustomize.MouseHover += new System.EventHandler(this.Button_MouseHover);
            this.btnCustomize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImage = global::QuikProtect.Properties.Resources.sysBtnUP;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.btnClose.MouseHover += new System.EventHandler(this.Button_MouseHover);
            this.btnClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // sysTrayIcon
            // 
            this.sysTrayIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.sysTrayIcon.Text = global::QuikProtect.Properties.Resources.TextQuikProtect;
            resources.ApplyResources(this.sysTrayIcon, "sysTrayIcon");
            this.sysTrayIcon.BalloonTipClicked += new System.EventHandler(this.sysTrayIcon_BalloonTipClicked);
            this.sysTrayIcon.BalloonTipShown += new System.EventHandler(this.sysTrayIcon_BalloonTipShown);
            this.sysTrayIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysTrayIcon_MouseClick);
            this.sysTrayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.sysTrayIcon_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.contextMenuStrip1.BackgroundImage = global::QuikProtect.Properties.Resources.contextmenu;
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.openQuikProtectToolStripMenuItem,
            this.backupNowToolStripMenuItem,
            this.reCopyAllToolStripMenuItem,
            this.disableToolStripMenuItem,
            this.pauseToolStripMenuItem,
            this.openTargettoolStripMenuItem,
            this.showActivityToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // openQuikProtectToolStripMenuItem
            // 
            this.openQuikProtectToolStripMenuItem.Name = "openQuikProtectToolStripMenuItem";
            resources.ApplyResources(this.openQuikProtectToolStripMenuItem, "openQuikProtectToolStripMenuItem");
            this.openQuikProtectToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextOpenQuikProtect;
            this.openQuikProtectToolStripMenuItem.Click += new System.EventHandler(this.openQuikProtectToolStripMenuItem_Click);
            // 
            // backupNowToolStripMenuItem
            // 
            this.backupNowToolStripMenuItem.Name = "backupNowToolStripMenuItem";
            resources.ApplyResources(this.backupNowToolStripMenuItem, "backupNowToolStripMenuItem");
            this.backupNowToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextCopyNow;
            this.backupNowToolStripMenuItem.Click += new System.EventHandler(this.copyChangesNowToolStripMenuItem_Click);
            // 
            // reCopyAllToolStripMenuItem
            // 
            this.reCopyAllToolStripMenuItem.Name = "reCopyAllToolStripMenuItem";
            resources.ApplyResources(this.reCopyAllToolStripMenuItem, "reCopyAllToolStripMenuItem");
            this.reCopyAllToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextReCopyAll;
            this.reCopyAllToolStripMenuItem.Click += new System.EventHandler(this.reCopyAllToolStripMenuItem_Click);
            // 
            // disableToolStripMenuItem
            // 
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            resources.ApplyResources(this.disableToolStripMenuItem, "disableToolStripMenuItem");
            this.disableToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextEnableQuikProtect;
            this.disableToolStripMenuItem.Click += new System.EventHandler(this.disableToolStripMenuItem_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            resources.ApplyResources(this.pauseToolStripMenuItem, "pauseToolStripMenuItem");
            this.pauseToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextPauseQuikProtect;
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // openTargettoolStripMenuItem
            // 
            this.openTargettoolStripMenuItem.Name = "openTargettoolStripMenuItem";
            resources.ApplyResources(this.openTargettoolStripMenuItem, "openTargettoolStripMenuItem");
            this.openTargettoolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextOpenTargetLocation;
            this.openTargettoolStripMenuItem.Click += new System.EventHandler(this.openTargettoolStripMenuItem_Click);
            // 
            // showActivityToolStripMenuItem
            // 
            this.showActivityToolStripMenuItem.Name = "showActivityToolStripMenuItem";
            resources.ApplyResources(this.showActivityToolStripMenuItem, "showActivityToolStripMenuItem");
            this.showActivityToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextShowActivity;
            this.showActivityToolStripMenuItem.Click += new System.EventHandler(this.showActivityToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextAboutQuikProtect;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Text = global::QuikProtect.Properties.Resources.TextExit;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 2000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.Transparent;
            this.btnHelp.BackgroundImage = global::QuikProtect.Properties.Resources.help_up;
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown);
            this.btnHelp.MouseHover += new System.EventHandler(this.Button_MouseHover);
            this.btnHelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.BackgroundImage = global::QuikProtect.Properties.Resources.QuikProtectBanner;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.moveForm_Event);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = global::QuikProtect.Properties.Resources.pribeza_logo2;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // picFlyoutTab
            // 
            this.picFlyoutTab.BackgroundImage = global::QuikProtect.Properties.Resources.right_flyouttab_up;
            resources.ApplyResources(this.picFlyoutTab, "picFlyoutTab");
            this.picFlyoutTab.Name = "picFlyoutTab";
            this.picFlyoutTab.TabStop = false;
            this.picFlyoutTab.MouseLeave += new System.EventHandler(this.picFlyoutTab_MouseLeave);
            this.picFlyoutTab.Click += new System.EventHandler(this.picFlyoutTab_Click);
            this.picFlyoutTab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picFlyoutTab_MouseDown);
            this.picFlyoutTab.MouseHover += new System.EventHandler(this.picFlyoutTab_MouseHover);
            // 
            // pnlLeftControls
            // 
            this.pnlLeftControls.Controls.Add(this.pnlLeftFlyout);
            this.pnlLeftControls.Controls.Add(this.picLefttab);
            resources.ApplyResources(this.pnlLeftControls, "pnlLeftControls");
            this.pnlLeftControls.Name = "pnlLeftControls";
            // 
            // pnlLeftFlyout
            // 
            this.pnlLeftFlyout.BackColor = System.Drawing.Color.Transparent;
            this.pnlLeftFlyout.BackgroundImage = global::QuikProtect.Properties.Resources.leftControlPanel;
            resources.ApplyResources(this.pnlLeftFlyout, "pnlLeftFlyout");
            this.pnlLeftFlyout.Controls.Add(this.lblErrorResults);
            this.pnlLeftFlyout.Controls.Add(this.lblAdvSettingsBtn);
            this.pnlLeftFlyout.Controls.Add(this.lblSeparatorLine);
            this.pnlLeftFlyout.Controls.Add(this.lblBackUpWhatBtn);
            this.pnlLeftFlyout.Controls.Add(this.lblBackUpWhereBtn);
            this.pnlLeftFlyout.Controls.Add(this.lblBackUpSummaryBtn);
            this.pnlLeftFlyout.Controls.Add(this.lblBackupWhenBtn);
            this.pnlLeftFlyout.Controls.Add(this.pictureBox1);
            this.pnlLeftFlyout.Name = "pnlLeftFlyout";
            // 
            // lblErrorResults
            // 
            this.lblErrorResults.AutoEllipsis = true;
            resources.ApplyResources(this.lblErrorResults, "lblErrorResults");
            this.lblErrorResults.ForeColor = System.Drawing.Color.Red;
            this.lblErrorResults.Name = "lblErrorResults";
            // 
            // lblAdvSettingsBtn
            // 
            this.lblAdvSettingsBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblAdvSettingsBtn, "lblAdvSettingsBtn");
            this.lblAdvSettingsBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblAdvSettingsBtn.MaximumSize = new System.Drawing.Size(132, 41);
            this.lblAdvSettingsBtn.MinimumSize = new System.Drawing.Size(132, 41);
            this.lblAdvSettingsBtn.Name = "lblAdvSettingsBtn";
            this.lblAdvSettingsBtn.MouseLeave += new System.EventHandler(this.lblAdvSettings_MouseLeave);
            this.lblAdvSettingsBtn.Click += new System.EventHandler(this.lblAdvSettingsBtn_Click);
            this.lblAdvSettingsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblAdvSettingsBtn_MouseDown);
            this.lblAdvSettingsBtn.MouseHover += new System.EventHandler(this.lblAdvSettings_MouseHover);
            // 
            // lblSeparatorLine
            // 
            this.lblSeparatorLine.BackColor = System.Drawing.Color.Transparent;
            this.lblSeparatorLine.Image = global::QuikProtect.Properties.Resources.nav_button_separation;
            resources.ApplyResources(this.lblSeparatorLine, "lblSeparatorLine");
            this.lblSeparatorLine.MaximumSize = new System.Drawing.Size(132, 1);
            this.lblSeparatorLine.MinimumSize = new System.Drawing.Size(132, 1);
            this.lblSeparatorLine.Name = "lblSeparatorLine";
            // 
            // lblBackUpWhatBtn
            // 
            this.lblBackUpWhatBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblBackUpWhatBtn, "lblBackUpWhatBtn");
            this.lblBackUpWhatBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBackUpWhatBtn.MaximumSize = new System.Drawing.Size(132, 41);
            this.lblBackUpWhatBtn.MinimumSize = new System.Drawing.Size(132, 41);
            this.lblBackUpWhatBtn.Name = "lblBackUpWhatBtn";
            this.lblBackUpWhatBtn.MouseLeave += new System.EventHandler(this.lblBackUpWhat_MouseLeave);
            this.lblBackUpWhatBtn.Click += new System.EventHandler(this.lblBackUpWhat_Click);
            this.lblBackUpWhatBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBackUpWhatBtn_MouseDown);
            this.lblBackUpWhatBtn.MouseHover += new System.EventHandler(this.lblBackUpWhat_MouseHover);
            // 
            // lblBackUpWhereBtn
            // 
            this.lblBackUpWhereBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblBackUpWhereBtn, "lblBackUpWhereBtn");
            this.lblBackUpWhereBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBackUpWhereBtn.MaximumSize = new System.Drawing.Size(132, 41);
            this.lblBackUpWhereBtn.MinimumSize = new System.Drawing.Size(132, 41);
            this.lblBackUpWhereBtn.Name = "lblBackUpWhereBtn";
            this.lblBackUpWhereBtn.MouseLeave += new System.EventHandler(this.lblBackUpWhere_Leave);
            this.lblBackUpWhereBtn.Click += new System.EventHandler(this.lblBackUpWhere_Click);
            this.lblBackUpWhereBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBackUpWhereBtn_MouseDown);
            this.lblBackUpWhereBtn.MouseHover += new System.EventHandler(this.lblBackUpWhere_MouseHover);
            // 
            // lblBackUpSummaryBtn
            // 
            this.lblBackUpSummaryBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblBackUpSummaryBtn, "lblBackUpSummaryBtn");
            this.lblBackUpSummaryBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBackUpSummaryBtn.Image = global::QuikProtect.Properties.Resources.SummaryNavButton_up;
            this.lblBackUpSummaryBtn.MaximumSize = new System.Drawing.Size(132, 41);
            this.lblBackUpSummaryBtn.MinimumSize = new System.Drawing.Size(132, 41);
            this.lblBackUpSummaryBtn.Name = "lblBackUpSummaryBtn";
            this.lblBackUpSummaryBtn.MouseLeave += new System.EventHandler(this.lblBackUpSummary_MouseLeave);
            this.lblBackUpSummaryBtn.Click += new System.EventHandler(this.lblBackupSummary_Click);
            this.lblBackUpSummaryBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBackUpSummaryBtn_MouseDown);
            this.lblBackUpSummaryBtn.MouseHover += new System.EventHandler(this.lblBackUpSummary_MouseHover);
            // 
            // lblBackupWhenBtn
            // 
            this.lblBackupWhenBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblBackupWhenBtn, "lblBackupWhenBtn");
            this.lblBackupWhenBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblBackupWhenBtn.MaximumSize = new System.Drawing.Size(132, 41);
            this.lblBackupWhenBtn.MinimumSize = new System.Drawing.Size(132, 41);
            this.lblBackupWhenBtn.Name = "lblBackupWhenBtn";
            this.lblBackupWhenBtn.MouseLeave += new System.EventHandler(this.lblBackUpWhen_MouseLeave);
            this.lblBackupWhenBtn.Click += new System.EventHandler(this.lblBackUpWhen_Click);
            this.lblBackupWhenBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblBackupWhenBtn_MouseDown);
            this.lblBackupWhenBtn.MouseHover += new System.EventHandler(this.lblBackUpWhen_MouseHover);
            // 
            // picLefttab
            // 
            this.picLefttab.BackgroundImage = global::QuikProtect.Properties.Resources.left_flyouttab_up;
            resources.ApplyResources(this.picLefttab, "picLefttab");
            this.picLefttab.MaximumSize = new System.Drawing.Size(12, 460);
            this.picLefttab.MinimumSize = new System.Drawing.Size(12, 460);
            this.picLefttab.Name = "picLefttab";
            this.picLefttab.TabStop = false;
            this.picLefttab.MouseLeave += new System.EventHandler(this.picLefttab_MouseLeave);
            this.picLefttab.Click += new System.EventHandler(this.picLefttab_Click);
            this.picLefttab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picLefttab_MouseDown);
            this.picLefttab.MouseHover += new System.EventHandler(this.picLefttab_MouseHover);
            // 
            // pnlHomePage
            // 
            this.pnlHomePage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            resources.ApplyResources(this.pnlHomePage, "pnlHomePage");
            this.pnlHomePage.Controls.Add(this.lnklblLearnMore);
            this.pnlHomePage.Controls.Add(this.lblHomeNumRevisions);
            this.pnlHomePage.Controls.Add(this.lblHomeRevisions);
            this.pnlHomePage.Controls.Add(this.lblHomeBackUpWhen);
            this.pnlHomePage.Controls.Add(this.lblHomeWhatVal);
            this.pnlHomePage.Controls.Add(this.lblHomeCopyTo);
            this.pnlHomePage.Controls.Add(this.lblHomeMainTitle);
            this.pnlHomePage.Controls.Add(this.lblHomeBackupLocation);
            this.pnlHomePage.Controls.Add(this.txtHomeFoldersToBackup);
            this.pnlHomePage.Controls.Add(this.lblHomeFirstHeading);
            this.pnlHomePage.Controls.Add(this.txtWhereResult);
            this.pnlHomePage.MaximumSize = new System.Drawing.Size(559, 339);
            this.pnlHomePage.MinimumSize = new System.Drawing.Size(559, 339);
            this.pnlHomePage.Name = "pnlHomePage";
            // 
            // lnklblLearnMore
            // 
            resources.ApplyResources(this.lnklblLearnMore, "lnklblLearnMore");
            this.lnklblLearnMore.Name = "lnklblLearnMore";
            this.lnklblLearnMore.TabStop = true;
            this.lnklblLearnMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblLearnMore_LinkClicked);
            // 
            // lblHomeNumRevisions
            // 
            resources.ApplyResources(this.lblHomeNumRevisions, "lblHomeNumRevisions");
            this.lblHomeNumRevisions.Name = "lblHomeNumRevisions";
            // 
            // lblHomeRevisions
            // 
            resources.ApplyResources(this.lblHomeRevisions, "lblHomeRevisions");
            this.lblHomeRevisions.Name = "lblHomeRevisions";
            // 
            // lblHomeBackUpWhen
            // 
            resources.ApplyResources(this.lblHomeBackUpWhen, "lblHomeBackUpWhen");
            this.lblHomeBackUpWhen.BackColor = System.Drawing.Color.Transparent;
            this.lblHomeBackUpWhen.MinimumSize = new System.Drawing.Size(35, 13);
            this.lblHomeBackUpWhen.Name = "lblHomeBackUpWhen";
            // 
            // lblHomeWhatVal
            // 
            resources.ApplyResources(this.lblHomeWhatVal, "lblHomeWhatVal");
            this.lblHomeWhatVal.BackColor = System.Drawing.Color.Transparent;
            this.lblHomeWhatVal.ForeColor = System.Drawing.Color.Red;
            this.lblHomeWhatVal.Name = "lblHomeWhatVal";
            // 
            // lblHomeCopyTo
            // 
            resources.ApplyResources(this.lblHomeCopyTo, "lblHomeCopyTo");
            this.lblHomeCopyTo.BackColor = System.Drawing.Color.Transparent;
            this.lblHomeCopyTo.Name = "lblHomeCopyTo";
            // 
            // lblHomeMainTitle
            // 
            resources.ApplyResources(this.lblHomeMainTitle, "lblHomeMainTitle");
            this.lblHomeMainTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblHomeMainTitle.Name = "lblHomeMainTitle";
            // 
            // lblHomeBackupLocation
            // 
            resources.ApplyResources(this.lblHomeBackupLocation, "lblHomeBackupLocation");
            this.lblHomeBackupLocation.BackColor = System.Drawing.Color.Transparent;
            this.lblHomeBackupLocation.MinimumSize = new System.Drawing.Size(35, 13);
            this.lblHomeBackupLocation.Name = "lblHomeBackupLocation";
            // 
            // txtHomeFoldersToBackup
            // 
            this.txtHomeFoldersToBackup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.txtHomeFoldersToBackup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtHomeFoldersToBackup, "txtHomeFoldersToBackup");
            this.txtHomeFoldersToBackup.MaximumSize = new System.Drawing.Size(480, 138);
            this.txtHomeFoldersToBackup.MinimumSize = new System.Drawing.Size(412, 12);
            this.txtHomeFoldersToBackup.Name = "txtHomeFoldersToBackup";
            this.txtHomeFoldersToBackup.ReadOnly = true;
            // 
            // lblHomeFirstHeading
            // 
            resources.ApplyResources(this.lblHomeFirstHeading, "lblHomeFirstHeading");
            this.lblHomeFirstHeading.BackColor = System.Drawing.Color.Transparent;
            this.lblHomeFirstHeading.Name = "lblHomeFirstHeading";
            // 
            // txtWhereResult
            // 
            this.txtWhereResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(235)))), ((int)(((byte)(236)))));
            this.txtWhereResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtWhereResult, "txtWhereResult");
            this.txtWhereResult.MaximumSize = new System.Drawing.Size(480, 138);
            this.txtWhereResult.MinimumSize = new System.Drawing.Size(412, 12);
            this.txtWhereResult.Name = "txtWhereResult";
            this.txtWhereResult.ReadOnly = true;
            // 
            // imglistQSlogos
            // 
            this.imglistQSlogos.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.imglistQSlogos, "imglistQSlogos");
            this.imglistQSlogos.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // picHomeCurrentStatus
            // 
            this.picHomeCurrentStatus.Image = global::QuikProtect.Properties.Resources.logoblue1;
            resources.ApplyResources(this.picHomeCurrentStatus, "picHomeCurrentStatus");
            this.picHomeCurrentStatus.Name = "picHomeCurrentStatus";
            this.picHomeCurrentStatus.TabStop = false;
            this.picHomeCurrentStatus.MouseHover += new System.EventHandler(this.picHomeCurrentStatus_MouseHover);
            // 
            // timerBalloon
            // 
            this.timerBalloon.Interval = 10000;
            // 
            // pnlBackUpWhereMain
            // 
            this.pnlBackUpWhereMain.BackColor = System.Drawing.Color.Transparent;
            this.pnlBackUpWhereMain.BackgroundImage = global::QuikProtect.Properties.Resources.locationbackground;
            resources.ApplyResources(this.pnlBackUpWhereMain, "pnlBackUpWhereMain");
            this.pnlBackUpWhereMain.Controls.Add(this.lblBackupWhereTitle);
            this.pnlBackUpWhereMain.Controls.Add(this.backUpLocationTree1);
            this.pnlBackUpWhereMain.Controls.Add(this.lblSpaceAvailable);
            this.pnlBackUpWhereMain.Controls.Add(this.lblLegendAvailable);
            this.pnlBackUpWhereMain.Controls.Add(this.lblLegendUsed);
            this.pnlBackUpWhereMain.Controls.Add(this.picLegendAvailable);
            this.pnlBackUpWhereMain.Controls.Add(this.picLegendUsed);
            this.pnlBackUpWhereMain.Controls.Add(this.lblDriveSpace);
            this.pnlBackUpWhereMain.Controls.Add(this.picRedProgressBar);
            this.pnlBackUpWhereMain.Controls.Add(this.picWhiteProgressBar);
            this.pnlBackUpWhereMain.Name = "pnlBackUpWhereMain";
            // 
            // lblBackupWhereTitle
            // 
            resources.ApplyResources(this.lblBackupWhereTitle, "lblBackupWhereTitle");
            this.lblBackupWhereTitle.Name = "lblBackupWhereTitle";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.BackColor = System.Drawing.Color.Transparent;
            this.contextMenuStrip2.BackgroundImage = global::QuikProtect.Properties.Resources.contextmenu;
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.abouttoolStripMenu2Item,
            this.exittoolStripMenu2Item});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.ShowImageMargin = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // abouttoolStripMenu2Item
            // 
            this.abouttoolStripMenu2Item.Name = "abouttoolStripMenu2Item";
            resources.ApplyResources(this.abouttoolStripMenu2Item, "abouttoolStripMenu2Item");
            this.abouttoolStripMenu2Item.Text = global::QuikProtect.Properties.Resources.TextAboutQuikProtect;
            this.abouttoolStripMenu2Item.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // exittoolStripMenu2Item
            // 
            this.exittoolStripMenu2Item.Name = "exittoolStripMenu2Item";
            resources.ApplyResources(this.exittoolStripMenu2Item, "exittoolStripMenu2Item");
            this.exittoolStripMenu2Item.Text = global::QuikProtect.Properties.Resources.TextExit;
            this.exittoolStripMenu2Item.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // timerVerifyTarget
            // 
            this.timerVerifyTarget.Enabled = true;
            this.timerVerifyTarget.Interval = 300000;
            this.timerVerifyTarget.Tick += new System.EventHandler(this.timerVerifyTarget_Tick);
            // 
            // pictitlebar
            // 
            this.pictitlebar.BackgroundImage = global::QuikProtect.Properties.Resources.titlebar;
            resources.ApplyResources(this.pictitlebar, "pictitlebar");
            this.pictitlebar.Name = "pictitlebar";
            this.pictitlebar.TabStop = false;
            // 
            // backUpLocationTree1
            // 
            resources.ApplyResources(this.backUpLocationTree1, "backUpLocationTree1");
            this.backUpLocationTree1.BackColor = System.Drawing.Color.Transparent;
            this.backUpLocationTree1.BackupPathVerify = "*";
            this.backUpLocationTree1.Cursor = System.Windows.Forms.Cursors.Default;
            this.backUpLocationTree1.MaximumSize = new System.Drawing.Size(633, 350);
            this.backUpLocationTree1.MinimumSize = new System.Drawing.Size(633, 350);
            this.backUpLocationTree1.Name = "backUpLocationTree1";
            this.backUpLocationTree1.SaveDirectory = "BIGZ7E";
            this.backUpLocationTree1.SavePath = "";
            // 
            // picWhenBackground
            // 
            this.picWhenBackground.BackgroundImage = global::QuikProtect.Properties.Resources.plainBackground;
            resources.ApplyResources(this.picWhenBackground, "picWhenBackground");
            this.picWhenBackground.Name = "picWhenBackground";
            this.picWhenBackground.TabStop = false;
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::QuikProtect.Properties.Resources.mainbackground;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.picMoveHandle);
            this.Controls.Add(this.pnlBackUpWhatMain);
            this.Controls.Add(this.pnlHomePage);
            this.Controls.Add(this.pnlBackupSummary);
            this.Controls.Add(this.pnlBackUpWhereMain);
            this.Controls.Add(this.pnlBackupOptions);
            this.Controls.Add(this.picHomeCurrentStatus);
            this.Controls.Add(this.picFlyoutTab);
            this.Controls.Add(this.pnlLeftControls);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCustomize);
            this.Controls.Add(this.picMainWindow);
            this.Controls.Add(this.pictitlebar);
            this.Controls.Add(this.pnlBackUpWhenMain);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.SizeChanged += new System.EventHandler(this.sysTray_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picLegendAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendUsed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRedProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWhiteProgressBar)).EndInit();
            this.pnlBackUpWhenMain.ResumeLayout(false);
            this.pnlBackUpWhenMain.PerformLayout();
            this.pnlScheduling.ResumeLayout(false);
            this.pnlScheduling.PerformLayout();
            this.pnlDaysTimeOptions.ResumeLayout(false);
            this.pnlDaysTimeOptions.PerformLayout();
            this.pnlBackupOptions.ResumeLayout(false);
            this.pnlBackupOptions.PerformLayout();
            this.pnlRevisions.ResumeLayout(false);
            this.pnlRevisions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMoveHandle)).EndInit();
            this.pnlBackUpWhatMain.ResumeLayout(false);
            this.pnlBackUpWhatMain.PerformLayout();
            this.pnlCustomizeBackup.ResumeLayout(false);
            this.pnlCustomizeBackup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMainWindow)).EndInit();
            this.pnlBackupSummary.ResumeLayout(false);
            this.pnlBackupSummary.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFlyoutTab)).EndInit();
            this.pnlLeftControls.ResumeLayout(false);
            this.pnlLeftFlyout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLefttab)).EndInit();
            this.pnlHomePage.ResumeLayout(false);
            this.pnlHomePage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHomeCurrentStatus)).EndInit();
            this.pnlBackUpWhereMain.ResumeLayout(false);
            this.pnlBackUpWhereMain.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictitlebar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWhenBackground)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
