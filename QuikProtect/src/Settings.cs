/*
 * Keeps the program's settings in fields and mirrors them to and from values under an HKLM
 * registry key. It also controls the "QPCopyEngine" Windows service. Reads open the key read-only
 * and use it directly. Writes are packed by writeToRegistry into a byte message and sent through
 * sendServiceCommand and StartListening to a local endpoint, and the reply must contain "S_OK" to
 * count as success. disableQuikProtect and enableQuikProtect stop or start the service and set its
 * WMI start mode, and both fall back to reInstallService when the service is not registered.
 * LoadRegOptions first resets every field to the defaults from initializeSettings and then
 * overlays whatever values the key holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;
using System.IO;
using System.Threading;
using System.Net;
using System.Management;

namespace QuikProtect
{
    /// <summary>
    /// Each setting lives in a field. Plain properties change only memory, and SaveRegOptions
    /// writes them all. The UserPrompts, RunOnce, ShowProgress and SecureInstalled getters re-read
    /// the registry on every call, and their setters write at once.
    /// </summary>
    class Settings
    {
        /// <summary>
        /// Only disableQuikProtect sets this, from Program.debugSettings or Program.debug. Until
        /// that runs, the other methods that check it keep their exception messages hidden.
        /// </summary>
        private bool debugging = false;
        /// <summary>
        /// Every read in this class opens this subkey of HKLM with write access off. Writes go
        /// through the service message instead.
        /// </summary>
        string subKey = @"SOFTWARE\Pribeza Corp\QuikProtect";
        /// <summary>
        /// Command name placed at the start of each write message built by writeToRegistry.
        /// </summary>
        public string writeRegCmd = "WriteRegistry";
        /// <summary>
        /// Value names from the last GetValueNames call. CreateRegOptions uses them for its
        /// empty-key test, and LoadRegOptions iterates over them.
        /// </summary>
        private string[] myValues = null;
        /// <summary>
        /// The uint settings are stored as RegType.DWORD values, and their defaults are set in
        /// initializeSettings.
        /// </summary>
        private uint copyOnSave = 0;
        private uint checkEveryXmin = 0;
        private uint checkDays = 0;
        private uint checkTime = 0;
        private uint recopyAll = 0;
        private uint maxRevisions = 0;
        private uint userPrompts = 0;
        private uint commonStuff = 0;
        private uint runOnce = 0;
        private uint showProgress = 0;
        private string targetPath = null;
        private string targetUser = null;
        /// <summary>
        /// Plain text of the target password. The TargetPassword setter keeps it paired with
        /// targetPassBytes.
        /// </summary>
        private string targetPassword = null;
        /// <summary>
        /// Output of crypt.Encrypt. This is the only form of the password that SaveRegOptions
        /// writes, as RegType.BINARY.
        /// </summary>
        private byte[] targetPassBytes = null;
        private string filterFile = null;
        private string sourceFile = null;
        private string logFilePath = null;
        private uint copyInProgress = 0;
        private uint isFirstTime = 0;
        /// <summary>
        /// Not reset by initializeSettings. It changes only through LoadRegOptions and the
        /// SecureInstalled property.
        /// </summary>
        private uint secureInstalled = 0;
        private string sApplicationPath = null;
        /// <summary>
        /// One port object shared by both StartListening overloads. Each call opens it with
        /// InitPort and closes it in a finally block.
        /// </summary>
        private PortClass localListenPort = new PortClass();
        private PortClass localTalkPort = new PortClass();
        private Crypt crypt = new Crypt();

        /// <summary>
        /// Each member's number is also the type code that writeToRegistry puts in the first two
        /// header bytes of a write message.
        /// </summary>
        public enum RegType
        {
            DWORD = 1,
            STRING = 2,
            BINARY = 3
        }

        /// <summary>
        /// Returns true only when a running service was stopped. It returns false if the service
        /// exists but is in any other state. If the service is not registered, it reinstalls it and
        /// returns whether it is found afterwards, without stopping it. Any exception shows the
        /// admin-rights message. If the exception comes from the WMI call after the stop, ret stays
        /// true.
        /// </summary>
        public bool disableQuikProtect()
        {
            bool ret = false;
            ServiceController service = null;
            if(Program.debugSettings == true || Program.debug == true)
                debugging = true;

            try
            {
                // findService is checked first, so the ServiceController is only built for a
                // registered service name.
                if (findService())
                {
                    service = new System.ServiceProcess.ServiceController("QPCopyEngine");
                    if ((service != null) && (service.Status == ServiceControllerStatus.Running))
                    {
                        service.Stop();
                        // There is no timeout here, so this blocks until the service reports
                        // Stopped.
                        service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped);
                        ret = true;

                        string serviceName = "QPCopyEngine";
                        string startmode = "Manual";

                        // Get the service info
                        string path = "Win32_Service.Name='" + serviceName + "'";
                        // Addresses the WMI Win32_Service instance by its Name key, so the start
                        // mode can be changed. ServiceController does not offer that.
                        ManagementPath p = new ManagementPath(path);
                        ManagementObject ManageService = new ManagementObject(p);

                        // Change start mode.
                        Object[] w = new Object[1] { startmode };
                        // Setting "Manual" means the stopped service is not started again
                        // automatically at the next boot.
                        ManageService.InvokeMethod("ChangeStartMode", w);

                    }
                    else
                        ret = false;
                }
                else if (reInstallService() == true)
                {
                   
                    // Success here means the service is registered again. It says nothing about
                    // whether it is running.
                    if (findService() == true)
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception e)
            {
                // InnerException is null for many exceptions, so the exception itself is shown then.
                if(debugging == true)
                  MessageBox.Show((e.InnerException ?? e).Message);

                // Shown for every exception in this method, whatever its cause.
                MessageBox.Show(QuikProtect.Properties.Resources.ERROR_NO_ADMIN_PRIVILEDGES);
            }
            finally
            {
                // Releases the ServiceController handle on every path, including the early returns
                // from the reinstall branch.
                if (service != null)
                    service.Close();
            }
            return ret;
        }

        /// <summary>
        /// Lists all installed services and does a case-sensitive match on ServiceName against
        /// "QPCopyEngine". It returns true on the first match and false otherwise.
        /// </summary>
        public bool findService()
        {
            string sName = "QPCopyEngine";

            ServiceController[] sc = ServiceController.GetServices();

            if (sc != null)
            {
                foreach (ServiceController scController in sc)
                {
                    if (scController.ServiceName == sName)
                    {
                        return true;
                    }
                }
            }
            else
                return false;

            return false;
        }

        /// <summary>
        /// Uninstalls the service if it is registered, then waits up to about 5 seconds for it to
        /// disappear. It then installs it, waits up to about 5 seconds for it to appear, and on
        /// success sets SecureInstalled to 0 through the service. Both steps run QpFltInstall.exe
        /// from the application's startup folder. If that file is absent, neither process is
        /// started.
        /// </summary>
        public bool reInstallService()
        {
            string fileName = "QpFltInstall.exe";
            string args;
            // The installer is expected next to the running executable.
            string sPath = (Application.StartupPath + "\\" + fileName);
            if (findService() == true)
            {
                if (File.Exists(sPath))
                {
                    args = " /uninstall";
                    ProcessStartInfo startInfo = new ProcessStartInfo(sPath, args);
                    // CreateNoWindow only takes effect when UseShellExecute is false.
                    startInfo.UseShellExecute = false;
                    startInfo.CreateNoWindow = true;
                    Process p = new Process();
                    p.StartInfo = startInfo;
                    p.Start();
                    // Disposing the Process object does not wait for the installer to exit. The
                    // polling loops below are what wait for the result.
                    p.Dispose();
                }
            }

            //wait till uninstall
            int x = 5;
            // Up to 5 checks, 1 second apart. x stays above 0 only if the service disappeared
            // before the checks ran out.
            while (findService() == true && x > 0)
            {
                Thread.Sleep(1000);
                x--;
            }

            // Installs only after the old registration is gone. The uninstall wait ending with x
            // above 0 means findService already returned false.
            if (x > 0)
            {
                if (findService() == false)
                {
                    if (File.Exists(sPath))
                    {
                        args = " /install";
                        ProcessStartInfo startInfo = new ProcessStartInfo(sPath, args);
                        startInfo.UseShellExecute = false;
                        startInfo.CreateNoWindow = true;
                        Process p = new Process();
                        p.StartInfo = startInfo;
                        p.Start();
                        p.Dispose();
                    }
                }
            }

            //wait till install
            x = 5;
            // The same 5 × 1 second budget, this time waiting for the new registration to appear.
            while (findService() == false && x > 0)
            {
                Thread.Sleep(1000);
                x--;
            }

            if (x > 0)
            {
                // This goes through the SecureInstalled setter, so it sends a registry write to
                // the service before returning true.
                this.SecureInstalled = 0;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Acts only when the service is Stopped. It starts the service, polls its status, and sets
        /// the WMI start mode to Automatic whether or not the start was confirmed. Any other
        /// current state leaves ret false. A missing service is reinstalled as in
        /// disableQuikProtect. InvalidOperationException shows its own message, and other
        /// exceptions show the admin-rights message.
        /// </summary>
        public bool enableQuikProtect()
        {
            bool ret = false;
            ServiceController service = null;
            try
            {
                if (findService())
                {

                    service = new System.ServiceProcess.ServiceController("QPCopyEngine");
                    if (service != null && service.Status == ServiceControllerStatus.Stopped)
                    {
                        service.Start();
                        // ServiceController caches Status, so Refresh is needed before each read
                        // to see the current state.
                        service.Refresh();
                        string strStatus = service.Status.ToString();

                        //Wait till status is no longer start pending
                        int tries = 10;
                        // Up to 10 polls, 250 ms apart, for about 2.5 seconds in total. For
                        // example, if Running is seen on the third poll, tries is 7 and the start
                        // counts as confirmed.
                        while ((strStatus == ServiceControllerStatus.Stopped.ToString() || strStatus == ServiceControllerStatus.StartPending.ToString()) && tries > 0)
                        {
                            Thread.Sleep(250);
                            service.Refresh();
                            strStatus = service.Status.ToString();
                            tries--;
                        }
   
                        //check if still startpending or  stopped.
                        if (tries > 0)
                            ret = true;
                        else
                            ret = false;

                        string serviceName = "QPCopyEngine";
                        string startmode = "Automatic";

                        // Get the service info
                        string path = "Win32_Service.Name='" + serviceName + "'";
                        ManagementPath p = new ManagementPath(path);
                        ManagementObject ManageService = new ManagementObject(p);

                        // Change start mode.
                        Object[] w = new Object[1] { startmode };
                        ManageService.InvokeMethod("ChangeStartMode", w);
                    }
                }
                else if (reInstallService() == true)
                {
                    if (findService() == true)
                        return true;
                    else
                        return false;
                }
            }
            catch (InvalidOperationException ie)
            {
                // Shown without the admin-rights message, unlike the general catch below.
                MessageBox.Show((ie.InnerException ?? ie).Message);
            }
            catch (Exception e)
            {
                if(debugging == true)
                    MessageBox.Show((e.InnerException ?? e).Message);

                MessageBox.Show(QuikProtect.Properties.Resources.ERROR_NO_ADMIN_PRIVILEDGES);
            }
            finally
            {
                if (service != null)
                    service.Close();
            }
            return ret;
        }

        /// <summary>
        /// Runs disable and then enable. If disable returns false, such as when the service exists
        /// but is not running, enable is never attempted and the result is false.
        /// </summary>
        public bool resetQuikProtect()
        {

            if (this.disableQuikProtect() == true)
            {
                if (this.enableQuikProtect() == true)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns "running", "stopped" or an empty string. The empty string covers other states, a
        /// missing service and any exception. startRunOnce compares against these exact strings.
        /// </summary>
        public string getServiceStatus()
        {
            string ret = string.Empty;
            ServiceController service = null;
            try
            {
                if (findService())
                {
                    service = new System.ServiceProcess.ServiceController("QPCopyEngine");
                    if (service != null)
                    {
                        if (service.Status == ServiceControllerStatus.Running)
                            ret = "running";
                        if (service.Status == ServiceControllerStatus.Stopped)
                            ret = "stopped";
                    }
                }
            }
            catch
            { 
            }
            finally
            {
                if (service != null)
                    service.Close();
            }

            return ret;
        }

        /// <summary>
        /// Sets the in-memory defaults only, with nothing written. The three file paths sit in a
        /// settings folder beside the executable. targetPassBytes and secureInstalled are left
        /// unchanged.
        /// </summary>
        private void initializeSettings()
        {
            try
            {
                sApplicationPath = Path.GetDirectoryName(Application.ExecutablePath);
                copyOnSave = 1;
                checkEveryXmin = 0;
                checkDays = 0;
                checkTime = 0;
                recopyAll = 0;
                maxRevisions = 5;
                userPrompts = 1;
                commonStuff = 0;
                runOnce = 0;
                showProgress = 0;
                targetPath = String.Empty;
                targetUser = String.Empty;
                targetPassword = String.Empty;
                filterFile = sApplicationPath + @"\settings\filter.qp";
                sourceFile = sApplicationPath + @"\settings\source.qp";
                logFilePath = sApplicationPath + @"\settings\LogFile.txt";
                isFirstTime = 1;
                copyInProgress = 0;
            }
            catch (Exception e)
            {
                if (debugging == true)
                    MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Makes sure the settings key exists. If it has no values at all, it fills in defaults and
        /// saves every setting through the service. It then makes sure IsFirstTime exists. All
        /// errors are caught, and they are shown only when debugging is on.
        /// </summary>
        public void CreateRegOptions()
        {
            RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(subKey, false);
            try
            {
                if (myRegKey == null)
                {
                    try
                    {
                        myRegKey = Registry.LocalMachine.OpenSubKey(subKey, true);
                        myRegKey = Registry.LocalMachine.CreateSubKey(subKey);
                    }
                    catch (Exception e)
                    {
                        if(debugging == true)
                            MessageBox.Show(e.Message);
                    }
                }

                myValues = myRegKey.GetValueNames();
                // A key with no values is treated as a fresh install, so the full default set is
                // written.
                if (myValues.Length == 0)
                {
                    initializeSettings();
                    SaveRegOptions();
                }

                // Checked separately, so a key that already has other values but lacks IsFirstTime
                // still gets it, set to 1.
                if (myRegKey.GetValue("IsFirstTime") == null)
                {
                    isFirstTime = 1;
                    this.writeToRegistry(writeRegCmd, "IsFirstTime", this.isFirstTime, RegType.DWORD);
                }
            }
            catch (Exception e)
            {
                if (debugging == true)
                    MessageBox.Show(e.Message);
            }
            finally
            {
                if (myRegKey != null)
                    myRegKey.Close();
            }

        }

        /// <summary>
        /// Writes the current recopyAll and runOnce values, then acts according to the service
        /// state. If the service is running, it resets the copy engine and polls its status once a
        /// second, up to 60 times, while the reply contains "false". Failed calls also return text
        /// containing "false", so errors keep the loop going. If the service is stopped, it is
        /// started instead. Any other state does nothing further.
        /// </summary>
        public void startRunOnce()
        {
            writeToRegistry(writeRegCmd, "RecopyAll", this.recopyAll, RegType.DWORD);
            writeToRegistry(writeRegCmd, "RunOnce", this.runOnce, RegType.DWORD);
            string serviceStatus = this.getServiceStatus();
            if (serviceStatus == "running")
            {
                this.sendServiceCommand("ResetCopyEngine");
                string res = this.sendServiceCommand("CopyEngineStatus");
                int tries = 60;
                while (res.Contains("false") && tries > 0)
                {
                    Thread.Sleep(1000);
                    res = this.sendServiceCommand("CopyEngineStatus");
                    tries--;
                }
            }
            if (serviceStatus == "stopped")
                this.enableQuikProtect();
        }

        /// <summary>
        /// Sends one write message per setting, in this fixed order. The returned value is whatever
        /// the final IsFirstTime write returned.
        /// </summary>
        public bool SaveRegOptions()
        {
            bool bRetVal = true;
            bRetVal = writeToRegistry(writeRegCmd, "CopyOnSave", this.copyOnSave, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "CheckEveryXmin", this.checkEveryXmin, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "CheckDays", this.checkDays, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "CheckTime", this.checkTime, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "RecopyAll", this.recopyAll, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "MaxRevisions", this.maxRevisions, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "UserPrompts", this.userPrompts, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "CommonStuff", this.commonStuff, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "RunOnce", this.runOnce, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "ShowProgress", this.showProgress, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "TargetPath", this.targetPath, RegType.STRING);
            bRetVal = writeToRegistry(writeRegCmd, "TargetUser", this.targetUser, RegType.STRING);
            // The encrypted bytes are written only when both the bytes and the plain-text password
            // are present. Otherwise the stored password is cleared.
            if ((targetPassBytes != null) && (this.targetPassword != String.Empty))
            {
                bRetVal = this.writeToRegistry(this.writeRegCmd, "TargetPassword", this.targetPassBytes, RegType.BINARY);
            }
            else
            {
                targetPassBytes = new byte[0];
                // The setter replaces the empty array assigned just above with crypt.Encrypt of an
                // empty string, so that result is what the next line writes. writeToRegistry pads
                // it to 256 bytes.
                this.TargetPassword = String.Empty;
                bRetVal = this.writeToRegistry(this.writeRegCmd, "TargetPassword", this.targetPassBytes, RegType.BINARY);
            }
            bRetVal = writeToRegistry(writeRegCmd, "FilterFile", this.filterFile, RegType.STRING);
            bRetVal = writeToRegistry(writeRegCmd, "SourceFile", this.sourceFile, RegType.STRING);
            bRetVal = writeToRegistry(writeRegCmd, "LogFilePath", this.logFilePath, RegType.STRING);
            bRetVal = writeToRegistry(writeRegCmd, "CopyInProgress", this.copyInProgress, RegType.DWORD);
            bRetVal = writeToRegistry(writeRegCmd, "IsFirstTime", this.isFirstTime, RegType.DWORD);
            return bRetVal;
        }

        /// <summary>
        /// Loads the defaults first, so any value missing from the key keeps its default. Each
        /// recognised value name then overrides its field, and unknown names are ignored. An
        /// exception stops the loop, so names later in GetValueNames order keep their defaults. If
        /// the key is absent, only the defaults remain.
        /// </summary>
        public void LoadRegOptions()
        {
            initializeSettings();

            RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(subKey, false);
            if (myRegKey != null)
            {
                myValues = myRegKey.GetValueNames();
                try
                {
                    foreach (string value in myValues)
                    {
                        switch (value)
                        {
                            case "CopyOnSave":
                                this.copyOnSave = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "CheckEveryXmin":
                                this.checkEveryXmin = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "CheckDays":
                                this.checkDays = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "CheckTime":
                                this.checkTime = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "RecopyAll":
                                this.recopyAll = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "MaxRevisions":
                                this.MaxRevisions = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "UserPrompts":
                                this.userPrompts = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "CommonStuff":
                                this.commonStuff = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "RunOnce":
                                this.runOnce = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "ShowProgress":
                                this.showProgress = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "TargetPath":
                                this.targetPath = Convert.ToString(myRegKey.GetValue(value));
                                break;
                            case "TargetUser":
                                this.targetUser = Convert.ToString(myRegKey.GetValue(value));
                                break;
                            case "TargetPassword":
                                // The cast needs the value to be stored as binary data. The plain
                                // text is rebuilt from it with crypt.Decrypt.
                                this.targetPassBytes = (byte[])myRegKey.GetValue(value);
                                this.targetPassword = this.crypt.Decrypt(this.targetPassBytes);
                                break;
                            case "FilterFile":
                                this.filterFile = Convert.ToString(myRegKey.GetValue(value));
                                // Keeps the stored folder but forces the file name, with a
                                // case-sensitive check. For example, "C:\A\settings\old.qp"
                                // becomes "C:\A\settings\filter.qp". A value with no backslash
                                // makes Remove(-1) throw, which ends the load through the catch
                                // below.
                                string[] x = filterFile.Split('\\');
                                int len = x.Length - 1;
                                if (x[len] != "filter.qp")
                                {
                                    filterFile = filterFile.Remove(filterFile.LastIndexOf('\\'));
                                    filterFile += @"\filter.qp";
                                }
                                break;
                            case "SourceFile":
                                this.sourceFile = Convert.ToString(myRegKey.GetValue(value));
                                // The same folder-keeping rule as FilterFile, with the file name
                                // forced to source.qp.
                                string[] y = sourceFile.Split('\\');
                                len = y.Length - 1;
                                if (y[len] != "source.qp")
                                {
                                    sourceFile = sourceFile.Remove(sourceFile.LastIndexOf('\\'));
                                    sourceFile += @"\source.qp";
                                }
                                break;
                            case "LogFilePath":
                                this.logFilePath = Convert.ToString(myRegKey.GetValue(value));
                                // The same rule again, with the file name forced to LogFile.txt.
                                string[] z = logFilePath.Split('\\');
                                len = z.Length - 1;
                                if (z[len] != "LogFile.txt")
                                {
                                    logFilePath = logFilePath.Remove(logFilePath.LastIndexOf('\\'));
                                    logFilePath = logFilePath + @"\LogFile.txt";
                                }
                                break;
                            case "CopyInProgress":
                                this.copyInProgress = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "IsFirstTime":
                                this.isFirstTime = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                            case "SecureInstalled":
                                this.secureInstalled = Convert.ToUInt32(myRegKey.GetValue(value));
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    if (debugging == true)
                        MessageBox.Show(e.Message);
                }
                finally
                { 
                   myRegKey.Close();
                }
            }
        }

        /// <summary>
        /// Sends a text command and reshapes the reply. A reply containing "deviceName" is returned
        /// whole, and a single-line reply is returned trimmed. A multi-line reply becomes its first
        /// line, then a newline, then the text after the first '=' in the rest. For example,
        /// "OK\nstatus=true" becomes "OK" + NewLine + "true". A failed call returns "false"
        /// followed by NewLine, and an exception returns plain "false".
        /// </summary>
        public string sendServiceCommand(string Cmd)
        {
            string strResult = string.Empty;
            string val = string.Empty;
            string str = string.Empty;
            string strData = string.Empty;

            try
            {
                strResult = StartListening(Cmd);
                if (strResult != "false")
                {
                    //Strip any empty chars off the String
                    strResult = strResult.Trim(new char[1] { '\0' });
                    if (strResult.Length > 0)
                    {
                       if(strResult.Contains("deviceName"))
                       {
                           return strResult;
                       }

                       if (strResult.Contains("\n"))
                        {
                            strData = strResult.Substring(0, strResult.IndexOf('\n'));
                            str = strResult.Substring(strResult.IndexOf(('\n')) + 1);
                            if (str.Contains("="))
                            {
                                val = str.Substring(str.IndexOf('=') + 1);
                            }
                            // If the remainder has no '=', val is still empty, and the result ends
                            // with the newline.
                            str = val;
                        }
                        else
                            return strResult;
                    }
                }
                else
                    strData = strResult;

            }
            catch
            {
                return "false";
            }
            return (strData + Environment.NewLine + str);
        }

        /// <summary>
        /// Byte-message variant used by writeToRegistry. It returns only the first line of a
        /// multi-line reply, or the whole trimmed reply if there is no newline. So the "S_OK" that
        /// writeToRegistry looks for must appear on that first line.
        /// </summary>
        public string sendServiceCommand(byte[] Cmd)
        {
            string strResult = string.Empty;
            string val = string.Empty;
            string strData = string.Empty;

            try
            {
                strResult = StartListening(Cmd);
                if (strResult != "false")
                {
                    //Strip any empty chars off the String
                    strResult = strResult.Trim(new char[1] { '\0' });
                    if (strResult.Length > 0)
                    {
                        if (strResult.Contains("\n"))
                        {
                            strData = strResult.Substring(0, strResult.IndexOf('\n'));
                            if (strResult.Contains("="))
                            {
                                val = strResult.Substring(strResult.LastIndexOf('=') + 1);
                            }
                        }
                        else
                            return strResult;
                    }
                }
                else
                    strData = strResult;

            }
            catch
            {
                return "false";
            }
            return strData;
        }

        public string StartListening(string Cmd)
        {
            ushort iPortRemote = 27809;
            ushort iPortLocal = 27810;
            string strData = string.Empty;
            string destIP = "127.0.0.1"; //Address to send to

            try
            {
                byte[] mySendBytes = new byte[4096];
                byte[] bMsg = new byte[4096];

                IPAddress remote_ip_address = IPAddress.Parse(destIP);

                // GetBytes returns a new array sized to the command, which replaces the 4096-byte
                // array allocated above.
                mySendBytes = Encoding.Unicode.GetBytes(Cmd);

                int iSendBytes = mySendBytes.Length;

                int srcInt = 0;

                if (!this.localListenPort.InitPort(iPortLocal, remote_ip_address))
                {
                    return "false";
                }
                else
                {
                    if (!this.localListenPort.mySentTo(ref mySendBytes, iSendBytes, remote_ip_address, iPortRemote))
                    {
                        return "false";
                    }
                    else
                    {
                        // For the "upnpDevices" command, a flag is set on the port object before
                        // the receive step.
                        if (Cmd.CompareTo("upnpDevices") == 0)
                            this.localListenPort.isUPNPGetDevCmd = true;

                        if (!localListenPort.ReceiveFrom(ref bMsg, ref srcInt, remote_ip_address, iPortLocal))
                        {
                            return "false";
                        }
                        else
                        {
                            // The entire buffer is decoded, whatever the reply length, so callers
                            // must trim the trailing NULs.
                            strData = Encoding.Unicode.GetString(bMsg);
                        }
                    }
                }
            }
            catch
            {
                return "false";
            }
            finally
            {
                this.localListenPort.ClosePort();
            }
            return strData;
        }

        /// <summary>
        /// The same exchange as the string overload, but it sends the caller's bytes unchanged and
        /// sets no command flag.
        /// </summary>
        private string StartListening(byte[] Cmd)
        {
            ushort iPortRemote = 27809;
            ushort iPortLocal = 27810;
            string strData = string.Empty;
            string destIP = "127.0.0.1"; //Address to send to

            try
            {
                byte[] mySendBytes = Cmd;
                byte[] bMsg = new byte[4096];

                IPAddress remote_ip_address = IPAddress.Parse(destIP);

                int iSendBytes = mySendBytes.Length;

                int srcInt = 0;

                if (!this.localListenPort.InitPort(iPortLocal, remote_ip_address))
                {
                    return "false";
                }
                else
                {
                    if (!this.localListenPort.mySentTo(ref mySendBytes, iSendBytes, remote_ip_address, iPortRemote))
                    {
                        return "false";
                    }
                    else
                    {
                        if (!localListenPort.ReceiveFrom(ref bMsg, ref srcInt, remote_ip_address, iPortLocal))
                        {
                            return "false";
                        }
                        else
                        {
                            strData = Encoding.Unicode.GetString(bMsg);
                        }
                    }
                }
            }
            catch
            {
                return "false";
            }
            finally
            {
                this.localListenPort.ClosePort();
            }
            return strData;
        }

        /// <summary>
        /// Plain in-memory property. The value reaches the registry only through SaveRegOptions.
        /// </summary>
        public uint CopyOnSave
        {
            get { return this.copyOnSave; }
            set { copyOnSave = value; }
        }

        public uint CheckEveryXmin
        {
            get { return this.checkEveryXmin; }
            set { checkEveryXmin = value; }
        }

        public uint CheckDays
        {
            get { return this.checkDays; }
            set { checkDays = value; }
        }

        public uint CheckTime
        {
            get { return this.checkTime; }
            set { checkTime = value; }
        }

        public uint RecopyAll
        {
            get { return this.recopyAll; }
            set { recopyAll = value; }
        }

        /// <summary>
        /// Builds a write message in three parts. First comes the UTF-16 text of cmd, then NUL,
        /// valuename and NUL. Then a 6-byte header: a 2-byte type code and 4 length bytes. Last
        /// comes the data. The method returns true only if the reply contains "S_OK". For example,
        /// WriteRegistry with RunOnce as a DWORD has 22 characters of text, which is 44 bytes, plus
        /// 6 header bytes and 4 data bytes, for a 54-byte message.
        /// </summary>
        public bool writeToRegistry(string cmd, string valuename, object valuedata, RegType valuetype)
        {
            ushort usType = 0;
            int iStrLength = 0;
            byte[] type = new byte[0];
            // Holds the header and the data. Because data starts at offset 6, string data may be
            // at most 1042 bytes, which is 521 characters. Anything longer throws
            // IndexOutOfRangeException, and this method does not catch it.
            byte[] valueparmBytes = new byte[1048];
            byte[] valLength = new byte[0];
            byte[] valueData = new byte[0];
            switch (valuetype)
            {
                case RegType.DWORD:
                    usType = 1;
                    iStrLength = 4;
                    type = System.BitConverter.GetBytes(usType);
                    valLength = System.BitConverter.GetBytes(iStrLength);

                    uint dwValueData = Convert.ToUInt32(valuedata);
                    valueData = System.BitConverter.GetBytes(dwValueData);

                    
                    // Bytes 0 and 1 get the type code in BitConverter byte order. Bytes 2 to 5 get
                    // the four length bytes in the order assigned here, and the same placement is
                    // repeated in each case.
                    valueparmBytes[1] = type[1];
                    valueparmBytes[0] = Convert.ToByte(type[0]);
                    valueparmBytes[2] = valLength[1];
                    valueparmBytes[3] = valLength[2];
                    valueparmBytes[5] = valLength[3];
                    valueparmBytes[4] = Convert.ToByte(valLength[0]);

                    for (int i = 0; i < valueData.Length; i++)
                    {
                        valueparmBytes[i + 6] = valueData[i];
                    }
                    break;
                case RegType.STRING:
                    string sValueData = (string)valuedata;
                    usType = 2;
                    iStrLength = 0;
                    type = System.BitConverter.GetBytes(usType);
                    // Encoded without a terminator, and the length field counts bytes, not
                    // characters. For example, "C:\x" gives 8.
                    valueData = System.Text.Encoding.Unicode.GetBytes(sValueData);
                    iStrLength = valueData.Length;

                    valLength = System.BitConverter.GetBytes(iStrLength);

                    valueparmBytes[1] = type[1];
                    valueparmBytes[0] = Convert.ToByte(type[0]);
                    valueparmBytes[2] = valLength[1];
                    valueparmBytes[3] = valLength[2];
                    valueparmBytes[5] = valLength[3];
                    valueparmBytes[4] = Convert.ToByte(valLength[0]);

                    for (int i = 0; i < valueData.Length; i++)
                        valueparmBytes[i + 6] = valueData[i];
                    break;
                case RegType.BINARY:
                    byte[] bValueData = (byte[])valuedata;
                    usType = 3;
                    // Binary data always takes a fixed 256 bytes. Shorter input is zero-padded,
                    // and input over 256 bytes throws while it is copied.
                    iStrLength = 256;
                    type = System.BitConverter.GetBytes(usType);

                    valLength = System.BitConverter.GetBytes(iStrLength);
                    valueData = new byte[iStrLength];
                    for (int i = 0; i < bValueData.Length; i++)
                        valueData[i] = bValueData[i];

                    valueparmBytes[1] = type[1];
                    valueparmBytes[0] = Convert.ToByte(type[0]);
                    valueparmBytes[2] = valLength[1];
                    valueparmBytes[3] = valLength[2];
                    valueparmBytes[5] = valLength[3];
                    valueparmBytes[4] = Convert.ToByte(valLength[0]);

                    for (int i = 0; i < 256; i++)
                        valueparmBytes[i + 6] = valueData[i];

                    break;
            }
            string rest = cmd + "\0" + valuename + "\0";
            byte[] valueValueBytes = System.Text.Encoding.Unicode.GetBytes(rest);
            // Total size is the text bytes plus the data length plus the 6 header bytes. Any part
            // of the 1048-byte buffer beyond this is never sent.
            int length = Convert.ToInt32(valueValueBytes.Length + iStrLength + 6);
            byte[] value = new byte[length];

            int j = 0;
            for (j = 0; j < valueValueBytes.Length; j++)
                value[j] = valueValueBytes[j];

            // Copies the header and data right after the text bytes, and stops once the message
            // array is full.
            for (int i = 0; i < value.Length - 1; i++)
            {
                if ((i + j) >= value.Length)
                    break;
                value[i + j] = valueparmBytes[i];
            }

            // Goes through the byte overload, so only the reply's first line, or its whole
            // single-line text, is searched for S_OK.
            string str = this.sendServiceCommand(value);
            if (str.Contains("S_OK"))
                return true;
            else
                return false;
        }

        public uint MaxRevisions
        {
            get { return this.maxRevisions; }
            set { maxRevisions = value; }
        }

        /// <summary>
        /// The getter re-reads the registry on each call. Convert.ToUInt32 turns a missing value,
        /// which reads as null, into 0. If the key is absent, the cached field is returned. The
        /// setter writes at once through the service and ignores the write result.
        /// </summary>
        public uint UserPrompts
        {
            get
            {
                RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(subKey, false);
                if (myRegKey != null)
                {
                    try
                    {
                        userPrompts = Convert.ToUInt32(myRegKey.GetValue("UserPrompts"));
                    }
                    catch (Exception e)
                    {
                        if(debugging == true)
                            MessageBox.Show(e.Message);
                    }
                    finally
                    { 
                       myRegKey.Close();
                    }
                }
                return this.userPrompts;
            }
            set
            {
                userPrompts = value; 
                this.writeToRegistry(this.writeRegCmd, "UserPrompts", this.userPrompts, RegType.DWORD); 
            }
        }

        public uint CommonStuff
        {
            get { return this.commonStuff; }
            set { commonStuff = value; }
        }

        /// <summary>
        /// Same read-through pattern. Only UnauthorizedAccessException is caught, and its message
        /// is always shown. Other exceptions leave the getter.
        /// </summary>
        public uint RunOnce
        {
            get 
            {
                RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(subKey, false);
                if (myRegKey != null)
                {
                    try
                    {
                        runOnce = Convert.ToUInt32(myRegKey.GetValue("RunOnce"));
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        MessageBox.Show(e.Message);
                    }
                    finally
                    { 
                       myRegKey.Close();
                    }
                }
                return this.runOnce; 
            }
            set 
            { 
                this.runOnce = value;
                this.writeToRegistry(this.writeRegCmd, "RunOnce", this.runOnce, RegType.DWORD);
            }
        }

        /// <summary>
        /// Same pattern as RunOnce. A missing value reads as 0, and the setter writes at once
        /// through the service.
        /// </summary>
        public uint ShowProgress
        {
            get 
            {
                RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(subKey, false);
                if (myRegKey != null)
                {
                    try
                    {
                        showProgress = Convert.ToUInt32(myRegKey.GetValue("ShowProgress"));
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        MessageBox.Show(e.Message);
                    }
                    finally
                    { 
                       myRegKey.Close();
                    }
                }

                return this.showProgress; 
            }
            set 
            { 
                this.showProgress = value;
                this.writeToRegistry(this.writeRegCmd, "ShowProgress", this.showProgress, RegType.DWORD);
            }
        }

        public string TargetPath
        {
            get { return this.targetPath; }
            set { targetPath = value; }
        }

        public string TargetUser
        {
            get { return this.targetUser; }
            set { targetUser = value; }
        }

        /// <summary>
        /// The getter decrypts targetPassBytes on each call instead of returning the stored text.
        /// It returns empty when the plain text is null or empty. Setting null clears the bytes but
        /// leaves the plain text as it was.
        /// </summary>
        public string TargetPassword
        {
            get
            {
                if ((this.targetPassword != null) && (this.targetPassword != string.Empty))
                    return this.crypt.Decrypt(this.targetPassBytes);
                else
                    return String.Empty;
            }

            set
            {
                if (value != null)
                {
                    this.targetPassBytes = this.crypt.Encrypt(value);
                    this.targetPassword = value;
                }
                else
                {
                    this.targetPassBytes = new byte[0];
                }
            }
        }

        public string FilterFile
        {
            get { return this.filterFile; }
            set { this.filterFile = value; }
        }

        public string SourceFile
        {
            get { return this.sourceFile; }
            set { sourceFile = value; }
        }

        public string LogFilePath
        {
            get { return this.logFilePath; }
            set { logFilePath = value; }
        }

        /// <summary>
        /// Backs the IsFirstTime value. A change here is stored only when SaveRegOptions runs.
        /// </summary>
        public uint FirstTime
        {
            get { return this.isFirstTime; }
            set { isFirstTime = value; }
        }

        /// <summary>
        /// The getter re-reads SecureInstalled from the registry, falling back to the cached field
        /// if the key is absent. The setter writes through the service at once. reInstallService
        /// relies on this setter to reset the value to 0.
        /// </summary>
        public uint SecureInstalled
        {
            get
            {
                RegistryKey myRegKey = Registry.LocalMachine.OpenSubKey(subKey, false);
                if (myRegKey != null)
                {
                    try
                    {
                        secureInstalled = Convert.ToUInt32(myRegKey.GetValue("SecureInstalled"));
                    }
                    catch (Exception e)
                    {
                        if (debugging == true)
                            MessageBox.Show(e.Message);
                    }
                    finally
                    { 
                       myRegKey.Close();
                    }
                }
                return this.secureInstalled;
            }
            set
            {
                secureInstalled = value;
                this.writeToRegistry(this.writeRegCmd, "SecureInstalled", this.secureInstalled, RegType.DWORD);
            }
        }
    }
}
