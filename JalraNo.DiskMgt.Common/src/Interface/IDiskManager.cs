namespace JalraNo.DiskMgt.Common.Interface
{
    #region Using Directives

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// IDisk exposes NameDisplay and Operation only as read-only properties, so
    /// ChangeDiskDisplayName and ChangeDiskOperation are the way to change them. Both take the
    /// IDisk itself rather than an id.
    /// </summary>
    public interface IDiskManager
    {
        #region Public Methods

        /// <summary>
        /// Gets the IDisk.
        /// </summary>
        /// <returns>List of IDisk.</returns>
        List<IDisk> GetDisks();

        /// <summary>
        /// Force an immediate refresh of all disks from the underlying data store.
        /// </summary>
        void ForceRefresh();

        /// <summary>
        /// Change the display name of a Disk Drive.
        /// </summary>
        /// <param name="diskDrive">The Disk to operate upon.</param>
        /// <param name="displayName">The new display name.</param>
        void ChangeDiskDisplayName(IDisk diskDrive, string displayName);

        /// <summary>
        /// Change the Operation of a Disk Drive.
        /// </summary>
        /// <param name="diskDrive">The Disk to operate upon.</param>
        /// <param name="operation">The new Disk operation to be performed.</param>
        void ChangeDiskOperation(IDisk diskDrive, DiskOperation operation);

        #endregion
    }
}
