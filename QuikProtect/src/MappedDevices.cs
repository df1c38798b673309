using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;

namespace QuikProtect
{
    /// <summary>
    /// Lists this machine's mapped network drives, one MappedDrive per server.
    /// </summary>
    public class MappedDevices
    {
        /// <summary>
        /// A server with mapped drives. A null shareName ends the used share slots.
        /// </summary>
        public struct MappedDrive
        {
            public string serverName;
            public string ipAddress;
            public string modelType;
            public MappedShare[] shares;
        }

        public struct MappedShare
        {
            public string driveLetter;
            public string shareName;
            public string fullPath;
        }

        /// <summary>
        /// Returns the servers of the network drives (DriveType.Network), grouped by server name.
        /// A drive whose target or server address can't be found is left out.
        /// </summary>
        public ArrayList mappedDriveList()
        {
            ArrayList myMappedDrives = new ArrayList();
            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo drive in drives)
            {
                if (drive.DriveType != DriveType.Network)
                { continue; }

                try
                {
                    // "\\server\share", "//server/share" and "server:/export" all give server, share.
                    string[] parts = this.remotePath(drive.Name).Replace('/', '\\').Replace(":\\", "\\").Trim('\\').Split('\\');
                    if (parts.Length < 2)
                    { continue; }

                    MappedDrive myDrive = new MappedDrive();
                    myDrive.serverName = parts[0];
                    foreach (MappedDrive listed in myMappedDrives)
                    {
                        if (listed.serverName.ToLower() == parts[0].ToLower())
                        {
                            myDrive = listed;
                            break;
                        }
                    }

                    if (myDrive.shares == null)
                    {
                        foreach (IPAddress address in Dns.GetHostAddresses(parts[0]))
                        {
                            if (address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                myDrive.ipAddress = address.ToString();
                                break;
                            }
                        }
                        if (myDrive.ipAddress == null)
                        { continue; }
                        myDrive.modelType = "mapped";
                        myDrive.shares = new MappedShare[drives.Length + 1];
                        myMappedDrives.Add(myDrive);
                    }

                    int slot = 0;
                    while (myDrive.shares[slot].shareName != null)
                    { slot++; }
                    myDrive.shares[slot].driveLetter = drive.Name;
                    myDrive.shares[slot].shareName = parts[1];
                    myDrive.shares[slot].fullPath = @"\\" + string.Join(@"\", parts);
                }
                catch
                {
                }
            }
            return myMappedDrives;
        }

        /// <summary>
        /// The target of a network drive: Windows keeps a mapped letter's under HKCU\Network\letter,
        /// elsewhere the mount table names the source of the mount point. Null when not found.
        /// </summary>
        private string remotePath(string driveName)
        {
            if (driveName.Length > 1 && driveName[1] == ':')
            {
                RegistryKey myRegKey = Registry.CurrentUser.OpenSubKey(@"Network\" + driveName.Substring(0, 1));
                if (myRegKey != null)
                {
                    object remote = myRegKey.GetValue("RemotePath");
                    myRegKey.Close();
                    return (string)remote;
                }
            }
            if (File.Exists("/proc/mounts"))
            {
                foreach (string line in File.ReadAllLines("/proc/mounts"))
                {
                    string[] fields = line.Split(' ');
                    if (fields.Length > 1 && fields[1] == driveName.TrimEnd('/'))
                    { return fields[0]; }
                }
            }
            return null;
        }
    }
}
