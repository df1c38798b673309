// Stand-in for the QPCopyEngine Windows service that QuikProtect drives; the service itself can't
// be had. It answers the window's UDP protocol as Settings.cs sends and parses it: requests come
// to 127.0.0.1:27809 and each reply goes back to its sender, UTF-16LE, at most 4096 bytes.
// Registry writes land in HKLM\SOFTWARE\Pribeza Corp\QuikProtect, the store the window reads.
// Started by the ServiceController stand-in (stubs/ServiceControl), or by hand:
//     MONO_IOMAP=all mono QPCopyEngine.exe [device ...]
// Each argument is one UPnP NAS device that "upnpDevices" reports, in LifelineDiscovery's form:
//     "deviceName=HomeNas;ipAddress=127.0.0.1;modelType=lifeline-emcc-Soho;shares=backups:0,music:2"
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace QPCopyEngine
{
    class Program
    {
        const string subKey = @"SOFTWARE\Pribeza Corp\QuikProtect";
        static readonly object sync = new object();
        static bool paused = false;
        static bool copying = false;
        static string currentFile = null;
        // A progress text (status 0) gives way to the next one. Errors and completions (status 1)
        // wait in order until the window clears them.
        static string progress = null;
        static Queue<string> messages = new Queue<string>();
        static string[] upnpDevices;

        static void Main(string[] args)
        {
            upnpDevices = args;
            UdpClient udp = new UdpClient();
            // Mono shares a UDP port between sockets unless told not to; a second engine must fail.
            udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            udp.Client.Bind(new IPEndPoint(IPAddress.Loopback, 27809));
            // Written once the port listens; the ServiceController stand-in reads it as Running.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QPCopyEngine.pid"),
                Process.GetCurrentProcess().Id.ToString());
            while (true)
            {
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                byte[] request = udp.Receive(ref sender);
                string reply;
                try
                {
                    reply = Answer(request);
                }
                catch (Exception e)
                {
                    reply = "false\n" + e.Message;
                }
                byte[] bytes = Encoding.Unicode.GetBytes(reply);
                udp.Send(bytes, Math.Min(bytes.Length, 4096), sender);
            }
        }

        static string Answer(byte[] request)
        {
            string[] parts = Encoding.Unicode.GetString(request).Split('\0');
            switch (parts[0])
            {
                case "WriteRegistry":
                    return WriteRegistry(parts[1], request, Encoding.Unicode.GetByteCount(parts[0] + "\0" + parts[1] + "\0"));
                case "CopyEngineStatus":
                    lock (sync)
                        return currentFile != null ? "status = 1\nCurrentFile=" + currentFile : "status = 0\nCurrentFile= \n";
                case "GetPauseState":
                    return paused ? "Pause=1" : "Pause=0";
                case "PauseCopyEngine":
                    paused = true;
                    return "S_OK";
                case "UnPauseCopyEngine":
                    paused = false;
                    return "S_OK";
                case "GetLastCopyError":
                    lock (sync)
                    {
                        if (messages.Count > 0)
                            return "status = 1\nLastCopyError=" + messages.Peek();
                        return "status = 0\nLastCopyError=" + (progress ?? "<.>");
                    }
                case "ClearLastCopyError":
                    lock (sync)
                    {
                        if (messages.Count > 0)
                            messages.Dequeue();
                        else
                            progress = null;
                    }
                    return "S_OK";
                case "VerifyTarget":
                    string target = Convert.ToString(ReadValue("TargetPath"));
                    if (target != string.Empty && (Directory.Exists(target) || Directory.Exists(Path.GetDirectoryName(target))))
                        return "S_OK";
                    lock (sync)
                    {
                        if (!messages.Contains("Cannot reach the target " + target))
                            messages.Enqueue("Cannot reach the target " + target);
                    }
                    return "false";
                case "ResetCopyEngine":
                    return Reset();
                case "upnpDevices":
                    // One line per device, as LifelineDiscovery parses them.
                    return string.Join("\n", upnpDevices);
            }
            return "false";
        }

        /// <summary>
        /// Message after the name part: ushort type (1 DWORD, 2 STRING, 3 BINARY), the int32 data
        /// length with its bytes in the order [1],[2],[0],[3], then the data.
        /// </summary>
        static string WriteRegistry(string name, byte[] request, int at)
        {
            ushort type = BitConverter.ToUInt16(request, at);
            int length = request[at + 4] | request[at + 2] << 8 | request[at + 3] << 16 | request[at + 5] << 24;
            at += 6;
            if (type == 1)
                WriteValue(name, BitConverter.ToInt32(request, at), RegistryValueKind.DWord);
            else if (type == 2)
                WriteValue(name, Encoding.Unicode.GetString(request, at, length), RegistryValueKind.String);
            else if (type == 3)
            {
                byte[] data = new byte[length];
                Array.Copy(request, at, data, 0, length);
                WriteValue(name, data, RegistryValueKind.Binary);
            }
            else
                return "false";
            return "S_OK";
        }

        /// <summary>
        /// Re-reads the settings and lifts a pause. With RunOnce 1 it copies the folders listed in
        /// SourceFile into TargetPath on a worker thread.
        /// </summary>
        static string Reset()
        {
            paused = false;
            lock (sync)
            {
                if (copying || Convert.ToUInt32(ReadValue("RunOnce")) != 1)
                    return "S_OK";
                copying = true;
            }
            string target = Convert.ToString(ReadValue("TargetPath"));
            string sourceFile = Convert.ToString(ReadValue("SourceFile"));
            bool all = Convert.ToUInt32(ReadValue("RecopyAll")) == 1;
            Thread copyThread = new Thread(() => CopyFolders(target, sourceFile, all));
            copyThread.IsBackground = true;
            copyThread.Start();
            return "S_OK";
        }

        /// <summary>
        /// SourceFile holds one full folder path per line (UTF-8). A file lands in TargetPath under
        /// its full path without the colon: C:\Docs\a.txt becomes TargetPath\C\Docs\a.txt. Without
        /// RecopyAll only new or changed files (size or time) are copied.
        /// </summary>
        static void CopyFolders(string target, string sourceFile, bool all)
        {
            int copied = 0;
            string result;
            try
            {
                foreach (string folder in File.ReadAllLines(sourceFile, Encoding.UTF8))
                {
                    if (folder.Length == 0)
                        continue;
                    string[] files;
                    try
                    {
                        files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                    }
                    catch (Exception e)
                    {
                        Report(folder + ": " + e.Message);
                        continue;
                    }
                    foreach (string file in files)
                    {
                        while (paused)
                            Thread.Sleep(100);
                        FileInfo src = new FileInfo(file);
                        FileInfo dest = new FileInfo(Path.Combine(target, file.Replace(":", "").TrimStart('\\', '/')));
                        // Times are compared to the microsecond, all that setting a file's time keeps.
                        if (!all && dest.Exists && dest.Length == src.Length && dest.LastWriteTimeUtc.Ticks / 10 == src.LastWriteTimeUtc.Ticks / 10)
                            continue;
                        lock (sync)
                        {
                            currentFile = file;
                            progress = file;
                        }
                        try
                        {
                            Directory.CreateDirectory(dest.DirectoryName);
                            File.Copy(src.FullName, dest.FullName, true);
                            File.SetLastWriteTimeUtc(dest.FullName, src.LastWriteTimeUtc);
                            copied++;
                        }
                        catch (Exception e)
                        {
                            Report(file + ": " + e.Message);
                        }
                    }
                }
                result = copied + " files copied to " + target + "<*>";
            }
            catch (Exception e)
            {
                result = e.Message;
            }
            // RunOnce is cleared before the end is told, so a run asked for after it stands.
            WriteValue("RunOnce", 0, RegistryValueKind.DWord);
            lock (sync)
            {
                currentFile = null;
                progress = null;
                copying = false;
                messages.Enqueue(result);
            }
        }

        static void Report(string message)
        {
            lock (sync)
                messages.Enqueue(message);
        }

        static object ReadValue(string name)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey, false);
            if (key == null)
                return null;
            try
            {
                return key.GetValue(name);
            }
            finally
            {
                key.Close();
            }
        }

        static void WriteValue(string name, object value, RegistryValueKind kind)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(subKey);
            try
            {
                key.SetValue(name, value, kind);
                // Mono's file store writes on its own only seconds later; the window reads at once.
                key.Flush();
            }
            finally
            {
                key.Close();
            }
        }
    }
}
