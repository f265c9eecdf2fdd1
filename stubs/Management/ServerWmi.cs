// Host stand-in for System.Management (WMI): the WMI classes the service queries, computed from
// the server description file named by the environment variable DISKMGT_SERVER_XML (read anew
// on every query; without the file there are no disks), and a small WQL reader: "select * | a, b from <Class> [where <Prop> = 'text' | number]".
namespace System.Management
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    internal static class ServerWmi
    {
        private const string Cimv2 = @"root\cimv2";
        private const string Wmi = @"root\wmi";

        // Device class of disk drives, as Win32_PnPEntity.ClassGuid reports it.
        private const string DiskDriveClassGuid = "{4D36E967-E325-11CE-BFC1-08002BE10318}";

        // The classes served; a query for any other class, or in another namespace, fails as in WMI.
        private static readonly string[] Classes =
        {
            Wmi + ":MSStorageDriver_ATAPISmartData", Wmi + ":MSStorageDriver_FailurePredictStatus",
            Cimv2 + ":Win32_DiskDrive", Cimv2 + ":Win32_PnPEntity", Cimv2 + ":Win32_PhysicalMedia",
            Cimv2 + ":Win32_SCSIControllerDevice", Cimv2 + ":Win32_IDEControllerDevice",
            Cimv2 + ":Win32_USBControllerDevice", Cimv2 + ":Win32_1394ControllerDevice",
            Cimv2 + ":Win32_SCSIController", Cimv2 + ":Win32_IDEController",
            Cimv2 + ":Win32_USBController", Cimv2 + ":Win32_1394Controller",
            Cimv2 + ":Win32_DiskDriveToDiskPartition", Cimv2 + ":Win32_DiskPartition",
            Cimv2 + ":Win32_LogicalDiskToPartition", Cimv2 + ":Win32_LogicalDisk",
            Cimv2 + ":Win32_Volume", Cimv2 + ":Win32_ShadowStorage"
        };

        private static readonly Regex Wql = new Regex(
            @"^\s*select\s+(?<select>\*|\w+(\s*,\s*\w+)*)\s+from\s+(?<class>\w+)" +
            @"(\s+where\s+(?<property>\w+)\s*=\s*('(?<value>[^']*)'|(?<value>[-\d.]+)))?\s*$",
            RegexOptions.IgnoreCase);

        internal static List<ManagementObject> Query(string ns, string query)
        {
            var match = Wql.Match(query);
            if (!match.Success) throw new ArgumentException("Invalid query: " + query);

            var cls = Classes.FirstOrDefault(c => string.Equals(c, ns + ":" + match.Groups["class"].Value,
                StringComparison.OrdinalIgnoreCase));
            if (cls == null) throw new ArgumentException("Invalid class: " + ns + ":" + match.Groups["class"].Value);

            var rows = Rows().Where(r => r.ClassPath.ToString() == @"\\.\" + cls);

            if (match.Groups["property"].Success)
                rows = rows.Where(r => string.Equals(Convert.ToString(r[match.Groups["property"].Value],
                    CultureInfo.InvariantCulture), match.Groups["value"].Value, StringComparison.OrdinalIgnoreCase));

            if (match.Groups["select"].Value != "*")
            {
                // Only the listed properties are returned; the path stays.
                var names = match.Groups["select"].Value.Split(',').Select(n => n.Trim()).ToArray();
                rows = rows.Select(r =>
                {
                    var o = new ManagementObject(r.ClassPath, r.Path);
                    foreach (var name in names) o.Properties[name] = r[name];
                    return o;
                });
            }

            return rows.ToList();
        }

        /// <summary>
        /// One row per connected disk (drive, PnP entity, physical media, SMART data, failure
        /// status), per controller named by a disk and per volume (partition, volume, and a logical
        /// disk when it has a letter, shadow storage when given); associations link them by path.
        /// Numbers carry the types WMI gives them (uint64 sizes, uint16/uint32 SCSI address).
        /// </summary>
        private static IEnumerable<ManagementObject> Rows()
        {
            var file = Environment.GetEnvironmentVariable("DISKMGT_SERVER_XML");
            var rows = new List<ManagementObject>();

            // Without the file the server has no disks, as the other stand-ins see it.
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return rows;

            foreach (var disk in XDocument.Load(file).Root.Elements("disk"))
            {
                // A disconnected disk is not attached hardware, so WMI does not list it.
                if ((bool?)disk.Attribute("isConnected") == false) continue;

                var number = (string)disk.Attribute("deviceNumber");
                var deviceId = @"\\.\PHYSICALDRIVE" + number;
                var pnpDeviceId = (string)disk.Attribute("pnpDeviceId");
                var interfaceType = (string)disk.Attribute("interface");

                var drive = Add(rows, Cimv2, "Win32_DiskDrive", 1, "DeviceID", deviceId, "PNPDeviceID", pnpDeviceId,
                    "InterfaceType", interfaceType, "Index", (uint?)disk.Attribute("deviceNumber"),
                    "SCSIPort", (ushort?)(uint?)disk.Attribute("port"), "SCSIBus", (uint?)disk.Attribute("bus"),
                    "SCSITargetId", (ushort?)(uint?)disk.Attribute("target"),
                    "SCSILogicalUnit", (ushort?)(uint?)disk.Attribute("lun"), "Size", (ulong?)disk.Attribute("capacity"));

                var entity = Add(rows, Cimv2, "Win32_PnPEntity", 1, "DeviceID", pnpDeviceId, "PNPDeviceID", pnpDeviceId,
                    "ClassGuid", DiskDriveClassGuid);

                Add(rows, Cimv2, "Win32_PhysicalMedia", 1, "Tag", deviceId, "SerialNumber", (string)disk.Attribute("serial"));

                // SMART attribute table: 2 revision bytes, then 12-byte records (id, 2 flag bytes,
                // current, worst, 6 raw bytes, reserved); attribute 194 holds the temperature in
                // °C in its first raw byte.
                var temperature = (int?)disk.Attribute("temperature");
                var smart = new byte[temperature == null ? 2 : 14];
                if (temperature != null)
                {
                    smart[2] = 194;
                    smart[7] = (byte)temperature;
                }

                Add(rows, Wmi, "MSStorageDriver_ATAPISmartData", 1, "InstanceName", pnpDeviceId + "_0", "VendorSpecific", smart);
                Add(rows, Wmi, "MSStorageDriver_FailurePredictStatus", 1, "InstanceName", pnpDeviceId + "_0",
                    "PredictFailure", (bool?)disk.Attribute("predictFailure") ?? false);

                // Disks naming the same controller share one controller row, of the class of their interface.
                var controller = (string)disk.Attribute("controller");
                if (!string.IsNullOrEmpty(controller))
                {
                    var controllerClass = "Win32_" + interfaceType + "Controller";
                    var controllerPath = rows.FirstOrDefault(r => r.ClassPath.ClassName == controllerClass &&
                                                                  (string)r["Caption"] == controller)?.Path.ToString() ??
                                         Add(rows, Cimv2, controllerClass, 1, "DeviceID", controller, "Caption", controller);
                    Add(rows, Cimv2, controllerClass + "Device", 2, "Antecedent", controllerPath, "Dependent", entity);
                }

                var index = 0;
                foreach (var volume in disk.Elements("volume"))
                {
                    var letter = (string)volume.Attribute("letter");
                    var volumeId = (string)volume.Attribute("volumeId");

                    var partition = Add(rows, Cimv2, "Win32_DiskPartition", 1,
                        "DeviceID", "Disk #" + number + ", Partition #" + index++, "Size", (ulong?)volume.Attribute("size"));
                    Add(rows, Cimv2, "Win32_DiskDriveToDiskPartition", 2, "Antecedent", drive, "Dependent", partition);

                    if (!string.IsNullOrEmpty(letter))
                    {
                        var logicalDisk = Add(rows, Cimv2, "Win32_LogicalDisk", 1, "DeviceID", letter,
                            "FreeSpace", (ulong?)volume.Attribute("free"), "Size", (ulong?)volume.Attribute("size"),
                            "DriveType", 3u);
                        Add(rows, Cimv2, "Win32_LogicalDiskToPartition", 2, "Antecedent", partition, "Dependent", logicalDisk);
                    }

                    Add(rows, Cimv2, "Win32_Volume", 1, "DeviceID", volumeId,
                        "Name", string.IsNullOrEmpty(letter) ? volumeId : letter + @"\");

                    if (volume.Attribute("shadowStorage") != null)
                        Add(rows, Cimv2, "Win32_ShadowStorage", 1,
                            "Volume", "Win32_Volume.DeviceID=\"" + Escape(volumeId) + "\"",
                            "AllocatedSpace", (ulong?)volume.Attribute("shadowStorage"));
                }
            }

            return rows;
        }

        /// <summary>
        /// Adds a row and returns its path; the first keyCount name/value pairs form the key, e.g.
        /// \\.\root\cimv2:Win32_LogicalDisk.DeviceID="D:".
        /// </summary>
        private static string Add(List<ManagementObject> rows, string ns, string cls, int keyCount, params object[] properties)
        {
            var keys = new List<string>();
            for (var i = 0; i < keyCount * 2; i += 2)
                keys.Add(properties[i] + "=\"" + Escape(Convert.ToString(properties[i + 1], CultureInfo.InvariantCulture)) + "\"");

            var classPath = @"\\.\" + ns + ":" + cls;
            var row = new ManagementObject(new ManagementPath(classPath, cls),
                new ManagementPath(classPath + "." + string.Join(",", keys), cls));
            for (var i = 0; i < properties.Length; i += 2) row.Properties[(string)properties[i]] = properties[i + 1];

            rows.Add(row);
            return row.Path.ToString();
        }

        // Object paths escape backslashes and quotes inside key values.
        private static string Escape(string value) => value.Replace(@"\", @"\\").Replace("\"", "\\\"");
    }
}
