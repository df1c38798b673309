/*
 * Lets the user choose where backups are written, either a share on a network device or a folder
 * on a local hard drive, and shows the chosen volume's used and free space as a red bar over a
 * white one. On the network side, ScanForDevices merges NAS discovery, one UPnP round and the
 * mapped drives into NetDevice entries bound to a drop-down. Choosing an entry runs LoadTree,
 * which lists that device's shares through addDeviceToTree, with checkMappedDrive adding drive
 * letters. On the local side, radExtHDD's handler asks WMI for USB and 1394 disks, and
 * loadLogicalDriveList lists the usable drive roots and marks those disks as external. Selecting a
 * share or drive sets sSavePath, sSaveDirectory and txtSavePath and calls getFreeSpace, while
 * selectTargetDrive replays the stored target through the same radio and selection events, so the
 * order in which those events fire decides the final path text. Hosting code reads SavePath,
 * checkTarget and the credential properties.
 */
using System;
using System.Collections;
using System.Net;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuikProtect.Properties;

namespace QuikProtect
{
    /// <summary>
    /// BackUpLocationTree
    /// </summary>
    public class BackUpLocationTree : UserControl
    {
        private string myfunction;

        private NasDeviceClass m_NasDevice1;
        private Label lblCalculatingFreeSpace;
        /// <summary>
        /// Set in the constructor from the Program flags. When true, exceptions caught in
        /// ScanForDevices and in the DriveInfo branch of getFreeSpace are shown in a message box;
        /// otherwise they are swallowed and only the status text changes.
        /// </summary>
        private bool debugging = false;
        /// <summary>
        /// Figures from the last getFreeSpace call, in bytes except the two percentages, which run
        /// from 0 to 100. resetFreeSpaceBar sets all six back to zero before each new reading.
        /// </summary>
        private long lAvailFreeSpace = 0;
        private long lfreeBytesForUser = 0;
        private long lTotalSpace = 0;
        private long lPercentFree = 0;
        private long lUsedSpace = 0;
        private long lPercentUsed = 0;
        /// <summary>
        /// Set true when selectTargetDrive finds the stored device in the drop-down. Its share loop
        /// takes the "backups" branch only while this is still false.
        /// </summary>
        private bool bBackupLocationSelected = false;
        /// <summary>
        /// Taken from m_Discovery in LoadTree. The "Carbs" branch walks these raw device structs,
        /// and an entry's position in this list is the index passed to getShares.
        /// </summary>
        private ArrayList NasDeviceList;
        /// <summary>
        /// True between a key press in txtSavePath and the next TextChanged. Handlers that write
        /// the path themselves set it false first, so their own writes do not drop the list
        /// selection.
        /// </summary>
        private bool userInput = false;
        /// <summary>
        /// Scratch reference reused by several handlers to walk a list's selected items while
        /// deselecting them. It is overwritten on each use and holds nothing between calls.
        /// </summary>
        private ListView.SelectedListViewItemCollection mySelectedItems;
        /// <summary>
        /// Results of getExtdrives for the USB and 1394 interface types. Entries may be null, and a
        /// whole array is null when its WMI query failed; the radio handler skips both cases.
        /// </summary>
        private string[] USBdriveList;
        private string[] FireWireList;
        /// <summary>
        /// Read only through the targetVerified property.
        /// </summary>
        private bool TargetVerified = false;


        #region Struct

        /// <summary>
        /// One entry in the device drop-down. Items are boxed copies, so changes to a local copy do
        /// not reach the list.
        /// </summary>
        public struct NetDevice
        {
            /// <summary>
            /// serverName is the text the drop-down shows through ServerName. For discovered NAS
            /// devices it is the name buffer trimmed of '\0', for UPnP devices the untrimmed
            /// buffer, and for servers known only from mapped drives the lowercased mapped name.
            /// </summary>
            public String serverName;
            public String modelType;
            /// <summary>
            /// Dotted text form of the address. ScanForDevices matches mapped drives to discovered
            /// devices by comparing this string, and addDeviceToTree builds every share path from
            /// it.
            /// </summary>
            public String ipAddress;
            /// <summary>
            /// Discovered NAS and UPnP entries get sixteen empty slots here. Only entries built
            /// from mapped drives carry names, and LoadTree reads these slots only when modelType
            /// is "mapped".
            /// </summary>
            public Shares[] shares;

            /// <summary>
            /// Gets name of NAS
            /// </summary>
            public String ServerName
            {
                get { return this.serverName; }
            }

            /// <summary>
            /// Gets model type
            /// </summary>
            public String ModelType
            {
                get { return this.modelType; }
            }

        }

        /// <summary>
        /// A share slot. A null shareName marks the end of the used slots.
        /// </summary>
        public struct Shares
        {
            /// <summary>
            /// driveLetter may carry trailing backslashes, as in "Z:\"; addDeviceToTree trims them
            /// before showing the letter in brackets after the share name.
            /// </summary>
            public string driveLetter;
            public string shareName;
            public string fullPath;
        }

        /// <summary>
        /// Holds the one native call, used by getFreeSpace for any path longer than a bare drive
        /// root.
        /// </summary>
        internal static class Win32
        {
            /// <summary>
            /// CharSet.Auto binds to the Unicode entry point. The out parameters follow the API
            /// order: free to caller, total, total free.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpaceEx", CharSet = CharSet.Auto, SetLastError = true)]
            internal static extern bool GetDiskFreeSpaceEx(string drive, out long lfreeBytesForUser, out long lTotalSpace, out long lAvailFreeSpace);
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Owns the two image lists and the tooltip created in InitializeComponent; Dispose
        /// releases it together with them.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Shared by btnBrowse_Click and the drive double-click handler. Each sets RootFolder and
        /// possibly SelectedPath before ShowDialog, so values left from the previous use can carry
        /// over when a handler does not set them.
        /// </summary>
        private FolderBrowserDialog myFolderBrowser;
        private Label lblSpaceAvailable;
        private Label lblLegendAvailable;
        private Label lblLegendUsed;
        private PictureBox picLegendAvailable;
        private PictureBox picLegendUsed;
        private Label lblDriveSpace;
        /// <summary>
        /// The white bar is the fixed 234-pixel scale. The red bar drawn over it gets a width from
        /// 0 to 234 that shows the used part of the drive.
        /// </summary>
        private PictureBox picWhiteProgressBar;
        private PictureBox picRedProgressBar;
        /// <summary>
        /// Status text over the share list: "searching", "no devices found", or hidden once shares
        /// are listed. Several methods toggle its visibility, and the last one to run wins.
        /// </summary>
        private Label lblTreeViewStatus;
        private Label lblBackupPathVerify;
        /// <summary>
        /// pnlNasDevices and pnlLogicalHDD occupy the same rectangle. The radio handlers decide
        /// which one is visible or in front.
        /// </summary>
        private Panel pnlNasDevices;
        /// <summary>
        /// Drop-down of NetDevice values bound through DataSource. It stays hidden except while
        /// btnDrpDown has opened it, and its SelectedIndexChanged event drives the whole share
        /// reload.
        /// </summary>
        private ListBox lstNasDevices;
        private Button btnDrpDown;
        private Button btnBackUpRefresh;
        /// <summary>
        /// One item per share of the chosen device. Each item's Name and tooltip hold the UNC path,
        /// and its Tag is "open" or "secured", which decides credential prompts and free-space
        /// reading.
        /// </summary>
        private ListView lstviewTargets;
        /// <summary>
        /// Read-only display of the chosen device. LoadTree's "Carbs" branch compares discovered
        /// names against this text, so it must hold the trimmed server name.
        /// </summary>
        private TextBox txtNasDeviceName;
        private RadioButton radExtHDD;
        private RadioButton radNetHDD;
        private Panel pnlLogicalHDD;
        /// <summary>
        /// Each item's Name is a drive root such as "E:\", used directly as a path, and its Tag and
        /// ImageKey are "IntHDD", "ExtHDD" or "RevHDD".
        /// </summary>
        private ListView lstViewLogicalHDDs;
        private Button btnBrowse;
        /// <summary>
        /// Image keys come from the designer as file names and are renamed by loadLogicalDriveList
        /// to the three tag values.
        /// </summary>
        private ImageList imgListHdds;
        private ArrayList m_NasDeviceList1 = new ArrayList();
        /// <summary>
        /// Folder name appended to the chosen share or drive. Most selections reset it to the
        /// machine name; setSavePath instead takes it from the last segment of the stored target.
        /// </summary>
        private string sSaveDirectory = string.Empty;
        /// <summary>
        /// Copy of the stored target path made by setSavePath, emptied when nothing is stored.
        /// </summary>
        private string sRegistryTargetPath = string.Empty;
        /// <summary>
        /// Share or drive part of the target without the final folder. The SavePath setter writes
        /// it together with the text box, while selection handlers and the browse dialogs write it
        /// directly, where it may then hold a full folder path.
        /// </summary>
        private string sSavePath = string.Empty;
        /// <summary>
        /// Stored options. TargetPath, TargetUser and TargetPassword are read after LoadRegOptions,
        /// which setSavePath calls again each time.
        /// </summary>
        private Settings myRegSettings = new Settings();
        /// <summary>
        /// Seconds passed to SetDiscoveryTimeout before each NAS discovery round, so two empty
        /// rounds add up to about ten seconds.
        /// </summary>
        private int WaitTimeInSec = 5;
        private string NasClass = "Carbs";
        /// <summary>
        /// Its NasDeviceList persists between calls; LoadTree reads it again instead of the
        /// NetDevice copies in the drop-down, because it needs the raw share slots.
        /// </summary>
        private NetDiscovery m_Discovery = new NetDiscovery();
        /// <summary>
        /// Replaced on each scan and never left null by ScanForDevices. LoadTree calls
        /// checkMappedDrive only while it has entries.
        /// </summary>
        private ArrayList MappedDrivesList = new ArrayList();
        /// <summary>
        /// Drive names in "E:" form from getExtdrives, rebuilt each time radExtHDD's handler runs.
        /// loadLogicalDriveList marks these drives as external.
        /// </summary>
        private ArrayList ExtDriveList = new ArrayList();
        private MappedDevices myMappedDevices = new MappedDevices();
        /// <summary>
        /// LoadTree refreshes both lists from the discovery objects. Only the UPnP list is filled
        /// by ScanForDevices; LifeLineDevices takes part only in LoadTree's test for any non-empty
        /// source.
        /// </summary>
        private ArrayList LifeLineDevices = new ArrayList();

        private ArrayList LifeLineDevices_upnp = new ArrayList();
        private LifelineDiscovery m_LifelineDiscover = new LifelineDiscovery();
        private LifelineDiscovery m_LifelineUpnpDiscover = new LifelineDiscovery();
        /// <summary>
        /// Share list fetched for the selected UPnP device in LoadTree and replaced on each fetch.
        /// </summary>
        private ArrayList shares = new ArrayList();
        /// <summary>
        /// Filled once by loadShareImageList with keys made of "open" or "secured" plus a share
        /// type. The designer size of 48 is replaced by 42 before any image is added.
        /// </summary>
        private ImageList imgListNetShares;
        private ToolTip toolTip;
        private Button btnRefreshLogicalDeviceList;
        private Label lblLogicalDevicesStatus;
        private Label lblCheckTargetResult;
        private TextBox txtHDDName;
        /// <summary>
        /// Public so the hosting form can read or write the path. KeyPress and TextChanged handlers
        /// track typing in it, and the SavePath getter returns its text.
        /// </summary>
        public TextBox txtSavePath;
        /// <summary>
        /// Holds the user name and password boxes. Its VisibleChanged handler hides lnkAddUserName
        /// while it is shown.
        /// </summary>
        private Panel pnlAuthenticate;
        private Label lblPassword;
        private Label lblUserName;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private LinkLabel lnkAddUserName;
        private Label lblPassVerify;
        private Label lblUserVerify;
        #endregion



        /// <summary>
        /// Creates new device tree instance
        /// </summary>
        public BackUpLocationTree()
        {

            // Either global flag turns on message boxes for caught errors in this control.
            if (Program.debugBackUpLocation || Program.debug)
            { debugging = true; }


            // Must come first, since every later step reads or moves the controls it creates.
            InitializeComponent();
            this.lstviewTargets.Items.Clear();
            // Pins sizes and positions and sets localized captions, then sets sSaveDirectory to
            // the machine name and empties SavePath.
            this.loadDefaults();
            // Reads the stored settings here; setSavePath reads them again during the restore
            // below.
            this.myRegSettings.LoadRegOptions();

            // The target list was cleared above and nothing has filled it since, so this branch
            // runs on every construction. Checking radNetHDD raises its handler, which finds no
            // devices listed and starts a full network scan, so construction can wait through
            // discovery.
            if (this.getNumNasShares() == 0)
            {
                // The stored target is shown before the radio changes. The radio handler then
                // empties nothing here, because radNetHDD goes from unchecked to checked and only
                // the unchecked branch clears the text.
                this.SavePath = this.setSavePath();
                radNetHDD.Checked = true;
                // Matches the stored target against the devices just found, or picks a default
                // device, share or drive when none is stored.
                this.selectTargetDrive();

            }
            // need to flip some stuff around for arabic and hebrew
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                // The right-to-left images replace the designer's left-to-right button images; the
                // mouse handlers choose between the two sets again on each event.
                this.btnBackUpRefresh.BackgroundImage = Resources.rfBtnUp_rtl;
                this.btnDrpDown.BackgroundImage = Resources.lstBtnUp_rtl;
                this.btnRefreshLogicalDeviceList.BackgroundImage = Resources.rfBtnUp_rtl;

            
                // RightToLeft changes text alignment and reading order but does not move child
                // controls, which is why each position is mirrored by hand below.
                this.RightToLeft = RightToLeft.Yes;
                                
                // The space bar row uses fixed positions instead of the mirroring formula, because
                // those controls sit directly on the control and not inside a panel.
                this.lblDriveSpace.Location = new Point(475, 300);                                
                
                this.picLegendUsed.Location = new Point(108, 306);
                // AutoSize is turned off so the legend labels keep a fixed box at their new
                // positions instead of growing with the translated caption.
                this.lblLegendUsed.AutoSize = false;
                this.lblLegendUsed.Location = new Point(74, 306);
                
                this.picLegendAvailable.Location = new Point(108, 323);                
                this.lblLegendAvailable.AutoSize = false;
                this.lblLegendAvailable.Location = new Point(74, 323);

                this.lblSpaceAvailable.Location = new Point(119, 306);

                // Both bars now start at x 230, whereas the left-to-right layout puts the red one
                // 2 pixels right of the white one. The red bar's width still grows rightward from
                // its left edge.
                this.picWhiteProgressBar.Location = new Point(230, 300);
                this.lblCalculatingFreeSpace.Location = new Point(247, 306);

                this.picRedProgressBar.Location = new Point(230, 300);
                

                // Mirroring uses x' = W - (x + w) with W = 552, the width of pnlNasDevices.
                // lstviewTargets at x 63, width 332, moves to 552 - 395 = 157.
                this.lstviewTargets.Location = new Point(552 - (lstviewTargets.Location.X + lstviewTargets.Size.Width), lstviewTargets.Location.Y);
                this.lblTreeViewStatus.Location = new Point(552 - (lblTreeViewStatus.Location.X + lblTreeViewStatus.Size.Width), lblTreeViewStatus.Location.Y);                
                
                this.btnBackUpRefresh.Location = new Point(552 - (btnBackUpRefresh.Location.X + btnBackUpRefresh.Size.Width), btnBackUpRefresh.Location.Y);
                this.txtNasDeviceName.Location = new Point(552 - (txtNasDeviceName.Location.X + txtNasDeviceName.Size.Width), txtNasDeviceName.Location.Y);

                // Controls under the panels mirror across 617 instead. txtSavePath at x 96, width
                // 332, moves to 617 - 428 = 189.
                this.txtSavePath.Location = new Point(617 - (txtSavePath.Location.X + txtSavePath.Size.Width), txtSavePath.Location.Y);
                this.lblCheckTargetResult.Location = new Point(617 - (lblCheckTargetResult.Location.X + lblCheckTargetResult.Size.Width), lblCheckTargetResult.Location.Y);
                this.lblBackupPathVerify.Location = new Point(617 - (lblBackupPathVerify.Location.X + lblBackupPathVerify.Size.Width), lblBackupPathVerify.Location.Y);
                this.btnDrpDown.Location = new Point(552 - (btnDrpDown.Location.X + btnDrpDown.Size.Width), btnDrpDown.Location.Y);
                this.txtHDDName.Location = new Point(552 - (txtHDDName.Location.X + txtHDDName.Size.Width), txtHDDName.Location.Y);
                this.lnkAddUserName.Location = new Point(552 - (lnkAddUserName.Location.X + lnkAddUserName.Size.Width), lnkAddUserName.Location.Y);
                this.pnlAuthenticate.Location = new Point(552 - (pnlAuthenticate.Location.X + pnlAuthenticate.Size.Width), pnlAuthenticate.Location.Y);
                // Inside pnlAuthenticate only this marker gets a fixed spot, one pixel left of its
                // default; the panel itself is mirrored across 552 above.
                this.lblPassVerify.Location = new Point(2, 77);
                
                // This label mirrors within pnlLogicalHDD's own width of 555: 555 - (70 + 321) =
                // 164.
                this.lblLogicalDevicesStatus.Location = new Point(pnlLogicalHDD.Size.Width - (lblLogicalDevicesStatus.Location.X + lblLogicalDevicesStatus.Size.Width), lblLogicalDevicesStatus.Location.Y);
                // The radio buttons get a further 70 pixels. radExtHDD at x 145 with the designer
                // width 81 moves to 552 - 226 + 70 = 396. Being AutoSize, a translated caption
                // changes that width.
                this.radExtHDD.Location = new Point(552 -  (radExtHDD.Location.X + radExtHDD.Size.Width) + 70, radExtHDD.Location.Y);
                this.radNetHDD.Location = new Point(552 -  (radNetHDD.Location.X + radNetHDD.Size.Width) + 70, radNetHDD.Location.Y);
                // The drive list, browse button, device drop-down and drive refresh button all
                // mirror across 552, even though pnlLogicalHDD is 555 wide, so they land 3 pixels
                // left of an exact mirror in that panel.
                this.lstViewLogicalHDDs.Location = new Point(552 -  (lstViewLogicalHDDs.Location.X + lstViewLogicalHDDs.Size.Width), lstViewLogicalHDDs.Location.Y);
                this.btnBrowse.Location = new Point(552 -  (btnBrowse.Location.X + btnBrowse.Size.Width), btnBrowse.Location.Y);
                this.lstNasDevices.Location = new Point(552 -  (lstNasDevices.Location.X + lstNasDevices.Size.Width), lstNasDevices.Location.Y);
                this.btnRefreshLogicalDeviceList.Location = new Point(552 - (btnRefreshLogicalDeviceList.Location.X + btnRefreshLogicalDeviceList.Size.Width), btnRefreshLogicalDeviceList.Location.Y);

                this.lblUserName.AutoSize = false;
                // Fixed x positions inside pnlAuthenticate. AutoSize off keeps translated captions
                // from widening the labels past the text boxes.
                this.lblUserName.Location = new Point(60, lblUserName.Location.Y);

                this.lblPassword.AutoSize = false;
                this.lblPassword.Location = new Point(70, lblPassword.Location.Y);


            }
        }

        #region Class Functions
        /// <summary>
        /// Splits the stored TargetPath at its last backslash. "\\server\backups\PC1" gives
        /// sSaveDirectory "PC1" and sSavePath "\\server\backups". "E:\PC1" gives "PC1" and "E:". A
        /// path without a backslash is kept whole as sSavePath. A null or empty stored path empties
        /// both paths. Registry options are reloaded on each call.
        /// </summary>
        private string setSavePath()
        {

            this.myRegSettings.LoadRegOptions();

            if ((this.myRegSettings.TargetPath != null) && (this.myRegSettings.TargetPath != string.Empty))
            {
                // Only the last path segment is kept in storedTarget, and it becomes the folder
                // name. "\\server\backups\PC1" gives "PC1".
                string storedTarget = this.myRegSettings.TargetPath;
                if (storedTarget.Contains("\\"))
                { storedTarget = storedTarget.Substring(storedTarget.LastIndexOf('\\') + 1); }
                string myMachineName = Environment.MachineName;
                
                 // the stored target path should not equal the machine name
                 // if it does, need to rebuild path account for this
                if (storedTarget == myMachineName)
                {
                    this.sSaveDirectory = myMachineName;
                    this.sRegistryTargetPath = myRegSettings.TargetPath;
                    sSavePath = myRegSettings.TargetPath;
                    if (this.sSavePath.Contains("\\") == true)
                    { this.sSavePath = this.sSavePath.Substring(0, this.sSavePath.LastIndexOf('\\')); }                    
                }
                else
                {
                    this.sSaveDirectory = storedTarget;
                    this.sRegistryTargetPath = this.myRegSettings.TargetPath;                    
                    this.sSavePath = this.sRegistryTargetPath;
                    if (this.sSavePath.Contains("\\")== true)
                    { this.sSavePath = this.sSavePath.Substring(0, this.sSavePath.LastIndexOf('\\')); }                                        

                }
            }
            else
            {
                // sSaveDirectory is left as it was, so the machine name set by loadDefaults or an
                // earlier selection remains for the next path.
                this.sSavePath = string.Empty;
                this.sRegistryTargetPath = string.Empty;
                                
            }

            // Callers pass the result to SavePath, which also writes it into txtSavePath.
            return this.sSavePath;
        }

        /// <summary>
        /// Sets default layout and display text
        /// </summary>
        private void loadDefaults()
        {


            #region Set layout
            // The control is pinned at 633 by 350 by setting minimum, maximum and size together;
            // the panels and lists below are pinned the same way.
            this.Location = new Point(0, 0);
            this.MaximumSize = new System.Drawing.Size(633, 350);
            this.MinimumSize = new System.Drawing.Size(633, 350);
            this.Size = new Size(633, 350);


            // pnlNasDevices' width of 552 is the W the constructor's right-to-left mirroring uses,
            // so changing it here means changing those numbers as well.
            this.pnlNasDevices.Location = new System.Drawing.Point(33, 49);
            this.pnlNasDevices.MaximumSize = new System.Drawing.Size(552, 210);
            this.pnlNasDevices.MinimumSize = new System.Drawing.Size(552, 210);
            this.pnlNasDevices.Size = new System.Drawing.Size(552, 210);

            this.btnBackUpRefresh.Location = new System.Drawing.Point(36, 5);
            this.btnBackUpRefresh.MaximumSize = new System.Drawing.Size(29, 20);
            this.btnBackUpRefresh.MinimumSize = new System.Drawing.Size(29, 20);
            this.btnBackUpRefresh.Size = new System.Drawing.Size(29, 20);

            this.btnDrpDown.Location = new System.Drawing.Point(393, 5);
            this.btnDrpDown.MaximumSize = new System.Drawing.Size(29, 20);
            this.btnDrpDown.MinimumSize = new System.Drawing.Size(29, 20);
            this.btnDrpDown.Size = new System.Drawing.Size(29, 20);

            this.lstviewTargets.Location = new System.Drawing.Point(63, 24);
            this.lstviewTargets.MaximumSize = new System.Drawing.Size(332, 183);
            this.lstviewTargets.MinimumSize = new System.Drawing.Size(332, 183);
            this.lstviewTargets.Size = new System.Drawing.Size(332, 183);

            // A height of 170 lets the status text cover most of the share list below it,
            // replacing the designer height of 17.
            this.lblTreeViewStatus.Location = new System.Drawing.Point(67, 6);
            this.lblTreeViewStatus.MaximumSize = new System.Drawing.Size(324, 170);
            this.lblTreeViewStatus.MinimumSize = new System.Drawing.Size(324, 170);
            this.lblTreeViewStatus.Size = new System.Drawing.Size(324, 170);
            
            // No maximum size is set, so btnDrpDown can grow the list to PreferredHeight when it
            // opens.
            this.lstNasDevices.Location = new System.Drawing.Point(63, 6);
            this.lstNasDevices.MinimumSize = new System.Drawing.Size(332, 17);
            this.lstNasDevices.Size = new System.Drawing.Size(332, 17);

            this.txtNasDeviceName.Location = new System.Drawing.Point(63, 5);
            this.txtNasDeviceName.MaximumSize = new System.Drawing.Size(332, 20);
            this.txtNasDeviceName.MinimumSize = new System.Drawing.Size(332, 20);
            this.txtNasDeviceName.Size = new System.Drawing.Size(332, 20);
            
            // lblCheckTargetResult and txtSavePath occupy the same rectangle; the label is hidden
            // at the end of the layout block.
            this.lblCheckTargetResult.Location = new System.Drawing.Point(96, 260);
            this.lblCheckTargetResult.MaximumSize = new System.Drawing.Size(332, 20);
            this.lblCheckTargetResult.MinimumSize = new System.Drawing.Size(332, 20);
            this.lblCheckTargetResult.Size = new System.Drawing.Size(332, 20);
            
            this.txtSavePath.Location = new System.Drawing.Point(96, 260);
            this.txtSavePath.MaximumSize = new System.Drawing.Size(332, 20);
            this.txtSavePath.MinimumSize = new System.Drawing.Size(332, 20);
            this.txtSavePath.Size = new System.Drawing.Size(332, 20);

            this.lblDriveSpace.Location = new System.Drawing.Point(2, 303);
            this.lblDriveSpace.MaximumSize = new System.Drawing.Size(132, 30);
            this.lblDriveSpace.MinimumSize = new System.Drawing.Size(132, 30);
            // A width of 80 under a minimum of 132 leaves the label 132 wide, because WinForms
            // raises Size to MinimumSize.
            this.lblDriveSpace.Size = new System.Drawing.Size(80, 30);

            // The white bar's 234-pixel width is the full scale getFreeSpace draws against.
            this.picWhiteProgressBar.Location = new System.Drawing.Point(141, 305);
            this.picWhiteProgressBar.MaximumSize = new System.Drawing.Size(234, 30);
            this.picWhiteProgressBar.MinimumSize = new System.Drawing.Size(234, 30);
            this.picWhiteProgressBar.Size = new System.Drawing.Size(234, 30);

            // The red bar starts at width 0 with limits 0 to 234, so every width getFreeSpace
            // computes is kept unchanged.
            this.picRedProgressBar.Location = new System.Drawing.Point(143, 305);
            this.picRedProgressBar.MaximumSize = new System.Drawing.Size(234, 30);
            this.picRedProgressBar.MinimumSize = new System.Drawing.Size(0, 30);
            this.picRedProgressBar.Size = new System.Drawing.Size(0, 30);

            // The calculating label sits over the middle of the bars and hides them while it shows
            // "checking" or "unknown".
            this.lblCalculatingFreeSpace.Location = new System.Drawing.Point(159, 311);
            this.lblCalculatingFreeSpace.MaximumSize = new System.Drawing.Size(198, 16);
            this.lblCalculatingFreeSpace.MinimumSize = new System.Drawing.Size(198, 16);
            this.lblCalculatingFreeSpace.Size = new System.Drawing.Size(198, 16);

            this.lblSpaceAvailable.Location = new System.Drawing.Point(379, 312);
            this.lblSpaceAvailable.MaximumSize = new System.Drawing.Size(89, 18);
            this.lblSpaceAvailable.MinimumSize = new System.Drawing.Size(89, 18);
            this.lblSpaceAvailable.Size = new System.Drawing.Size(89, 18);

            // Legend squares and their captions sit to the right of the bar: used on the upper
            // row, free on the lower.
            this.picLegendUsed.Location = new System.Drawing.Point(472, 305);
            this.picLegendUsed.MaximumSize = new System.Drawing.Size(11, 11);
            this.picLegendUsed.MinimumSize = new System.Drawing.Size(11, 11);
            this.picLegendUsed.Size = new System.Drawing.Size(11, 11);

            this.lblLegendUsed.Location = new System.Drawing.Point(485, 304);
            this.lblLegendUsed.MinimumSize = new System.Drawing.Size(32, 14);
            this.lblLegendUsed.Size = new System.Drawing.Size(32, 12);

            this.picLegendAvailable.Location = new System.Drawing.Point(472, 321);
            this.picLegendAvailable.MaximumSize = new System.Drawing.Size(11, 11);
            this.picLegendAvailable.MinimumSize = new System.Drawing.Size(11, 11);
            this.picLegendAvailable.Size = new System.Drawing.Size(11, 11);

            this.lblLegendAvailable.Location = new System.Drawing.Point(485, 320);
            this.lblLegendUsed.MinimumSize = new System.Drawing.Size(32, 14);
            this.lblLegendUsed.Size = new System.Drawing.Size(32, 12);
            
            // Positions inside pnlAuthenticate: each red marker sits left of its text box at the
            // same height.
            this.lblUserName.Location = new System.Drawing.Point(12, 7);
            this.txtUserName.Location = new System.Drawing.Point(15, 23);
            this.txtUserName.MaximumSize = new System.Drawing.Size(109, 20);
            this.txtUserName.MinimumSize = new System.Drawing.Size(109, 20);
            this.txtUserName.Size = new System.Drawing.Size(109, 20);
            
            this.lblUserVerify.Location = new System.Drawing.Point(2, 26);
            this.lblPassword.Location = new System.Drawing.Point(12, 58);
            this.txtPassword.Location = new System.Drawing.Point(15, 74);
            this.txtPassword.MaximumSize = new System.Drawing.Size(109, 20);
            this.txtPassword.MinimumSize = new System.Drawing.Size(109, 20);
            this.txtPassword.Size = new System.Drawing.Size(109, 20);
            this.lblPassVerify.Location = new System.Drawing.Point(3, 77);
            
            // The red path marker sits just left of txtSavePath, at x 77 against the box's 96.
            this.lblBackupPathVerify.Location = new System.Drawing.Point(77, 263);

            // pnlLogicalHDD is 3 pixels wider than pnlNasDevices; the constructor mirrors
            // lblLogicalDevicesStatus across this width rather than 552.
            this.pnlLogicalHDD.Location = new System.Drawing.Point(33, 49);
            this.pnlLogicalHDD.MaximumSize = new System.Drawing.Size(555, 210);
            this.pnlLogicalHDD.MinimumSize = new System.Drawing.Size(555, 210);
            this.pnlLogicalHDD.Size = new System.Drawing.Size(555, 210);

            this.btnRefreshLogicalDeviceList.Location = new System.Drawing.Point(36, 5);
            this.btnRefreshLogicalDeviceList.MaximumSize = new System.Drawing.Size(29, 20);
            this.btnRefreshLogicalDeviceList.MinimumSize = new System.Drawing.Size(29, 20);
            this.btnRefreshLogicalDeviceList.Size = new System.Drawing.Size(29, 20);

            this.txtHDDName.Location = new System.Drawing.Point(63, 5);
            this.txtHDDName.MaximumSize = new System.Drawing.Size(332, 20);
            this.txtHDDName.MinimumSize = new System.Drawing.Size(332, 20);
            this.txtHDDName.Size = new System.Drawing.Size(332, 20);

            this.lstViewLogicalHDDs.Location = new System.Drawing.Point(63, 24);
            this.lstViewLogicalHDDs.MaximumSize = new System.Drawing.Size(332, 183);
            this.lstViewLogicalHDDs.MinimumSize = new System.Drawing.Size(332, 183);
            this.lstViewLogicalHDDs.Size = new System.Drawing.Size(332, 183);
            
            // The link sits right of the share list. The resource caption replaces the designer
            // text, and the font is set smaller to fit two lines in 149 by 32.
            this.lnkAddUserName.Location = new System.Drawing.Point(398, 29);
            this.lnkAddUserName.Size = new System.Drawing.Size(149, 32);
            this.lnkAddUserName.Text = Properties.Resources.TextAddUserName;
            this.lnkAddUserName.Font = new System.Drawing.Font("Arial Narrow", 7.0f);
            
            // y 54 replaces the designer's 64, because this method runs after InitializeComponent.
            this.pnlAuthenticate.Location = new System.Drawing.Point(401, 54);
            this.pnlAuthenticate.MaximumSize = new System.Drawing.Size(129, 101);
            this.pnlAuthenticate.MinimumSize = new System.Drawing.Size(129, 101);
            this.pnlAuthenticate.Size = new System.Drawing.Size(129, 101);            

            this.lblLogicalDevicesStatus.Location = new System.Drawing.Point(70, 98);
            this.lblLogicalDevicesStatus.Size = new System.Drawing.Size(321, 26);

            // Hidden so txtSavePath, placed in the same spot, is the one seen.
            this.lblCheckTargetResult.Visible = false;
            #endregion

            // Backups go into a folder named after this machine unless a stored target says
            // otherwise.
            this.sSaveDirectory = Environment.MachineName;
            // The setter empties both sSavePath and the text box; the constructor's restore writes
            // them again later.
            this.SavePath = string.Empty;

            #region Set display text
            // The message text is set now but stays hidden until loadLogicalDriveList finds no
            // usable drive.
            this.lblLogicalDevicesStatus.Text = Properties.Resources.ERROR_NO_USABLE_DRIVES_FOUND;            
            this.lblLogicalDevicesStatus.Visible = false;
            this.lblDriveSpace.Text = Properties.Resources.TextDriveSpace;
            this.lblSpaceAvailable.Text = Properties.Resources.UNITS_GIGABYTES_FREE;
            this.lblLegendAvailable.Text = Properties.Resources.LegendTextFree;
            this.lblLegendUsed.Text = Properties.Resources.LegendTextUsed;            
            // The marker text comes from resources, replacing the designer's "*".
            this.lblBackupPathVerify.Text = Properties.Resources.TextAstericks;
            this.radExtHDD.Text = Properties.Resources.TextExternalDrives;
            this.radNetHDD.Text = Properties.Resources.TextNetworkDrives;            
            this.lblPassword.Text = Properties.Resources.TextPassword;
            this.lblUserName.Text = Properties.Resources.TextUserName;
            this.btnBrowse.Text = Properties.Resources.TextBrowse;            
            this.lblCheckTargetResult.Text = Properties.Resources.TextCheckingTargetLocation;
            #endregion
        }

        /// <summary>
        /// Loads the share images
        /// </summary>
        private void loadShareImageList()
        {            

            // Both settings are applied before any Add call, since changing ImageSize or
            // ColorDepth on an ImageList discards the images it already holds.
            this.imgListNetShares.ColorDepth = ColorDepth.Depth32Bit;
            this.imgListNetShares.ImageSize = new Size(42, 42);
            
            Color imgTransparent;

            // Each share type gets an "open" and a "secured" image. addDeviceToTree builds the
            // same keys from an item's Tag followed by its share name.
            Bitmap imgOpenMovies = new Bitmap(Resources.movies);
            imgTransparent = imgOpenMovies.GetPixel(0, 0);
            // The top-left pixel's colour is treated as background and made transparent across the
            // whole image.
            imgOpenMovies.MakeTransparent(imgTransparent);
            // Tag only carries the key string for the Add call on the next line.
            imgOpenMovies.Tag = "openmovies";
            this.imgListNetShares.Images.Add(imgOpenMovies.Tag.ToString(), (Image)imgOpenMovies);

            Bitmap imgSecMovies = new Bitmap(Resources.secMovies);
            imgTransparent = imgSecMovies.GetPixel(0, 0);
            imgSecMovies.MakeTransparent(imgTransparent);
            imgSecMovies.Tag = "securedmovies";
            this.imgListNetShares.Images.Add(imgSecMovies.Tag.ToString(), (Image)imgSecMovies);

            Bitmap imgOpenBackup = new Bitmap(Resources.backups);
            imgTransparent = imgOpenBackup.GetPixel(0, 0);
            imgOpenBackup.MakeTransparent(imgTransparent);
            imgOpenBackup.Tag = "openbackups";
            this.imgListNetShares.Images.Add(imgOpenBackup.Tag.ToString(), (Image)imgOpenBackup);

            Bitmap imgSecBackup = new Bitmap(Resources.secBackup);
            imgTransparent = imgSecBackup.GetPixel(0, 0);
            imgSecBackup.MakeTransparent(imgTransparent);
            imgSecBackup.Tag = "securedbackups";
            this.imgListNetShares.Images.Add(imgSecBackup.Tag.ToString(), (Image)imgSecBackup);

            Bitmap imgOpenMusic = new Bitmap(Resources.music);
            imgTransparent = imgOpenMusic.GetPixel(0, 0);
            imgOpenMusic.MakeTransparent(imgTransparent);
            imgOpenMusic.Tag = "openmusic";
            this.imgListNetShares.Images.Add(imgOpenMusic.Tag.ToString(), (Image)imgOpenMusic);

            Bitmap imgSecMusic = new Bitmap(Resources.secMusic);
            imgTransparent = imgSecMusic.GetPixel(0, 0);
            imgSecMusic.MakeTransparent(imgTransparent);
            imgSecMusic.Tag = "securedmusic";
            this.imgListNetShares.Images.Add(imgSecMusic.Tag.ToString(), (Image)imgSecMusic);

            Bitmap imgOpenPhotos = new Bitmap(Resources.photos);
            imgTransparent = imgOpenPhotos.GetPixel(0, 0);
            imgOpenPhotos.MakeTransparent(imgTransparent);
            imgOpenPhotos.Tag = "openphotos";
            this.imgListNetShares.Images.Add(imgOpenPhotos.Tag.ToString(), (Image)imgOpenPhotos);

            Bitmap imgSecPhotos = new Bitmap(Resources.secPhotos);
            imgTransparent = imgSecPhotos.GetPixel(0, 0);
            imgSecPhotos.MakeTransparent(imgTransparent);
            imgSecPhotos.Tag = "securedphotos";
            this.imgListNetShares.Images.Add(imgSecPhotos.Tag.ToString(), (Image)imgSecPhotos);

            Bitmap imgOpenPublic = new Bitmap(Resources.publicPic);
            imgTransparent = imgOpenPublic.GetPixel(0, 0);
            imgOpenPublic.MakeTransparent(imgTransparent);
            imgOpenPublic.Tag = "openpublic";
            this.imgListNetShares.Images.Add(imgOpenPublic.Tag.ToString(), (Image)imgOpenPublic);

            Bitmap imgSecPublic = new Bitmap(Resources.secPublic);
            imgTransparent = imgSecPublic.GetPixel(0, 0);
            imgSecPublic.MakeTransparent(imgTransparent);
            imgSecPublic.Tag = "securedpublic";
            this.imgListNetShares.Images.Add(imgSecPublic.Tag.ToString(), (Image)imgSecPublic);

            // The generic pair covers every share name not caught by addDeviceToTree's switch.
            Bitmap imgOpenGeneric = new Bitmap(Resources.generic);
            imgTransparent = imgOpenGeneric.GetPixel(0, 0);
            imgOpenGeneric.MakeTransparent(imgTransparent);
            imgOpenGeneric.Tag = "opengeneric";
            this.imgListNetShares.Images.Add(imgOpenGeneric.Tag.ToString(), (Image)imgOpenGeneric);

            Bitmap imgSecGeneric = new Bitmap(Resources.secGeneric);
            imgTransparent = imgSecGeneric.GetPixel(0, 0);
            imgSecGeneric.MakeTransparent(imgTransparent);
            imgSecGeneric.Tag = "securedgeneric";
            this.imgListNetShares.Images.Add(imgSecGeneric.Tag.ToString(), (Image)imgSecGeneric);
        }

        /// <summary>
        /// Counts share items in lstviewTargets, not devices.
        /// </summary>
        public int getNumNasShares()
        {
            int NumShares = this.lstviewTargets.Items.Count;

            return NumShares;
        }

        /// <summary>
        /// Scans for network devices
        /// </summary>
        public void ScanForDevices()
        {
            // The splash form is found by name and updated only while it is open and not yet
            // disposed.
            SplashScreen mySplash = (SplashScreen)System.Windows.Forms.Application.OpenForms["SplashScreen"];
            if (mySplash != null)
            {
                if (!mySplash.IsDisposed)
                {
                    mySplash.loadstatus(Properties.Resources.SplashStatusNetworkDrives);
                }
            }
            
                                                
            // Nothing happens unless the network radio is checked. radNetHDD's handler checks it
            // before reaching this method through the refresh button.
            if (this.radNetHDD.Checked == true)
            {
                try
                {                                        
                    // Items.Clear throws while a DataSource is bound, so the binding is dropped
                    // first.
                    this.lstNasDevices.DataSource = null;
                    this.lstNasDevices.Items.Clear();
                    // Old share items and free-space figures are cleared first, so nothing from an
                    // earlier device is shown after a failed scan.
                    this.lstviewTargets.Items.Clear();
                    this.lstviewTargets.Refresh();
                    resetFreeSpaceBar();


                    // search for NAS & HA line devices
                    this.lblTreeViewStatus.Text = QuikProtect.Properties.Resources.lblTreeViewStatusSearching;
                    this.lblTreeViewStatus.Visible = true;
                    // Refresh paints the label at once; the discovery calls below block the UI
                    // thread, so normal painting would wait until they end.
                    this.lblTreeViewStatus.Refresh();

                    // clear lists
                    this.MappedDrivesList.Clear();
                    this.LifeLineDevices.Clear();
                    this.LifeLineDevices_upnp.Clear();

                    // start NAS Discovery
                    ArrayList myNasDevices = new ArrayList();

                    // continue search until devices are found or wait time is exceeded
                    int retries = 2;
                    // At most two discovery rounds run, each with a WaitTimeInSec (5 s) timeout.
                    // The second round runs only when the first found nothing.
                    do
                    {
                        this.m_Discovery.SetDiscoveryTimeout(this.WaitTimeInSec);
                        this.m_Discovery.StartDiscovery(NasClass);
                        retries--;
                    }
                    while ((this.m_Discovery.NasDeviceList.Count == 0) && retries > 0);

                    // if found, update listing
                    string myDeviceName = string.Empty;
                    string myIpAddress = string.Empty;
                    // Discovery results are turned into NetDevice values here; the structs
                    // themselves stay in m_Discovery for LoadTree.
                    if (this.m_Discovery.NasDeviceList != null && this.m_Discovery.NasDeviceList.Count > 0)
                    {
                        this.lblTreeViewStatus.Visible = false;
                        this.lblTreeViewStatus.Refresh();
                        
                        this.lstNasDevices.Items.Clear();
                        // 12 pixels collapses the drop-down to one line until btnDrpDown opens it.
                        this.lstNasDevices.Height = 12;
                        this.lstNasDevices.Refresh();



                        // Each discovered struct becomes one NetDevice with the name, the dotted
                        // address and the model text.
                        foreach (NasDeviceStruct myNasDevice in this.m_Discovery.NasDeviceList)
                        {
                            // The numeric address is turned into dotted text; mapped drives are
                            // matched against this string later.
                            System.Net.IPAddress myIpAddr = new System.Net.IPAddress(myNasDevice.DeviceIPAddress);
                            
                            myDeviceName = new string(myNasDevice.DeviceName);
                            // Device names arrive as fixed-size char buffers padded with '\0'.
                            // Trimming lets the name equal the trimmed name LoadTree compares
                            // against txtNasDeviceName.
                            myDeviceName = myDeviceName.Trim('\0');
                            myIpAddress = Convert.ToString(myIpAddr);
                            
                            NetDevice nasDevice = new NetDevice();
                            // Sixteen empty share slots. Every reader stops at the first slot
                            // whose shareName is null, so an untouched array lists no shares.
                            nasDevice.shares = new Shares[16];
                            nasDevice.serverName = myDeviceName;
                            nasDevice.ipAddress = myIpAddress;
                            // LoadTree chooses its listing branch from this value, so a device
                            // whose model text is not one of the three literals lists no shares.
                            nasDevice.modelType = myNasDevice.ModelType.ToString();
                            myNasDevices.Add(nasDevice);
                        }
                    }

                    // search for removable HA lines                                     
                    retries = 1;
                    int myNumDevices = 1;
                    ArrayList myLifeLineDevices = new ArrayList();

                    // One UPnP round (retries = 1). LifeLineDevices_upnp is replaced only when the
                    // round succeeds with at least myNumDevices (1) device.
                    do
                    {
                        // start UPNP discovery 
                        bool discover = this.m_LifelineUpnpDiscover.StartDiscovery();
                        if (discover == true)
                        {
                            // The list is taken by reference from the UPnP discovery object;
                            // LoadTree later reads the same property again.
                            myLifeLineDevices = this.m_LifelineUpnpDiscover.upnpDiscoveredDevice;

                            if (myLifeLineDevices.Count >= myNumDevices)
                            {
                                this.LifeLineDevices_upnp = myLifeLineDevices;
                            }
                        }
                        retries--;
                    }
                    while (retries > 0);


                    // add HA lines
                    if (this.LifeLineDevices_upnp != null && this.LifeLineDevices_upnp.Count > 0)
                    {
                        // UPnP names are not trimmed of '\0'. LoadTree's lifeline branch builds
                        // its comparison name the same untrimmed way, so the two stay equal.
                        foreach (NasDeviceStruct myHALine in this.LifeLineDevices_upnp)
                        {
                            NetDevice nasDevice = new NetDevice();
                            nasDevice.shares = new Shares[16];
                            nasDevice.serverName = new string(myHALine.DeviceName);
                            nasDevice.modelType = myHALine.ModelType;
                            System.Net.IPAddress myIpAddr = new System.Net.IPAddress(myHALine.DeviceIPAddress);
                            nasDevice.ipAddress = myIpAddr.ToString();
                            nasDevice.modelType = myHALine.ModelType;

                            // A device without a name buffer is left out of the list.
                            if (myHALine.DeviceName != null)
                            {
                                myNasDevices.Add(nasDevice);
                            }
                        }
                    }
                    // The status label is shown again while mapped drives are read, which may take
                    // a moment for unreachable servers.
                    this.lblTreeViewStatus.Visible = true;                                  


                    // get mapped drives
                    this.MappedDrivesList = this.myMappedDevices.mappedDriveList();
                    // mappedDriveList may return null. It is replaced by an empty list so later
                    // Count checks here and in LoadTree do not fail.
                    if (this.MappedDrivesList == null)
                    { this.MappedDrivesList = new ArrayList(); }
                    
                    

                    // match mapped drives to nas devices if persent
                    if (this.MappedDrivesList != null && this.MappedDrivesList.Count > 0)
                    {
                        string sAlreadyAdded = string.Empty;
                        // Mapped drives are matched to discovered devices by IP address, not by
                        // name. A mapped server that discovery did not report becomes its own
                        // entry. Its modelType is copied from the mapped drive, and its shares are
                        // copied up to the first null share name.
                        foreach (MappedDevices.MappedDrive myMappedDrive in this.MappedDrivesList)
                        {
                            // The lowercased mapped server name is compared with sAlreadyAdded,
                            // which holds a lowercased device name.
                            string myMappedServerName = myMappedDrive.serverName.ToLower();

                            // sAlreadyAdded remembers only the last device name matched by IP. A
                            // run of mapped drives on that server skips the rescan.
                            if (myMappedServerName != sAlreadyAdded)
                            {
                                bool alreadyAdded = false;
                                for (int i = 0; i < myNasDevices.Count; i++)
                                {
                                    NetDevice myNasDevice = (NetDevice)myNasDevices[i];
                                    string myNasDeviceName = myNasDevice.serverName.ToLower();

                                    // A mapped drive whose address equals a discovered device's
                                    // address counts as that device, whatever its name, and is not
                                    // added again.
                                    if (myMappedDrive.ipAddress == myNasDevice.ipAddress)
                                    {
                                        alreadyAdded = true;
                                        sAlreadyAdded = myNasDeviceName;
                                        break;
                                    }
                                    
                                }

                                if (alreadyAdded == false)
                                {
                                    // mapped drive not found in NasDevice list, add to list
                                    NetDevice nasDevice = new NetDevice();
                                    // The share array has the same length as the mapped drive's
                                    // and is filled up to its first null name, leaving any later
                                    // slots empty.
                                    nasDevice.shares = new Shares[myMappedDrive.shares.Length];
                                    nasDevice.serverName = myMappedDrive.serverName.ToLower();
                                    nasDevice.ipAddress = myMappedDrive.ipAddress;
                                    nasDevice.modelType = myMappedDrive.modelType;

                                    for (int j = 0; j < myMappedDrive.shares.Length; j++)
                                    {
                                        if (myMappedDrive.shares[j].shareName == null)
                                        { break; }

                                        nasDevice.shares[j].driveLetter = myMappedDrive.shares[j].driveLetter;
                                        nasDevice.shares[j].shareName = myMappedDrive.shares[j].shareName;
                                        nasDevice.shares[j].fullPath = myMappedDrive.shares[j].fullPath;

                                    }


                                    myNasDevices.Add(nasDevice);
                                }
                            }

                        }                        
                    }

                    // The text is cleared but visibility is set in each branch below.
                    this.lblTreeViewStatus.Text = string.Empty;
                    this.lblTreeViewStatus.Refresh();
                    // update list if NAS devices found
                    if (myNasDevices == null || myNasDevices.Count == 0)
                    {
                        this.lblTreeViewStatus.Visible = true;
                        this.lblTreeViewStatus.Text = QuikProtect.Properties.Resources.ERROR_NO_NETWORK_DEVICES_FOUND;
                        this.lblTreeViewStatus.Refresh();
                        this.pnlAuthenticate.Visible = false;
                        this.pnlAuthenticate.Refresh();
                    }
                    else
                    {
                        this.lblTreeViewStatus.Visible = false;
                        this.lblTreeViewStatus.Refresh();

                        // DisplayMember and ValueMember bind by property name, so NetDevice must
                        // keep the ServerName and ModelType properties; public fields cannot be
                        // bound this way. Renaming either property leaves the list showing the
                        // type name instead of the server name.
                        this.lstNasDevices.DataSource = myNasDevices;
                        this.lstNasDevices.DisplayMember = "ServerName";
                        this.lstNasDevices.ValueMember = "ModelType";
                        // PreferredHeight fits every item, so the list opens at full length.
                        this.lstNasDevices.Height = lstNasDevices.PreferredHeight;
                        this.lstNasDevices.Refresh();
                    }
                }
                catch(Exception ex)
                {
                    // Errors are shown only when debugging; otherwise the status label says that
                    // no device was found.
                    if (this.debugging == true)
                        { MessageBox.Show(ex.Message); }
                    this.lblTreeViewStatus.Text = QuikProtect.Properties.Resources.ERROR_NO_NETWORK_DEVICES_FOUND;
                    this.lblTreeViewStatus.Visible = true;
                }
            }
        }

        /// <summary>
        /// Gets the current list of discovered NAS devices and load them into a tree
        /// </summary>
        public void LoadTree()
        {
            // Images are loaded once. Their keys must exist before any item's ImageKey is assigned
            // in addDeviceToTree.
            if (this.imgListNetShares.Images.Count == 0)
            { this.loadShareImageList(); }

            // device info
            string sNasShareName = string.Empty;    // Share name
            string sNasDriveLetter = string.Empty;     // storage device drive letter
            string sMyNasName = string.Empty;        // user friendly name
            string sNumShareUsers = string.Empty;       // number of session users
            string sDeviceIP = string.Empty;
            // Both views use the same image list, so the share keys resolve in any View mode.
            this.lstviewTargets.LargeImageList = this.imgListNetShares;
            this.lstviewTargets.SmallImageList = this.imgListNetShares;


            // get latest list
            this.NasDeviceList = this.m_Discovery.NasDeviceList;
            this.LifeLineDevices = this.m_LifelineDiscover.DiscoveredDevices;
            this.LifeLineDevices_upnp = this.m_LifelineUpnpDiscover.upnpDiscoveredDevice;

            // clear existing listing first
            this.lstviewTargets.Items.Clear();

            int myIndex = 0;

            // && binds tighter than ||, so each null test pairs with its own Count test. When
            // every source is empty, nothing is listed.
            if (this.NasDeviceList != null && this.NasDeviceList.Count > 0 ||
                 this.MappedDrivesList != null && this.MappedDrivesList.Count > 0 ||
                 this.LifeLineDevices != null && this.LifeLineDevices.Count > 0 ||
                 this.LifeLineDevices_upnp != null && this.LifeLineDevices_upnp.Count > 0)
            {

                // The three modelType blocks are separate ifs on the literal values "mapped",
                // "lifeline-emcc-Soho" and "Carbs". A device with any other modelType lists no
                // shares.
                if (this.lstNasDevices.SelectedItem != null)
                {
                    // Unboxes a copy of the selected entry. Its shares array is shared with the
                    // listed entry, but changes to other fields would not reach the drop-down.
                    NetDevice selectedNAS = (NetDevice)this.lstNasDevices.SelectedItem;

                    // Mapped shares carry no user count, so "0" is passed and every one gets the
                    // "open" tag and icon.
                    if (selectedNAS.modelType == "mapped")
                    {
                        // load mapped shares
                        sDeviceIP = selectedNAS.ipAddress;

                        // Slots are read up to the first null name; ScanForDevices copied them in
                        // order, so no share is skipped.
                        for (int j = 0; j < selectedNAS.shares.Length; j++)
                        {
                            if (selectedNAS.shares[j].shareName == null)
                            { break; }

                            sNasShareName = selectedNAS.shares[j].shareName;
                            sNasDriveLetter = selectedNAS.shares[j].driveLetter;
                            string myUsers = "0";
                            this.addDeviceToTree(selectedNAS.serverName, sNasShareName, myUsers, sNasDriveLetter, sDeviceIP);
                        }
                    }


                    if (selectedNAS.modelType == "lifeline-emcc-Soho")
                    {
                        // The previous list is emptied before the new fetch replaces the
                        // reference.
                        if (this.shares != null)
                        { this.shares.Clear(); }
                        // Shares are fetched by the device's address. A null or empty result lists
                        // nothing for this device.
                        this.shares = this.m_LifelineUpnpDiscover.getShares(selectedNAS.ipAddress);

                        if (this.shares != null && this.shares.Count > 0)
                        {
                            int iNasShares = 0;
                            // On every pass the shares are fetched again for the selected address,
                            // so the copy loop below uses the newest fetch.
                            foreach (NasDeviceStruct myDevice in this.LifeLineDevices_upnp)
                            {
                                this.shares.Clear();
                                this.shares = this.m_LifelineUpnpDiscover.getShares(selectedNAS.ipAddress);

                                string myName = new string(myDevice.DeviceName);
                                // Both names are built from the untrimmed buffer, so padding does
                                // not stop the match.
                                if (myName == selectedNAS.serverName)
                                {
                                    // The address is compared numerically after IPStringToInt
                                    // converts the selected device's dotted text.
                                    UInt32 myDeviceIP = this.m_LifelineUpnpDiscover.IPStringToInt(selectedNAS.ipAddress);
                                    if (myDevice.DeviceIPAddress == myDeviceIP)
                                    {


                                        // The fetched shares are copied into the device's slots,
                                        // and the rest are padded with empty names up to 16. The
                                        // listing loop below stops at the first empty slot. The
                                        // padding assumes the device has 16 slots.
                                        iNasShares = 0;
                                        foreach (NAS_Shares myShare in this.shares)
                                        {
                                            // NasShares is an array, so writing its elements
                                            // through the foreach copy also changes the slots of
                                            // the device held in LifeLineDevices_upnp.
                                            myDevice.NasShares[iNasShares] = myShare;
                                            iNasShares++;
                                        }

                                        while (iNasShares < 16)
                                        {
                                            myDevice.NasShares[iNasShares++].ShareName = string.Empty.ToCharArray();
                                        }

                                        string sNumUsers = "0";
                                        // Lifeline shares get no drive letter, so they show as
                                        // plain share names.
                                        string sDriveLetter = "";
                                                                                
                                        sMyNasName = new string(myDevice.DeviceName);
                                                                                
                                        bool MappedFound = false;
                                        // Clear on a ListView removes columns as well as items.
                                        this.lstviewTargets.Clear();
                                        if (MappedFound == true)
                                            { break; }
                                        
                                        for (int j = 0; j < myDevice.NasShares.Length; j++)
                                        {
                                            if (myDevice.NasShares[j].ShareName != null &&
                                                myDevice.NasShares[j].ShareName.Length > 0)
                                            {
                                                sNasShareName = new string(myDevice.NasShares[j].ShareName);
                                                sDeviceIP = new IPAddress(myDevice.DeviceIPAddress).ToString();
                                                // A nonzero user count gives the item the "secured"
                                                // tag and icon in addDeviceToTree.
                                                sNumUsers = myDevice.NasShares[j].Users.NumUsers.ToString();
                                                this.addDeviceToTree(sMyNasName, sNasShareName, sNumUsers, sDriveLetter, sDeviceIP);
                                            }
                                            else
                                            { break; }

                                        }

                                        // Only the first device whose name and IP both match is
                                        // listed.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // This branch lists discovered NAS shares, fetching them from the device on
                    // first use.
                    if (selectedNAS.modelType == "Carbs")
                    {
                        // Parse each device in the device list
                        bool MappedFound = false;
                        // The device is matched by name against txtNasDeviceName, and myIndex
                        // tracks the position for getShares.
                        foreach (NasDeviceStruct stDevice in this.NasDeviceList)
                        {

                            // get MAC address and user friendly name
                            sMyNasName = new string(stDevice.DeviceName);
                            sMyNasName = sMyNasName.Trim('\0');

                            // txtNasDeviceName holds the serverName chosen in the drop-down, which
                            // ScanForDevices built from the same trimmed buffer.
                            if (sMyNasName == this.txtNasDeviceName.Text)
                            {
                                // If the first slot is empty, getShares is called and then
                                // re-polled every 500 ms, up to three more times, which is about
                                // 1.5 s of sleeping. myIndex is this device's position in
                                // NasDeviceList and must stay in step with the foreach.
                                int retries = 3;

                                // Read each share from the share list, if ShareName = '\0'
                                // then all the shares have been read.
                                if (stDevice.NasShares[0].ShareName == null)
                                {
                                    this.m_Discovery.getShares(myIndex, stDevice.NicNumber);
                                    while (stDevice.NasShares[0].ShareName == null && retries > 0)
                                    {
                                        // wait half a second before retrying
                                        // and decrement retry count
                                        System.Threading.Thread.Sleep(500);
                                        // Get the shares again
                                        this.m_Discovery.getShares(myIndex, stDevice.NicNumber);
                                        retries -= 1;
                                    }
                                }


                                // gets number of shares
                                if (retries > 0)
                                {
                                    int iNasShares = 0;
                                    // Counts the filled slots before the first null name; the
                                    // count is passed to checkMappedDrive as numRegShares.
                                    for (int i = 0; i < stDevice.NasShares.Length; i++)
                                    {
                                        if (stDevice.NasShares[i].ShareName == null)
                                        { break; }
                                        iNasShares++;
                                    }

                                    // add NAS to tree
                                    if (this.MappedDrivesList.Count > 0)
                                    {
                                        // The loop continues after this call, so any later device
                                        // with the same name is listed as well.
                                        this.checkMappedDrive(stDevice, iNasShares);
                                    }
                                    else
                                    {
                                        if (iNasShares > 0)
                                        {
                                            // No drive letter is given, so the items show plain
                                            // share names.
                                            string sDriveLetter = string.Empty;
                                            for (int i = 0; i < stDevice.NasShares.Length; i++)
                                            {
                                                if (stDevice.NasShares[i].ShareName == null)
                                                { break; }

                                                sNasShareName = new string(stDevice.NasShares[i].ShareName);

                                                sDeviceIP = new IPAddress(stDevice.DeviceIPAddress).ToString();
                                                sNumShareUsers = stDevice.NasShares[i].Users.NumUsers.ToString();

                                                this.addDeviceToTree(sMyNasName, sNasShareName, sNumShareUsers, sDriveLetter, sDeviceIP);
                                            }

                                            MappedFound = true;
                                            break;
                                        }
                                        else
                                        { break; }
                                    }
                                }

                            }
                            if (MappedFound == true)
                            { break; }

                            // Incremented after the break check so that it keeps matching the
                            // device's index in NasDeviceList.
                            myIndex++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists NasDevice's shares in lstviewTargets. numRegShares is the number of leading slots
        /// that hold a share name. When a mapped drive's server name matches the device name
        /// (case-insensitive), each reported share is listed with its mapped drive letter if it has
        /// one. Mapped shares the device did not report are then appended. When no mapped server
        /// matches, every share is listed with no letter.
        /// </summary>
        private bool checkMappedDrive(NasDeviceStruct NasDevice, int numRegShares)
        {

            // i is reused by several loops below; each one starts by resetting it.
            int i = 0;
            bool iMappedIsSame = false;
            int numMappedShares = 0;
            string sNumShareUsers = "0";
            string sDeviceIP = string.Empty;
            bool MappedFound = false;
            string mySelectedNas = string.Empty;
            string mySelectedNasDriveLetter = string.Empty;


            // The trimmed device name is compared case-insensitively with mapped server names and
            // used as the shown device name.
            string sMyNasName = new string(NasDevice.DeviceName);
            sMyNasName = sMyNasName.Trim('\0');
            // Stays a default value unless a mapped server name matches the device.
            MappedDevices.MappedDrive MappedDrive = new MappedDevices.MappedDrive();

            if (this.MappedDrivesList.Count > 0)
            {
                foreach (MappedDevices.MappedDrive myMappedDrive in this.MappedDrivesList)
                {

                    // Reset for each mapped drive; only a match found before the break leaves it
                    // true.
                    iMappedIsSame = false;
                    // The first mapped drive whose server name matches is used. Its share count
                    // stops at the first null share name.
                    if (myMappedDrive.serverName.ToLower() == sMyNasName.ToLower())
                    {
                        iMappedIsSame = true;
                        MappedDrive = myMappedDrive;

                        // Counts the mapped shares before the first null name; only those take
                        // part in the matching below.
                        for (i = 0; i < myMappedDrive.shares.Length; i++)
                        {
                            if (myMappedDrive.shares[i].shareName == null)
                            { break; }
                            else
                            { numMappedShares++; }


                        }
                        break;

                    }
                }

                // Example: the device reports "backups" and "photos", and the mapping has
                // "backups" on "Z:\" and "music" on "Y:\". The first pass lists "backups (Z:)" and
                // "photos"; the second pass adds "music (Y:)".
                if (iMappedIsSame == true)
                {
                    string sNasShareName = string.Empty;
                    mySelectedNas = string.Empty;
                    mySelectedNasDriveLetter = string.Empty;
                    bool foundShare = false;

                    for (int j = 0; j < numRegShares; j++)
                    {
                        sNumShareUsers = "0";
                        // new string on a null buffer gives an empty string, so an empty slot is
                        // skipped by the test below instead of throwing.
                        sNasShareName = new string(NasDevice.NasShares[j].ShareName);


                        foundShare = false;
                        if (sNasShareName != null && sNasShareName != string.Empty)
                        {
                            // Share names are compared case-insensitively, so "Backups" on the
                            // device matches a mapping of "backups".
                            for (i = 0; i < numMappedShares; i++)
                            {
                                // Read before the null test; a null name would make ToLower throw,
                                // so the && order matters.
                                mySelectedNas = MappedDrive.shares[i].shareName;

                                if (MappedDrive.shares[i].shareName != null && sNasShareName.ToLower() == mySelectedNas.ToLower())
                                {
                                    mySelectedNasDriveLetter = MappedDrive.shares[i].driveLetter;
                                    sDeviceIP = new IPAddress(NasDevice.DeviceIPAddress).ToString();
                                    // The user count comes from the device's slot, so a mapped
                                    // share can still be "secured".
                                    sNumShareUsers = NasDevice.NasShares[j].Users.NumUsers.ToString();

                                    // The item uses the mapped spelling of the name, so its path
                                    // and icon follow the mapping even when the device reports
                                    // another case.
                                    this.addDeviceToTree(sMyNasName, mySelectedNas, sNumShareUsers, mySelectedNasDriveLetter, sDeviceIP);
                                    foundShare = true;
                                    break;
                                }
                            }

                            // A reported share with no mapping is listed without a drive letter.
                            if (foundShare == false)
                            {
                                mySelectedNasDriveLetter = string.Empty;

                                sDeviceIP = new IPAddress(NasDevice.DeviceIPAddress).ToString();
                                sNumShareUsers = NasDevice.NasShares[j].Users.NumUsers.ToString();

                                // add share to tree
                                this.addDeviceToTree(sMyNasName, sNasShareName, sNumShareUsers, mySelectedNasDriveLetter, sDeviceIP);

                            }
                        }
                    }

                    // shares not in registry, add

                    for (i = 0; i < numMappedShares; i++)
                    {
                        // Second pass: mapped shares with no counterpart among the device's
                        // reported shares are added with their drive letter.
                        mySelectedNas = MappedDrive.shares[i].shareName;
                        foundShare = false;

                        if (mySelectedNas != null && mySelectedNas != string.Empty)
                        {
                            int j;
                            // j is declared outside the loop, but only foundShare is read after
                            // it.
                            for (j = 0; j < numRegShares; j++)
                            {

                                sNasShareName = new string(NasDevice.NasShares[j].ShareName);

                                if (sNasShareName != null && sNasShareName != string.Empty && mySelectedNas.ToLower() == sNasShareName.ToLower())
                                {
                                    foundShare = true;
                                    break;
                                }
                            }

                            if (foundShare == false)
                            {
                                mySelectedNasDriveLetter = MappedDrive.shares[i].driveLetter;

                                sDeviceIP = new IPAddress(NasDevice.DeviceIPAddress).ToString();
                                // The device did not report this share, so it has no user count:
                                // like other mapped shares it is listed as open.
                                sNumShareUsers = "0";


                                this.addDeviceToTree(sMyNasName, mySelectedNas, sNumShareUsers, mySelectedNasDriveLetter, sDeviceIP);

                            }
                        }
                    }
                    MappedFound = true;
                }
                else
                {
                    // set tree with reg device, because Mapped one doesnt match
                    mySelectedNasDriveLetter = string.Empty;
                    // No mapped server matches this device, so shares are listed up to the first
                    // null name without letters.
                    for (int iNas = 0; iNas < NasDevice.NasShares.Length; iNas++)
                    {
                        if (NasDevice.NasShares[iNas].ShareName == null)
                        { break; }

                        string sNasShareName = new string(NasDevice.NasShares[iNas].ShareName);

                        sDeviceIP = new IPAddress(NasDevice.DeviceIPAddress).ToString();
                        sNumShareUsers = NasDevice.NasShares[iNas].Users.NumUsers.ToString();
                        this.addDeviceToTree(sMyNasName, sNasShareName, sNumShareUsers, mySelectedNasDriveLetter, sDeviceIP);


                    }
                    MappedFound = true;

                }
            }
            else
            {
                // Lists every share up to the first null name, without drive letters, as in the
                // branch above.
                string myDriveLetter = string.Empty;
                for (i = 0; i < NasDevice.NasShares.Length; i++)
                {
                    if (NasDevice.NasShares[i].ShareName == null)
                    { break; }

                    string sNasShareName = new string(NasDevice.NasShares[i].ShareName);

                    sDeviceIP = new IPAddress(NasDevice.DeviceIPAddress).ToString();
                    sNumShareUsers = NasDevice.NasShares[i].Users.NumUsers.ToString();


                    this.addDeviceToTree(sMyNasName, sNasShareName, sNumShareUsers, myDriveLetter, sDeviceIP);
                }

                MappedFound = true;

            }

            // Each branch sets MappedFound, so the result is true whenever the method returns.
            return MappedFound;
        }

        /// <summary>
        /// Adds one share to lstviewTargets. Name and tooltip hold the UNC path built from the IP,
        /// such as "\\&lt;ip&gt;\photos", and that path becomes sSavePath when the item is
        /// selected. An empty share name adds nothing.
        /// </summary>
        private void addDeviceToTree(string myNasName, string myNasShare, string numShareUsers, string driveLetter, string myIpAddress)
        {
            ArrayList toolTip = new ArrayList();
            ListViewItem lvi = new ListViewItem();

            #region ListView Item Contents

            // A null or empty letter leaves the text as the share name alone.
            if (driveLetter != null && driveLetter != string.Empty)
            {
                // Backslashes are trimmed from the drive letter, so share "photos" with letter
                // "Z:\" shows as "photos (Z:)".
                driveLetter = driveLetter.Trim('\\');
                lvi.Text = myNasShare + " (" + driveLetter + ")";
            }
            else
            {
                lvi.Text = myNasShare;
            }
            
            // The path is built from the address, not myNasName. selectTargetDrive matches stored
            // targets against this Name, and the selection handler passes it to getFreeSpace.
            lvi.Name = @"\\" + myIpAddress + @"\" + myNasShare;
            lvi.ToolTipText = @"\\" + myIpAddress + @"\" + myNasShare;

            // "0" users gives "open" and any other count gives "secured". Other handlers call
            // Tag.ToString() on these items, so callers must pass a non-empty count.
            if (numShareUsers != null && numShareUsers != string.Empty)
            {
                if (numShareUsers == "0")
                { lvi.Tag = "open"; }
                else
                { lvi.Tag = "secured"; }

            }
                                   
            // The item always exists at this point; only an empty text skips the icon choice.
            if (lvi != null && lvi.Text != string.Empty)
            {                
                string stringFormat = lvi.Text;

                if (stringFormat.Contains("("))
                {
                    // The " (Z:)" suffix is stripped so the share name alone picks the icon.
                    stringFormat = stringFormat.Substring(0, lvi.Text.IndexOf('('));
                    stringFormat = stringFormat.Trim();
                }

                // The match is case-sensitive, so "Backups" gets the generic icon. The key is Tag
                // plus name, for example "secured" + "music" gives "securedmusic", and it must
                // equal a key added in loadShareImageList.
                switch (stringFormat)
                {
                    case "movies":
                        lvi.ImageKey = lvi.Tag + "movies";
                        break;

                    case "backups":
                        lvi.ImageKey = lvi.Tag + "backups";
                        break;

                    case "music":
                        lvi.ImageKey = lvi.Tag + "music";
                        break;

                    case "photos":
                        lvi.ImageKey = lvi.Tag + "photos";
                        break;

                    case "public":
                        lvi.ImageKey = lvi.Tag + "public";
                        break;

                    default:
                        lvi.ImageKey = lvi.Tag + "generic";
                        break;
                }
            }
            #endregion

            #region Load Listview
            // Checked last, after the item is built, so an empty share name only wastes the work
            // above.
            if (myNasShare != null && myNasShare != string.Empty)
            { this.lstviewTargets.Items.Add(lvi); }
            #endregion
        }
        #endregion
        #region Properties
        /// <summary>
        /// Sets/gets save directory
        /// </summary>
        public string SaveDirectory
        {
            // Written by selections and setSavePath; it is the folder appended to share or drive
            // paths.
            get { return this.sSaveDirectory; }
            set { this.sSaveDirectory = value; }
        }

        /// <summary>
        /// Gets the save path text, sets the save path
        /// </summary>
        public string SavePath
        {
            // Returns the text box, which usually holds share plus folder, such as
            // "\\ip\backups\PC1", while sSavePath usually holds only the share part.
            get
            {
               
                return this.txtSavePath.Text;                
            }
            set
            {

                this.sSavePath = value;
                this.txtSavePath.Text = value;

            }
        }

        /// <summary>
        /// Sets save path text
        /// </summary>
        public string setSavePathText
        {
            // Writes only the text box, so TextChanged runs but sSavePath keeps its old value.
            set
            {
                this.txtSavePath.Text = value;
            }
        }

        /// <summary>
        /// Sets/gets backup path validity message
        /// </summary>
        public string BackupPathVerify
        {
            // The label's text is the red marker shown beside an empty path.
            get { return this.lblBackupPathVerify.Text; }
            set { this.lblBackupPathVerify.Text = value; }            
        }

        /// <summary>
        /// Sets backup path validity message visibility
        /// </summary>
        public bool setBackupPathVerifyVisable
        {
            // TextChanged also sets this label's visibility, so a later text change can override a
            // value set here.
            set { this.lblBackupPathVerify.Visible = value; }
        }
        #endregion

        /// <summary>
        /// Public entry for restoring the stored target. Callers should expect radio handlers, list
        /// reloads and possibly a network scan to run inside it.
        /// </summary>
        public void selectTarget()
        {
            this.selectTargetDrive();
        }

        /// <summary>
        /// Restores the stored target into the panel, or picks a default when none is stored.
        /// Setting a radio button's Checked runs its CheckedChanged handler, which rebuilds lists
        /// and clears txtSavePath when the other button is unchecked. For that reason the path text
        /// is always written after the radio changes.
        /// </summary>
        private void selectTargetDrive()
        {
            Boolean bLocationFound = false;
            Boolean bServerFound = false;


            // Loads the stored target, split into share part and folder, into sSavePath,
            // sSaveDirectory and the text box.
            this.SavePath = this.setSavePath();

            // separate device name from Registry share name
            if (this.sSavePath != null && this.sSavePath != string.Empty)
            {
                // A colon marks a local drive path. Checking radExtHDD first fills
                // lstViewLogicalHDDs, which the loop then searches. Matching uses Contains, so
                // "E:\PC1" selects the item named "E:\".
                if (this.sSavePath.Contains(":"))
                {
                    this.radExtHDD.Checked = true;
                    // Written after the radio change, because the radio's handler does not restore
                    // the path text.
                    this.txtSavePath.Text = this.myRegSettings.TargetPath;
                    foreach (ListViewItem lvi in this.lstViewLogicalHDDs.Items)
                    {
                        // Selecting an item raises the drive handler, which reads free space and
                        // keeps the text because it already contains the drive root.
                        if (txtSavePath.Text.Contains(lvi.Name))
                        {
                            lvi.Selected = true;
                            this.txtHDDName.Text = lvi.Text;
                            this.txtHDDName.Refresh();

                        }
                    }
                    // HideSelection false keeps the highlight visible while the list does not have
                    // focus.
                    this.lstViewLogicalHDDs.HideSelection = false;
                    // No drive matched, so the stored path stays in the text box without a drive
                    // name.
                    if (this.lstViewLogicalHDDs.SelectedItems.Count == 0)
                    {
                        this.txtHDDName.Text = string.Empty;
                        this.txtHDDName.Refresh();

                    }
                }
                // A path starting with a backslash is a UNC share, such as "\\server\backups".
                if (this.sSavePath.StartsWith(@"\"))
                {
                    this.radNetHDD.Checked = true;
                }

                // A path with neither a colon nor a leading backslash is also treated as a network
                // target.
                if (!this.sSavePath.Contains(":") && !this.sSavePath.StartsWith(@"\"))
                {
                    this.radNetHDD.Checked = true;                    
                    // Repaints at once, because the radio handler may have run a long, blocking
                    // scan.
                    this.Refresh();
                }
                                   

                # region Select Network Textbox and listView
                // The radio changes above may have started a scan, so lstNasDevices is current
                // here.
                if (this.radNetHDD.Checked == true)
                {
                    // "\\server\backups" splits into "", "", "server", "backups". The first
                    // non-empty part is the device name, which is compared with both serverName
                    // and ipAddress.
                    string[] sAllDevices = this.sSavePath.Split('\\');
                    string sDeviceName = string.Empty;
                    for (int i = 0; i < sAllDevices.Length; i++)
                    {
                        if (sAllDevices[i] != null && sAllDevices[i] != string.Empty)
                        {
                            sDeviceName = sAllDevices[i];
                            break;
                        }
                    }

                    if (this.lstNasDevices.Items.Count > 0 && this.lstNasDevices != null)
                    {
                        for (int i = 0; i < this.lstNasDevices.Items.Count; i++)
                        {

                            // Unboxes a copy for comparison; the drop-down keeps the original
                            // entry.
                            NetDevice listedDevice = (NetDevice)lstNasDevices.Items[i];

                            if (listedDevice.serverName == sDeviceName ||
                                listedDevice.ipAddress == sDeviceName)
                            {


                                // Setting SelectedItem raises SelectedIndexChanged, which sets
                                // txtNasDeviceName and runs LoadTree. That fills lstviewTargets
                                // before it is read below. The unboxed struct copy finds its
                                // original entry because struct items compare by field values, and
                                // the shares array reference is the same.
                                this.lstNasDevices.SelectedItem = listedDevice;
                                this.lstNasDevices.Select();
                                // bServerFound decides whether the share list can be searched;
                                // bBackupLocationSelected then keeps the loop from favouring
                                // "backups".
                                bServerFound = true;
                                bBackupLocationSelected = true;
                                break;
                            }
                        }
                    }

                    // Get selected Nas and find it's registry entry name
                    if (bServerFound == true)
                    {

                        // The share list was filled by the SelectedItem assignment above; if it is
                        // still empty, only the status and refresh button are shown.
                        if (lstviewTargets.Items.Count > 0)
                        {
                            this.lblTreeViewStatus.Visible = false;
                            // Item names use the address form "\\ip\share", so the stored path
                            // matches an item here only when it was saved with the address. A path
                            // saved with a server name falls through to the text written below the
                            // loop.
                            foreach (ListViewItem mylvi in this.lstviewTargets.Items)
                            {
                                // Drive letter suffixes are removed before comparing with
                                // "backups".
                                string lviText = mylvi.Text;
                                if (lviText.Contains("("))
                                {
                                    // "backups (Z:)" becomes "backups". The -1 also drops the
                                    // space before '('.
                                    lviText = lviText.Substring(0, lviText.IndexOf('(') - 1);
                                }
                                if (lviText == "backups" && bBackupLocationSelected == false)
                                {
                                    this.bBackupLocationSelected = true;
                                    mylvi.Selected = true;
                                    this.lstviewTargets.HideSelection = false;
                                }
                                else if (mylvi.Name == this.sSavePath || mylvi.Name == this.sSavePath + "\\" + sSaveDirectory ||
                                    mylvi.ToolTipText == this.sSavePath || mylvi.ToolTipText == this.sSavePath + "\\" + sSaveDirectory)
                                {
                                    // Example with sSavePath "\\ip\backups" and sSaveDirectory
                                    // "PC1": the item named "\\ip\backups" matches, savePath
                                    // becomes "\\ip\backups\PC1", and the stored folder is kept.
                                    string savePath = this.sSavePath + "\\" + sSaveDirectory;
                                    // When the item itself equals share plus folder, the folder
                                    // name goes back to the machine name.
                                    if (mylvi.Name == savePath)
                                    { this.sSaveDirectory = Environment.MachineName; }
                                    if (mylvi.ToolTipText == savePath)
                                    {
                                        this.sSaveDirectory = Environment.MachineName;
                                        savePath = mylvi.Name + "\\" + sSaveDirectory;

                                    }
                                    if (mylvi.ToolTipText + "\\" + sSaveDirectory == savePath)
                                    {
                                        savePath = mylvi.Name + "\\" + sSaveDirectory;

                                    }
                                    this.bBackupLocationSelected = true;
                                    // Selecting raises the share handler, which resets the folder
                                    // to the machine name and writes the text; the assignment to
                                    // txtSavePath just below then puts the stored folder back.
                                    mylvi.Selected = true;
                                    this.lstviewTargets.HideSelection = false;


                                    bLocationFound = true;
                                    this.txtSavePath.Text = savePath;
                                    break;
                                }
                            }
                            if (bLocationFound == false)
                            {
                                // No listed share matched, so the stored share plus folder is
                                // shown anyway.
                                this.txtSavePath.Text = this.sSavePath + "\\" + sSaveDirectory;

                                this.lblBackupPathVerify.Visible = false;
                            }
                        }
                        else
                        {
                            // The device was found but lists no shares, so the status text and
                            // refresh button stay visible.
                            this.lblTreeViewStatus.Visible = true;
                            this.btnBackUpRefresh.Visible = true;

                        }

                    }
                    else
                    {
                        // The stored device is not among those found, so the stored target is
                        // shown as it was saved.
                        this.txtSavePath.Text = this.myRegSettings.TargetPath;
                    }
                }
                #endregion
            }
            else
            {
                // With no stored target, the first "Carbs" device is preferred, then its "backups"
                // share, else its first share. The path is share + "\" + folder, for example
                // "\\server\backups\PC1".
                if (this.lstNasDevices != null && this.lstNasDevices.Items.Count > 0)
                {
                    // If the radio is already checked, no event fires and no scan starts.
                    this.radNetHDD.Checked = true;

                    foreach (NetDevice myDevice in this.lstNasDevices.Items)
                    {
                        if (myDevice.modelType == "Carbs")
                        {
                            // Setting SelectedItem reloads the share list through the drop-down
                            // handler before the loop below reads it.
                            this.lstNasDevices.SelectedItem = myDevice;
                            break;
                        }
                    }
                    
                    // The "backups" share is preferred; failing that, the first share is used.
                    bool bBackupFound = false;
                    for (int i = 0; i < this.lstviewTargets.Items.Count; i++)
                    {
                        string lviText = this.lstviewTargets.Items[i].Text;
                        if (lviText.Contains("("))
                        {
                            lviText = lviText.Substring(0, lviText.IndexOf('(') - 1);
                        }
                        if (lviText == "backups")
                        {

                            this.lstviewTargets.Items[i].Selected = true;
                            this.lstviewTargets.HideSelection = false;
                            this.lstviewTargets.Refresh();
                            // Set here as well as by the selection handler, so the share part does
                            // not depend on the order of those events.
                            this.sSavePath = this.lstviewTargets.Items[i].Name;
                            if (this.sSaveDirectory == null || this.sSaveDirectory == string.Empty)
                            {

                                this.sSaveDirectory = Environment.MachineName;
                            }
                            // Writes the same path as the selection handler did, but keeps any
                            // folder already in sSaveDirectory.
                            this.txtSavePath.Text = this.lstviewTargets.Items[i].Name + @"\" + this.sSaveDirectory;
                            bBackupFound = true;
                            break;
                        }
                    }
                    // sSavePath is not assigned here; the selection handler raised by the next
                    // line sets it from the item's Name.
                    if (!bBackupFound && this.lstviewTargets.Items != null && this.lstviewTargets.Items.Count > 0)
                    {

                        this.lstviewTargets.Items[0].Selected = true;
                        this.lstviewTargets.HideSelection = false;

                        if (this.sSaveDirectory == null || this.sSaveDirectory == string.Empty)
                        {

                            this.sSaveDirectory = Environment.MachineName;
                        }

                        this.txtSavePath.Text = this.lstviewTargets.Items[0].Name + @"\" + this.sSaveDirectory;

                    }
                }
                else
                {

                    // With no network devices, the first external drive is used. Drive item names
                    // end with a backslash ("E:\"), so appending the machine name directly gives
                    // "E:\PC1".
                    this.radExtHDD.Checked = true;
                    if (this.lstViewLogicalHDDs != null && this.lstViewLogicalHDDs.Items.Count > 0)
                    {
                        for (int i = 0; i < this.lstViewLogicalHDDs.Items.Count; i++)
                        {
                            // Only drives tagged external are picked as a default; internal drives
                            // are never chosen automatically.
                            if (this.lstViewLogicalHDDs.Items[i].Tag.ToString() == "ExtHDD")
                            {
                                this.lstViewLogicalHDDs.Items[i].Selected = true;
                                this.lstViewLogicalHDDs.HideSelection = false;
                                this.lstViewLogicalHDDs.Select();
                                this.lstViewLogicalHDDs.Refresh();

                                string myDevice = this.lstViewLogicalHDDs.Items[i].Name.ToString();
                                if (this.sSaveDirectory == null || this.sSaveDirectory == string.Empty)
                                {

                                    this.sSaveDirectory = Environment.MachineName;
                                }

                                this.txtSavePath.Text = myDevice + this.sSaveDirectory;

                                break;
                            }

                        }
                    }

                }



            }
            // Stored credentials are loaded whichever radio is checked; the check below decides
            // whether the panel shows.
            this.txtUserName.Text = this.myRegSettings.TargetUser;
            this.txtPassword.Text = this.myRegSettings.TargetPassword;

            string storedTarget = this.myRegSettings.TargetPath;
            // The panel opens only when a stored user and a stored target both exist. A blank
            // stored user hides it. A user without a target leaves it as it was.
            if (this.txtUserName.Text != null && this.txtUserName.Text != string.Empty)
            {
                if (storedTarget != null && storedTarget != "")
                {
                    pnlAuthenticate.Visible = true;
                }
            }
            else
            {
                pnlAuthenticate.Visible = false;
            }
        }



                        
        /// <summary>
        /// The reset text "0 " plus units is also compared in lstviewTargets_ItemSelectionChanged.
        /// </summary>
        private void resetFreeSpaceBar()
        {
            this.lAvailFreeSpace = 0;
            this.lfreeBytesForUser = 0;
            this.lTotalSpace = 0;
            this.lPercentFree = 0;
            this.lUsedSpace = 0;
            this.lPercentUsed = 0;
            // The red bar shrinks to zero while the white bar stays full width, so the bar reads
            // as empty until getFreeSpace fills it.
            this.picRedProgressBar.Width = 0;
            this.picRedProgressBar.Refresh();
            this.picWhiteProgressBar.Refresh();
            this.lblCalculatingFreeSpace.Visible = false;
            this.lblCalculatingFreeSpace.Refresh();
            this.lblSpaceAvailable.Text = "0 " + Properties.Resources.UNITS_GIGABYTES_FREE;
            this.lblSpaceAvailable.Refresh();
        }

        /// <summary>
        /// A three-character root goes to DriveInfo and anything longer to GetDiskFreeSpaceEx. A
        /// total of zero keeps the reset figures. If DriveInfo fails, the calculating label keeps
        /// its "checking" text, since only the API path writes "unknown".
        /// </summary>
        private void getFreeSpace(string SourceDrive)
        {
            this.Cursor = Cursors.WaitCursor;

            // Resetting first means a failed lookup leaves zeros instead of the previous drive's
            // figures.
            this.resetFreeSpaceBar();

            // Shown in front of the bars and painted at once, because the lookup below can block
            // on a slow share.
            this.lblCalculatingFreeSpace.Visible = true;
            this.lblCalculatingFreeSpace.BringToFront();
            this.lblCalculatingFreeSpace.Text = Properties.Resources.TextCheckingFreeSpace;
            this.lblCalculatingFreeSpace.Refresh();
            // Stays zero unless a total is found, so the red bar width is zero on failure.
            long lUsedInterval = 0;

            // SourceDrive must not be null. An empty string only leaves the used bar at zero
            // width.
            if (SourceDrive != string.Empty)
            {
                // Path length picks the source. A drive root such as "E:\" has three characters
                // and goes to DriveInfo. Anything longer, such as a share path or "E:\PC1", goes
                // to GetDiskFreeSpaceEx.
                if (SourceDrive.Length > 3)
                {
                    try
                    {
                        // For a share, the API needs a trailing backslash: "\\server\backups"
                        // becomes "\\server\backups\".
                        string myDirectory = SourceDrive + "\\";

                        // GetDiskFreeSpaceEx fills, in order, the bytes free to the calling user,
                        // the total size and the total free bytes. Only the first two feed the bar
                        // and the label. A false return sets the total to zero so the percentage
                        // block below is skipped instead of dividing by zero.
                        if (!Win32.GetDiskFreeSpaceEx(myDirectory, out this.lfreeBytesForUser, out this.lTotalSpace, out this.lAvailFreeSpace))
                        {
                            this.lTotalSpace = 0;                            
                            lblCalculatingFreeSpace.Text = Properties.Resources.TextUnknown;
                            lblCalculatingFreeSpace.Visible = true;
                            lblCalculatingFreeSpace.Refresh();
                        }
                    }
                    catch
                    {
                        this.lTotalSpace = 0;                        
                        
                        lblCalculatingFreeSpace.Text = Properties.Resources.TextUnknown;
                        lblCalculatingFreeSpace.Visible = true;
                        lblCalculatingFreeSpace.Refresh();
                    }
                }

                if (SourceDrive.Length <= 3)
                {
                    try
                    {
                        // DriveInfo accepts a root such as "E:\", the form every drive item's Name
                        // has.
                        DriveInfo myDrive = new DriveInfo(SourceDrive);
                        this.lfreeBytesForUser = myDrive.AvailableFreeSpace;
                        this.lTotalSpace = myDrive.TotalSize;
                    }
                    catch(Exception ex)
                    {
                        if (this.debugging == true)
                        { MessageBox.Show(ex.Message); }
                    }
                }

                if (this.lTotalSpace > 0)
                {
                    // Used space counts everything not free to this user, so disk quotas make the
                    // used part look larger than the space actually filled.
                    this.lUsedSpace = this.lTotalSpace - this.lfreeBytesForUser;
                    // Integer arithmetic truncates. With a total of 500 GB and 125 GB free for the
                    // user: used is 375 GB, used is 75 %, and the red bar is 234 * 75 / 100 = 175
                    // pixels wide. Multiplying bytes by 100 stays inside a long for drives up to
                    // about 92 PB.
                    this.lPercentFree = (this.lfreeBytesForUser * 100) / this.lTotalSpace;
                    this.lPercentUsed = (this.lUsedSpace * 100) / this.lTotalSpace;

                    // 234 is the width of the white bar, so 100 % used fills it exactly.
                    lUsedInterval = (234 * this.lPercentUsed) / 100;

                    lblCalculatingFreeSpace.Visible = false;
                    lblCalculatingFreeSpace.Refresh();

                    // The cast cannot overflow, since the width is at most 234.
                    this.picRedProgressBar.Width = (int)lUsedInterval;
                    this.picRedProgressBar.Refresh();

                    double myFreeSpace = 0;
                    // Binary units: under 1048576 bytes (1 MiB) shows KB, from 1 MiB up to under 1
                    // GiB shows MB, and from 1073741824 bytes (1 GiB) up shows GB. For example,
                    // 5368709120 bytes shows "5.00 GB".
                    if (this.lfreeBytesForUser < 1048576)
                    {
                        myFreeSpace = this.lfreeBytesForUser / 1024d;
                        this.lblSpaceAvailable.Text = myFreeSpace.ToString("0.00") + " KB " + Properties.Resources.LegendTextFree;

                    }
                    if (this.lfreeBytesForUser >= 1048576 && this.lfreeBytesForUser < 1073741824)
                    {
                        myFreeSpace = this.lfreeBytesForUser / 1048576d;
                        this.lblSpaceAvailable.Text = myFreeSpace.ToString("0.00") + " MB " + Properties.Resources.LegendTextFree;
                    }
                    if (this.lfreeBytesForUser >= 1073741824)
                    {
                        myFreeSpace = this.lfreeBytesForUser / 1073741824d;
                        this.lblSpaceAvailable.Text = myFreeSpace.ToString("0.00") + " GB " + Properties.Resources.LegendTextFree;
                    }


                    this.lblSpaceAvailable.Visible = true;
                    this.lblSpaceAvailable.Refresh();

                }
                else
                {
                    // The bar and label keep the zeros written by resetFreeSpaceBar.
                    this.lUsedSpace = 0;
                    this.lPercentFree = 0;
                    this.lPercentUsed = 0;
                }
            }
            else
            {
                // With an empty path, the calculating label stays visible with its "checking"
                // text.
                this.picRedProgressBar.Width = 0;
            }
            // Only reached when no exception escapes above; both lookups catch their own errors.
            this.Cursor = Cursors.Default;

        }


        /// <summary>
        /// The red marker shows whenever the path is empty. KeyPress sets userInput, so the first
        /// text change after typing deselects both lists once and clears the flag. Code that writes
        /// the text clears userInput first to keep the selection.
        /// </summary>
        private void txtSavePath_TextChanged(object sender, EventArgs e)
        {
            // The marker follows the text on every change, whether typed or written by code.
            if (this.txtSavePath.Text == "" || this.txtSavePath.Text == null)
            { this.lblBackupPathVerify.Visible = true; }
            else
            { this.lblBackupPathVerify.Visible = false; }

            if (this.userInput == true)
            {
                // Deselecting raises each list's ItemSelectionChanged. The drive handler ignores
                // deselection, while the share handler still updates the credential panel from the
                // item's Tag.
                this.mySelectedItems = this.lstViewLogicalHDDs.SelectedItems;
                if (this.mySelectedItems.Count > 0)
                {
                    foreach (ListViewItem mySelctedItem in this.mySelectedItems)
                    {
                        mySelctedItem.Selected = false;
                    }
                }

                this.mySelectedItems = this.lstviewTargets.SelectedItems;
                if (this.mySelectedItems.Count > 0)
                {
                    foreach (ListViewItem mySelctedItem in this.mySelectedItems)
                    {
                        mySelctedItem.Selected = false;
                    }
                }


                // Cleared so only the first change after a key press drops the selection.
                this.userInput = false;
            }
        }
                

        #region Events

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Cleared first, so writing the chosen folder below does not trigger the deselect path
            // in TextChanged.
            this.userInput = false;
            // The main form's buttons are disabled while the dialog is open and enabled again
            // after it closes, whatever the result.
            frmMain myFrmMain = (frmMain)System.Windows.Forms.Application.OpenForms["frmMain"];
            if (myFrmMain != null)
            {if (!myFrmMain.IsDisposed)
            { myFrmMain.buttonControl("disable"); }}
            
            string sInitDir = string.Empty;
            string[] dirs = null;
            // The selected drive's first subfolder becomes the dialog's starting selection; with
            // no drive selected, the dialog opens at its root.
            if (this.lstViewLogicalHDDs.SelectedItems.Count > 0)
            {
                sInitDir = this.lstViewLogicalHDDs.SelectedItems[0].Name;
                // A drive that was removed or cannot be read leaves the dialog at its root folder.
                try
                { dirs = System.IO.Directory.GetDirectories(sInitDir); }
                catch (IOException)
                { }
                catch (UnauthorizedAccessException)
                { }
            }

            // The desktop root replaces the designer's MyComputer for this dialog use.
            this.myFolderBrowser.RootFolder = Environment.SpecialFolder.DesktopDirectory;
            if (dirs != null && dirs.Length > 0)
            {
                this.myFolderBrowser.SelectedPath = dirs[0];
            }

            DialogResult result = this.myFolderBrowser.ShowDialog();


            if (result == DialogResult.OK)
            {
                // The drive selection is dropped, so the list no longer suggests a drive root once
                // a folder is chosen.
                this.mySelectedItems = this.lstViewLogicalHDDs.SelectedItems;
                if (this.mySelectedItems.Count > 0)
                {
                    foreach (ListViewItem mySelctedItem in this.mySelectedItems)
                    {
                        mySelctedItem.Selected = false;
                    }
                    this.lstViewLogicalHDDs.Refresh();
                }


                // sSavePath holds the whole chosen folder here, and no machine-name folder is
                // appended.
                this.sSavePath = this.myFolderBrowser.SelectedPath;
                this.txtSavePath.Text = this.myFolderBrowser.SelectedPath;
            }
            if (myFrmMain != null)
            { myFrmMain.buttonControl("enable"); }

        }

        /// <summary>
        /// These three handlers swap pressed, hover and normal images; the pressed image remains
        /// until MouseHover or MouseLeave replaces it.
        /// </summary>
        void btnBrowse_MouseDown(object sender, MouseEventArgs e)
        {
            this.btnBrowse.BackgroundImage = Properties.Resources.mybutton_lrg_dn;
        }

        void btnBrowse_MouseHover(object sender, EventArgs e)
        {
            this.btnBrowse.BackgroundImage = Properties.Resources.mybutton_lrg_ov;
        }

        void btnBrowse_MouseLeave(object sender, EventArgs e)
        {
            this.btnBrowse.BackgroundImage = Properties.Resources.mybutton_lrg_up;
        }

        /// <summary>
        /// The main form's timer is paused while the scan blocks. Clearing the device name does not
        /// reload shares, because that box raises no handler.
        /// </summary>
        void btnBackUpRefresh_Click(object sender, EventArgs e)
        {

            try
            {
                frmMain myFrmMain = (frmMain)System.Windows.Forms.Application.OpenForms["frmMain"];
                if (myFrmMain != null)
                { myFrmMain.timerStop(); }
                // The device name is cleared so no stale name shows while scanning.
                this.txtNasDeviceName.Text = string.Empty;
                this.txtNasDeviceName.Refresh();


                // Blocks until discovery ends, which with two empty rounds and the UPnP round can
                // take more than ten seconds.
                this.ScanForDevices();

                if (myFrmMain != null)
                { myFrmMain.timerStart(); }
            }
            catch
            {
            }
        }



        /// <summary>
        /// SetToolTip runs on every hover; repeating it only replaces the same text.
        /// </summary>
        void btnBackUpRefresh_MouseHover(object sender, EventArgs e)
        {
            string myToolTipText = Properties.Resources.ToolTipMessageRefreshList;

            this.toolTip.SetToolTip(this.btnBackUpRefresh, myToolTipText);

            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr_rtl;
            }
            else
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr;
            }


        }

        /// <summary>
        /// After a click the pointer is still over the button, so the hover image is shown.
        /// </summary>
        void btnBackUpRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr_rtl;
            }
            else
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr;
            }
        }

        /// <summary>
        /// Leaving restores the normal image in the layout direction of the current culture.
        /// </summary>
        void btnBackUpRefresh_MouseLeave(object sender, EventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnUp_rtl;
            }
            else
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnUp;
            }
        }

        /// <summary>
        /// The pressed image is shown until MouseUp or MouseLeave replaces it.
        /// </summary>
        void btnBackUpRefresh_MouseDown(object sender, MouseEventArgs e)
        {

            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnDn_rtl;
            }
            else
            {
                this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnDn;
            }
        }

        /// <summary>
        /// Clicking the marker empties the path and focuses the box; the clear also raises
        /// TextChanged, which keeps the marker shown.
        /// </summary>
        void lblBackupPathVerify_Click(object sender, EventArgs e)
        {
            this.lblBackupPathVerify.Visible = true;
            this.txtSavePath.Focus();
            this.txtSavePath.Clear();
            this.txtSavePath.Refresh();
        }

        /// <summary>
        /// Delete and mouse pastes change the text without a KeyPress, so those edits leave the
        /// list selection in place.
        /// </summary>
        private void txtSavePath_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.userInput = true;
        }

        #endregion

        private void txtSavePath_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void lstNasDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            Control NasList = (Control)sender;
            // While DataSource is being assigned, the list raises this event before DisplayMember
            // is set. At that point its text is the struct's default ToString, which is the full
            // type name with '+' marking the nesting. Those early events are skipped here.
            // Renaming the struct, this class or the namespace changes the string, and then those
            // events would get through.
            if (NasList.Text != "QuikProtect.BackUpLocationTree+NetDevice" &&
                NasList.Text != "" && this.lstNasDevices.SelectedItem != null)
            {
                // Deselecting raises the share handler once for each item that was selected.
                this.lstviewTargets.SelectedItems.Clear();

                NetDevice thisDevice = (NetDevice)this.lstNasDevices.SelectedItem;
                this.pnlAuthenticate.Visible = false;
                // The list closes once a choice is made; btnDrpDown opens it again.
                this.lstNasDevices.Visible = false;
                // LoadTree's "Carbs" branch compares discovered names with this text.
                this.txtNasDeviceName.Text = thisDevice.serverName;
                this.txtNasDeviceName.Refresh();
                // txtNasDeviceName has no TextChanged subscription, so the handler is called
                // directly to clear the targets and run LoadTree for the chosen device.
                this.txtNasDeviceName_TextChanged(txtNasDeviceName, null);


            }

        }

        private void btnDrpDown_Click(object sender, EventArgs e)
        {


            // The list opens at full height on top of the share view. Leaving it with the mouse
            // collapses it again.
            this.lstNasDevices.Height = this.lstNasDevices.PreferredHeight;
            this.lstNasDevices.BringToFront();
            this.lstNasDevices.Visible = true;
            this.lstNasDevices.Refresh();
            

        }

        /// <summary>
        /// Raised both for the item losing selection and for the one gaining it. Item tags come
        /// from addDeviceToTree and are never null.
        /// </summary>
        private void lstviewTargets_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Assumes a device is chosen in lstNasDevices; unboxing a null SelectedItem throws.
            NetDevice selectedServer = (NetDevice)this.lstNasDevices.SelectedItem;

            if (e.Item != null)
            {
                // Every share of a "mapped" device asks for credentials, even when its Tag is
                // "open".
                if (e.Item.Tag.ToString() == "secured" || selectedServer.modelType == "mapped")
                {
                    this.pnlAuthenticate.Visible = true;
                }
                else
                {
                    // Moving to an open share drops any credentials typed for the previous share.
                    this.txtUserName.Text = string.Empty;
                    this.txtPassword.Text = string.Empty;
                    this.lblUserVerify.Visible = false;
                    this.lblPassVerify.Visible = false;
                    this.pnlAuthenticate.Visible = false;

               }
            }

            // Only the item gaining selection updates the path; the one losing it stops after the
            // panel logic above.
            if (e.Item.Selected)
            {
                string oldSave;
                if (this.sSavePath != null && this.sSavePath.Length > 0 && this.sSavePath.Contains(@"\"))
                {
                    oldSave = this.sSavePath.Substring(this.sSavePath.LastIndexOf('\\'));
                }

                // With item "\\ip\backups" and machine "PC1", the text becomes "\\ip\backups\PC1".
                this.sSavePath = e.Item.Name;
                this.sSaveDirectory = Environment.MachineName;
                this.txtSavePath.Text = this.sSavePath + @"\" + this.sSaveDirectory;
                this.txtSavePath.Refresh();

                // When the selected path equals the stored target and stored credentials exist,
                // they are shown. The item is then marked secured with the generic secured icon,
                // whatever its share type.
                if (this.myRegSettings.TargetPath == this.txtSavePath.Text &&
                    this.myRegSettings.TargetUser != string.Empty &&
                    this.myRegSettings.TargetPassword != string.Empty)
                {
                    this.txtUserName.Text = this.myRegSettings.TargetUser;
                    this.txtPassword.Text = this.myRegSettings.TargetPassword;
                    this.pnlAuthenticate.Visible = true;
                    e.Item.Tag = "secured";
                    e.Item.ImageKey = "securedgeneric";
                }





                // Free space is read only for open shares.
                if (e.Item.Tag.ToString() == "open")
                {
                    getFreeSpace(this.sSavePath);
                }
                // This compares against the exact text resetFreeSpaceBar writes, which means no
                // figures have loaded. The two strings must stay in step.
                if (e.Item.Tag.ToString() == "secured" && this.lblSpaceAvailable.Text == "0 " + Properties.Resources.UNITS_GIGABYTES_FREE )
                {
                    
                    lblCalculatingFreeSpace.Text = Properties.Resources.TextUnknown;
                    lblCalculatingFreeSpace.Visible = true;
                    lblCalculatingFreeSpace.Refresh();

                }

            }

        }

        #region dropdown button mouse control 
        /// <summary>
        /// The button is repainted at once after each image swap.
        /// </summary>
        private void btnDrpDown_MouseUp(object sender, MouseEventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnUp_rtl;
            }
            else
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnUp;
            }
            this.btnDrpDown.Refresh();
        }

        private void btnDrpDown_MouseLeave(object sender, EventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnUp_rtl;
            }
            else
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnUp;
            }
            this.btnDrpDown.Refresh();
        }

        private void btnDrpDown_MouseHover(object sender, EventArgs e)
        {
            string myToolTipText = Properties.Resources.ToolTipMessageViewDevices;

            this.toolTip.SetToolTip(this.btnDrpDown, myToolTipText);

            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnOvr_rtl;
            }
            else
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnOvr;
            }
            this.btnDrpDown.Refresh();
        }

        private void btnDrpDown_MouseDown(object sender, MouseEventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnDwn_rtl;
            }
            else
            {
                this.btnDrpDown.BackgroundImage = Properties.Resources.lstBtnDwn;
            }
            this.btnDrpDown.Refresh();
        }

        #endregion

        /// <summary>
        /// Also wired to btnRefreshLogicalDeviceList.Click, so the refresh button reruns this. It
        /// rebuilds the list when radExtHDD is checked and clears txtSavePath otherwise.
        /// </summary>
        private void radExtHDD_CheckedChanged(object sender, EventArgs e)
        {

            // myFrmMain stays null when no open form is named frmMain; the timer calls below are
            // then skipped.
            FormCollection myOpenForms = System.Windows.Forms.Application.OpenForms;
            frmMain myFrmMain = null;

            if (myOpenForms.Count > 0)
            {
                foreach (System.Windows.Forms.Form myOpenForm in myOpenForms)
                {
                    if (myOpenForm.Name == "frmMain")
                    {
                        try { myFrmMain = (frmMain)System.Windows.Forms.Application.OpenForms["frmMain"]; }
                        catch { }
                    }
                }
            }

            // When called by the refresh button, the radio is already checked, so the list is
            // rebuilt.
            if (this.radExtHDD.Checked == true)
            {
                this.txtHDDName.Text = string.Empty;
                // Emptied so drives removed since the last run are no longer marked external.
                this.ExtDriveList.Clear();
                // The main form's timer stops during the WMI queries and restarts afterwards.
                if (myFrmMain != null)
                { myFrmMain.timerStop(); }
                // Clear also removes columns, so the list is rebuilt from nothing.
                this.lstViewLogicalHDDs.Clear();
                this.pnlNasDevices.Visible = false;
                this.pnlLogicalHDD.Visible = true;
                this.pnlLogicalHDD.Refresh();

                // Local drives need no credentials, so both boxes are cleared.
                this.txtUserName.Text = string.Empty;
                this.txtPassword.Text = string.Empty;

                this.resetFreeSpaceBar();
                this.Cursor = Cursors.WaitCursor;
              
                // USB disks are queried first, then 1394. A failed query returns null and those
                // disks are just not marked external.
                this.USBdriveList = this.getExtdrives("USB");
                this.FireWireList = this.getExtdrives("1394");

                if (USBdriveList != null && USBdriveList.Length > 0)
                {
                    for (int i = 0; i < USBdriveList.Length; i++)
                    {
                        if (USBdriveList[i] != null)
                        {
                            this.ExtDriveList.Add(this.USBdriveList[i].ToString());
                        }
                    }
                }

                if (FireWireList != null && FireWireList.Length > 0)
                {
                    for (int i = 0; i < FireWireList.Length; i++)
                    {
                        if (FireWireList[i] != null)
                        {
                            this.ExtDriveList.Add(this.FireWireList[i].ToString());
                        }
                    }
                }
                // Reads ExtDriveList, so it must run after both queries.
                this.loadLogicalDriveList();
                this.Cursor = Cursors.Default;
                if (myFrmMain != null)
                { myFrmMain.timerStart(); }
            }
            else
            {
                // selectTargetDrive writes the path again after the radio changes, so this clear
                // does not lose a restored target.
                this.txtSavePath.Text = string.Empty;
            }
        }

        /// <summary>
        /// Both panels share one location, and the NAS panel is brought to the front. With no
        /// devices listed, the refresh handler runs a full scan.
        /// </summary>
        private void radNetHDD_CheckedChanged(object sender, EventArgs e)
        {

            if (this.radNetHDD.Checked == true)
            {


                // Deselecting raises the share handler, which reads the drop-down's selected
                // device.
                this.lstviewTargets.SelectedItems.Clear();

                this.Cursor = Cursors.WaitCursor;
                this.resetFreeSpaceBar();
                // Hidden with the credentials cleared, so a network switch starts without
                // credentials.
                this.pnlAuthenticate.Visible = false;
                this.txtPassword.Text = string.Empty;
                this.txtUserName.Text = string.Empty;
                this.pnlNasDevices.Visible = true;
                this.pnlNasDevices.BringToFront();
                this.pnlLogicalHDD.Visible = true;                    
                if (this.lstNasDevices != null)
                {
                    if (this.lstNasDevices.Items.Count > 0)
                    {
                        // Free space is read for the first listed share, which need not be the one
                        // selected.
                        if (this.lstviewTargets.Items.Count > 0)
                        {
                            string myCurrentNasPath = this.lstviewTargets.Items[0].Name;
                            if (this.lstviewTargets.Items[0].Tag.ToString() == "open")
                            {
                                getFreeSpace(myCurrentNasPath);
                            }
                            this.lblTreeViewStatus.Visible = false;
                        }
                        else
                        {
                            this.lblTreeViewStatus.Visible = true;
                        }
                    }
                    else
                    {
                        // A scan can take several seconds and blocks the UI thread.
                        this.btnBackUpRefresh_Click(null, null);
                        if (this.lstNasDevices.Items.Count > 0)
                        {
                            this.lblTreeViewStatus.Visible = false;
                        }
                        else
                        {
                            this.lblTreeViewStatus.Visible = true;
                        }
                    }

                }
                else
                {
                    this.lblTreeViewStatus.Visible = true;
                }
                
            }
            else
            {
                // Switching away empties the path; the other radio's handler or selectTargetDrive
                // writes the new one.
                this.txtSavePath.Text = string.Empty;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Walks WMI from disk drives with the given InterfaceType ("USB" or "1394") to their
        /// partitions and then to logical disks. It returns names in "E:" form without a backslash.
        /// The array starts with one slot per disk and grows when a disk holds more logical disks;
        /// unfilled slots stay null, so callers skip nulls. Any failure returns null.
        /// </summary>
        private String[] getExtdrives(string driveType)
        {
                int iArrayLength = 0;
                String[] diskNameArray;
                // Only the literals "USB" and "1394" are passed in, so the value goes into the WQL
                // text unchanged.
                string queryString = "SELECT Caption, DeviceID FROM Win32_DiskDrive WHERE InterfaceType='" + driveType + "'";
                
           
                try
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(queryString);

                    ManagementObjectCollection moc = searcher.Get();

                    // One disk whose partitions hold E: and F: starts at length 1 and ends as
                    // ["E:", "F:"]. Two disks where one has no volume leave a trailing null.
                    diskNameArray = new string[moc.Count];

                
                    if (moc != null)
                    {
                        foreach (ManagementObject mo in moc)
                        {

                            // The two ASSOCIATORS queries walk from each disk to its partitions
                            // and then to the logical disks on them.
                            foreach (ManagementObject partNo in
                            new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskDrive.DeviceID='"
                            + mo["DeviceID"] + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition").Get())

                                foreach (ManagementObject logDriveNo in
                                new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='"
                                + partNo["DeviceID"] + "'} WHERE AssocClass = Win32_LogicalDiskToPartition").Get())
                                {
                                    if (iArrayLength == diskNameArray.Length)
                                    { Array.Resize(ref diskNameArray, iArrayLength + 1); }
                                    // Name is the drive in "E:" form, matched by
                                    // loadLogicalDriveList after a backslash is appended.
                                    diskNameArray[iArrayLength] = logDriveNo["Name"].ToString();
                                    iArrayLength++;
                            }
                        }
                    }
                    return diskNameArray;
                   
                }
                catch
                {
                    // Any failure, including WMI errors, gives null, which the caller treats as no
                    // external drives.
                    return null;
                }

        }

        private void loadLogicalDriveList()
        {

            // Items.Clear keeps columns; radExtHDD's handler has already called Clear on the whole
            // list.
            this.lstViewLogicalHDDs.Items.Clear();
            this.lstViewLogicalHDDs.Refresh();
            string mySystemDir = Environment.SystemDirectory;
                // "C:\Windows\system32" becomes "C:\", so the system drive is left out.
                if (mySystemDir.Length >= 3)
                {
                    mySystemDir = mySystemDir.Substring(0, 3);
                }
                
                // The designer keys are file names. They are renamed so each item's ImageKey can
                // equal its Tag.
                this.imgListHdds.Images.SetKeyName(0, "IntHDD");
                this.imgListHdds.Images.SetKeyName(1, "ExtHDD");
                this.imgListHdds.Images.SetKeyName(2, "RevHDD");

               ListViewItem lvi;

                // Every drive is checked, including network, optical and not-ready ones, which the
                // tests below drop.
                DriveInfo[] drives = DriveInfo.GetDrives();
                if (drives != null && drives.Length > 0)
                {
                    for (int counter = 0; counter < drives.Length; counter++)
                    {
                        lvi = new ListViewItem();



                        if (drives[counter] != null)
                        {
                            string driveName = drives[counter].Name;                            
                            // The DriveType name is compared as text, so "Fixed" and "Removable"
                            // are the only types kept besides REV volumes.
                            string myDriveType = drives[counter].DriveType.ToString();
                            string driveLabel = string.Empty;
                            string driveLabel1 = string.Empty;
                            // Network drives are never listed here, even mapped ones.
                            if (drives[counter].DriveType != DriveType.Network)
                            {

                                // DriveFormat and VolumeLabel throw on a drive that is not ready.
                                if (drives[counter].IsReady)
                                {
                                    driveLabel = drives[counter].DriveFormat.ToString();
                                    driveLabel1 = drives[counter].VolumeLabel.ToString();
                                }

                            
                                // Only fixed drives, removable drives and REV UDF volumes are
                                // listed. A:, B:, the system drive and drives that are not ready
                                // are skipped.
                                if (myDriveType == "Fixed" || myDriveType == "Removable" || driveLabel == "REV UDF")
                                {
                                    // Each kept drive is checked against ExtDriveList to decide
                                    // its tag.
                                    if (driveName != @"A:\" && driveName != @"B:\" && driveName != mySystemDir && drives[counter].IsReady == true)
                                    {
                                        bool foundInList = false;
                                        if (ExtDriveList != null)
                                        {
                                            foreach (string sExtDrive in this.ExtDriveList)
                                            {
                                                // WMI names lack the trailing backslash that
                                                // DriveInfo.Name has, so "E:" + '\\' is compared
                                                // with "E:\".
                                                if (sExtDrive + '\\' == driveName)
                                                { foundInList = true; break; }
                                                else
                                                { foundInList = false; }

                                            }
                                        }
                                        if (!foundInList)
                                        {
                                            // The volume's file system name decides the REV tag.
                                            if (driveLabel == "REV UDF")
                                            {
                                                // DriveInfo's ToString gives the root such as "E:\",
                                                // which becomes the item's Name and the target path.
                                                // Text then reads "E: (Label)", or "E: ()" when the
                                                // volume has no label.
                                                lvi.Name = drives[counter].ToString();
                                                if (lvi.Name.Length >= 2)
                                                { lvi.Text = lvi.Name.Substring(0, 2) + @" (" + driveLabel1 + @")"; }                                                
                                                lvi.ToolTipText = "REV HDD";
                                                lvi.Tag = "RevHDD";
                                                lvi.ImageKey = "RevHDD";
                                            }
                                            else
                                            {
                                                // Any fixed drive not found by WMI is tagged
                                                // internal.
                                                lvi.Name = drives[counter].ToString();
                                                if (lvi.Name.Length >= 2)
                                                { lvi.Text = lvi.Name.Substring(0, 2) + @" (" + driveLabel1 + @")"; }
                                                lvi.ToolTipText = "Internal HDD";
                                                lvi.Tag = "IntHDD";
                                                lvi.ImageKey = "IntHDD";
                                            }
                                        }
                                        // The external classification overrides the internal or
                                        // REV one for drives that WMI found or that report
                                        // Removable.
                                        if (foundInList || myDriveType == "Removable")
                                        {
                                            lvi.Name = drives[counter].ToString();
                                            if (lvi.Name.Length >= 2)
                                            { lvi.Text = lvi.Name.Substring(0, 2) + @" (" + driveLabel1 + @")"; }
                                            
                                            lvi.ToolTipText = "External HDD";
                                            lvi.Tag = "ExtHDD";
                                            lvi.ImageKey = "ExtHDD";
                                        }
                                        // The item always exists, so every drive passing the tests
                                        // is added.
                                        if (lvi != null)
                                        {
                                            //Add the ListViewItem to the ListView.
                                            this.lstViewLogicalHDDs.Items.Add(lvi);
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // The message shows only when no drive passes the tests.
                    if (this.lstViewLogicalHDDs == null || this.lstViewLogicalHDDs.Items.Count == 0)
                    {
                        this.lblLogicalDevicesStatus.Visible = true;
                        this.lblLogicalDevicesStatus.Text = QuikProtect.Properties.Resources.ERROR_NO_USABLE_DRIVES_FOUND;
                        this.lblLogicalDevicesStatus.Refresh();
                    }
                    else
                    {
                        this.lblLogicalDevicesStatus.Visible = false;
                        this.lblLogicalDevicesStatus.Refresh();
                    }
                }


        }

        /// <summary>
        /// userInput is cleared before the text is written, so TextChanged keeps the item selected.
        /// </summary>
        private void lstViewLogicalHDDs_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {

            if (e.IsSelected)
            {
                this.Cursor = Cursors.WaitCursor;
                // The drive root, such as "E:\", is both the free-space source and the base of the
                // path.
                string mySelectedDrive = e.Item.Name;
                string newSaveDrive = string.Empty;


                // A drive root has three characters, so getFreeSpace uses DriveInfo.
                this.getFreeSpace(mySelectedDrive);
                this.userInput = false;
                
                this.sSavePath = e.Item.Name;
                this.sSaveDirectory = Environment.MachineName;
                
                // "E:\" plus "PC1" gives "E:\PC1".
                newSaveDrive = sSavePath + this.sSaveDirectory;

                // A deeper folder on the same drive is kept. "E:\Backups\PC1" stays when "E:\" is
                // selected; otherwise the text becomes "E:\PC1".
                if (!this.txtSavePath.Text.Contains(this.sSavePath))
                {
                    this.txtSavePath.Text = newSaveDrive;

                }
                this.txtSavePath.Refresh();
                // The read-only name box shows the item's text, such as "E: (Backup)".
                this.txtHDDName.Text = e.Item.Text;
                this.txtHDDName.Refresh();
                this.Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// Assumes the list has a focused item. A DirectoryNotFoundException removes that drive
        /// from the list and clears the name, path and free-space bar. Selection is cleared after
        /// the dialog whatever its result.
        /// </summary>
        private void lstViewLogicalHDDs_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // The main form's buttons stay disabled until the finally block.
            frmMain myFrmMain = (frmMain)System.Windows.Forms.Application.OpenForms["frmMain"];
            if (myFrmMain != null)
            {
                if (!myFrmMain.IsDisposed)
                {
                    myFrmMain.buttonControl("disable");
                }
            }
            // Assumes the sender is the drive list and that it has a focused item.
            ListView myDevices = (ListView)sender;
            string sInitDir = myDevices.FocusedItem.Name;
            ListViewItem removeFocusedItem = myDevices.FocusedItem;

            
                try
                {

                    // Throws DirectoryNotFoundException when the drive is gone, which the first
                    // catch handles.
                    string[] dirs = System.IO.Directory.GetDirectories(sInitDir);
                    // The current path, when it exists, takes precedence over the drive's first
                    // subfolder as the starting selection.
                    if (System.IO.Directory.Exists(this.txtSavePath.Text))
                    {
                        this.myFolderBrowser.SelectedPath = this.txtSavePath.Text;
                    }
                    else if (dirs.Length > 0)
                    {
                        this.myFolderBrowser.SelectedPath = dirs[0];
                    }
                    // MyComputer as root lets the user browse any drive.
                    this.myFolderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;

                    DialogResult result = this.myFolderBrowser.ShowDialog();

                    // Selection is cleared after the dialog whatever its result.
                    this.mySelectedItems = this.lstViewLogicalHDDs.SelectedItems;
                    if (this.mySelectedItems.Count > 0)
                    {
                        foreach (ListViewItem mySelctedItem in this.mySelectedItems)
                        {
                            mySelctedItem.Selected = false;
                        }
                        this.lstViewLogicalHDDs.Refresh();
                    }

                    if (result == DialogResult.OK)
                    {
                        // sSavePath holds the full chosen folder, and no machine name is appended.
                        this.sSavePath = this.myFolderBrowser.SelectedPath;
                        this.txtSavePath.Text = this.sSavePath;
                        this.txtSavePath.Refresh();
                    }
                }
                catch (DirectoryNotFoundException)
                {
                    // drive not found, show generic drive error msg
                    MessageBox.Show(Properties.Resources.TextCannotFind + ": " + this.lstViewLogicalHDDs.FocusedItem.Name, Properties.Resources.TextQuikProtect);
                    // Removes the drive that failed, then clears the name, path and bar.
                    this.lstViewLogicalHDDs.Items.Remove(removeFocusedItem);
                    this.txtHDDName.Text = string.Empty;
                    this.txtSavePath.Text = string.Empty;
                    this.resetFreeSpaceBar();

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Properties.Resources.TextQuikProtect);
                }
                finally
                {
                    // The status message shows when the removal left the list empty.
                    if (this.lstViewLogicalHDDs.Items.Count == 0)
                    {
                        this.lblLogicalDevicesStatus.Visible = true;
                    }
                    else
                    {
                        this.lblLogicalDevicesStatus.Visible = false;
                    }

                    if (myFrmMain != null)
                    { myFrmMain.buttonControl("enable"); }

                }
        }

        /// <summary>
        /// Re-enables the main form's buttons when that form is open, then shows btnBrowse.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

                frmMain myFrmMain = (frmMain)System.Windows.Forms.Application.OpenForms["frmMain"];
                if (myFrmMain != null)
                {
                    if (!myFrmMain.IsDisposed)
                    {
                        myFrmMain.buttonControl("enable");
                    }
                }
                

            this.btnBrowse.Visible = true;
        }

        /// <summary>
        /// Same steps as btnCancel_Click: main form buttons enabled and btnBrowse shown.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {


                frmMain myFrmMain = (frmMain)System.Windows.Forms.Application.OpenForms["frmMain"];
                if (myFrmMain != null)
                {
                    if (!myFrmMain.IsDisposed)
                    {
                        myFrmMain.buttonControl("enable");
                    }
                }


            this.btnBrowse.Visible = true;
        }

        private void lstviewTargets_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Called directly from lstNasDevices_SelectedIndexChanged with the text box as sender. An
        /// empty name does nothing; otherwise the share list and path are cleared, shares are
        /// reloaded, and the first share's free space is read when it is open.
        /// </summary>
        private void txtNasDeviceName_TextChanged(object sender, EventArgs e)
        {

            // The sender must be a text box; the cast throws otherwise.
            TextBoxBase myRadHddTxt = (TextBoxBase)sender;

            if (myRadHddTxt.Text != string.Empty)
            {
                myRadHddTxt.Refresh();
                this.Cursor = Cursors.WaitCursor;

                this.lstNasDevices.Visible = false;
                this.lstviewTargets.Items.Clear();
                // The path is emptied so a previous device's share is not kept; selection handlers
                // write a new one.
                this.txtSavePath.Text = string.Empty;
                this.resetFreeSpaceBar();

                this.LoadTree();
                
                // Free space is read only when at least one share was listed.
                if (this.lstviewTargets != null && this.lstviewTargets.Items.Count > 0)
                {
                    // Uses the first share, since none is selected yet after the reload.
                    string myCurrentNasPath = lstviewTargets.Items[0].Name;
                    if (this.lstviewTargets.Items[0].Tag.ToString() == "open")
                    {
                        getFreeSpace(myCurrentNasPath);
                    }
                }
                this.Cursor = Cursors.Default;
            }
        }

        private void lstNasDevices_MouseLeave(object sender, EventArgs e)
        {

            // 12 pixels is the collapsed height ScanForDevices also uses.
            this.lstNasDevices.Height = 12;
            this.lstNasDevices.Visible = false;
            this.lstNasDevices.Refresh();
        }

        #region btmRefreshLogicalDeviceList mouse

        /// <summary>
        /// Same image scheme as btnBackUpRefresh, in the layout direction of the current culture.
        /// </summary>
        private void btnRefreshLogicalDeviceList_MouseDown(object sender, MouseEventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnDn_rtl;
            }
            else
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnDn;
            }
        }

        private void btnRefreshLogicalDeviceList_MouseHover(object sender, EventArgs e)
        {
            string myToolTipText = Properties.Resources.ToolTipMessageRefreshList;

            this.toolTip.SetToolTip(this.btnRefreshLogicalDeviceList, myToolTipText);

            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr_rtl;
            }
            else
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr;
            }
        }

        private void btnRefreshLogicalDeviceList_MouseLeave(object sender, EventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnUp_rtl;
            }
            else
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnUp;
            }
        }

        private void btnRefreshLogicalDeviceList_MouseUp(object sender, MouseEventArgs e)
        {
            // need to flip some stuff around for arabic
            if (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("ar") == 0 || System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.CompareTo("he") == 0)
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr_rtl;
            }
            else
            {
                this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnOvr;
            }
        }

        #endregion

        /// <summary>
        /// This getter closes the splash screen as a side effect. A network target needs a
        /// non-empty path. A selected secured share needs both a user name and a password, or a
        /// message is shown and false returned. Hard drive targets always pass.
        /// </summary>
        public bool checkTarget
        {
            get
            {

                // The splash form is found by name and closed when open and not disposed.
                SplashScreen mySplash = (SplashScreen)System.Windows.Forms.Application.OpenForms["SplashScreen"];
                if (mySplash != null)
                {
                    if (!mySplash.IsDisposed)
                    {
                        mySplash.closeMe();
                    }
                }

                bool isVerified = false;
                if (this.radNetHDD.Checked == true)
                {
                    // An empty network path returns false without any message or marker.
                    if (this.txtSavePath.Text != null && this.txtSavePath.Text != "")
                    {
                        
                        // Only a selected secured share needs credentials; open shares and
                        // unselected items pass.
                        foreach (ListViewItem lvi in this.lstviewTargets.Items)
                        {
                            if (lvi.Selected == true && lvi.Tag.ToString() == "secured")
                            {
                                string strMsg = string.Empty;
                                if (this.txtPassword.Text == string.Empty ||
                                this.txtUserName.Text == string.Empty)
                                {

                                    if (this.txtPassword.Text == string.Empty && this.txtUserName.Text == string.Empty)
                                    {
                                        this.lblUserVerify.Visible = true;
                                        this.lblPassVerify.Visible = true;
                                        // When both fields are blank, the two messages are joined
                                        // with " / ".
                                        strMsg = Properties.Resources.TextUserCannotBeBlank +  " / "  + Properties.Resources.TextPasswordCannotBeBlank;
                                    }
                                    else
                                    {
                                        if (this.txtUserName.Text == string.Empty)
                                        {
                                            this.lblUserVerify.Visible = true;

                                            // If only the user name is blank, this message stands
                                            // alone; a blank password overwrites it below.
                                            strMsg = Properties.Resources.TextUserCannotBeBlank;

                                        }
                                        if (this.txtPassword.Text == string.Empty)
                                        {
                                            this.lblPassVerify.Visible = true;

                                            strMsg = Properties.Resources.TextPasswordCannotBeBlank;
                                        }
                                    }
                                    MessageBox.Show(strMsg);
                                    return false;
                                }
                            }
                        }
                        // Reached when no selected secured share lacks credentials, so both
                        // markers are hidden.
                        this.lblUserVerify.Visible = false;
                        this.lblPassVerify.Visible = false;
                        isVerified = true;
                        
                        
                    }
                    



                }
                else
                {
                    // Hard drive targets skip every check.
                    this.lblUserVerify.Visible = false;
                    this.lblPassVerify.Visible = false;
                    isVerified = true;

                }
                return isVerified;
            }
        }


        /// <summary>
        /// Returns the text as typed; nothing is trimmed or checked here.
        /// </summary>
        public string targetUser
        {
            get
            {
                string result = this.txtUserName.Text;
                return result;
            }

        }


        /// <summary>
        /// Returns the password text as typed.
        /// </summary>
        public string targetPass
        {
            get
            {
                string result = this.txtPassword.Text;
                return result;
            }
        }

        /// <summary>
        /// Control.Visible reads false whenever a parent is hidden, so this reports false while
        /// pnlNasDevices is hidden.
        /// </summary>
        public bool pnlAuthenticateVisible
        {
            get
            {
                bool result = false;
                if (this.pnlAuthenticate.Visible == true)
                    { result = true; }

                if (this.pnlAuthenticate.Visible == false)
                    { result = false; }

                return result;

            }
        }

        /// <summary>
        /// Returns the stored field without checking anything.
        /// </summary>
        public bool targetVerified
        {
            get
            {
                return this.TargetVerified;
            
            }
        }
        private void BackUpLocationTree_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Showing the panel also hides the link through the panel's VisibleChanged handler.
        /// </summary>
        private void lnkAddUserName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.pnlAuthenticate.Visible = true;
        }

        /// <summary>
        /// The link and the credentials panel are never visible together.
        /// </summary>
        private void pnlAuthenticate_VisibleChanged(object sender, EventArgs e)
        {
            if (this.pnlAuthenticate.Visible == true)
            { this.lnkAddUserName.Visible = false; }
            else
            { this.lnkAddUserName.Visible = true; }
        }

        /// <summary>
        /// The red marker clears once a name is typed. It is shown again only by checkTarget.
        /// </summary>
        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            if (this.txtUserName.Text != string.Empty)
            { this.lblUserVerify.Visible = false; }
        }

        /// <summary>
        /// Same rule for the password marker: it clears once a character is typed.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (this.txtPassword.Text != string.Empty)
            { this.lblPassVerify.Visible = false; }
        }




        /// <summary>
        /// Components owns the image lists and tooltip; base.Dispose disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal, since finalizers must not touch managed objects.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires every control. loadDefaults runs afterwards and overrides several
        /// sizes, positions and captions, so values set here are not final.
        /// btnRefreshLogicalDeviceList.Click is wired to radExtHDD_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackUpLocationTree));
            this.myFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.lblSpaceAvailable = new System.Windows.Forms.Label();
            this.lblLegendAvailable = new System.Windows.Forms.Label();
            this.lblLegendUsed = new System.Windows.Forms.Label();
            this.lblDriveSpace = new System.Windows.Forms.Label();
            this.lblTreeViewStatus = new System.Windows.Forms.Label();
            this.lblBackupPathVerify = new System.Windows.Forms.Label();
            this.pnlNasDevices = new System.Windows.Forms.Panel();
            this.lnkAddUserName = new System.Windows.Forms.LinkLabel();
            this.pnlAuthenticate = new System.Windows.Forms.Panel();
            this.lblPassVerify = new System.Windows.Forms.Label();
            this.lblUserVerify = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lstviewTargets = new System.Windows.Forms.ListView();
            this.lstNasDevices = new System.Windows.Forms.ListBox();
            this.txtNasDeviceName = new System.Windows.Forms.TextBox();
            this.btnBackUpRefresh = new System.Windows.Forms.Button();
            this.btnDrpDown = new System.Windows.Forms.Button();
            this.radExtHDD = new System.Windows.Forms.RadioButton();
            this.radNetHDD = new System.Windows.Forms.RadioButton();
            this.pnlLogicalHDD = new System.Windows.Forms.Panel();
            this.txtHDDName = new System.Windows.Forms.TextBox();
            this.btnRefreshLogicalDeviceList = new System.Windows.Forms.Button();
            this.lblLogicalDevicesStatus = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lstViewLogicalHDDs = new System.Windows.Forms.ListView();
            this.imgListHdds = new System.Windows.Forms.ImageList(this.components);
            this.imgListNetShares = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.picRedProgressBar = new System.Windows.Forms.PictureBox();
            this.picLegendAvailable = new System.Windows.Forms.PictureBox();
            this.picLegendUsed = new System.Windows.Forms.PictureBox();
            this.picWhiteProgressBar = new System.Windows.Forms.PictureBox();
            this.lblCalculatingFreeSpace = new System.Windows.Forms.Label();
            this.txtSavePath = new System.Windows.Forms.TextBox();
            this.lblCheckTargetResult = new System.Windows.Forms.Label();
            this.pnlNasDevices.SuspendLayout();
            this.pnlAuthenticate.SuspendLayout();
            this.pnlLogicalHDD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRedProgressBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendUsed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWhiteProgressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // myFolderBrowser
            // 
            this.myFolderBrowser.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // lblSpaceAvailable
            // 
            this.lblSpaceAvailable.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblSpaceAvailable.ForeColor = System.Drawing.Color.White;
            this.lblSpaceAvailable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSpaceAvailable.Location = new System.Drawing.Point(379, 312);
            this.lblSpaceAvailable.Name = "lblSpaceAvailable";
            this.lblSpaceAvailable.Size = new System.Drawing.Size(89, 18);
            this.lblSpaceAvailable.TabIndex = 21;
            this.lblSpaceAvailable.Text = "GB Free ";
            // 
            // lblLegendAvailable
            // 
            this.lblLegendAvailable.AutoSize = true;
            this.lblLegendAvailable.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblLegendAvailable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLegendAvailable.Location = new System.Drawing.Point(485, 320);
            this.lblLegendAvailable.Name = "lblLegendAvailable";
            this.lblLegendAvailable.Size = new System.Drawing.Size(29, 14);
            this.lblLegendAvailable.TabIndex = 20;
            this.lblLegendAvailable.Text = "Free";
            // 
            // lblLegendUsed
            // 
            this.lblLegendUsed.AutoSize = true;
            this.lblLegendUsed.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblLegendUsed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLegendUsed.Location = new System.Drawing.Point(485, 304);
            this.lblLegendUsed.Name = "lblLegendUsed";
            this.lblLegendUsed.Size = new System.Drawing.Size(32, 14);
            this.lblLegendUsed.TabIndex = 19;
            this.lblLegendUsed.Text = "Used";
            // 
            // lblDriveSpace
            // 
            this.lblDriveSpace.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDriveSpace.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDriveSpace.Location = new System.Drawing.Point(54, 303);
            this.lblDriveSpace.Name = "lblDriveSpace";
            this.lblDriveSpace.Size = new System.Drawing.Size(80, 30);
            this.lblDriveSpace.TabIndex = 16;
            this.lblDriveSpace.Text = "Drive Space:";
            this.lblDriveSpace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTreeViewStatus
            // 
            this.lblTreeViewStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblTreeViewStatus.Font = new System.Drawing.Font("Arial", 8.25F);
            this.lblTreeViewStatus.ForeColor = System.Drawing.Color.Gray;
            this.lblTreeViewStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTreeViewStatus.Location = new System.Drawing.Point(67, 6);
            this.lblTreeViewStatus.Name = "lblTreeViewStatus";
            this.lblTreeViewStatus.Size = new System.Drawing.Size(324, 17);
            this.lblTreeViewStatus.TabIndex = 24;
            this.lblTreeViewStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblBackupPathVerify
            // 
            this.lblBackupPathVerify.AutoSize = true;
            this.lblBackupPathVerify.BackColor = System.Drawing.Color.Transparent;
            this.lblBackupPathVerify.Font = new System.Drawing.Font("Arial", 14F);
            this.lblBackupPathVerify.ForeColor = System.Drawing.Color.Red;
            this.lblBackupPathVerify.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblBackupPathVerify.Location = new System.Drawing.Point(77, 263);
            this.lblBackupPathVerify.Name = "lblBackupPathVerify";
            this.lblBackupPathVerify.Size = new System.Drawing.Size(17, 22);
            this.lblBackupPathVerify.TabIndex = 26;
            this.lblBackupPathVerify.Text = "*";
            this.lblBackupPathVerify.Visible = false;
            this.lblBackupPathVerify.Click += new System.EventHandler(this.lblBackupPathVerify_Click);
            // 
            // pnlNasDevices
            // 
            this.pnlNasDevices.BackColor = System.Drawing.Color.Transparent;
            this.pnlNasDevices.Controls.Add(this.lnkAddUserName);
            this.pnlNasDevices.Controls.Add(this.pnlAuthenticate);
            this.pnlNasDevices.Controls.Add(this.lstviewTargets);
            this.pnlNasDevices.Controls.Add(this.lblTreeViewStatus);
            this.pnlNasDevices.Controls.Add(this.lstNasDevices);
            this.pnlNasDevices.Controls.Add(this.txtNasDeviceName);
            this.pnlNasDevices.Controls.Add(this.btnBackUpRefresh);
            this.pnlNasDevices.Controls.Add(this.btnDrpDown);
            this.pnlNasDevices.Location = new System.Drawing.Point(33, 49);
            this.pnlNasDevices.Name = "pnlNasDevices";
            this.pnlNasDevices.Size = new System.Drawing.Size(552, 210);
            this.pnlNasDevices.TabIndex = 34;
            // 
            // lnkAddUserName
            // 
            this.lnkAddUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.lnkAddUserName.Location = new System.Drawing.Point(398, 29);
            this.lnkAddUserName.Name = "lnkAddUserName";
            this.lnkAddUserName.Size = new System.Drawing.Size(149, 32);
            this.lnkAddUserName.TabIndex = 43;
            this.lnkAddUserName.TabStop = true;
            this.lnkAddUserName.Text = "Benutzername / Kennwort hinzufügen";
            this.lnkAddUserName.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAddUserName_LinkClicked);
            // 
            // pnlAuthenticate
            // 
            this.pnlAuthenticate.BackColor = System.Drawing.Color.Transparent;
            this.pnlAuthenticate.Controls.Add(this.lblPassVerify);
            this.pnlAuthenticate.Controls.Add(this.lblUserVerify);
            this.pnlAuthenticate.Controls.Add(this.lblPassword);
            this.pnlAuthenticate.Controls.Add(this.lblUserName);
            this.pnlAuthenticate.Controls.Add(this.txtUserName);
            this.pnlAuthenticate.Controls.Add(this.txtPassword);
            this.pnlAuthenticate.Location = new System.Drawing.Point(401, 64);
            this.pnlAuthenticate.Name = "pnlAuthenticate";
            this.pnlAuthenticate.Size = new System.Drawing.Size(129, 101);
            this.pnlAuthenticate.TabIndex = 42;
            this.pnlAuthenticate.Visible = false;
            this.pnlAuthenticate.VisibleChanged += new System.EventHandler(this.pnlAuthenticate_VisibleChanged);
            // 
            // lblPassVerify
            // 
            this.lblPassVerify.AutoSize = true;
            this.lblPassVerify.ForeColor = System.Drawing.Color.Red;
            this.lblPassVerify.Location = new System.Drawing.Point(3, 77);
            this.lblPassVerify.Name = "lblPassVerify";
            this.lblPassVerify.Size = new System.Drawing.Size(11, 13);
            this.lblPassVerify.TabIndex = 36;
            this.lblPassVerify.Text = "*";
            // 
            // lblUserVerify
            // 
            this.lblUserVerify.AutoSize = true;
            this.lblUserVerify.ForeColor = System.Drawing.Color.Red;
            this.lblUserVerify.Location = new System.Drawing.Point(2, 26);
            this.lblUserVerify.Name = "lblUserVerify";
            this.lblUserVerify.Size = new System.Drawing.Size(11, 13);
            this.lblUserVerify.TabIndex = 35;
            this.lblUserVerify.Text = "*";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPassword.Location = new System.Drawing.Point(12, 58);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 34;
            this.lblPassword.Text = "Password:";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUserName.Location = new System.Drawing.Point(12, 7);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(63, 13);
            this.lblUserName.TabIndex = 33;
            this.lblUserName.Text = "User Name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(15, 23);
            this.txtUserName.MaxLength = 255;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(109, 20);
            this.txtUserName.TabIndex = 31;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(15, 74);
            this.txtPassword.MaxLength = 255;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(109, 20);
            this.txtPassword.TabIndex = 32;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // lstviewTargets
            // 
            this.lstviewTargets.BackColor = System.Drawing.Color.White;
            this.lstviewTargets.Location = new System.Drawing.Point(63, 24);
            this.lstviewTargets.Name = "lstviewTargets";
            this.lstviewTargets.Size = new System.Drawing.Size(332, 183);
            this.lstviewTargets.TabIndex = 38;
            this.lstviewTargets.UseCompatibleStateImageBehavior = false;
            this.lstviewTargets.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstviewTargets_MouseDoubleClick);
            this.lstviewTargets.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstviewTargets_ItemSelectionChanged);
            // 
            // lstNasDevices
            // 
            this.lstNasDevices.FormattingEnabled = true;
            this.lstNasDevices.Location = new System.Drawing.Point(63, 6);
            this.lstNasDevices.Name = "lstNasDevices";
            this.lstNasDevices.Size = new System.Drawing.Size(332, 17);
            this.lstNasDevices.TabIndex = 37;
            this.lstNasDevices.Visible = false;
            this.lstNasDevices.SelectedIndexChanged += new System.EventHandler(this.lstNasDevices_SelectedIndexChanged);
            this.lstNasDevices.MouseLeave += new System.EventHandler(this.lstNasDevices_MouseLeave);
            // 
            // txtNasDeviceName
            // 
            this.txtNasDeviceName.Location = new System.Drawing.Point(63, 5);
            this.txtNasDeviceName.Name = "txtNasDeviceName";
            this.txtNasDeviceName.ReadOnly = true;
            this.txtNasDeviceName.Size = new System.Drawing.Size(332, 20);
            this.txtNasDeviceName.TabIndex = 36;
            this.txtNasDeviceName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnBackUpRefresh
            // 
            this.btnBackUpRefresh.BackgroundImage = QuikProtect.Properties.Resources.rfBtnUp;
            this.btnBackUpRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBackUpRefresh.FlatAppearance.BorderSize = 0;
            this.btnBackUpRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBackUpRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBackUpRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBackUpRefresh.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBackUpRefresh.Location = new System.Drawing.Point(36, 5);
            this.btnBackUpRefresh.Name = "btnBackUpRefresh";
            this.btnBackUpRefresh.Size = new System.Drawing.Size(29, 20);
            this.btnBackUpRefresh.TabIndex = 34;
            this.btnBackUpRefresh.UseVisualStyleBackColor = true;
            this.btnBackUpRefresh.MouseLeave += new System.EventHandler(this.btnBackUpRefresh_MouseLeave);
            this.btnBackUpRefresh.Click += new System.EventHandler(this.btnBackUpRefresh_Click);
            this.btnBackUpRefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnBackUpRefresh_MouseDown);
            this.btnBackUpRefresh.MouseHover += new System.EventHandler(this.btnBackUpRefresh_MouseHover);
            this.btnBackUpRefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnBackUpRefresh_MouseUp);
            // 
            // btnDrpDown
            // 
            this.btnDrpDown.BackgroundImage = QuikProtect.Properties.Resources.lstBtnUp;
            this.btnDrpDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDrpDown.FlatAppearance.BorderSize = 0;
            this.btnDrpDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDrpDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDrpDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDrpDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDrpDown.Location = new System.Drawing.Point(393, 5);
            this.btnDrpDown.Name = "btnDrpDown";
            this.btnDrpDown.Size = new System.Drawing.Size(29, 20);
            this.btnDrpDown.TabIndex = 35;
            this.btnDrpDown.UseVisualStyleBackColor = true;
            this.btnDrpDown.MouseLeave += new System.EventHandler(this.btnDrpDown_MouseLeave);
            this.btnDrpDown.Click += new System.EventHandler(this.btnDrpDown_Click);
            this.btnDrpDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnDrpDown_MouseDown);
            this.btnDrpDown.MouseHover += new System.EventHandler(this.btnDrpDown_MouseHover);
            this.btnDrpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnDrpDown_MouseUp);
            // 
            // radExtHDD
            // 
            this.radExtHDD.AutoSize = true;
            this.radExtHDD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radExtHDD.Location = new System.Drawing.Point(145, 29);
            this.radExtHDD.Name = "radExtHDD";
            this.radExtHDD.Size = new System.Drawing.Size(81, 17);
            this.radExtHDD.TabIndex = 35;
            this.radExtHDD.TabStop = true;
            this.radExtHDD.Text = "Hard Drives";
            this.radExtHDD.UseVisualStyleBackColor = true;
            this.radExtHDD.CheckedChanged += new System.EventHandler(this.radExtHDD_CheckedChanged);
            // 
            // radNetHDD
            // 
            this.radNetHDD.AutoSize = true;
            this.radNetHDD.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radNetHDD.Location = new System.Drawing.Point(281, 29);
            this.radNetHDD.Name = "radNetHDD";
            this.radNetHDD.Size = new System.Drawing.Size(98, 17);
            this.radNetHDD.TabIndex = 36;
            this.radNetHDD.Text = "Network Drives";
            this.radNetHDD.UseVisualStyleBackColor = true;
            this.radNetHDD.CheckedChanged += new System.EventHandler(this.radNetHDD_CheckedChanged);
            // 
            // pnlLogicalHDD
            // 
            this.pnlLogicalHDD.Controls.Add(this.txtHDDName);
            this.pnlLogicalHDD.Controls.Add(this.btnRefreshLogicalDeviceList);
            this.pnlLogicalHDD.Controls.Add(this.lblLogicalDevicesStatus);
            this.pnlLogicalHDD.Controls.Add(this.btnBrowse);
            this.pnlLogicalHDD.Controls.Add(this.lstViewLogicalHDDs);
            this.pnlLogicalHDD.Location = new System.Drawing.Point(33, 49);
            this.pnlLogicalHDD.Name = "pnlLogicalHDD";
            this.pnlLogicalHDD.Size = new System.Drawing.Size(555, 210);
            this.pnlLogicalHDD.TabIndex = 37;
            // 
            // txtHDDName
            // 
            this.txtHDDName.Font = new System.Drawing.Font("Arial", 8F);
            this.txtHDDName.Location = new System.Drawing.Point(63, 5);
            this.txtHDDName.Name = "txtHDDName";
            this.txtHDDName.ReadOnly = true;
            this.txtHDDName.Size = new System.Drawing.Size(332, 20);
            this.txtHDDName.TabIndex = 43;
            this.txtHDDName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnRefreshLogicalDeviceList
            // 
            this.btnRefreshLogicalDeviceList.BackgroundImage = QuikProtect.Properties.Resources.rfBtnUp;
            this.btnRefreshLogicalDeviceList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRefreshLogicalDeviceList.FlatAppearance.BorderSize = 0;
            this.btnRefreshLogicalDeviceList.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshLogicalDeviceList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRefreshLogicalDeviceList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefreshLogicalDeviceList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRefreshLogicalDeviceList.Location = new System.Drawing.Point(36, 5);
            this.btnRefreshLogicalDeviceList.Name = "btnRefreshLogicalDeviceList";
            this.btnRefreshLogicalDeviceList.Size = new System.Drawing.Size(29, 20);
            this.btnRefreshLogicalDeviceList.TabIndex = 41;
            this.btnRefreshLogicalDeviceList.UseVisualStyleBackColor = true;
            this.btnRefreshLogicalDeviceList.MouseLeave += new System.EventHandler(this.btnRefreshLogicalDeviceList_MouseLeave);
            this.btnRefreshLogicalDeviceList.Click += new System.EventHandler(this.radExtHDD_CheckedChanged);
            this.btnRefreshLogicalDeviceList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRefreshLogicalDeviceList_MouseDown);
            this.btnRefreshLogicalDeviceList.MouseHover += new System.EventHandler(this.btnRefreshLogicalDeviceList_MouseHover);
            this.btnRefreshLogicalDeviceList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRefreshLogicalDeviceList_MouseUp);
            // 
            // lblLogicalDevicesStatus
            // 
            this.lblLogicalDevicesStatus.BackColor = System.Drawing.Color.White;
            this.lblLogicalDevicesStatus.Location = new System.Drawing.Point(70, 98);
            this.lblLogicalDevicesStatus.Name = "lblLogicalDevicesStatus";
            this.lblLogicalDevicesStatus.Size = new System.Drawing.Size(321, 26);
            this.lblLogicalDevicesStatus.TabIndex = 42;
            this.lblLogicalDevicesStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLogicalDevicesStatus.Visible = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackgroundImage = QuikProtect.Properties.Resources.mybutton_lrg_up;
            this.btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBrowse.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(230)))), ((int)(((byte)(231)))));
            this.btnBrowse.FlatAppearance.BorderSize = 0;
            this.btnBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnBrowse.Location = new System.Drawing.Point(405, 182);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(83, 23);
            this.btnBrowse.TabIndex = 24;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Visible = false;
            this.btnBrowse.MouseLeave += new System.EventHandler(this.btnBrowse_MouseLeave);
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnBrowse.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnBrowse_MouseDown);
            this.btnBrowse.MouseHover += new System.EventHandler(this.btnBrowse_MouseHover);
            // 
            // lstViewLogicalHDDs
            // 
            this.lstViewLogicalHDDs.BackColor = System.Drawing.Color.White;
            this.lstViewLogicalHDDs.LargeImageList = this.imgListHdds;
            this.lstViewLogicalHDDs.Location = new System.Drawing.Point(63, 24);
            this.lstViewLogicalHDDs.Name = "lstViewLogicalHDDs";
            this.lstViewLogicalHDDs.Size = new System.Drawing.Size(332, 183);
            this.lstViewLogicalHDDs.SmallImageList = this.imgListHdds;
            this.lstViewLogicalHDDs.TabIndex = 0;
            this.lstViewLogicalHDDs.UseCompatibleStateImageBehavior = false;
            this.lstViewLogicalHDDs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstViewLogicalHDDs_MouseDoubleClick);
            this.lstViewLogicalHDDs.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstViewLogicalHDDs_ItemSelectionChanged);
            // 
            // imgListHdds
            // 
            this.imgListHdds.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListHdds.ImageStream")));
            this.imgListHdds.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListHdds.Images.SetKeyName(0, "inthdd.png");
            this.imgListHdds.Images.SetKeyName(1, "extHdd.png");
            this.imgListHdds.Images.SetKeyName(2, "revHdd.png");
            // 
            // imgListNetShares
            // 
            this.imgListNetShares.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgListNetShares.ImageSize = new System.Drawing.Size(48, 48);
            this.imgListNetShares.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // picRedProgressBar
            // 
            this.picRedProgressBar.BackgroundImage = QuikProtect.Properties.Resources.SpaceBarRed;
            this.picRedProgressBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picRedProgressBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picRedProgressBar.Location = new System.Drawing.Point(143, 305);
            this.picRedProgressBar.Name = "picRedProgressBar";
            this.picRedProgressBar.Size = new System.Drawing.Size(0, 30);
            this.picRedProgressBar.TabIndex = 22;
            this.picRedProgressBar.TabStop = false;
            // 
            // picLegendAvailable
            // 
            this.picLegendAvailable.BackgroundImage = QuikProtect.Properties.Resources.LegendWhite;
            this.picLegendAvailable.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLegendAvailable.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picLegendAvailable.Location = new System.Drawing.Point(472, 321);
            this.picLegendAvailable.Name = "picLegendAvailable";
            this.picLegendAvailable.Size = new System.Drawing.Size(11, 11);
            this.picLegendAvailable.TabIndex = 18;
            this.picLegendAvailable.TabStop = false;
            // 
            // picLegendUsed
            // 
            this.picLegendUsed.BackgroundImage = QuikProtect.Properties.Resources.LegendRed;
            this.picLegendUsed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picLegendUsed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picLegendUsed.Location = new System.Drawing.Point(472, 305);
            this.picLegendUsed.Name = "picLegendUsed";
            this.picLegendUsed.Size = new System.Drawing.Size(11, 11);
            this.picLegendUsed.TabIndex = 17;
            this.picLegendUsed.TabStop = false;
            // 
            // picWhiteProgressBar
            // 
            this.picWhiteProgressBar.BackgroundImage = QuikProtect.Properties.Resources.SpaceBarWhite;
            this.picWhiteProgressBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picWhiteProgressBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.picWhiteProgressBar.Location = new System.Drawing.Point(141, 305);
            this.picWhiteProgressBar.Name = "picWhiteProgressBar";
            this.picWhiteProgressBar.Size = new System.Drawing.Size(234, 30);
            this.picWhiteProgressBar.TabIndex = 15;
            this.picWhiteProgressBar.TabStop = false;
            // 
            // lblCalculatingFreeSpace
            // 
            this.lblCalculatingFreeSpace.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblCalculatingFreeSpace.Font = new System.Drawing.Font("Arial", 6.5F);
            this.lblCalculatingFreeSpace.Image = QuikProtect.Properties.Resources.SpaceBarWhite;
            this.lblCalculatingFreeSpace.Location = new System.Drawing.Point(159, 311);
            this.lblCalculatingFreeSpace.Name = "lblCalculatingFreeSpace";
            this.lblCalculatingFreeSpace.Size = new System.Drawing.Size(198, 16);
            this.lblCalculatingFreeSpace.TabIndex = 38;
            this.lblCalculatingFreeSpace.Text = "Checking Size...";
            this.lblCalculatingFreeSpace.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCalculatingFreeSpace.Visible = false;
            // 
            // txtSavePath
            // 
            this.txtSavePath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(242)))), ((int)(((byte)(243)))));
            this.txtSavePath.Location = new System.Drawing.Point(96, 260);
            this.txtSavePath.Name = "txtSavePath";
            this.txtSavePath.Size = new System.Drawing.Size(332, 20);
            this.txtSavePath.TabIndex = 5;
            this.txtSavePath.TextChanged += new System.EventHandler(this.txtSavePath_TextChanged);
            this.txtSavePath.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtSavePath_MouseClick);
            this.txtSavePath.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSavePath_KeyPress);
            // 
            // lblCheckTargetResult
            // 
            this.lblCheckTargetResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(242)))), ((int)(((byte)(243)))));
            this.lblCheckTargetResult.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCheckTargetResult.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckTargetResult.ForeColor = System.Drawing.Color.Red;
            this.lblCheckTargetResult.Location = new System.Drawing.Point(96, 260);
            this.lblCheckTargetResult.Name = "lblCheckTargetResult";
            this.lblCheckTargetResult.Size = new System.Drawing.Size(332, 20);
            this.lblCheckTargetResult.TabIndex = 39;
            this.lblCheckTargetResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCheckTargetResult.Visible = false;
            // 
            // BackUpLocationTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.pnlNasDevices);
            this.Controls.Add(this.pnlLogicalHDD);
            this.Controls.Add(this.lblCheckTargetResult);
            this.Controls.Add(this.lblCalculatingFreeSpace);
            this.Controls.Add(this.radNetHDD);
            this.Controls.Add(this.radExtHDD);
            this.Controls.Add(this.lblBackupPathVerify);
            this.Controls.Add(this.picRedProgressBar);
            this.Controls.Add(this.lblSpaceAvailable);
            this.Controls.Add(this.lblLegendAvailable);
            this.Controls.Add(this.lblLegendUsed);
            this.Controls.Add(this.picLegendAvailable);
            this.Controls.Add(this.picLegendUsed);
            this.Controls.Add(this.lblDriveSpace);
            this.Controls.Add(this.picWhiteProgressBar);
            this.Controls.Add(this.txtSavePath);
            this.DoubleBuffered = true;
            this.Name = "BackUpLocationTree";
            this.Size = new System.Drawing.Size(633, 350);
            this.VisibleChanged += new System.EventHandler(this.BackUpLocationTree_VisibleChanged);
            this.pnlNasDevices.ResumeLayout(false);
            this.pnlNasDevices.PerformLayout();
            this.pnlAuthenticate.ResumeLayout(false);
            this.pnlAuthenticate.PerformLayout();
            this.pnlLogicalHDD.ResumeLayout(false);
            this.pnlLogicalHDD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRedProgressBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLegendUsed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWhiteProgressBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
