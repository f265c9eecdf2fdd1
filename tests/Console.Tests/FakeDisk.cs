/*
 * Stands in for a service disk object, implementing IDisk and IDiskPath on one class so that tests
 * can set role, status, sizes and readings directly. The constructor fills in the identity (fresh
 * GUIDs and a short name) and the mount points. The path members return fixed values.
 */
namespace Console.Tests
{
    using System;
    using System.Collections.Generic;
    using JalraNo.DiskMgt.Common;
    using JalraNo.DiskMgt.Common.Interface;
    using Microsoft.HomeServer.Controls.QSM;
    using qsmif;

    /// <summary>
    /// A disk as the service would send it, with settable state.
    /// </summary>
    internal class FakeDisk : IDisk, IDiskPath
    {
        public FakeDisk(DiskRole role, QSM_OBJECT_STATUS status, params string[] mountPoints)
        {
            Role = role;
            Status = status;
            // Copies the given mount points. With none given, the list is empty, never null.
            VolumeMountPoints = new List<string>(mountPoints);
            // A fresh GUID per disk, so list rows keyed by QsmId never collide.
            QsmId = Guid.NewGuid();
            SystemId = Guid.NewGuid();
            // Takes the first four characters of the QsmId's text.
            Name = "Disk " + QsmId.ToString().Substring(0, 4);
            Interface = "SCSI";
        }

        public int PhysicalDiskId { get; set; }
        public string Name { get; set; }
        public string NameDisplay { get { return Name; } }
        public DiskRole Role { get; set; }
        public QSM_OBJECT_STATUS Status { get; set; }
        public string StatusText { get; set; }
        public long Capacity { get; set; }
        public long Used { get; set; }
        /// <summary>
        /// Derived, not stored: a capacity of 9 GB with 8 GB used gives 1 GB. It turns negative if
        /// Used exceeds Capacity.
        /// </summary>
        public long Free { get { return Capacity - Used; } }
        public long Vss { get; set; }
        public long Backups { get; set; }
        public string Interface { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Returns this object, whose IDiskPath members follow.
        /// </summary>
        public IDiskPath IDiskPath { get { return this; } }
        public bool IsConnected { get; set; }
        public bool IsExternal { get; set; }
        public bool IsHidden { get; set; }
        public bool IsUsedByBackupDatabase { get; set; }
        public List<string> VolumeMountPoints { get; set; }
        public string SerialNumber { get; set; }
        public string PnpDeviceId { get; set; }
        public string DeviceId { get; set; }
        public Guid QsmId { get; set; }
        public Guid SystemId { get; set; }
        public float DiskActivityBytesPerSecond { get; set; }
        public bool IsFailing { get; set; }
        public int Temperature { get; set; }
        public Dictionary<string, Dictionary<DateTime, long>> VolumeUsedHistory { get; set; }
        public DiskOperation Operation { get; set; }

        // IDiskPath
        public string Path { get { return "Port 0"; } }
        public string Controller { get { return "Controller"; } }
        /// <summary>
        /// An explicit implementation: through IDiskPath the name is "Port 0", while IDisk callers
        /// see the settable Name.
        /// </summary>
        string IDiskPath.Name { get { return "Port 0"; } }
        public int SCSIPort { get; set; }
        public int SCSIBus { get; set; }
        public int SCSITarget { get; set; }
        public int SCSILun { get; set; }
    }
}
