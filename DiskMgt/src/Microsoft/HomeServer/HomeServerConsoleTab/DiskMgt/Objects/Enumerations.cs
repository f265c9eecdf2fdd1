/*
 * Enumerations for disk and drive-bay operations, wizard pages, sort keys, list columns, disk
 * status, refresh kinds and stack layouts. Members without explicit numbers count up from zero, so
 * each first member is its type's default value.
 */
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
    /// <summary>
    /// Operation details for the Operation Wizard.
    /// </summary>
    public enum DISK_WIZARD_OPERATION
    {
        /// <summary>
        /// AddSelectedDisk
        /// </summary>
        [LocalDescription("AddSelectedDisk")]
        ADD,
        /// <summary>
        /// RemoveSelectedDisk
        /// </summary>
        [LocalDescription("RemoveSelectedDisk")]
        REMOVE,
        /// <summary>
        /// RepairSelectedDisk
        /// </summary>
        [LocalDescription("RepairSelectedDisk")]
        REPAIR
    }

    /// <summary>
    /// Because NONE comes first, ADD is 1 here but 0 in DISK_WIZARD_OPERATION, so the two enums
    /// match by name, not by number.
    /// </summary>
    public enum DISK_OPERATION
    {
        NONE,
        /// <summary>
        /// The ADD.
        /// </summary>
        [LocalDescription("MainTabAdd")]
        ADD,
        /// <summary>
        /// The REMOVE.
        /// </summary>
        [LocalDescription("Remove")]
        REMOVE,
        /// <summary>
        /// The REPAIR.
        /// </summary>
        [LocalDescription("Repair")]
        REPAIR
    }

    /// <summary>
    /// Enumeration of differing wizard controls.
    /// </summary>
    public enum WizardBaseControl { ADDREMOVEEDIT, DRIVEBAYTYPE, DRIVEBAYPOSITION, DRIVEBAYCONTENT, CONFIRMATION }

    public enum WizardAdvControl { ADVNUMERIC, ADVARROWS, ADVSIZE }

    /// <summary>
    /// Casting to int gives -1 or 1, so multiplying a comparison result by it keeps ASC order or
    /// reverses it for DESC.
    /// </summary>
    public enum COMPARE_DIRECTION
    {
        DESC = -1,
        ASC = 1
    }

    public enum DISK_COMPARE_TYPE
    {
        PHYSICAL_DISK = 0,
        INTERFACE = 1,
        DISK_CONTROLLER = 2,
        LOCATION = 3,
        DISK_NAME = 4,
        CAPACITY = 5,
        USED = 6,
        STATUS = 7,
        TEMP = 8,
        ACTIVITY = 9
    }

    /// <summary>
    /// Numbered 0 to 9 in the same order as DISK_COMPARE_TYPE, so a cast maps each column to its
    /// sort key: 5 is Capacity here and CAPACITY there.
    /// </summary>
    public enum ListViewColumn
    {
        PhysicalDisk = 0,
        Interface = 1,
        DiskController = 2,
        Location = 3,
        DiskName = 4,
        Capacity = 5,
        Used = 6,
        Status = 7,
        Temperature = 8,
        Activity = 9
    }

    /// <summary>
    /// Each Error member is its plain counterpart plus 5, e.g. StorageDisk 2 and ErrorStorageDisk
    /// 7; Unknown sits at 4 between the two groups.
    /// </summary>
    public enum LogicalStatus
    {
        SystemDisk = 0,
        ArchiveDisk = 1,
        StorageDisk = 2,
        UnmanagedDisk = 3,
        Unknown = 4,
        ErrorSystemDisk = 5,
        ErrorArchiveDisk = 6,
        ErrorStorageDisk = 7,
        ErrorUnmanagedDisk = 8,
        OperationInProgress = 9
    }

    /// <summary>
    /// Unlike the disk operation enums, this one has EDIT and no REPAIR.
    /// </summary>
    public enum WizardOperation { ADD, EDIT, REMOVE }

    public enum REFRESH_TYPE
    {
        NO_REFRESH,
        FULL_REFRESH,
        PARTIAL_REFRESH,
        SETTINGS_REFRESH
    }

    public enum DRIVE_BAY_OPERATION
    {
        [LocalDescription("New")]
        ADD_NEW,
        [LocalDescription("Above")]
        ADD_ABOVE,
        [LocalDescription("Below")]
        ADD_BELOW,
        [LocalDescription("Left")]
        ADD_LEFT,
        [LocalDescription("Right")]
        ADD_RIGHT,
        [LocalDescription("Front")]
        ADD_FRONT,
        [LocalDescription("Behind")]
        ADD_REAR
    }

    /// <summary>
    /// PERPENDICULAR is 3 and no member is 2, so a cast of 2 yields an unnamed value.
    /// </summary>
    public enum DRIVE_BAY_ORIENTATION
    {
        HORIZONTAL = 0,
        VERTICAL = 1,
        PERPENDICULAR = 3
    }

    public enum DRIVE_BAY_SIZE
    {
        [LocalDescription("ThreePointFiveInch")]
        SIZE_3_5,
        [LocalDescription("FivePointTwoFiveInch")]
        SIZE_5_25,
        [LocalDescription("MultiDriveBay")]
        SIZE_MULTI
    }

    public enum DRIVE_BAY_TYPE
    {
        SINGLE,
        STACKED
    }

    public enum STACK_TYPE
    {
        NONE,
        STACKED_ROW,
        STACKED_COLUMN
    }
}
