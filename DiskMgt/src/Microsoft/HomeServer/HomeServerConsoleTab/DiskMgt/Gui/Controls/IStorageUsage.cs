/*
 * Contract for a storage-usage view: a title, a write-only disk list, and warning and critical
 * percentage thresholds set separately for the pool and for single disks.
 */
using System.Collections.Generic;
using JalraNo.DiskMgt.Common.Interface;
using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    public interface IStorageUsage
    {
        string Title { get; set; }
        List<IDisk> Disks { set; }
        int WarningThresholdPercentagePool { set; get; }
        int CriticalThresholdPercentagePool { set; get; }
        int WarningThresholdPercentageDisk { set; get; }
        int CriticalThresholdPercentageDisk { set; get; }
    }
}
