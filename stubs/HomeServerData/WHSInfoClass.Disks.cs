// Host stand-in for the Windows Home Server SDK (Microsoft.HomeServer.SDK.Interop.v1): the disks
// of WHSInfoClass and its notifications, computed from the server description file. While a
// callback is registered, the file's last-write time is polled every second, and each disk that
// was added, changed in its attributes (locationDisplayName aside) or removed is reported by
// PhysicalDiskChanged; a disk that left the file or has isConnected="false" is REMOVED.
namespace Microsoft.HomeServer.SDK.Interop.v1
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;

    public partial class WHSInfoClass
    {
        private static readonly object RegistryLock = new object();
        private static readonly Dictionary<WHSInfoClass, List<INotificationCallback>> Registry = new Dictionary<WHSInfoClass, List<INotificationCallback>>();
        private static Timer pollTimer;
        private static DateTime lastWriteTime;
        private static Dictionary<string, XElement> lastDisks;

        public IDiskInfo2[] GetDiskInfo()
        {
            return ServerDescription.Load().Elements("disk").Select(d => (IDiskInfo2)new DiskInfo(d, false)).ToArray();
        }

        public void RegisterForNotifications(INotificationCallback callback)
        {
            lock (RegistryLock)
            {
                if (!Registry.ContainsKey(this))
                {
                    Registry.Add(this, new List<INotificationCallback>());
                }

                Registry[this].Add(callback);
                if (pollTimer == null)
                {
                    lastWriteTime = ServerDescription.LastWriteTimeUtc();
                    lastDisks = Snapshot(ServerDescription.Load());
                    pollTimer = new Timer(Poll, null, 1000, 1000);
                }
            }
        }

        public void UnRegisterForNotifications()
        {
            lock (RegistryLock)
            {
                Registry.Remove(this);
                if (Registry.Count == 0 && pollTimer != null)
                {
                    pollTimer.Dispose();
                    pollTimer = null;
                }
            }
        }

        public void AddNotification(string uniqueId, WHS_Notification_Severity severity, string textHeader, string textDescription, string helpFilename, string helpSection, string helpLinkText)
        {
            foreach (INotificationCallback callback in Callbacks())
            {
                callback.NotificationChanged(uniqueId, WHS_Notification_Type.WHSNotificationType_Task, severity, 0, textHeader, textDescription, helpFilename, helpSection, helpLinkText);
            }
        }

        public void RemoveNotification(string uniqueId)
        {
        }

        private static List<INotificationCallback> Callbacks()
        {
            lock (RegistryLock)
            {
                return Registry.Values.SelectMany(c => c).ToList();
            }
        }

        // Each disk's own attributes keyed by its system id. The location display name, which the
        // console and the service write themselves, is no disk change, and neither are the
        // volumes, whose letters the WMI stand-in reports.
        private static Dictionary<string, XElement> Snapshot(XElement server)
        {
            Dictionary<string, XElement> disks = new Dictionary<string, XElement>();
            foreach (XElement disk in server.Elements("disk"))
            {
                disks[ServerDescription.Id(disk, "systemId").ToString("D")] = new XElement(disk.Name, disk.Attributes().Where(a => a.Name != "locationDisplayName"));
            }

            return disks;
        }

        private static void Poll(object state)
        {
            List<IDiskInfo> changes = new List<IDiskInfo>();
            lock (RegistryLock)
            {
                DateTime writeTime = ServerDescription.LastWriteTimeUtc();
                if (pollTimer == null || writeTime == lastWriteTime)
                {
                    return;
                }

                XElement server;
                try
                {
                    server = ServerDescription.Load();
                }
                catch (Exception)
                {
                    return;
                }

                Dictionary<string, XElement> disks = Snapshot(server);
                foreach (KeyValuePair<string, XElement> disk in disks)
                {
                    XElement before;
                    if (!lastDisks.TryGetValue(disk.Key, out before) || !XNode.DeepEquals(before, disk.Value))
                    {
                        changes.Add(new DiskInfo(server.Elements("disk").First(d => ServerDescription.Id(d, "systemId").ToString("D") == disk.Key), false));
                    }
                }

                foreach (KeyValuePair<string, XElement> disk in lastDisks)
                {
                    if (!disks.ContainsKey(disk.Key))
                    {
                        changes.Add(new DiskInfo(disk.Value, true));
                    }
                }

                lastWriteTime = writeTime;
                lastDisks = disks;
            }

            foreach (IDiskInfo change in changes)
            {
                foreach (INotificationCallback callback in Callbacks())
                {
                    try
                    {
                        callback.PhysicalDiskChanged(change);
                    }
                    catch (Exception)
                    {
                        // A failing callback must not keep the others from hearing of the change.
                    }
                }
            }
        }
    }
}
