/*
 * IComparer for IDisk that orders disks by the list view column held in Column, in the direction
 * held in Order. A new sorter sorts by physical disk id, ascending. Callers change Column or Order
 * and sort again to reorder the list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using JalraNo.DiskMgt.Common.Interface;
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	public class DiskSorter : IComparer<IDisk>
	{
		private SortOrder _order;
		private ListViewColumn _column;
		
        public DiskSorter()
		{
			this.Order = SortOrder.Ascending;
			this.Column = ListViewColumn.PhysicalDisk;
		}

		public SortOrder Order
		{
			get { return this._order; }
			set { this._order = value; }
		}

		public ListViewColumn Column
		{
			get { return this._column; }
			set { this._column = value; }
		}

		public int Compare(IDisk x, IDisk y)
		{
			// A column with no case below leaves result at 0, so every disk compares equal on it.
			int result = 0;

			switch(this.Column)
			{
				case ListViewColumn.PhysicalDisk:
					result = x.PhysicalDiskId.CompareTo(y.PhysicalDiskId);
					break;
				case ListViewColumn.Used:
					result = x.Used.CompareTo(y.Used);
					break;
				case ListViewColumn.Capacity:
					result = x.Capacity.CompareTo(y.Capacity);
					break;
				case ListViewColumn.Temperature:
					result = x.Temperature.CompareTo(y.Temperature);
					break;
				case ListViewColumn.Activity:
					result = x.DiskActivityBytesPerSecond.CompareTo(y.DiskActivityBytesPerSecond);
					break;
				case ListViewColumn.Interface:
					result = x.Interface.CompareTo(y.Interface); 
					break;
				case ListViewColumn.DiskController:
					// Controller is reached through IDiskPath, so both disks need a path object
					// for this column.
					result = x.IDiskPath.Controller.CompareTo(y.IDiskPath.Controller);
					break;
				case ListViewColumn.Location:
					result = x.Location.CompareTo(y.Location);
					break;
				case ListViewColumn.DiskName:
					result = x.NameDisplay.CompareTo(y.NameDisplay);
					break;
				case ListViewColumn.Status:
					result = x.StatusText.CompareTo(y.StatusText);
					break;
			}
			// Switch order if required
			if (this.Order == SortOrder.Ascending)
			{
				return result;
			}
			else if (this.Order == SortOrder.Descending)
			{
				// Descending negates the ascending result. For example, capacities 500 and 1000
				// compare negative, which becomes positive here, so the larger disk comes first.
				return (-result);
			}
			else
			{
				// Any other Order, such as SortOrder.None, makes every pair compare equal.
				return 0;
			}

		}
	}
}
