/*
 * Kinds of disk change passed to NotifyObservers; Added is 0, so it is the enum's default value.
 */
namespace JalraNo.DiskMgt.Common.Ipc
{
    public enum NotificationType
    {
        Added = 0,
        Updated,
        Removed,
    }
}
