// Stand-in for the members of System.ServiceProcess that QuikProtect calls (Settings.cs), which
// Mono does not implement. It knows one service, QPCopyEngine, whose program is the stand-in
// copy engine QPCopyEngine.exe beside this assembly: the service is installed when that file is
// there and runs while that program runs (its pid file names a live QPCopyEngine process).
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        Running = 4
    }

    public class ServiceController
    {
        // CodeBase, not Location: a test runner may run a shadow copy of this assembly.
        internal static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(ServiceController).Assembly.CodeBase).LocalPath);
        static readonly string program = Path.Combine(Folder, "QPCopyEngine.exe");
        static readonly string pidFile = Path.Combine(Folder, "QPCopyEngine.pid");
        private ServiceControllerStatus? status;

        public ServiceController(string name)
        {
            if (name != "QPCopyEngine")
                throw new InvalidOperationException("Service " + name + " was not found on computer '.'.");
            ServiceName = name;
        }

        public string ServiceName { get; }

        public static ServiceController[] GetServices()
        {
            return File.Exists(program) ? new[] { new ServiceController("QPCopyEngine") } : new ServiceController[0];
        }

        /// <summary>
        /// Read once and kept until Refresh, as the real one does.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                if (status == null)
                    status = RunningId() != 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                return status.Value;
            }
        }

        /// <summary>
        /// The id of the running engine, or 0.
        /// </summary>
        internal static int RunningId()
        {
            try
            {
                int id = int.Parse(File.ReadAllText(pidFile));
                return File.ReadAllText("/proc/" + id + "/cmdline").Contains("QPCopyEngine.exe") ? id : 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Launches the engine with mono, as the service manager would start the service.
        /// </summary>
        public void Start()
        {
            File.Delete(pidFile);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + program + "\"");
            info.UseShellExecute = false;
            // The service reads the window's Windows paths.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process.Start(info).Dispose();
        }

        public void Stop()
        {
            int id = RunningId();
            if (id != 0)
            {
                using (Process p = Process.GetProcessById(id))
                {
                    p.Kill();
                    p.WaitForExit(5000);
                }
            }
            File.Delete(pidFile);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus)
        {
            Refresh();
            while (Status != desiredStatus)
            {
                Thread.Sleep(250);
                Refresh();
            }
        }

        public void Refresh()
        {
            status = null;
        }

        public void Close()
        {
        }
    }
}
