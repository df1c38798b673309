/*
 * Decides how the program starts from its first command-line argument, then shows the main form
 * only when no other copy of the same process name is running. An uninstall argument closes or
 * kills a running copy and never opens the form. A second launch instead asks the running copy
 * over a local TCP socket to show its window, then exits. The static debug flags are set here
 * before the form starts.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Text;

namespace QuikProtect
{
    static class Program
    {
        /// <summary>
        /// Set from the first argument in Main, before any form exists, so code elsewhere can read
        /// them at any point.
        /// </summary>
        public static bool debug = false;
        public static bool debugMain = false;
        public static bool debugBackUpLocation = false;
        public static bool debugCustomTree = false;
        public static bool debugNetDiscovery = false;
        public static bool debugNicClass = false;
        public static bool debugSettings = false;

        
        [STAThread]
        static void Main(string[] Args)
        {
            // Only its CheckVM result is used, and that result is passed to the main form's
            // constructor.
            CpuID cid = new CpuID();
            FormWindowState startupStatus = FormWindowState.Normal;
            // Holds "false", "true" or "killed" from IsAppAlreadyRunning; the form starts only
            // when it is exactly "false".
            string AppAlreadyFound = "false";
            bool UnInstall = false;

            // Only Args[0] is read, and the comparisons are exact and case-sensitive, so only one
            // switch takes effect per launch.
            if (Args.Length > 0)
            {
                if (Args[0] == "/UNINSTALL")
                {
                    UnInstall = true;
                    // This result is replaced by the next call, and with UnInstall set no form
                    // runs whatever it holds.
                    AppAlreadyFound = IsAppAlreadyRunning("killapp");
                }

                // Runs for every argument, including after a kill; an instance that is still
                // running gets the show-window token.
                AppAlreadyFound = IsAppAlreadyRunning("check");

                if (Args[0] == "/STARTMIN")
                {
                    startupStatus = FormWindowState.Minimized;
                }

                if (Args[0] == "/DEBUG")
                {
                    debug = true;
                }
                if (Args[0] == "/DEBUGMAIN")
                {
                    debugMain = true;
                }
                if (Args[0] == "/DEBUGBACK")
                {
                    debugBackUpLocation = true;
                }
                if (Args[0] == "/DEBUGCUST")
                {
                    debugCustomTree = true;
                }
                if (Args[0] == "/DEBUGDISC")
                {
                    debugNetDiscovery = true;
                }
                if (Args[0] == "/DEBUGNIC")
                {
                    debugNicClass = true;
                }
                if (Args[0] == "/DEBUGSETTINGS")
                {
                    debugSettings = true;
                }
            }
            else
            {
                AppAlreadyFound = IsAppAlreadyRunning("check");
            }

            if (!UnInstall)
            {
                // Computed only when a form may run, so the uninstall path skips it.
                bool vmBoot = cid.CheckVM();
                if (AppAlreadyFound == "false")
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new frmMain(startupStatus, vmBoot));
                }
            }
        }

        /// <summary>
        /// Scans for processes with this process's name other than itself and handles only the
        /// first match, because of the break. With "killapp" it ends that process and returns
        /// "killed"; otherwise it sends the show-window token and returns "true". It returns
        /// "false" when no match is found.
        /// </summary>
        private static string IsAppAlreadyRunning(string cmd)
        {
            string result = "false";
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);

            foreach (Process process in processes)
            {
                if (currentProcess.Id != process.Id)
                {
                    if (currentProcess.ProcessName == process.ProcessName)
                    {
                        if (cmd == "killapp")
                        {
                            try
                            {
                                process.CloseMainWindow();
                                // Kill is called repeatedly until the process reports it has
                                // exited; if an exception is thrown, the loop stops and the method
                                // still returns "killed".
                                while (!process.HasExited)
                                {
                                    process.Kill();
                                }
                            }
                            catch (Exception ex)
                            {
                                if (debug) { MessageBox.Show(ex.Message); }
                            }

                            result = "killed";
                            break;
                        }
                        else
                        {
                            //send a token that another instances wants this window shown
                            TcpClient socket = null;
                            try
                            {
                                socket = new TcpClient();
                                // The running instance is expected to listen on loopback port
                                // 27815.
                                IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 27815);
                                socket.Connect(serverEndPoint);

                                // Make a NetworkStream for writing
                                NetworkStream stream = socket.GetStream();

                                // Encode our message as a byte array
                                ASCIIEncoding encoding = new ASCIIEncoding();
                                // The message is the plain ASCII bytes of this word, with no
                                // length prefix or terminator.
                                byte[] token = encoding.GetBytes("MaximizeWindow");

                                // Send the message
                                stream.Write(token, 0, token.Length);
                                stream.Flush();
                                stream.Close();
                            }
                            catch (Exception)
                            {
                            }
                            finally
                            {
                                if (socket != null)
                                    socket.Close();
                            }
                            // Set even when the connection or write failed, so a second launch
                            // always exits without showing a form.
                            result = "true";
                            break;
                        }
                    }
                }
            }
            return result;
        }
    }
}
