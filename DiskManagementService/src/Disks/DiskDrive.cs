using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.HomeServer.Controls.QSM;
using qsmif;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Interface;

namespace JalraNo.DiskMgt.Service.Disks
{
    /// <summary>
    /// One physical disk as the service tracks it. It crosses the IPC boundary by value, so every
    /// getter must be safe to call on a copy.
    /// </summary>
    [Serializable]
    public class DiskDrive : IDisk
    {
        // A fresh counter's first NextValue() is always 0, so the counter is kept between calls;
        // it is not sent to clients.
        [NonSerialized]
        private PerformanceCounter _activityCounter;

        public DiskDrive()
        {
            DiskPath = new DiskPath();
            VolumeMountPoints = new List<string>();
            VolumeUsedHistory = new Dictionary<string, Dictionary<DateTime, long>>();
        }

        public Guid QsmId { get; set; }
        public Guid SystemId { get; set; }
        public string PnpDeviceId { get; set; }
        public int PhysicalDiskId { get; set; }
        public string DeviceId { get; set; }
        public DiskOperation Operation { get; set; }
        public string Name { get; set; }
        public string NameDisplay { get; set; }
        public DiskPath DiskPath { get; set; }
        public IDiskPath IDiskPath { get { return DiskPath; } }
        public int Temperature { get; set; }
        public bool IsFailing { get; set; }
        public QSM_OBJECT_STATUS Status { get; set; }
        public string StatusText { get; set; }
        public DiskRole Role { get; set; }
        public bool IsUsedByBackupDatabase { get; set; }
        public bool IsConnected { get; set; }
        public bool IsExternal { get; set; }
        public bool IsHidden { get; set; }
        public string Location { get; set; }
        public long Capacity { get; set; }
        public long Used { get; set; }
        public long Free { get; set; }
        public long Vss { get; set; }
        public long Backups { get; set; }
        public string Interface { get; set; }
        public string SerialNumber { get; set; }
        public float DiskActivityBytesPerSecond { get; set; }
        public List<string> VolumeMountPoints { get; set; }
        public Dictionary<string, Dictionary<DateTime, long>> VolumeUsedHistory { get; set; }

        /// <summary>
        /// Bytes per second from the "PhysicalDisk" performance counter of this disk, or 0 when no
        /// counter matches (always so under Mono, which has no instances of that category).
        /// </summary>
        public float GetDiskActivityBytesPerSecond()
        {
            if (_activityCounter == null)
            {
                _activityCounter = DiskManager.GetDiskActivityCounter(this);
            }

            return _activityCounter == null ? 0 : _activityCounter.NextValue();
        }
    }
}
