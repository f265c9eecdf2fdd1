/*
 * Defines a pie slice for backup storage; its constructor titles the slice with the localized
 * backup label and the formatted byte size on a second line, and applies the backup colours.
 */
using System.Drawing;
using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    using JalraNo.DiskMgt.Common;
    using JalraNo.DiskMgt.Common.Helper;

	#region backup

	public class Backups : StorageUsagePieSlice {
		public Backups(long value) : base(value) {
			this.Title = Properties.Resources.Backups + Environment.NewLine + ByteFormatter.GetFormattedString(value);
			this.Color=Constants.ColorBackup;
			this.ColorHighlight=Constants.ColorBackupHighlight;
			this.ColorBorder=Constants.ColorBackupBorder;
		}
	}

	#endregion
}
