using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// Raised by the storage details view when a disk is chosen.
    /// </summary>
    public delegate void StatisticDataEventHandler(object sender, StatisticDataEventArgs e);

    /// <summary>
    /// The chosen disk's QSM id; Guid.Empty means all disks.
    /// </summary>
    public class StatisticDataEventArgs : EventArgs
    {
        public StatisticDataEventArgs(Guid diskId)
        {
            DiskId = diskId;
        }

        public Guid DiskId { get; private set; }
    }
}
