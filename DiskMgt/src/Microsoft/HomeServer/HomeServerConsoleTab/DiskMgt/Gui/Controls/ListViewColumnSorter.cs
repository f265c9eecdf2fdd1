/*
 * Orders list view rows for disk management by the column in SortColumn, choosing a typed
 * comparison per column and then flipping the sign for descending order. It starts on column 0,
 * ascending.
 */
using System;
using System.Windows.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.Controls.FancyListView;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    public class ListViewColumnSorter : 
            Microsoft.HomeServer.Controls.ListViewColumnSorter {
        
        public ListViewColumnSorter() {
            this.SortColumn = 0;
            this.Order = SortOrder.Ascending;
        }

        public override int Compare(object x, object y) {
            ListViewItem rowOne = (ListViewItem) x;
            ListViewItem rowTwo = (ListViewItem) y;

            int value = 0;

            // SortColumn serves both as a ListViewColumn value and as the sub-item index, so the
            // enum's numbering must match the column positions.
            switch ((ListViewColumn) this.SortColumn) {
                case ListViewColumn.PhysicalDisk:
                    // The physical disk column compares the int in the row's own Tag, not a
                    // sub-item's; a Tag of another type makes the cast throw.
                    value = ((int) rowOne.Tag).
                                CompareTo((int) rowTwo.Tag);
                    break;
                case ListViewColumn.Capacity:
                    // Capacity compares the long stored in the sub-item Tag, so a byte count of
                    // 500 sorts before 1000, which a text compare of "500" and "1000" would
                    // reverse.
                    value = ((long) rowOne.SubItems[this.SortColumn].Tag).
                                CompareTo((long) 
                                    rowTwo.SubItems[this.SortColumn].Tag);
                    break;
                case ListViewColumn.Used:
                    // Used compares the fill percentage of the bar sub-item rather than its text.
                    value = ((FilledBarSubItem) rowOne.SubItems[
                                this.SortColumn]).PercentageFilled.CompareTo(
                            ((FilledBarSubItem) rowTwo.SubItems[
                                this.SortColumn]).PercentageFilled);
                    break;
                case ListViewColumn.Temperature:
                    value = ((int) rowOne.SubItems[this.SortColumn].Tag).
                                CompareTo((int) 
                                    rowTwo.SubItems[this.SortColumn].Tag);
                    break;
                case ListViewColumn.Activity:
                      value = ((float) rowOne.SubItems[this.SortColumn].Tag).
                                  CompareTo((float) 
                                      rowTwo.SubItems[this.SortColumn].Tag);
                      break;
                default:
                    // Any other column compares display text with String.Compare, which is
                    // culture-sensitive and case-sensitive.
                    value = String.Compare(
                                        rowOne.SubItems[this.SortColumn].Text,
                                        rowTwo.SubItems[this.SortColumn].Text);
                    break;
            }

            // Any order other than ascending or descending makes every pair equal.
            if (this.Order == SortOrder.Ascending){
                return value;
            } else if (this.Order == SortOrder.Descending){
                return (-value);
            } else {
                return 0;
            }
        }
    }
}
