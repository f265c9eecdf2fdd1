/*
 * Tests how DiskHelper turns a disk's role, status, volumes and pending operation into a logical
 * status and a list group, and how ListViewColumnSorter orders rows by their typed values. Fake
 * disks are added to one shared ListView that carries DiskHelper's four groups. Each test removes
 * its rows in a finally block, so the next test starts from an empty list.
 */
namespace Console.Tests
{
    using System.Linq;
    using System.Windows.Forms;
    using JalraNo.DiskMgt.Common;
    using Microsoft.HomeServer.Controls.QSM;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using qsmif;
    using Xunit;

    /// <summary>
    /// DiskHelper's logical status and grouping of the disk list, and the list's typed sorting.
    /// DiskHelper keeps one process-wide disk list, so these tests run one after the other.
    /// </summary>
    [Collection("DiskHelper")]
    public class DiskListTests
    {
        /// <summary>
        /// Decimal gigabytes of 10^9 bytes, used to give the fake disks distinct sizes.
        /// </summary>
        private const long GB = 1000L * 1000 * 1000;

        // One list holding DiskHelper's four groups, as the main tab builds it.
        private static readonly ListView List = NewList();

        /// <summary>
        /// Adds DiskHelper's four static groups, so the rows that AddToView places fall into groups
        /// this list owns.
        /// </summary>
        private static ListView NewList()
        {
            ListView list = new ListView();
            list.Groups.Add(DiskHelper.Storage);
            list.Groups.Add(DiskHelper.AttentionRequired);
            list.Groups.Add(DiskHelper.Archive);
            list.Groups.Add(DiskHelper.Unmanaged);
            return list;
        }

        /// <summary>
        /// A system disk errs when it is not present, and a backup disk errs when it is not
        /// initialized. A redundancy disk counts as storage even without volumes. An unknown or
        /// inactive role with a lettered volume is unmanaged, and errs when not present. An unknown
        /// role whose only mount point is an unmounted device path, or that has none, stays
        /// Unknown.
        /// </summary>
        [Theory]
        [InlineData(DiskRole.SYSTEM, QSM_OBJECT_STATUS.CONNECTED, "C:\\", LogicalStatus.SystemDisk)]
        [InlineData(DiskRole.SYSTEM, QSM_OBJECT_STATUS.NOT_PRESENT, "C:\\", LogicalStatus.ErrorSystemDisk)]
        [InlineData(DiskRole.BACKUP, QSM_OBJECT_STATUS.NOT_INITIALIZED, null, LogicalStatus.ErrorArchiveDisk)]
        [InlineData(DiskRole.REDUNDANCY, QSM_OBJECT_STATUS.CONNECTED, null, LogicalStatus.StorageDisk)]
        [InlineData(DiskRole.UNKNOWN, QSM_OBJECT_STATUS.NOT_INITIALIZED, "E:\\", LogicalStatus.UnmanagedDisk)]
        [InlineData(DiskRole.INACTIVE, QSM_OBJECT_STATUS.NOT_PRESENT, "E:\\", LogicalStatus.ErrorUnmanagedDisk)]
        [InlineData(DiskRole.UNKNOWN, QSM_OBJECT_STATUS.CONNECTED, "\\\\.\\Unmounted{1}", LogicalStatus.Unknown)]
        [InlineData(DiskRole.UNKNOWN, QSM_OBJECT_STATUS.CONNECTED, null, LogicalStatus.Unknown)]
        public void LogicalStatusFollowsRoleStatusAndVolumes(DiskRole role, QSM_OBJECT_STATUS status, string mountPoint, LogicalStatus expected)
        {
            // Passing the null string would build a list with one null entry, whereas the
            // two-argument call gives an empty list.
            FakeDisk disk = mountPoint == null ? new FakeDisk(role, status) : new FakeDisk(role, status, mountPoint);

            Assert.Equal(expected, DiskHelper.GetLogicalStatus(disk));
        }

        [Fact]
        public void PendingOperationOverridesTheStatusButNotTheGroup()
        {
            FakeDisk disk = new FakeDisk(DiskRole.UNKNOWN, QSM_OBJECT_STATUS.CONNECTED, "E:\\") { Operation = DiskOperation.Add };
            // Uses the shared list, which must be empty at this point because the assertion reads
            // row 0.
            ListView list = List;
            try
            {
                DiskHelper.AddToView(disk, list);

                Assert.Equal(LogicalStatus.OperationInProgress, DiskHelper.GetLogicalStatus(disk));
                // The row still goes to the Unmanaged group that its role and E: volume choose,
                // although the status shows the operation.
                Assert.Same(DiskHelper.Unmanaged, list.Items[0].Group);
            }
            finally
            {
                // Removing the row keeps the shared list empty for the next test, even when an
                // assertion fails.
                DiskHelper.RemoveFromView(disk, list);
            }
        }

        [Fact]
        public void SorterComparesTheTypedColumnsOfRealRows()
        {
            // 9 GB against 10 GB: as text "10" would sort before "9"; the typed Tags must not.
            FakeDisk small = new FakeDisk(DiskRole.REDUNDANCY, QSM_OBJECT_STATUS.CONNECTED) { PhysicalDiskId = 10, Capacity = 9 * GB, Used = 8 * GB, Temperature = 45, DiskActivityBytesPerSecond = 2000 };
            FakeDisk large = new FakeDisk(DiskRole.REDUNDANCY, QSM_OBJECT_STATUS.CONNECTED) { PhysicalDiskId = 9, Capacity = 10 * GB, Used = 1 * GB, Temperature = 30, DiskActivityBytesPerSecond = 100 };
            ListView list = List;
            try
            {
                DiskHelper.AddToView(small, list);
                DiskHelper.AddToView(large, list);
                // AddToView keys each row by the disk's QsmId, so the rows are found by name
                // rather than by position.
                ListViewItem a = list.Items[small.QsmId.ToString()];
                ListViewItem b = list.Items[large.QsmId.ToString()];
                ListViewColumnSorter sorter = new ListViewColumnSorter();

                // Sets the column and compares small (a) with large (b). A negative result means a
                // sorts first.
                int Compare(ListViewColumn column)
                {
                    sorter.SortColumn = (int)column;
                    return sorter.Compare(a, b);
                }

                // Capacity compares 9 GB with 10 GB, so small comes first. Used (8 > 1 GB),
                // Temperature (45 > 30) and Activity (2000 > 100) put it after. PhysicalDisk 10 >
                // 9 also sorts it after, where text comparison would put "10" before "9".
                Assert.True(Compare(ListViewColumn.Capacity) < 0);
                Assert.True(Compare(ListViewColumn.Used) > 0);
                Assert.True(Compare(ListViewColumn.Temperature) > 0);
                Assert.True(Compare(ListViewColumn.Activity) > 0);
                Assert.True(Compare(ListViewColumn.PhysicalDisk) > 0);

                // Descending reverses the sign, and None makes every pair compare equal.
                sorter.Order = SortOrder.Descending;
                Assert.True(Compare(ListViewColumn.Capacity) > 0);
                sorter.Order = SortOrder.None;
                Assert.Equal(0, Compare(ListViewColumn.Capacity));
            }
            finally
            {
                DiskHelper.RemoveFromView(small, list);
                DiskHelper.RemoveFromView(large, list);
            }
        }
    }
}
