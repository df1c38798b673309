using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

/*
 * Source list file (Settings.SourceFile, <appdir>\settings\source.qp by default):
 *   plain text, UTF-8, one full path of a selected folder per line, in the order chosen, e.g.
 *     C:\Documents and Settings\jane\My Documents
 *     D:\Photos
 *   Each folder is backed up with everything below it. The copy engine reads this file.
 */

namespace TreeViewMS
{
}

namespace QuikProtect
{
    /// <summary>
    /// Check-box tree of this machine's folders. Drives are the roots; the folders below a node are
    /// read when it is first expanded. A checked node is a folder to back up.
    /// </summary>
    public class CustomTreeView : TreeView
    {
        private ArrayList selectedFolders = new ArrayList();
        private bool bWritingFiles = false;

        public string SourcePath;

        // The user's profile folder, the one that holds the temporary internet files and temp
        // folders.
        public string myDocsPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        public CustomTreeView()
        {
            this.CheckBoxes = true;
            Settings mySettings = new Settings();
            mySettings.LoadRegOptions();
            SourcePath = mySettings.SourceFile;
            CustomTreeView_Load();
        }

        /// <summary>
        /// Re-reads the selection from the source list file and rebuilds the drive roots.
        /// </summary>
        public void CustomTreeView_Load()
        {
            selectedFolders = getSourceFiles();
            this.Nodes.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady && drive.DriveType == DriveType.Fixed)
                    this.Nodes.Add(newFolderNode(drive.Name, drive.Name));
            }
        }

        /// <summary>
        /// The selected folders, in the order chosen. A fresh list on every call.
        /// </summary>
        public ArrayList getBackUpFolders
        {
            get { return new ArrayList(selectedFolders); }
        }

        /// <summary>
        /// The folders saved in the source list file; empty if there is no file.
        /// </summary>
        public ArrayList getSourceFiles()
        {
            ArrayList folders = new ArrayList();
            if (File.Exists(SourcePath))
            {
                foreach (string line in File.ReadAllLines(SourcePath, Encoding.UTF8))
                {
                    if (line.Length > 0)
                        folders.Add(line);
                }
            }
            return folders;
        }

        /// <summary>
        /// Setting it to true saves the selected folders to the source list file.
        /// </summary>
        public bool writingFiles
        {
            get { return bWritingFiles; }
            set
            {
                bWritingFiles = value;
                if (value)
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(SourcePath));
                        File.WriteAllLines(SourcePath, (string[])selectedFolders.ToArray(typeof(string)), new UTF8Encoding(false));
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Flips the selection of one folder, in the list and on its node if that is loaded.
        /// </summary>
        public void MarkSelections(string folder)
        {
            if (selectedFolders.Contains(folder))
                selectedFolders.Remove(folder);
            else
                selectedFolders.Add(folder);

            foreach (TreeNode node in this.Nodes.Find(folder, true))
                node.Checked = selectedFolders.Contains(folder);
        }

        /// <summary>
        /// Unselects every selected folder named folderName that lies under root.
        /// </summary>
        public void findInternetFiles(string root, string folderName)
        {
            foreach (string folder in getBackUpFolders)
            {
                if (folder.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                    && String.Compare(Path.GetFileName(folder.TrimEnd('\\', '/')), folderName, true) == 0)
                {
                    MarkSelections(folder);
                }
            }
        }

        private TreeNode newFolderNode(string path, string text)
        {
            TreeNode node = new TreeNode(text);
            node.Name = path;
            node.Checked = selectedFolders.Contains(path);
            // Placeholder child so the node can be expanded before its folders are read.
            node.Nodes.Add(String.Empty);
            return node;
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Name == String.Empty)
            {
                e.Node.Nodes.Clear();
                try
                {
                    foreach (string dir in Directory.GetDirectories(e.Node.Name))
                        e.Node.Nodes.Add(newFolderNode(dir, Path.GetFileName(dir)));
                }
                catch (Exception)
                {
                    // Folders that cannot be read show no children.
                }
            }
            base.OnBeforeExpand(e);
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            string path = e.Node.Name;
            if (e.Node.Checked && !selectedFolders.Contains(path))
                selectedFolders.Add(path);
            else if (!e.Node.Checked)
                selectedFolders.Remove(path);
            base.OnAfterCheck(e);
        }
    }
}
