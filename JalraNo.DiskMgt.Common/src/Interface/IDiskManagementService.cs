namespace JalraNo.DiskMgt.Common.Interface
{
    /// <summary>
    /// The remote surface of the disk management service: disks, settings and observers.
    /// </summary>
    public interface IDiskManagementService : IDiskManager, IDiskManagementServiceSettings, IDiskPublisher
    {
    }
}
