/*
 * Contract for a receiver of Notification objects from an IDiskPublisher, identified by ObserverId
 * and attached or detached through Subscribe and Unsubscribe.
 */
namespace JalraNo.DiskMgt.Common.Interface
{
    #region Using Directives

    using System;
    using Ipc;

    #endregion

    public interface IDiskObserver
    {
        #region Public Properties

        Guid ObserverId { get; }

        #endregion

        #region Public Methods

        void Notify(Notification notification);

        void Subscribe(IDiskPublisher publisher);

        void Unsubscribe(IDiskPublisher publisher);

        #endregion
    }
}
