using System;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Helper;
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    public class VolumeShadowCopy : StorageUsagePieSlice {

        public VolumeShadowCopy(Int64 value) : base(value) {
            // The title puts the size on a second line under the label. The value is converted to
            // float before formatting.
            this.Title = Resources.Vss + Environment.NewLine + ByteFormatter.GetFormattedString(value);
            this.Color = Constants.ColorVss;
            this.ColorHighlight = Constants.ColorVssHighlight;
            this.ColorBorder = Constants.ColorVssBorder;
        }
    }
}
