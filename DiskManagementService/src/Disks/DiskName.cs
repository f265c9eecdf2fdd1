namespace JalraNo.DiskMgt.Service.Disks
{
    /// <summary>
    /// A display name the user gave a disk, saved by PnP device id in whsdiskmgt.disknamelist.xml.
    /// </summary>
    public class DiskName
    {
        public DiskName()
        {
        }

        public DiskName(string name, string pnpDeviceId)
        {
            Name = name;
            PNPDeviceID = pnpDeviceId;
        }

        public string Name { get; set; }
        public string PNPDeviceID { get; set; }
    }
}
