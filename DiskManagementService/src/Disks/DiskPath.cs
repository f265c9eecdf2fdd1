using System;
using JalraNo.DiskMgt.Common.Interface;

namespace JalraNo.DiskMgt.Service.Disks
{
    /// <summary>
    /// Where a disk is attached. Path and Name follow the same rules as the console's DrivePath,
    /// because the console matches disks to drive bays by Name.
    /// </summary>
    [Serializable]
    public class DiskPath : IDiskPath
    {
        public int Port { get; set; }
        public int Bus { get; set; }
        public int Target { get; set; }
        public int Lun { get; set; }
        public string Controller { get; set; }

        public int SCSIPort { get { return Port; } }
        public int SCSIBus { get { return Bus; } }
        public int SCSITarget { get { return Target; } }
        public int SCSILun { get { return Lun; } }

        /// <summary>
        /// "port:bus:target:lun", or "External" for a disk with no SCSI address (USB, 1394).
        /// </summary>
        public string Path
        {
            get { return Port >= 0 ? string.Format("{0}:{1}:{2}:{3}", Port, Bus, Target, Lun) : "External"; }
        }

        public string Name
        {
            get
            {
                if (!string.IsNullOrEmpty(Controller) && Port >= 0)
                    return string.Format("{0} ({1})", Path, Controller);

                if (Controller != null && Port < 0)
                    return Controller;

                return "None";
            }
        }
    }
}
