// Stand-in for the members of System.Management (WMI) that QuikProtect calls, which Mono does not
// implement: Win32_Service.Name='QPCopyEngine' with its ChangeStartMode (Settings.cs) and Change
// (the log-on account, userCreditials.cs), and the
// Win32_DiskDrive -> Win32_DiskPartition -> Win32_LogicalDisk walk of BackUpLocationTree.getExtdrives,
// answered from this machine's /sys/block and /proc/mounts.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }

    public class ManagementBaseObject
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // A property never set throws KeyNotFoundException here, where the real class throws
            // ManagementException.
            get { return Properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        // The start mode is kept in a file beside the service's program.
        static readonly string startModeFile = System.IO.Path.Combine(ServiceController.Folder, "QPCopyEngine.startmode");

        internal ManagementObject()
        {
        }

        public ManagementObject(ManagementPath path)
        {
            // Any other path throws here, at construction; the real class binds lazily, so a wrong
            // path fails only when first used.
            if (path.Path != "Win32_Service.Name='QPCopyEngine'")
                throw new ManagementException("Not found");
            Properties["Name"] = "QPCopyEngine";
            Properties["StartMode"] = File.Exists(startModeFile) ? File.ReadAllText(startModeFile) : "Auto";
            Properties["State"] = ServiceController.RunningId() != 0 ? "Running" : "Stopped";
        }

        public object InvokeMethod(string methodName, object[] args)
        {
            // Change keeps only StartName (args[6]) and ignores every other argument, and both
            // methods always return 0. WMI applies each non-null argument and returns the method's
            // own result code.
            if (methodName == "Change")
            {
                // Change(..., StartName, StartPassword): the log-on account is kept beside the program.
                File.WriteAllText(System.IO.Path.Combine(ServiceController.Folder, "QPCopyEngine.account"), args[6].ToString());
                return 0u;
            }
            if (methodName != "ChangeStartMode")
                throw new ManagementException("Method not found");
            // WMI takes "Automatic" and reads back "Auto".
            string mode = args[0].ToString() == "Automatic" ? "Auto" : args[0].ToString();
            File.WriteAllText(startModeFile, mode);
            Properties["StartMode"] = mode;
            return 0u;
        }
    }

    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>
    /// Disks are /dev/sdX, typed USB or 1394 by their /sys/block path; partitions are their
    /// /dev/sdXN (or the disk itself when it has none); a logical disk's Name is the mount point.
    /// </summary>
    public class ManagementObjectSearcher
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementObject> found = new List<ManagementObject>();
            Match type = Regex.Match(query, @"FROM Win32_DiskDrive WHERE InterfaceType='([^']*)'");
            Match of = Regex.Match(query, @"ASSOCIATORS OF \{(\w+)\.DeviceID='([^']*)'\}");
            // A query in any other form gives an empty collection here, where the real searcher
            // runs it as WQL.
            if (type.Success)
            {
                foreach (string block in Directory.GetFileSystemEntries("/sys/block"))
                {
                    byte[] buf = new byte[1024];
                    string link = Text.Encoding.UTF8.GetString(buf, 0, Math.Max(0, readlink(block, buf, buf.Length)));
                    string kind = link.Contains("/usb") ? "USB" : link.Contains("/fw") ? "1394" : "SCSI";
                    if (kind == type.Groups[1].Value)
                        found.Add(Item("DeviceID", "/dev/" + Path.GetFileName(block)));
                }
            }
            else if (of.Success && of.Groups[1].Value == "Win32_DiskDrive")
            {
                string disk = Path.GetFileName(of.Groups[2].Value);
                foreach (string part in Directory.GetDirectories("/sys/block/" + disk, disk + "*"))
                    found.Add(Item("DeviceID", "/dev/" + Path.GetFileName(part)));
                if (found.Count == 0)
                    found.Add(Item("DeviceID", of.Groups[2].Value));
            }
            else if (of.Success && of.Groups[1].Value == "Win32_DiskPartition")
            {
                foreach (string line in File.ReadAllLines("/proc/mounts"))
                {
                    string[] fields = line.Split(' ');
                    if (fields[0] == of.Groups[2].Value)
                        found.Add(Item("Name", fields[1]));
                }
            }
            return new ManagementObjectCollection(found);
        }

        static ManagementObject Item(string name, string value)
        {
            ManagementObject mo = new ManagementObject();
            mo.Properties[name] = value;
            return mo;
        }

        [Runtime.InteropServices.DllImport("libc")]
        static extern int readlink(string path, byte[] buf, int size);
    }
}
