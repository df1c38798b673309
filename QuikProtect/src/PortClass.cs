using System;
using System.Net;
using System.Net.Sockets;

namespace QuikProtect
{
    /// <summary>
    /// One UDP port for a request/reply exchange with the copy-engine service. A reply is awaited
    /// for at most ReplyTimeout ms, so a service that is not there reads as a failure rather than
    /// a hang. The "upnpDevices" request (isUPNPGetDevCmd) makes the service search the network
    /// before it answers, so it gets UpnpReplyTimeout ms and room for a reply of up to 64 KB.
    /// </summary>
    class PortClass
    {
        private const int ReplyTimeout = 1000;
        private const int UpnpReplyTimeout = 5000;
        private Socket udpSocket = null;

        // Set by the caller before ReceiveFrom; ClosePort clears it.
        public bool isUPNPGetDevCmd = false;

        /// <summary>
        /// Binds localPort, on loopback when the remote side is loopback. Fails if the port is taken.
        /// </summary>
        public bool InitPort(ushort localPort, IPAddress remote)
        {
            try
            {
                IPAddress localAddress = IPAddress.IsLoopback(remote) ? remote : IPAddress.Any;
                udpSocket = new Socket(remote.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                udpSocket.Bind(new IPEndPoint(localAddress, localPort));
                return true;
            }
            catch (SocketException)
            {
                ClosePort();
                return false;
            }
        }

        /// <summary>
        /// Sends the first len bytes of buf to remote:remotePort in one datagram.
        /// </summary>
        public bool mySentTo(ref byte[] buf, int len, IPAddress remote, ushort remotePort)
        {
            try
            {
                return udpSocket.SendTo(buf, len, SocketFlags.None, new IPEndPoint(remote, remotePort)) == len;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Waits on the port bound by InitPort (localPort) for one datagram from remote; datagrams
        /// from other hosts are skipped. On success buf holds the reply and src the sender's port.
        /// Returns false when no reply came within the time-out.
        /// </summary>
        public bool ReceiveFrom(ref byte[] buf, ref int src, IPAddress remote, ushort localPort)
        {
            try
            {
                int timeout = isUPNPGetDevCmd ? UpnpReplyTimeout : ReplyTimeout;
                DateTime deadline = DateTime.Now.AddMilliseconds(timeout);
                byte[] reply = isUPNPGetDevCmd ? new byte[65536] : buf;
                while (DateTime.Now < deadline)
                {
                    udpSocket.ReceiveTimeout = Math.Max(1, (int)(deadline - DateTime.Now).TotalMilliseconds);
                    EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    int count = udpSocket.ReceiveFrom(reply, ref sender);
                    if (((IPEndPoint)sender).Address.Equals(remote))
                    {
                        if (reply != buf)
                        {
                            buf = new byte[count];
                            Array.Copy(reply, buf, count);
                        }
                        src = ((IPEndPoint)sender).Port;
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public void ClosePort()
        {
            if (udpSocket != null)
                udpSocket.Close();
            udpSocket = null;
            isUPNPGetDevCmd = false;
        }
    }
}
