/*
 * Contract for adding and removing IDiskObserver instances, checking whether one is subscribed,
 * and notifying them of a disk change tagged with a NotificationType.
 */
namespace JalraNo.DiskMgt.Common.Interface
{
    using JalraNo.DiskMgt.Common;
    using JalraNo.DiskMgt.Common.Ipc;

    public interface IDiskPublisher
    {
        void AddObserver(IDiskObserver observer);
        void RemoveObserver(IDiskObserver observer);
        void NotifyObservers(IDisk disk, NotificationType type);
        bool ObserverSubscribed(IDiskObserver observer);
    }
}
