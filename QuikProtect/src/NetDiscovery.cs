using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;

namespace QuikProtect
{
    /// <summary>
    /// Discovers NAS devices of a class over UDP and asks a device for its shares.
    ///
    /// Datagrams are UTF-8 text whose lines end in '\n'. A device listens on UDP port 27820 and
    /// answers each request to the address and port it came from.
    ///
    ///   discovery request, to DiscoveryAddress:27820     NASDISCOVER\n&lt;class&gt;
    ///   discovery reply (only when the class is its own)  NASDEVICE\n&lt;device name&gt;\n&lt;class&gt;
    ///   share request, to the device's address:27820     NASSHARES
    ///   share reply                                       NASSHARES\n&lt;share&gt;:&lt;users&gt;\n...
    ///
    /// In a share reply each line after the first is one share, split at its last ':' into the
    /// name and its users count (0 is an open share, any other count a secured one); at most 16.
    /// A device name is kept in a 64-character NUL padded buffer.
    ///
    /// DiscoveryAddress is a string value under HKLM\SOFTWARE\Pribeza Corp\QuikProtect. Without
    /// it the request goes to the LAN broadcast, 255.255.255.255; on a single machine it is
    /// 127.0.0.1.
    /// </summary>
    public class NetDiscovery
    {
        private const int DevicePort = 27820;
        private const int ShareTimeout = 500;
        private int discoveryTimeout = 5;

        public ArrayList NasDeviceList = new ArrayList();

        /// <summary>
        /// Sets how long StartDiscovery waits for replies
        /// </summary>
        public void SetDiscoveryTimeout(int seconds)
        {
            this.discoveryTimeout = seconds;
        }

        /// <summary>
        /// Sends one discovery request and gathers the replies of nasClass devices into
        /// NasDeviceList until the time-out has passed. A network failure leaves the list empty.
        /// </summary>
        public void StartDiscovery(string nasClass)
        {
            this.NasDeviceList.Clear();
            try
            {
                IPAddress address = IPAddress.Broadcast;
                RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Pribeza Corp\QuikProtect", false);
                if (myRegKey != null)
                {
                    if (myRegKey.GetValue("DiscoveryAddress") != null)
                    { address = IPAddress.Parse(myRegKey.GetValue("DiscoveryAddress").ToString()); }
                    myRegKey.Close();
                }

                using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
                {
                    client.EnableBroadcast = true;
                    byte[] request = Encoding.UTF8.GetBytes("NASDISCOVER\n" + nasClass);
                    client.Send(request, request.Length, new IPEndPoint(address, DevicePort));

                    DateTime deadline = DateTime.Now.AddSeconds(this.discoveryTimeout);
                    while (DateTime.Now < deadline)
                    {
                        client.Client.ReceiveTimeout = Math.Max(1, (int)(deadline - DateTime.Now).TotalMilliseconds);
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        string[] reply;
                        try
                        { reply = Encoding.UTF8.GetString(client.Receive(ref from)).Split('\n'); }
                        catch (SocketException)
                        { continue; }

                        if (reply.Length == 3 && reply[0] == "NASDEVICE" && reply[2] == nasClass)
                        {
                            NasDeviceStruct device = new NasDeviceStruct();
                            device.DeviceName = new char[64];
                            reply[1].CopyTo(0, device.DeviceName, 0, Math.Min(reply[1].Length, 64));
                            device.DeviceIPAddress = (uint)from.Address.Address;
                            device.ModelType = reply[2];
                            device.NasShares = new NAS_Shares[16];

                            // The local address that reaches the device names the card it answered on.
                            using (Socket probe = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                            {
                                probe.Connect(from);
                                device.NicNumber = (uint)((IPEndPoint)probe.LocalEndPoint).Address.Address;
                            }
                            this.NasDeviceList.Add(device);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks device deviceIndex of NasDeviceList for its shares, sending from the local address
        /// nic, and writes them into the device's NasShares slots. No reply within ShareTimeout ms
        /// leaves the slots as they were.
        /// </summary>
        public void getShares(int deviceIndex, uint nic)
        {
            NasDeviceStruct device = (NasDeviceStruct)this.NasDeviceList[deviceIndex];
            try
            {
                using (UdpClient client = new UdpClient(new IPEndPoint(new IPAddress(nic), 0)))
                {
                    byte[] request = Encoding.UTF8.GetBytes("NASSHARES");
                    IPEndPoint to = new IPEndPoint(new IPAddress(device.DeviceIPAddress), DevicePort);
                    client.Send(request, request.Length, to);
                    client.Client.ReceiveTimeout = ShareTimeout;
                    string[] reply = Encoding.UTF8.GetString(client.Receive(ref to)).Split('\n');
                    if (reply[0] != "NASSHARES")
                    { return; }

                    int slot = 0;
                    NAS_Shares share;
                    for (int i = 1; i < reply.Length && slot < device.NasShares.Length; i++)
                    {
                        if (NAS_Shares.TryParse(reply[i], out share))
                        {
                            device.NasShares[slot] = share;
                            slot++;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
