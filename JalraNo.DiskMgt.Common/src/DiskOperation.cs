namespace JalraNo.DiskMgt.Common
{
    /// <summary>
    /// This provides a representation of the operation to perform by UI and back end service.
    /// </summary>
    public enum DiskOperation
    {
        /// <summary>
        /// None is the first member and so has the value 0, which means an unset DiskOperation
        /// reads as None.
        /// </summary>
        None, 
        Add, 
        Remove, 
        Repair, 
        Unknown
    }
}
