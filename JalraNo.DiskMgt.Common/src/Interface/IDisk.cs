namespace JalraNo.DiskMgt.Common.Interface
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Microsoft.HomeServer.Controls.QSM;
    using qsmif;

    #endregion

    /// <summary>
    /// Support.LogDisk relies on several members of this interface. QsmId forms the per-disk CSV
    /// file name, so it must stay the same for a disk across runs, or its history splits into
    /// several files. IDiskPath.Name is read there with no null check, so a disk passed to LogDisk
    /// needs a non-null IDiskPath. Temperature is written under the TemperatureCelcius column, so
    /// it is expected in degrees Celsius. Used is written as UsedSpace. Every member is read-only,
    /// so display names and operations are changed through IDiskManager. An IDisk travels inside
    /// Notification across the IPC channel.
    /// </summary>
    public interface IDisk
    {
        #region Public Properties

        /// <summary>
        /// Gets the PhysicalDiskId of the Disk.
        /// </summary>
        int PhysicalDiskId { get; }

        /// <summary>
        /// Gets the Name of the Disk.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the name to display.
        /// </summary>
        string NameDisplay { get; }

        /// <summary>
        /// Gets the role of the Disk.
        /// </summary>
        DiskRole Role { get; }

        /// <summary>
        /// Gets the Status of the Disk.
        /// </summary>
        QSM_OBJECT_STATUS Status { get; }

        /// <summary>
        /// Gets the StatusText of the Disk.
        /// </summary>
        string StatusText { get; }

        /// <summary>
        /// Gets the Capacity of the Disk.
        /// </summary>
        long Capacity { get; }

        /// <summary>
        /// Gets the Used of the Disk.
        /// </summary>
        long Used { get; }

        /// <summary>
        /// Gets the Free of the Disk.
        /// </summary>
        long Free { get; }

        /// <summary>
        /// Gets the Vss of the Disk.
        /// </summary>
        long Vss { get; }

        /// <summary>
        /// Gets the Backups of the Disk.
        /// </summary>
        long Backups { get; }

        /// <summary>
        /// Gets the Interface of the Disk.
        /// </summary>
        string Interface { get; }

        /// <summary>
        /// Gets the Location of the Disk.
        /// </summary>
        string Location { get; }

        /// <summary>
        /// Gets the IDiskPath from the IServerPath.
        /// </summary>
        IDiskPath IDiskPath { get; }

        /// <summary>
        /// Gets a value indicating whether the drive is connected (is present in the system).
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Gets a value indicating whether the drive is External.
        /// </summary>
        bool IsExternal { get; }

        /// <summary>
        /// Gets a value indicating whether this IDisk is Hidden from the physical Drive Bays.
        /// This is evaluated at a Disk level as opposed to a partition or volume level.
        /// This is calculated by comparing the Physical Drive List (IDisk) to the List of Drive Bays.
        /// This will consider IDisks as hidden that are; UsbHdd, ExternalHdd, OutputExternalHdd (media connector), InputExternalHdd (media connector).
        /// </summary>
        bool IsHidden { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is used by backup database.
        /// </summary>
        bool IsUsedByBackupDatabase { get; }

        /// <summary>
        /// Gets the VolumeMountPoints of the Disk.
        /// </summary>
        List<string> VolumeMountPoints { get; }

        /// <summary>
        /// Gets the SerialNumber of the Disk.
        /// </summary>
        string SerialNumber { get; }

        /// <summary>
        /// Gets the PnpDeviceId of the Disk.
        /// </summary>
        string PnpDeviceId { get; }

        /// <summary>
        /// Gets the DeviceId of the Disk.
        /// </summary>
        string DeviceId { get; }

        /// <summary>
        /// Gets the QsmId of the Disk.
        /// </summary>
        Guid QsmId { get; }

        /// <summary>
        /// Gets the SystemId of the Disk.
        /// </summary>
        Guid SystemId { get; }

        /// <summary>
        /// Gets the DiskActivityBytesPerSecond of the Disk.
        /// </summary>
        float DiskActivityBytesPerSecond { get; }

        /// <summary>
        /// Gets a value indicating whether the physical drive has any failures reported.
        /// This is locally calculated via RequiresRepair and other factors.
        /// </summary>
        bool IsFailing { get; }

        /// <summary>
        /// Gets the temperature of the Disk.
        /// </summary>
        int Temperature { get; }

        /// <summary>
        /// Gets the volume usage history of the Disk.
        /// </summary>
        Dictionary<string, Dictionary<DateTime, long>> VolumeUsedHistory { get; }

        /// <summary>
        /// Gets the operation requested to be performed by UI and back end (service) on this IDisk.
        /// </summary>
        DiskOperation Operation { get; }

        #endregion
    }
}
