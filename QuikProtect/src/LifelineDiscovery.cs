using System;
using System.Collections;
using System.Net;

namespace QuikProtect
{
    /// <summary>
    /// Finds the UPnP NAS devices that the copy-engine service sees, through its "upnpDevices"
    /// command (Settings.sendServiceCommand). The reply, UTF-16LE like every service reply, holds
    /// one line per device ('\n' ends a line; a '\r' before it is dropped):
    ///
    ///     deviceName=NAME;ipAddress=A.B.C.D;modelType=MODEL;shares=SHARE:USERS,SHARE:USERS
    ///
    /// for example
    ///
    ///     deviceName=HomeNas;ipAddress=192.168.1.20;modelType=lifeline-emcc-Soho;shares=backups:0,music:2
    ///
    /// A line is split at ';' into fields, each at its first '='. The share list is split at ','
    /// and each entry at its last ':' into the share name and its users count ("0" is an open
    /// share, any other count a secured one). "shares=" lists none; at most 16 are kept. A device
    /// name holds no ';'. Lines that do not start with "deviceName=" are skipped, so a reply
    /// without such a line (or "false" when the service does not answer) means no device.
    /// The shares come with the devices, so getShares answers from the last discovery.
    /// </summary>
    public class LifelineDiscovery
    {
        public ArrayList upnpDiscoveredDevice = new ArrayList();
        // Shares of each device found by the last discovery, keyed by IPStringToInt of its address.
        private Hashtable deviceShares = new Hashtable();
        private Settings mySettings = new Settings();

        /// <summary>
        /// Gets the devices found by the last discovery
        /// </summary>
        public ArrayList DiscoveredDevices
        {
            get { return this.upnpDiscoveredDevice; }
        }

        /// <summary>
        /// Asks the service for its UPnP devices. Returns true when the reply lists at least one.
        /// </summary>
        public bool StartDiscovery()
        {
            this.upnpDiscoveredDevice = new ArrayList();
            this.deviceShares.Clear();
            try
            {
                string reply = this.mySettings.sendServiceCommand("upnpDevices");
                foreach (string line in reply.Split('\n'))
                {
                    if (!line.StartsWith("deviceName="))
                    { continue; }

                    Hashtable fields = new Hashtable();
                    foreach (string field in line.TrimEnd('\r').Split(';'))
                    {
                        int eq = field.IndexOf('=');
                        if (eq > 0)
                        { fields[field.Substring(0, eq)] = field.Substring(eq + 1); }
                    }

                    NasDeviceStruct device = new NasDeviceStruct();
                    device.DeviceName = ((string)fields["deviceName"]).ToCharArray();
                    device.DeviceIPAddress = this.IPStringToInt((string)fields["ipAddress"]);
                    device.ModelType = (string)fields["modelType"];
                    device.NasShares = new NAS_Shares[16];

                    ArrayList shares = new ArrayList();
                    NAS_Shares share;
                    foreach (string entry in ((string)fields["shares"]).Split(','))
                    {
                        if (shares.Count < 16 && NAS_Shares.TryParse(entry, out share))
                        { shares.Add(share); }
                    }
                    this.deviceShares[device.DeviceIPAddress] = shares;
                    this.upnpDiscoveredDevice.Add(device);
                }
            }
            catch
            {
                this.upnpDiscoveredDevice = new ArrayList();
                this.deviceShares.Clear();
            }
            return this.upnpDiscoveredDevice.Count > 0;
        }

        /// <summary>
        /// Returns a new list of the NAS_Shares of the device at ip, empty when it is not known.
        /// </summary>
        public ArrayList getShares(string ip)
        {
            ArrayList shares = (ArrayList)this.deviceShares[this.IPStringToInt(ip)];
            if (shares == null)
            { return new ArrayList(); }
            return new ArrayList(shares);
        }

        /// <summary>
        /// Converts a dotted IPv4 address to the number IPAddress.Address gives for it.
        /// </summary>
        public uint IPStringToInt(string ip)
        {
            return (uint)IPAddress.Parse(ip).Address;
        }
    }
}
