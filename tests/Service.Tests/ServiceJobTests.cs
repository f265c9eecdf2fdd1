/*
 * Runs each job of the service that ServiceFixture starts in this process, calling it over IPC
 * through the fixture's remote proxy. A test usually shortens one timer interval through Reset,
 * edits the server description under the service, and then waits for the matching notification on
 * an observer or for the changed value in GetDisks. Silent edits keep the file's write time, so
 * only the timers see them, while plain edits also reach the change notifications. Observers are
 * drained with Take after each step, so every assertion sees only what that step caused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Ipc;
using JalraNo.DiskMgt.Service.Disks;
using JalraNo.DiskMgt.Service.Settings;
using Microsoft.HomeServer.SDK.Interop.v1;
using qsmif;
using Xunit;
using static Service.Tests.ServiceFixture;

namespace Service.Tests
{
    /// <summary>
    /// Each job of the running service, called over IPC by a remote client; the server
    /// description is changed under it where a job reacts to the server.
    /// </summary>
    [Collection("service")]
    public class ServiceJobTests
    {
        /// <summary>
        /// The qsmIds of the sample's second, third and fourth disks, used to match notifications
        /// by disk even where the edit under test changes the disk's name or other values.
        /// </summary>
        private static readonly Guid Pool = new Guid("6f1c2a10-0b0e-4f55-9a36-1d2e3f4a5b02");
        private static readonly Guid Backup = new Guid("6f1c2a10-0b0e-4f55-9a36-1d2e3f4a5b03");
        private static readonly Guid Usb = new Guid("6f1c2a10-0b0e-4f55-9a36-1d2e3f4a5b04");
        private readonly ServiceFixture service;

        /// <summary>
        /// xUnit builds a new instance for each test, so Reset runs before every test: the sample
        /// server description, no saved names, default settings and a rebuilt list of four disks.
        /// </summary>
        public ServiceJobTests(ServiceFixture service)
        {
            this.service = service;
            service.Reset();
        }

        [Fact]
        public void ADisplayNameIsSavedByPnpIdAndDroppedWhenSetBackToThePoolName()
        {
            // Subscribe has already drained the notifications sent on adding the observer, so the
            // next Take holds only what the rename caused.
            Observer o = service.Subscribe();
            IDisk pool = service.Disk("Disk 2");
            service.Remote.ChangeDiskDisplayName(pool, "Media");
            Assert.Equal("Media", o.Take().Single(n => n.Type == NotificationType.Updated).Disk.NameDisplay);
            Assert.Equal("Media", service.Disk("Disk 2").NameDisplay);
            // The rename is saved as a single entry keyed by the disk's PnP device id, not by its
            // name.
            DiskName saved = Serialize<List<DiskName>>.FromXml(service.NamesFile).Single();
            Assert.Equal(("Media", pool.PnpDeviceId), (saved.Name, saved.PNPDeviceID));

            // Setting the display name back to the disk's own name removes the saved entry instead
            // of storing a second one.
            service.Remote.ChangeDiskDisplayName(pool, "Disk 2");
            Assert.Empty(Serialize<List<DiskName>>.FromXml(service.NamesFile));
            Assert.Equal("Disk 2", service.Disk("Disk 2").NameDisplay);
        }

        [Fact]
        public void AnOperationIsSetByTheConsoleAndReadFromTheLocationNameUntilTheStatusChanges()
        {
            Observer o = service.Subscribe();
            // The operation reaches the observer as exactly one notification, and the list on the
            // service keeps it.
            service.Remote.ChangeDiskOperation(service.Disk("Disk 2"), DiskOperation.Remove);
            Assert.Equal(DiskOperation.Remove, o.Take().Single().Disk.Operation);
            Assert.Equal(DiskOperation.Remove, service.Disk("Disk 2").Operation);

            // Not silent, and the prefix before " - " names the operation; a drive built from this
            // description reads Add from it.
            service.Edit(s => Disk(s, 3).SetAttributeValue("locationDisplayName", "Add (Disk Management) - Shelf"));
            // Index 2 is the third disk; this drive is built directly from the description,
            // outside the running service.
            DiskDrive created = DiskManager.CreateDiskDriveFromIDiskInfo(new WHSInfoClass().GetDiskInfo()[2]);
            // The SMART values are there from creation.
            Assert.Equal((DiskOperation.Add, 36), (created.Operation, created.Temperature));
            // The status change is what ends the operation: after UpdateDiskQsm the drive's
            // operation is None and the server's location name is left as just "Shelf".
            service.Edit(s => Disk(s, 3).SetAttributeValue("status", "NOT_PRESENT"), true);
            DiskManager.UpdateDiskQsm(created);
            Assert.Equal(DiskOperation.None, created.Operation);
            Assert.Equal("Shelf", new WHSInfoClass().GetDiskInfo()[2].LocationDisplayName);
        }

        [Fact]
        public void ObserversHearOfEveryDiskAndADeadOneIsDropped()
        {
            // Removing and adding the observer again brings one Added notification for each of the
            // four disks.
            Observer o = service.Subscribe();
            service.Remote.RemoveObserver(o);
            service.Remote.AddObserver(o);
            Assert.Equal(Types(NotificationType.Added), o.Take().Select(n => n.Type));
            Assert.True(service.Remote.ObserverSubscribed(o));
            // Adding an observer that is already subscribed replays the list as four Removed and
            // then four Added notifications, and it stays subscribed until removed.
            service.Remote.AddObserver(o);
            Assert.Equal(Types(NotificationType.Removed).Concat(Types(NotificationType.Added)), o.Take().Select(n => n.Type));
            service.Remote.RemoveObserver(o);
            Assert.False(service.Remote.ObserverSubscribed(o));

            // An observer fails once its domain is gone, as a closed console would.
            AppDomain console = AppDomain.CreateDomain("console", null, AppDomain.CurrentDomain.SetupInformation);
            // ObserverCount reads the monitor's private observer collection by reflection, so this
            // count includes the new observer.
            service.Remote.AddObserver(NewObserver(console));
            int count = service.ObserverCount;
            AppDomain.Unload(console);
            // Any change that notifies observers serves here; the call to the unloaded domain
            // fails and the service drops that observer, so the count falls by one.
            service.Remote.ChangeDiskOperation(service.Disk("Disk 1"), DiskOperation.None);
            Assert.Equal(count - 1, service.ObserverCount);
        }

        [Fact]
        public void ForceRefreshRereadsSettingsAndNamesAndFillsTheListAgain()
        {
            Observer o = service.Subscribe();
            // Both files are written behind the service's back; only ForceRefresh makes it read
            // them, and the rebuild is sent as four Removed and then four Added notifications.
            Serialize<ServiceSettings>.ToXml(new ServiceSettings { RefreshIntervalSmart = 77 }, service.SettingsFile);
            Serialize<List<DiskName>>.ToXml(new List<DiskName> { new DiskName("Boot", service.Disk("Disk 1").PnpDeviceId) }, service.NamesFile);
            service.Remote.ForceRefresh();
            Assert.Equal(Types(NotificationType.Removed).Concat(Types(NotificationType.Added)), o.Take().Select(n => n.Type));
            Assert.Equal(77, service.Remote.RefreshIntervalSmart);
            Assert.Equal("Boot", service.Disk("Disk 1").NameDisplay);
        }

        [Fact]
        public void SettingsKeepTheirFloorsAreSavedAndSwitchingSmartOrActivityOffZeroesThem()
        {
            IDiskManagementService remote = service.Remote;
            // Values below a floor are raised to it: status 3 to 5, SMART 1 to 10, activity 0 to
            // 1, drive letter 1 to 5, while 60 for size is kept, both in the saved file and in
            // what the service returns.
            remote.RefreshIntervalStatus = 3;
            remote.RefreshIntervalSmart = 1;
            remote.RefreshIntervalActivity = 0;
            remote.RefreshIntervalSize = 60;
            remote.RefreshIntervalDriveLetter = 1;
            ServiceSettings saved = Serialize<ServiceSettings>.FromXml(service.SettingsFile);
            Assert.Equal((5, 10, 1, 60, 5), (saved.RefreshIntervalQsm, saved.RefreshIntervalSmart, saved.RefreshIntervalActivity, saved.RefreshIntervalSize, saved.RefreshIntervalDriveLetter));
            Assert.Equal((5, 10, 1, 60, 5), (remote.RefreshIntervalStatus, remote.RefreshIntervalSmart, remote.RefreshIntervalActivity, remote.RefreshIntervalSize, remote.RefreshIntervalDriveLetter));

            Observer o = service.Subscribe();
            remote.EnableTimerSmart = false;
            // Each notification is mapped to its type only when the disk shows temperature 0 and
            // no failure, and to Added otherwise, so four Updated proves every disk was zeroed.
            Assert.Equal(Types(NotificationType.Updated), o.Take().Select(n => n.Disk.Temperature == 0 && !n.Disk.IsFailing ? n.Type : NotificationType.Added));
            Assert.Equal(0, service.Disk("Disk 2").Temperature);
            remote.EnableTimerSmart = true;
            // Switching SMART back on reads the values again at once, with no wait: 41 for this
            // disk in the sample.
            Assert.Equal(41, service.Disk("Disk 2").Temperature);
            // Drains the notifications from switching SMART on, so the count below covers only the
            // activity switch.
            o.Take();
            remote.EnableTimerActivity = false;
            Assert.Equal(4, o.Take().Count(n => n.Type == NotificationType.Updated && n.Disk.DiskActivityBytesPerSecond == 0));
            // The switches are saved in the settings file as well.
            Assert.Equal((true, false), (Serialize<ServiceSettings>.FromXml(service.SettingsFile).EnableTimerSmart, Serialize<ServiceSettings>.FromXml(service.SettingsFile).EnableTimerActivity));
        }

        [Fact]
        public void TheQsmTimerFollowsStatusSpaceAndDisksThatGoAndCome()
        {
            // A one-second status timer, so the silent edits below are picked up within the wait.
            service.Reset(s => s.RefreshIntervalQsm = 1);
            Observer o = service.Subscribe();
            Guid replaced = Guid.NewGuid();
            service.Edit(
                s =>
                {
                    // Three changes in one edit: more used space on the first disk, a new qsmId
                    // for the second, and the third disk gone with a volume that now reports 1000
                    // free.
                    Disk(s, 1).SetAttributeValue("used", 130000000000);
                    Disk(s, 2).SetAttributeValue("qsmId", replaced);
                    Disk(s, 3).SetAttributeValue("status", "NOT_PRESENT");
                    Disk(s, 3).Element("volume").SetAttributeValue("free", 1000);
                },
                true);
            WaitUntil(() =>
            {
                Dictionary<string, IDisk> d = service.Remote.GetDisks().ToDictionary(x => x.Name);
                return d["Disk 1"].Used == 130000000000 && d["Disk 2"].QsmId == replaced && d["Disk 3"].Status == QSM_OBJECT_STATUS.NOT_PRESENT;
            });
            Dictionary<string, IDisk> disks = service.Remote.GetDisks().ToDictionary(x => x.Name);
            // A missing disk keeps the pool's space, not its volumes'; a new disk has its SMART values.
            Assert.Equal((1000204886016L, 750153664512L, 41), (disks["Disk 3"].Capacity, disks["Disk 3"].Free, disks["Disk 2"].Temperature));
            List<Notification> seen = o.Take();
            // A changed qsmId counts as a different disk: the old pool id is removed and the new
            // id is added.
            Assert.Contains(seen, n => n.Type == NotificationType.Removed && n.Disk.QsmId == Pool);
            Assert.Contains(seen, n => n.Type == NotificationType.Added && n.Disk.QsmId == replaced);
        }

        [Fact]
        public void TheSmartTimerReadsTemperatureAndPredictedFailure()
        {
            // The SMART timer at one second reads the silent edit of temperature and predicted
            // failure on the pool disk.
            service.Reset(s => s.RefreshIntervalSmart = 1);
            Observer o = service.Subscribe();
            service.Edit(s => { Disk(s, 2).SetAttributeValue("temperature", 47); Disk(s, 2).SetAttributeValue("predictFailure", "true"); }, true);
            WaitFor(o, n => n.Disk.QsmId == Pool && n.Disk.Temperature == 47 && n.Disk.IsFailing);
        }

        [Fact]
        public void TheStorageTimerReadsTheSpaceOfEveryDisk()
        {
            service.Reset(s => s.RefreshIntervalSize = 1);
            Observer o = service.Subscribe();
            service.Edit(s =>
            {
                Disk(s, 2).SetAttributeValue("used", 500102443008);
                Disk(s, 2).SetAttributeValue("free", 500102443008);
                Disk(s, 2).Element("volume").SetAttributeValue("letter", "");
                Disk(s, 4).Element("volume").SetAttributeValue("free", 110453397504);
            }, true);
            // A pool disk keeps the pool's space, also when its volume has no letter; a disk
            // outside the pool gets its volumes'.
            WaitFor(o, n => n.Disk.Name == "Disk 2" && n.Disk.Used == 500102443008 && n.Disk.Free == 500102443008);
            WaitUntil(() => service.Disk("Disk 4").Free == 110453397504);
            // Used is the capacity less the volumes' free space: 320070483968 - 110453397504 =
            // 209617086464.
            Assert.Equal(320070483968L - 110453397504L, service.Disk("Disk 4").Used);
        }

        [Fact]
        public void WhsDiskNotificationsUpdateRemoveAndAddDrives()
        {
            Observer o = service.Subscribe();
            // Not silent, so the changed write time sends the change notification and the backup
            // disk is updated without waiting for a timer.
            service.Edit(s => Disk(s, 3).SetAttributeValue("location", "Shelf 2"));
            WaitFor(o, n => n.Type == NotificationType.Updated && n.Disk.QsmId == Backup && n.Disk.Location == "Shelf 2");
            // A disconnected disk leaves the list, and reconnecting it adds it back, four disks
            // again.
            service.Edit(s => Disk(s, 4).SetAttributeValue("isConnected", "false"));
            WaitFor(o, n => n.Type == NotificationType.Removed && n.Disk.QsmId == Usb);
            Assert.Equal(3, service.Remote.GetDisks().Count);
            service.Edit(s => Disk(s, 4).SetAttributeValue("isConnected", "true"));
            WaitFor(o, n => n.Type == NotificationType.Added && n.Disk.QsmId == Usb);
            Assert.Equal(4, service.Remote.GetDisks().Count);
        }

        [Fact]
        public void TheDriveLetterWatcherRefreshesTheDiskThatLostALetter()
        {
            service.Reset(s => s.RefreshIntervalDriveLetter = 1);
            Observer o = service.Subscribe();
            // Not silent; with the volume element gone the third disk has no mount point left, and
            // the watcher sends an update for it.
            service.Edit(s => Disk(s, 3).Element("volume").Remove());
            WaitFor(o, n => n.Type == NotificationType.Updated && n.Disk.QsmId == Backup && n.Disk.VolumeMountPoints.Count == 0);
        }

        [Fact]
        public void TheDiskLogAndTheTraceLogAreWrittenInTheApplicationFolder()
        {
            // Usage and temperature logging every second, written into one CSV file per disk named
            // after its qsmId.
            service.Reset(s => { s.LogDiskUsage = true; s.LogDiskTemperature = true; s.LogDiskInterval = 1; });
            string csv = Path.Combine(service.AppFolder, "Disk." + Pool + ".csv");
            // The first four lines are a preamble ending with the column header, so a fifth line
            // means one row has been logged.
            WaitUntil(() => File.ReadAllLines(csv).Length > 4);
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal("Time,UsedSpace,BytesPerSecond,TemperatureCelcius", lines[3]);
            // The row carries the pool disk's used space and temperature, with the
            // bytes-per-second column empty.
            Assert.EndsWith(",400081954406,,41", lines[4]);
            Assert.Contains("Tracing started", TraceLog());
        }

        [Fact]
        public void DiskActivityIsZeroUnderMonoAndNoTickFails()
        {
            service.Reset(s => s.RefreshIntervalActivity = 1);
            // About two ticks of the one-second activity timer.
            Thread.Sleep(2500);
            Assert.All(service.Remote.GetDisks(), d => Assert.Equal(0f, d.DiskActivityBytesPerSecond));
            Assert.Equal(0f, new DiskDrive { PhysicalDiskId = 1 }.GetDiskActivityBytesPerSecond());
            // The trace log holds no "Activity" line, so no tick wrote anything there.
            Assert.DoesNotContain("Activity", TraceLog());
        }

        private string TraceLog()
        {
            // The service keeps the log open for writing, so it is read with FileShare.ReadWrite;
            // Single throws unless exactly one trace log exists.
            using (StreamReader r = new StreamReader(new FileStream(Directory.GetFiles(service.AppFolder, "Service.*.log").Single(), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return r.ReadToEnd();
        }

        /// <summary>
        /// One notification of the type for each of the four sample disks.
        /// </summary>
        private static IEnumerable<NotificationType> Types(NotificationType type) => Enumerable.Repeat(type, 4);
    }
}
