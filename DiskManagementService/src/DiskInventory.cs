/*
 * Caches snapshots of WMI data about disks, controllers, partitions, volumes, shadow storage and
 * SMART in static fields, then fills DiskDrive objects by matching WMI object paths and device IDs
 * across those snapshots. The static constructor runs Initialize once, which loads the SMART,
 * plug-and-play/storage and volume sets. Each public method takes a deviceSearch flag that
 * re-queries only the sets it reads before walking the cache. LoadDiskDetails fills interface,
 * SCSI path, controller, serial and space, while RefreshDisk redoes only space and shadow-copy
 * size. Matches lower- or upper-case both sides, so strings that differ only in case still match.
 */
#region References

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using JalraNo.DiskMgt.Common.Helper;
using JalraNo.DiskMgt.Service.Disks;
using qsmif;
using DiskDrive = JalraNo.DiskMgt.Service.Disks.DiskDrive;

#endregion

internal static class DiskInventory
{
    #region Static Fields

    /// <summary>
    /// Snapshot from root\WMI. If either SMART query throws, SmartStatus sets both fields to null;
    /// ReadSmartStatus then throws on the null collection, and its empty catch leaves the disk's
    /// values unchanged.
    /// </summary>
    private static ManagementObjectCollection smartData;
    private static ManagementObjectCollection failurePredictStatus;

    #region PNP

    private static ManagementObjectCollection diskDrives;
    private static ManagementObjectCollection pnpEntities;
    /// <summary>
    /// All SCSI, IDE, USB and 1394 controller-device associations in one list. Controller walks it
    /// to link a PnP entity (Dependent) to a controller (Antecedent).
    /// </summary>
    private static List<ManagementObject> controllerDevices;

    #endregion

    private static ManagementObjectCollection scsiControllerDevices;
    private static ManagementObjectCollection ideControllerDevices;
    private static ManagementObjectCollection usbControllerDevices;
    private static ManagementObjectCollection firewireControllerDevices;
    /// <summary>
    /// All four controller classes in one list, matched by object path against an association's
    /// Antecedent.
    /// </summary>
    private static List<ManagementObject> controllers;
    private static ManagementObjectCollection scsiControllers;
    private static ManagementObjectCollection ideControllers;
    private static ManagementObjectCollection usbControllers;
    private static ManagementObjectCollection firewireControllers;
    private static ManagementObjectCollection win32Volumes;
    private static ManagementObjectCollection shadowStorages;
    private static ManagementObjectCollection diskDriveToPartitions;
    private static ManagementObjectCollection diskPartitions;
    private static ManagementObjectCollection logicalDiskToPartitions;
    /// <summary>
    /// Holds only logical disks with DriveType 3. Both StorageQueries and GetFreeVolumeStatus
    /// refill it, so RefreshDisk can update free space without re-querying partitions.
    /// </summary>
    private static ManagementObjectCollection logicalDisks;
    private static ManagementObjectCollection physicalMedia;

    #endregion

    #region Constructor

    /// <summary>
    /// Runs before first use of the type. Any query outside the SMART try that throws here escapes
    /// as a TypeInitializationException, and the class cannot be used afterwards.
    /// </summary>
    static DiskInventory()
    {
        Initialize();
    }

    #endregion

    #region Internal methods

    internal static void Initialize()
    {
        // The three steps fill separate fields, so their order does not affect the result.
        SmartStatus();

        PnpStatus();

        VolumeStatus();
    }

    #endregion

    #region Private methods

    #region Wmi

    private static void SmartStatus()
    {
        try
        {
            // Both SMART queries share one try, so a failure of either nulls both and the pair
            // never mixes old and new runs.
            smartData = new ManagementObjectSearcher(new ManagementScope(@"\\.\ROOT\WMI"),
                new ObjectQuery("Select InstanceName, VendorSpecific from MSStorageDriver_ATAPISmartData")).
                Get();
            failurePredictStatus = new ManagementObjectSearcher(new ManagementScope(@"\\.\ROOT\WMI"),
                new ObjectQuery("Select InstanceName, PredictFailure from MSStorageDriver_FailurePredictStatus")).
                Get();
        }

        catch (Exception)
        {
            smartData = null;
            failurePredictStatus = null;
        }
    }

    #endregion

    #region PNPDevice

    private static void PnpStatus()
    {
        var options = new ConnectionOptions
        {
            Locale = "MS_409"
        };

        const string wmiQueryPath = @"\\.\ROOT\CIMV2";

        var scope = new ManagementScope(wmiQueryPath, options);

        // Together these refill every collection LoadDiskDetails reads: drives and PnP entities,
        // controller links, then partitions, logical disks and physical media.
        PnpQueries(scope);
        PnpRelations(scope);
        StorageQueries(scope);
    }

    /// <summary>
    /// Re-queries only logicalDisks, the source of free and total space. Drive, partition and
    /// association snapshots stay from the last PnpStatus.
    /// </summary>
    private static void DeviceStatus()
    {
        var options = new ConnectionOptions
        {
            Locale = "MS_409"
        };

        const string wmiQueryPath = @"\\.\ROOT\CIMV2";

        var scope = new ManagementScope(wmiQueryPath, options);

        GetFreeVolumeStatus(scope);
    }

    private static void VolumeStatus()
    {
        var options = new ConnectionOptions
        {
            Locale = "MS_409"
        };

        const string wmiQueryPath = @"\\.\ROOT\CIMV2";

        var scope = new ManagementScope(wmiQueryPath, options);

        // ReadShadowCopySize matches a pool volume's path to a Win32_Volume Name, then uses that
        // volume's DeviceID to find its Win32_ShadowStorage rows.
        win32Volumes =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Name, DeviceID from Win32_Volume")).Get();
        shadowStorages =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Volume, AllocatedSpace from Win32_ShadowStorage")).Get();
    }

    private static void PnpQueries(ManagementScope scope)
    {
        diskDrives = new ManagementObjectSearcher(scope,
            new ObjectQuery("Select * from Win32_DiskDrive")).Get();
        // Keeps only PnP entities of the device class given by ClassGuid. Controller looks up a
        // disk's entity here by PNPDeviceID.
        pnpEntities = new ManagementObjectSearcher(scope,
            new ObjectQuery(@"Select * from Win32_PnPEntity where ClassGuid = '{4D36E967-E325-11CE-BFC1-08002BE10318}'")).Get();
    }

    private static void PnpRelations(ManagementScope scope)
    {
        // Fresh lists on every call, so repeated refreshes replace the merged contents rather than
        // append to them.
        controllerDevices = new List<ManagementObject>();

        controllers = new List<ManagementObject>();

        scsiControllerDevices =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Antecedent, Dependent from Win32_SCSIControllerDevice")).Get();

        ideControllerDevices =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Antecedent, Dependent from Win32_IDEControllerDevice")).Get();

        usbControllerDevices =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Antecedent, Dependent from Win32_USBControllerDevice")).Get();

        firewireControllerDevices =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Antecedent, Dependent from Win32_1394ControllerDevice")).Get();


        // Merging the four association types lets Controller search every bus type in a single
        // loop.
        foreach (ManagementObject o in scsiControllerDevices) controllerDevices.Add(o);

        foreach (ManagementObject o in ideControllerDevices) controllerDevices.Add(o);

        foreach (ManagementObject o in usbControllerDevices) controllerDevices.Add(o);

        foreach (ManagementObject o in firewireControllerDevices) controllerDevices.Add(o);


        scsiControllers =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_SCSIController")).Get();

        ideControllers =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_IDEController")).Get();

        usbControllers =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_USBController")).Get();

        firewireControllers =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_1394Controller")).Get();

        foreach (ManagementObject o in scsiControllers) controllers.Add(o);

        foreach (ManagementObject o in ideControllers) controllers.Add(o);

        foreach (ManagementObject o in usbControllers) controllers.Add(o);

        foreach (ManagementObject o in firewireControllers) controllers.Add(o);
    }

    private static void StorageQueries(ManagementScope scope)
    {
        physicalMedia =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Tag, SerialNumber from Win32_PhysicalMedia")).Get();

        diskDriveToPartitions =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Antecedent, Dependent from Win32_DiskDriveToDiskPartition")).Get();

        diskPartitions =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_DiskPartition")).Get();

        logicalDiskToPartitions =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select Antecedent, Dependent from Win32_LogicalDiskToPartition")).Get();

        logicalDisks =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_LogicalDisk where DriveType = 3")).Get();
    }

    private static void GetFreeVolumeStatus(ManagementScope scope)
    {
        logicalDisks =
            new ManagementObjectSearcher(scope,
                new ObjectQuery("select * from Win32_LogicalDisk where DriveType = 3")).Get();
    }

    #endregion

    #endregion

    #region Internal methods

    #region Wmi

    /// <summary>
    /// Recomputes one disk's mount points and space, then its shadow-copy size. The disk is found
    /// in the cached diskDrives by DeviceID, so a drive that appeared after the last PnpStatus is
    /// not matched and keeps its values. Volume itself returns early for missing or pooled disks,
    /// but the shadow-copy step still runs for them.
    /// </summary>
    internal static void RefreshDisk(DiskDrive diskDrive, bool deviceSearch)
    {
        if (deviceSearch)
        {
            DeviceStatus();
        }

        foreach (ManagementObject win32DiskDrive in diskDrives)
        {
            if (win32DiskDrive["DeviceID"].ToString() != diskDrive.DeviceId) continue;

            Volume(diskDrive, win32DiskDrive);

            // Device IDs are distinct per drive, so the search stops at the first hit.
            break;
        }

        ReadShadowCopySize(diskDrive, deviceSearch);
    }

    /// <summary>
    /// Order matters. PnpDevice sets Interface, which Controller reads, and Controller sets the
    /// caption, which Serial checks. Volume sets the mount points that CalculateBackupSize scans
    /// last. With deviceSearch, all PnP and storage sets are re-queried, but not the volume or
    /// SMART sets.
    /// </summary>
    internal static void LoadDiskDetails(DiskDrive diskDrive, bool deviceSearch)
    {
        if (deviceSearch)
        {
            PnpStatus();
        }

        foreach (ManagementObject win32DiskDrive in diskDrives)
        {
            if (win32DiskDrive["DeviceID"].ToString() != diskDrive.DeviceId) continue;

            PnpDevice(diskDrive, win32DiskDrive);
            Controller(diskDrive, win32DiskDrive);
            Serial(diskDrive, win32DiskDrive);
            Volume(diskDrive, win32DiskDrive);
        }

        CalculateBackupSize(diskDrive);
    }

    /// <summary>
    /// Resets Backups first, so repeated calls do not accumulate. It sums only when the backup
    /// database uses the disk and it has mount points. For mount points "D:\" and "E:\", it checks
    /// "D:\DE\folders\{…}" and "E:\DE\folders\{…}" and adds the size of each one that exists.
    /// </summary>
    internal static void CalculateBackupSize(DiskDrive diskDrive)
    {
        diskDrive.Backups = 0;

        if (diskDrive.IsUsedByBackupDatabase && diskDrive.VolumeMountPoints.Count > 0)
        {
            foreach (var folder in
                from volumeMountPoint in diskDrive.VolumeMountPoints
                select new DirectoryInfo($@"{volumeMountPoint}DE\folders\{{00008086-058D-4C89-AB57-A7F909A47AB4}}")
                into folder
                where folder.Exists
                select folder)
            {
                diskDrive.Backups += CalculationHelper.CalculateDirectorySize(folder, true);
            }
        }
    }

    /// <summary>
    /// Returns drive roots found on only one side. First come logical drives with no disk mount
    /// point of the same letter, then disk mount points with no logical drive of that letter. Only
    /// the first character is compared, ignoring case. Logical C:\, D:\, Z:\ against mount points
    /// C:\, D:\, F:\ yields Z:\ then F:\. An empty mount point string makes Remove(1) throw.
    /// </summary>
    internal static List<string> FindUnmappedDrives(List<DiskDrive> disks)
    {
        var mountPoints = Directory.GetLogicalDrives();
        var diskMountPoints = new List<string>();
        var volumes = new List<string>();

        foreach (var disk in disks)
        {
            diskMountPoints.AddRange(disk.VolumeMountPoints);
        }

        foreach (var mountPoint in mountPoints)
        {
            var exists = false;

            foreach (var diskMountPoint in diskMountPoints)
            {
                if (mountPoint.Remove(1).ToLower() == diskMountPoint.Remove(1).ToLower())
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
                volumes.Add(mountPoint);
        }

        // A mount point listed on more than one disk is checked once per listing, so it can be
        // added more than once.
        foreach (var diskMountPoint in diskMountPoints)
        {
            var exists = false;

            foreach (var mountPoint in mountPoints)
            {
                if (mountPoint.Remove(1).ToLower() == diskMountPoint.Remove(1).ToLower())
                {
                    exists = true;
                    break;
                }
            }

            if (!exists)
                volumes.Add(diskMountPoint);
        }

        return volumes;
    }

    /// <summary>
    /// SMART rows are matched by InstanceName, upper-cased and stripped of its last two characters,
    /// against PnpDeviceId. PnpDevice upper-cases PnpDeviceId, so it must have run first. For
    /// example, instance "ABC\DEF_0" compares as "ABC\DEF". Any exception is swallowed, leaving the
    /// values from earlier reads.
    /// </summary>
    internal static void ReadSmartStatus(DiskDrive diskDrive, bool deviceSearch)
    {
        if (deviceSearch)
        {
            SmartStatus();
        }

        try
        {
            foreach (ManagementObject item in smartData)
            {
                if (diskDrive.PnpDeviceId !=
                    item["InstanceName"].ToString().ToUpper()
                        .Substring(0, item["InstanceName"].ToString().ToUpper().Length - 2))
                    continue;

                byte[] vendorSpecific = (byte[]) item["VendorSpecific"];
                if (vendorSpecific != null)
                {
                    // Walks VendorSpecific in 12-byte steps from offset 2. When a step's first
                    // byte is 194 and the byte five further on is nonzero, that byte becomes
                    // Temperature, so the last such step wins.
                    for (var i = 2; i < vendorSpecific.Length; i = i + 12)
                    {
                        if (vendorSpecific[i] == 194 && vendorSpecific[i + 5] != 0)
                        {
                            diskDrive.Temperature = vendorSpecific[i + 5];
                        }
                    }
                }
            }

            foreach (ManagementObject item in failurePredictStatus)
            {
                if (diskDrive.PnpDeviceId !=
                    item["InstanceName"].ToString().ToUpper()
                        .Substring(0, item["InstanceName"].ToString().ToUpper().Length - 2))
                    continue;

                // The last matching row decides IsFailing. A disk with no row keeps its previous
                // value.
                diskDrive.IsFailing = (bool) item["PredictFailure"];
            }
            // ReSharper disable once EmptyGeneralCatchClause
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Vss is reset only when the disk matches a pool disk; otherwise it is left as it was. It is
    /// then summed only for an enabled or healthy pool disk. Each pool volume's path is matched to
    /// a Win32_Volume Name, and every ShadowStorage row referencing that volume adds its
    /// AllocatedSpace.
    /// </summary>
    internal static void ReadShadowCopySize(DiskDrive diskDrive, bool deviceSearch)
    {
        if (deviceSearch)
        {
            VolumeStatus();
        }

        var qsmDisk = DiskManager.MatchDiskDriveToQsmDisk(diskDrive);

        if (qsmDisk != null)
        {
            diskDrive.Vss = 0;

            if (qsmDisk.Status == QSM_OBJECT_STATUS.QSM_OBJECT_STATUS_ENABLED || qsmDisk.Status == QSM_OBJECT_STATUS.QSM_OBJECT_STATUS_HEALTHY)
            {
                foreach (var volumeObject in qsmDisk.QsmDisk.QueryObjects(QSM_OBJECT_TYPE.QSM_VOLUME_OBJECT))
                {
                    var volume = (IQSMVolume) volumeObject;

                    foreach (ManagementObject item in win32Volumes)
                    {
                        try
                        {
                            if (volume.Path.ToUpper() != item["Name"].ToString().ToUpper()) continue;

                            foreach (ManagementObject volumeAllocation in shadowStorages)
                            {
                                // Rebuilds the reference as a WMI object path, doubling each
                                // backslash in DeviceID. For example, \\?\Volume{x}\ becomes
                                // Win32_Volume.DeviceID="\\\\?\\Volume{x}\\".
                                if (volumeAllocation["Volume"].ToString() !=
                                    "Win32_Volume.DeviceID=\"" + item["DeviceID"].ToString().Replace(@"\", @"\\") +
                                    "\"")
                                {
                                    continue;
                                }

                                // An unparsable or missing value throws into the catch below,
                                // which skips the rest of that Win32_Volume row but keeps the
                                // amounts already added.
                                diskDrive.Vss = diskDrive.Vss + long.Parse(volumeAllocation["AllocatedSpace"].ToString());
                            }
                        }
                        // ReSharper disable once EmptyGeneralCatchClause
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores PnpDeviceId upper-cased for ReadSmartStatus. SCSI and IDE disks get port, bus, target
    /// and LUN from WMI. USB sets all four to -1 and 1394 sets them to -2, so DiskPath alone tells
    /// those buses apart. Any other interface leaves DiskPath as it was.
    /// </summary>
    private static void PnpDevice(DiskDrive diskDrive, ManagementBaseObject pnpDevice)
    {
        diskDrive.Interface = pnpDevice["InterfaceType"].ToString();
        diskDrive.PnpDeviceId = pnpDevice["PNPDeviceID"].ToString().ToUpper();

        if (pnpDevice["InterfaceType"].ToString() == "SCSI" || pnpDevice["InterfaceType"].ToString() == "IDE")
        {
            diskDrive.DiskPath.Port = int.Parse(pnpDevice["SCSIPort"].ToString());
            diskDrive.DiskPath.Bus = int.Parse(pnpDevice["SCSIBus"].ToString());
            diskDrive.DiskPath.Target = int.Parse(pnpDevice["SCSITargetId"].ToString());
            diskDrive.DiskPath.Lun = int.Parse(pnpDevice["SCSILogicalUnit"].ToString());
        }

        else if (pnpDevice["InterfaceType"].ToString() == "USB")
        {
            diskDrive.DiskPath.Port = -1;
            diskDrive.DiskPath.Bus = -1;
            diskDrive.DiskPath.Target = -1;
            diskDrive.DiskPath.Lun = -1;
        }

        else if (pnpDevice["InterfaceType"].ToString() == "1394")
        {
            diskDrive.DiskPath.Port = -2;
            diskDrive.DiskPath.Bus = -2;
            diskDrive.DiskPath.Target = -2;
            diskDrive.DiskPath.Lun = -2;
        }
    }

    /// <summary>
    /// Follows the chain disk → PnP entity → association → controller. The entity matches on
    /// PNPDeviceID with doubled backslashes collapsed, the association when the entity path equals
    /// Dependent, and the controller when its path equals Antecedent. Only the first match at each
    /// level is tried. For interfaces other than the four named, the controller caption is left
    /// unset.
    /// </summary>
    private static void Controller(DiskDrive diskDrive, ManagementBaseObject win32DiskDrive)
    {
        foreach (ManagementObject pnpEntityProperty in pnpEntities)
        {
            if (win32DiskDrive["PNPDeviceID"].ToString().ToLower().Replace(@"\\", @"\") !=
                pnpEntityProperty["PNPDeviceID"].ToString().ToLower().Replace(@"\\", @"\")) continue;

            foreach (var deviceProperty in controllerDevices)
            {
                if (pnpEntityProperty.Path.ToString().ToLower() != deviceProperty["Dependent"].ToString().ToLower()) continue;

                foreach (var controllerProperty in controllers)
                {
                    if (deviceProperty["Antecedent"].ToString().ToLower() !=
                        controllerProperty.Path.ToString().ToLower()) continue;

                    if (diskDrive.Interface == "SCSI" || diskDrive.Interface == "IDE")
                    {
                        diskDrive.DiskPath.Controller = controllerProperty["Caption"].ToString();
                    }

                    else if (diskDrive.Interface == "USB" || diskDrive.Interface == "1394")
                    {
                        // Adds the first eight characters of the QsmId text to tell apart disks on
                        // one USB or 1394 controller. A QsmId printing as "1a2b3c4d-…" gives
                        // "Caption (1a2b3c4d)".
                        diskDrive.DiskPath.Controller = controllerProperty["Caption"].ToString() + " (" +
                                                        diskDrive.QsmId.ToString().Remove(8) + ")";
                    }

                    break;
                }

                // Leaves after the first matching association even if no controller matched it, so
                // the caption stays unset.
                break;
            }

            break;
        }
    }

    /// <summary>
    /// Links the drive to Win32_PhysicalMedia by DeviceID equal to Tag. The serial is trimmed, and
    /// for one controller caption it is passed through UnscrambleSerial, so Controller must run
    /// first. A matching row without a serial gives "-1". There is no break, so the last matching
    /// row wins.
    /// </summary>
    private static void Serial(DiskDrive diskDrive, ManagementBaseObject win32DiskDrive)
    {
        foreach (ManagementObject physicalDiskProperty in physicalMedia)
        {
            if (
                win32DiskDrive["DeviceID"].ToString().ToLower() ==
                physicalDiskProperty["Tag"].ToString().ToLower() &&
                physicalDiskProperty["SerialNumber"] != null)
            {

                if (diskDrive.DiskPath.Controller == "SiS 0182/1182 RAID Controller")
                {
                    diskDrive.SerialNumber =
                        DiskManager.UnscrambleSerial(physicalDiskProperty["SerialNumber"].ToString().Trim());
                }

                else
                {
                    diskDrive.SerialNumber = physicalDiskProperty["SerialNumber"].ToString().Trim();
                }
            }

            else if (win32DiskDrive["DeviceID"].ToString().ToLower() ==
                     physicalDiskProperty["Tag"].ToString().ToLower() &&
                     physicalDiskProperty["SerialNumber"] == null)
            {
                diskDrive.SerialNumber = "-1";
            }
        }
    }

    /// <summary>
    /// Follows the chain drive → partition link → partition → logical-disk link → fixed logical
    /// disk. It records each "X:\" mount point once and sums FreeSpace and Size. Volumes of 100 GB
    /// with 40 free and 50 GB with 10 free give Capacity 150, Free 50 and Used 100.
    /// </summary>
    private static void Volume(DiskDrive diskDrive, ManagementObject win32DiskDrive)
    {
        // A MISSING disk keeps its earlier space fields, and a disk with a pool role keeps the pool's
        // capacity, used, free and mount points (SetQsmFields copies them); only a present disk
        // outside the pool has them recalculated from its volumes.
        if (diskDrive.Status == QSM_OBJECT_STATUS.QSM_OBJECT_STATUS_MISSING ||
            diskDrive.Role != default(Microsoft.HomeServer.Controls.QSM.DiskRole)) return;

        diskDrive.VolumeMountPoints.Clear();

        long freeSpaceInBytes = 0;
        long usedSpaceInBytes = 0;
        long totalSpaceInBytes = 0;

        foreach (ManagementObject diskDriveToPartition in
            from ManagementObject diskDriveToPartition in diskDriveToPartitions
            where win32DiskDrive.Path.ToString().ToLower() ==
                  diskDriveToPartition["Antecedent"].ToString().ToLower()
            select diskDriveToPartition)
        {
            foreach (ManagementObject diskPartition in diskPartitions)
            {
                if (diskPartition.Path.ToString().ToLower() !=
                    diskDriveToPartition["Dependent"].ToString().ToLower()) continue;

                foreach (ManagementObject logicalDiskPartitionProperty in logicalDiskToPartitions)
                {
                    if (diskPartition.Path.ToString().ToLower() !=
                        logicalDiskPartitionProperty["Antecedent"].ToString().ToLower()) continue;

                    foreach (ManagementObject logicalDiskProperty in logicalDisks)
                    {
                        if (logicalDiskProperty.Path.ToString().ToLower() !=
                            logicalDiskPartitionProperty["Dependent"].ToString().ToLower()) continue;

                        if (!diskDrive.VolumeMountPoints.Contains(logicalDiskProperty["DeviceID"] + @"\"))
                            diskDrive.VolumeMountPoints.Add(logicalDiskProperty["DeviceID"] + @"\");

                        try
                        {
                            freeSpaceInBytes += long.Parse(logicalDiskProperty["FreeSpace"].ToString());
                            totalSpaceInBytes += long.Parse(logicalDiskProperty["Size"].ToString());
                            // Recomputed from the running totals after each volume, so after the
                            // loop it equals total minus free across all volumes.
                            usedSpaceInBytes = totalSpaceInBytes - freeSpaceInBytes;
                        }
                        catch (NullReferenceException)
                        {
                            // If the volume space cannot be read, fall back to the
                            // disk capacity and flag the status text.

                            freeSpaceInBytes = 0;
                            // Any later volumes in the loop still add their space on top of these
                            // replaced totals.
                            totalSpaceInBytes = diskDrive.Capacity;
                            usedSpaceInBytes = diskDrive.Capacity;
                            diskDrive.StatusText = "-1";
                        }
                    }
                }
            }
        }

        if (totalSpaceInBytes > 0)
        {
            diskDrive.Capacity = totalSpaceInBytes;
            diskDrive.Free = freeSpaceInBytes;
            diskDrive.Used = usedSpaceInBytes;
        }

        else
        {
            // No fixed volume reported space, as on an unpartitioned disk, so the raw drive size
            // counts as entirely free.
            diskDrive.Capacity = long.Parse(win32DiskDrive["Size"].ToString());
            diskDrive.Free = long.Parse(win32DiskDrive["Size"].ToString());
            diskDrive.Used = 0;
        }
    }

    #endregion

    #endregion
}
