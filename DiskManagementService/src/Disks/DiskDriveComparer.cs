/*
 * Sorts DiskDrive instances by NameDisplay, or by Name where NameDisplay is null, using the
 * current culture's string comparison. The direction given at construction decides whether that
 * result is returned as it is or negated.
 */
using System;
using System.Collections.Generic;

namespace JalraNo.DiskMgt.Service.Disks
{
    public enum SortField
    {
        Name
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }

    /// <summary>
    /// Orders disks by their display name, falling back to the pool name.
    /// </summary>
    public class DiskDriveComparer : IComparer<DiskDrive>
    {
        private readonly SortField _field;
        private readonly SortDirection _direction;

        public DiskDriveComparer(SortField field, SortDirection direction)
        {
            _field = field;
            _direction = direction;
        }

        public int Compare(DiskDrive x, DiskDrive y)
        {
            int result = string.Compare(x.NameDisplay ?? x.Name, y.NameDisplay ?? y.Name, StringComparison.CurrentCulture);
            // Negating reverses the order. For "Alpha" against "Beta" the comparison is negative,
            // so Descending returns a positive value.
            return _direction == SortDirection.Descending ? -result : result;
        }
    }
}
