// Host stand-in for System.ServiceProcess.ServiceController (Mono's throws
// NotImplementedException). The service runs under mono-service: it is Running while the lock
// file (DISKMGT_SERVICE_LOCK) names a live process, and Start launches
// "mono-service -l:<lock> -d:<dir> <DISKMGT_SERVICE_EXE>" with MONO_IOMAP=all.
namespace System.ServiceProcess
{
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending,
        StopPending,
        Running,
        ContinuePending,
        PausePending,
        Paused
    }

    public class TimeoutException : Exception
    {
        public TimeoutException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Every instance reads the same lock file whatever name it was given, so the name appears only
    /// in messages. The real class looks the service up by name through the service control
    /// manager.
    /// </summary>
    public class ServiceController
    {
        private readonly string serviceName;

        public ServiceController(string name)
        {
            serviceName = name;
            Refresh();
        }

        public ServiceControllerStatus Status { get; private set; }

        private static string LockFile
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DISKMGT_SERVICE_LOCK");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "DiskManagementService.lock") : path;
            }
        }

        public void Refresh()
        {
            // Only Running or Stopped is ever reported. The real class can also report the pending
            // and paused states.
            Status = LockedProcessAlive() ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
        }

        public void Start()
        {
            string exe = Environment.GetEnvironmentVariable("DISKMGT_SERVICE_EXE");
            if (string.IsNullOrEmpty(exe) || !File.Exists(exe))
            {
                throw new InvalidOperationException(string.Format("Cannot start service {0}: DISKMGT_SERVICE_EXE names no file.", serviceName));
            }

            if (LockedProcessAlive())
            {
                throw new InvalidOperationException(string.Format("Service {0} is already running.", serviceName));
            }

            // A stale lock file makes mono-service exit silently.
            if (File.Exists(LockFile))
            {
                File.Delete(LockFile);
            }

            exe = Path.GetFullPath(exe);
            ProcessStartInfo info = new ProcessStartInfo("mono-service",
                string.Format("-l:\"{0}\" -d:\"{1}\" \"{2}\"", LockFile, Path.GetDirectoryName(exe), exe));
            info.UseShellExecute = false;
            // Child processes inherit this process's environment (the stand-in variables).
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            try
            {
                Process.Start(info);
            }
            catch (ComponentModel.Win32Exception e)
            {
                throw new InvalidOperationException(e.Message, e);
            }
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            Refresh();
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow >= deadline)
                {
                    throw new TimeoutException(string.Format("Service {0} did not reach {1}.", serviceName, desiredStatus));
                }

                Thread.Sleep(250);
                Refresh();
            }
        }

        private static bool LockedProcessAlive()
        {
            int pid;
            try
            {
                if (!File.Exists(LockFile) || !int.TryParse(File.ReadAllText(LockFile).Trim(), out pid))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return false;
            }

            try
            {
                return !Process.GetProcessById(pid).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
