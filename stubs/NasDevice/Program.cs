// Stand-in for a NAS device of class "Carbs" on the network, which QuikProtect's NetDiscovery
// finds and asks for its shares; a NAS can't be had here. It answers the datagrams written at
// the top of QuikProtect/src/NetDiscovery.cs on 127.0.0.1:27820. Its name is the name of the
// folder it is given and its shares are that folder's sub-folders, read at each request. A
// share named on the command line is reported with the users count given there (secured when
// above 0); the others with 0 (open).
//     mono NasDevice.exe <folder> [<share>=<users> ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace NasDevice
{
    class Program
    {
        static void Main(string[] args)
        {
            string folder = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
            Dictionary<string, string> users = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].Split('=');
                users[pair[0]] = pair[1];
            }

            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 27820));
            while (true)
            {
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                string[] request = Encoding.UTF8.GetString(udp.Receive(ref sender)).Split('\n');
                string reply = null;
                if (request[0] == "NASDISCOVER" && request.Length == 2 && request[1] == "Carbs")
                {
                    reply = "NASDEVICE\n" + Path.GetFileName(folder) + "\nCarbs";
                }
                else if (request[0] == "NASSHARES")
                {
                    reply = "NASSHARES";
                    string[] shares = Directory.GetDirectories(folder);
                    Array.Sort(shares);
                    foreach (string share in shares)
                    {
                        string name = Path.GetFileName(share);
                        reply += "\n" + name + ":" + (users.ContainsKey(name) ? users[name] : "0");
                    }
                }
                if (reply != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    udp.Send(bytes, bytes.Length, sender);
                }
            }
        }
    }
}
