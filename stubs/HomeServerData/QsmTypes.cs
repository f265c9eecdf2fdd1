// Host stand-in for the Windows Home Server storage manager (QSM): the pool disks of QSMMgr with
// their volumes (Microsoft.HomeServer.Controls.QSM, qsmif), computed from the server description
// file (see ServerDescription.cs), and the disk role and object status enums.
namespace Microsoft.HomeServer.Controls.QSM
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using qsmif;
    using Microsoft.HomeServer.SDK.Interop.v1;

    public static class QSMMgr
    {
        public static Disk[] GetDisks()
        {
            return ServerDescription.Load().Elements("disk").Select(d => new Disk(d)).ToArray();
        }
    }

    public class Disk
    {
        internal Disk(XElement disk)
        {
            ID = ServerDescription.Id(disk, "qsmId");
            SystemId = ServerDescription.Id(disk, "systemId");
            Name = ServerDescription.Text(disk, "name");
            IsConnected = ServerDescription.Bool(disk, "isConnected");
            IsExternal = ServerDescription.Bool(disk, "isExternal");
            IsHidden = ServerDescription.Bool(disk, "isHidden");
            IsUsedByBackupDatabase = ServerDescription.Bool(disk, "usedByBackup");
            Location = ServerDescription.Text(disk, "location");
            Role = ServerDescription.Enum(disk, "role", DiskRole.UNKNOWN);
            Status = ServerDescription.Enum(disk, "status", QSM_OBJECT_STATUS.NOT_INITIALIZED);
            StatusText = ServerDescription.Text(disk, "statusText");
            Capacity = ServerDescription.Long(disk, "capacity");
            UsedSpace = ServerDescription.Long(disk, "used");
            FreeSpace = ServerDescription.Long(disk, "free");
            QsmDisk = new QsmDisk(disk.Elements("volume").Select(v => new QsmVolume(v)).ToArray());
        }

        public Guid ID { get; }

        public Guid SystemId { get; }

        public string Name { get; }

        public bool IsConnected { get; }

        public bool IsExternal { get; }

        public bool IsHidden { get; }

        public bool IsUsedByBackupDatabase { get; }

        public string Location { get; }

        public DiskRole Role { get; }

        public QSM_OBJECT_STATUS Status { get; }

        public string StatusText { get; }

        public long Capacity { get; }

        public long UsedSpace { get; }

        public long FreeSpace { get; }

        public QsmDisk QsmDisk { get; }
    }

    public class QsmDisk
    {
        private readonly IQSMVolume[] volumes;

        internal QsmDisk(IQSMVolume[] volumes)
        {
            this.volumes = volumes;
        }

        public IEnumerable QueryObjects(QSM_OBJECT_TYPE type)
        {
            return type == QSM_OBJECT_TYPE.QSM_OBJECT_VOLUME ? volumes : new IQSMVolume[0];
        }
    }

    public class PreviewDiskResult
    {
    }

    internal class QsmVolume : IQSMVolume
    {
        private readonly long[] fileTimes;
        private readonly long[] clusterCounts;

        internal QsmVolume(XElement volume)
        {
            Path = ServerDescription.Text(volume, "letter") + "\\";
            fileTimes = volume.Elements("history").Select(h => DateTime.Parse(ServerDescription.Text(h, "utc"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal).ToFileTimeUtc()).ToArray();
            clusterCounts = volume.Elements("history").Select(h => ServerDescription.Long(h, "clusters")).ToArray();
        }

        public string Path { get; }

        public void UsedSpaceHistory(out Array fileTimes, out Array clusterCounts)
        {
            fileTimes = this.fileTimes.Cast<object>().ToArray();
            clusterCounts = this.clusterCounts.Cast<object>().ToArray();
        }
    }
    public enum DiskRole
    {
        UNKNOWN = 0,
        SYSTEM,
        BACKUP,
        REDUNDANCY,
        INACTIVE,
        StoragePool = SYSTEM,
        Secondary = REDUNDANCY
    }
}

namespace qsmif
{
    public enum QSM_OBJECT_STATUS
    {
        NOT_INITIALIZED = 0,
        CONNECTED = 1,
        QSM_STATUS_OK = 1,
        QSM_OBJECT_STATUS_ENABLED = 1,
        QSM_OBJECT_STATUS_HEALTHY = 1,
        NOT_PRESENT = 2,
        QSM_OBJECT_STATUS_MISSING = 2
    }

    public enum QSM_OBJECT_TYPE
    {
        QSM_OBJECT_VOLUME = 1,
        QSM_VOLUME_OBJECT = 1
    }

    public interface IQSMVolume
    {
        string Path { get; }

        void UsedSpaceHistory(out System.Array fileTimes, out System.Array clusterCounts);
    }
}
