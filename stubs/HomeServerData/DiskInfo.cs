// Host stand-in for the Windows Home Server SDK's disk information (IDiskInfo, IDiskInfo2),
// its notification callback (INotificationCallback) and their enums, computed from the server
// description file (see ServerDescription.cs).
namespace Microsoft.HomeServer.SDK.Interop.v1
{
    using System;
    using System.Linq;
    using System.Xml.Linq;

    public enum WHSDiskStatus
    {
        PRESENT,
        REMOVED
    }

    public enum WHSBackupState
    {
    }

    public enum WHS_Notification_Type
    {
        WHSNotificationType_Task
    }

    public enum WHS_Notification_Severity
    {
        WHS_Notification_Severity_Information
    }

    public interface IDiskInfo
    {
        string SystemName { get; }

        string DevicePath { get; }

        WHSDiskStatus Status { get; }
    }

    public interface IDiskInfo2 : IDiskInfo
    {
        string LocationDisplayName { get; set; }
    }

    public interface INotificationCallback
    {
        void BackupStateChanged(WHSBackupState newState);

        void Disconnected();

        void NotificationChanged(string uniqueId, WHS_Notification_Type type, WHS_Notification_Severity severity, int isSuppressed, string textHeader, string textDescription, string helpFilename, string helpSection, string helpLinkText);

        void PhysicalDiskChanged(IDiskInfo diskInfo);

        void ReConnected();

        void UserInfoChanged();
    }

    internal class DiskInfo : IDiskInfo2
    {
        private string locationDisplayName;

        // A disk that left the description, or is no longer connected, is REMOVED.
        internal DiskInfo(XElement disk, bool removed)
        {
            SystemName = ServerDescription.Id(disk, "systemId").ToString("D");
            DevicePath = @"\\?\PhysicalDrive" + ServerDescription.Text(disk, "deviceNumber");
            Status = removed || string.Equals(ServerDescription.Text(disk, "isConnected"), "false", StringComparison.OrdinalIgnoreCase) ? WHSDiskStatus.REMOVED : WHSDiskStatus.PRESENT;
            locationDisplayName = ServerDescription.Text(disk, "locationDisplayName");
        }

        public string SystemName { get; }

        public string DevicePath { get; }

        public WHSDiskStatus Status { get; }

        // Written back to the server description, so every process sees the new name.
        public string LocationDisplayName
        {
            get
            {
                return locationDisplayName;
            }

            set
            {
                locationDisplayName = value ?? string.Empty;
                lock (ServerDescription.WriteLock)
                {
                    XElement server = ServerDescription.Load();
                    XElement disk = server.Elements("disk").FirstOrDefault(d => ServerDescription.Id(d, "systemId").ToString("D") == SystemName);
                    if (disk != null)
                    {
                        disk.SetAttributeValue("locationDisplayName", locationDisplayName);
                        ServerDescription.Save(server);
                    }
                }
            }
        }
    }
}
