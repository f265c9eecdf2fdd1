/*
 * Keeps the slices of a storage usage pie as a list and reports what share of all the slice values
 * one slice takes.
 */
using System;
using System.Collections.Generic;
using JalraNo.DiskMgt.Common.Helper;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// A pie chart of data representing storage usage information
    /// </summary>
    public class StorageUsagePie : List<StorageUsagePieSlice>
    {
        public StorageUsagePie()
        { }

        public int Percentage(StorageUsagePieSlice slice)
        {
            // A slice that is not in this list gets 0. Slices do not override Equals, so the match
            // is by reference. Otherwise the total is summed over every slice on each call and
            // passed with the slice's own value to ByteFormatter.GetPercentage.
            if (this.Contains(slice))
            {
                long totalValue = 0;

                foreach (StorageUsagePieSlice s in this)
                {
                    totalValue += s.Value;
                }

                return ByteFormatter.GetPercentage(slice.Value, totalValue);
            }

            return 0;
        }

    }
}
