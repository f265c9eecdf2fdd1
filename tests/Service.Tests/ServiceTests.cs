/*
 * Checks what a remote client reads about the four sample disks and the settings the service
 * writes at start, using the same shared fixture as the job tests. MonoServiceTests instead runs
 * the built service under mono-service as a child process with its own copy of the sample,
 * connects to it over IPC, and starts a second instance that must fail its setup on the taken port
 * while the first keeps serving. Each service is stopped by sending SIGTERM to the pid in its lock
 * file, and the test waits for the lock file and the IPC socket to vanish.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Ipc;
using JalraNo.DiskMgt.Service.Disks;
using JalraNo.DiskMgt.Service.Settings;
using Microsoft.HomeServer.Controls.QSM;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// Shares the one in-process service with ServiceJobTests, and Reset runs before each test here
    /// as well.
    /// </summary>
    [Collection("service")]
    public class ServiceTests
    {
        private readonly ServiceFixture service;

        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
            service.Reset();
        }

        [Fact]
        public void ARemoteClientGetsEverySampleDiskWithWhatTheQsmAndWmiStandInsGive()
        {
            var disks = service.Remote.GetDisks().ToDictionary(d => d.Name);
            Assert.Equal(new[] { "Disk 1", "Disk 2", "Disk 3", "Disk 4" }, disks.Keys.OrderBy(k => k));
            // The disks arrive by value, not as transparent proxies, so reading their properties
            // makes no further remote call.
            Assert.All(disks.Values, d => Assert.False(RemotingServices.IsTransparentProxy(d)));

            IDisk system = disks["Disk 1"];
            Assert.Equal((DiskRole.SYSTEM, "IDE", 0, @"\\.\PHYSICALDRIVE0"), (system.Role, system.Interface, system.PhysicalDiskId, system.DeviceId));
            Assert.Equal(("0:0:0:0 (Standard Dual Channel PCI IDE Controller)", "WD-WCAS00000001"), (system.IDiskPath.Name, system.SerialNumber));
            Assert.Equal(new[] { @"C:\", @"D:\" }, system.VolumeMountPoints);
            // Capacity is used plus free, 120034123776 + 380073738240 = 500107862016; the VSS size
            // is reported apart from both.
            Assert.Equal((500107862016L, 120034123776L, 380073738240L, 2147483648L, 38), (system.Capacity, system.Used, system.Free, system.Vss, system.Temperature));
            // The used-space history is keyed by mount point and then by UTC time.
            Assert.Equal(26500000L, system.VolumeUsedHistory[@"D:\"][new DateTime(2026, 12, 8, 0, 0, 0, DateTimeKind.Utc)]);

            IDisk pool = disks["Disk 2"];
            Assert.Equal((DiskRole.REDUNDANCY, "SCSI", 1, "1:0:1:0 (Intel(R) ICH9R SATA AHCI Controller)", "9VP00002"), (pool.Role, pool.Interface, pool.PhysicalDiskId, pool.IDiskPath.Name, pool.SerialNumber));
            // For the pool disk, too, used plus free gives the capacity: 400081954406 +
            // 600122931610 = 1000204886016.
            Assert.Equal((1000204886016L, 400081954406L, 600122931610L, 41), (pool.Capacity, pool.Used, pool.Free, pool.Temperature));
            Assert.Equal(new[] { @"E:\" }, pool.VolumeMountPoints);

            IDisk backup = disks["Disk 3"];
            Assert.Equal((DiskRole.BACKUP, true, "1:0:2:0", @"F:\"), (backup.Role, backup.IsUsedByBackupDatabase, backup.IDiskPath.Path, backup.VolumeMountPoints.Single()));

            IDisk usb = disks["Disk 4"];
            // The USB disk has no role, is marked external, and its path reads "External".
            Assert.Equal((DiskRole.UNKNOWN, "USB", 3, true, "External"), (usb.Role, usb.Interface, usb.PhysicalDiskId, usb.IsExternal, usb.IDiskPath.Path));
            Assert.Equal(("Standard Enhanced PCI to USB Host Controller (6f1c2a10)", @"G:\"), (usb.IDiskPath.Name, usb.VolumeMountPoints.Single()));
            Assert.Equal(@"USBSTOR\DISK&VEN_WD&PROD_ELEMENTS_1023&REV_1043\57442D575841303030303034&0", usb.PnpDeviceId);
            // Space comes from the volumes of a present disk, also of one outside the pool.
            Assert.Equal((320070483968L, 320070483968L - 210453397504L, 210453397504L), (usb.Capacity, usb.Used, usb.Free));
        }

        [Fact]
        public void TheServiceWritesDefaultSettingsWhenItFindsNone()
        {
            // SettingsWrittenAtStart was read before any Reset rewrote the settings file, so these
            // are the values the service wrote itself.
            File.WriteAllText(Path.Combine(service.Root, "start.xml"), service.SettingsWrittenAtStart);
            ServiceSettings s = Serialize<ServiceSettings>.FromXml(Path.Combine(service.Root, "start.xml"));
            Assert.Equal((TraceLevel.Error, 45, 45, 10, 90, 45, 30), (s.TraceLevel, s.RefreshIntervalQsm, s.RefreshIntervalSmart, s.RefreshIntervalActivity, s.RefreshIntervalSize, s.RefreshIntervalDriveLetter, s.LogDiskInterval));
            Assert.Equal((true, true, false, false, false), (s.EnableTimerSmart, s.EnableTimerActivity, s.LogDiskActivity, s.LogDiskTemperature, s.LogDiskUsage));
        }
    }

    /// <summary>
    /// The README's start command: mono-service runs ServiceStarter.Main, and SIGTERM to the pid
    /// in the lock file stops the service, which closes its IPC socket.
    /// </summary>
    [Collection("mono-service")]
    public class MonoServiceTests
    {
        [Fact]
        public void MonoServiceServesTheDisksUntilItIsStopped()
        {
            // A fresh folder holds the lock files, the copy of the sample and the application
            // folder of this run.
            string root = Path.Combine(Path.GetTempPath(), "diskmgt-mono-service-" + Guid.NewGuid().ToString("N"));
            string lockFile = Path.Combine(root, "diskmgt.lock");
            // The IPC socket file that WaitForFreePort polls; it exists while a service holds the
            // port.
            string socket = Path.Combine(Path.GetTempPath(), "JalraNo.DiskManagement");
            // -l names the lock file that receives the pid, and -d sets the working directory.
            ProcessStartInfo start = new ProcessStartInfo("mono-service", string.Format("-l:{0} -d:{1} {2}", lockFile, root, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalraNo.DiskMgt.Service.exe"))) { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["DISKMGT_SERVER_XML"] = Path.Combine(root, "server.xml");
            start.EnvironmentVariables["DISKMGT_APPFOLDER_ROOT"] = root;
            Directory.CreateDirectory(root);
            try
            {
                File.Copy(ServiceFixture.Sample(), Path.Combine(root, "server.xml"));
                ServiceFixture.WaitForFreePort();
                // The launched process exits while the service keeps running, which is why the
                // client can connect after WaitForExit.
                Process.Start(start).WaitForExit();
                IpcChannel client = IpcChannelHelper.CreateClientIpcChannel();
                try
                {
                    IDiskManagementService remote = (IDiskManagementService)Activator.GetObject(typeof(IDiskManagementService), "ipc://JalraNo.DiskManagement/DiskManager");
                    ServiceFixture.WaitUntil(() => remote.GetDisks().Count == 4);
                    Assert.Equal(4, remote.GetDisks().Select(d => d.PnpDeviceId).Distinct().Count());

                    // A second start finds the port taken and fails its setup; it still stops on SIGTERM.
                    string second = Path.Combine(root, "second");
                    // The second instance gets its own lock file and application folder, so its
                    // log and pid stay apart from the first.
                    start.Arguments = string.Format("-l:{0}.lock -d:{1} {2}", second, root, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalraNo.DiskMgt.Service.exe"));
                    start.EnvironmentVariables["DISKMGT_APPFOLDER_ROOT"] = second;
                    Process.Start(start).WaitForExit();
                    // The log is searched in all subfolders, and Single requires that exactly one
                    // exists.
                    ServiceFixture.WaitUntil(() => File.ReadAllText(Directory.GetFiles(second, "Service.*.log", SearchOption.AllDirectories).Single()).Contains("failed to initialize"));
                    Process.Start("kill", "-TERM " + File.ReadAllText(second + ".lock").Trim()).WaitForExit();
                    // The lock file disappearing shows that the second instance has stopped; the
                    // first must still serve all four disks.
                    ServiceFixture.WaitUntil(() => !File.Exists(second + ".lock"));
                    Assert.Equal(4, remote.GetDisks().Count);
                }
                finally
                {
                    ChannelServices.UnregisterChannel(client);
                    // Stops the first service even when an assertion failed, but only if its lock
                    // file is still there.
                    if (File.Exists(lockFile)) Process.Start("kill", "-TERM " + File.ReadAllText(lockFile).Trim()).WaitForExit();
                }

                // Waiting for the socket to vanish frees the port for a later run, which
                // WaitForFreePort would otherwise wait on.
                ServiceFixture.WaitUntil(() => !File.Exists(lockFile) && !File.Exists(socket));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
