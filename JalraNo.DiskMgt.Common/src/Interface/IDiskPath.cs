namespace JalraNo.DiskMgt.Common.Interface
{
    #region Using Directives

    #endregion

    /// <summary>
    /// An IServerPath containing the underlying disk path information from HomeServer Api.
    /// This is used as a base type for DiskDrive, PartitionVolume and Disk.
    /// </summary>
    public interface IDiskPath
    {
        #region Public Properties

        /// <summary>
        /// Gets the Path of the Disk.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the controller name.
        /// </summary>
        string Controller { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the SCSI port.
        /// </summary>
        int SCSIPort { get; }

        /// <summary>
        /// Gets the SCSI bus.
        /// </summary>
        int SCSIBus { get; }

        /// <summary>
        /// Gets the SCSI target.
        /// </summary>
        int SCSITarget { get; }

        /// <summary>
        /// Gets the SCSI logical unit number.
        /// </summary>
        int SCSILun { get; }

        #endregion
    }
}
