/*
 * Keeps an in-memory list of disks for the disk management console tab and mirrors it into a
 * ListView, one item per disk keyed by its QsmId string. AddToView, ChangeDisk, RemoveFromView and
 * RefreshDisks lock the Disks list, update it, then create or refresh the matching item.
 * RefreshView writes only the cells whose computed value differs. Role and connection status are
 * folded into a LogicalStatus that picks the group, icon and status text. Operation and
 * display-name changes go to the service from ServiceClient, and operation labels are also written
 * into the LocationDisplayName of the matching IDiskInfo2; SetSettings supplies the thresholds and
 * temperature unit read on each refresh.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.Controls.FancyListView;
using Microsoft.HomeServer.Controls.QSM;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.SDK.Interop.v1;
using Microsoft.Win32;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Helper;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Log;
using qsmif;

internal static class DiskHelper
{
    /// <summary>
    /// One WHSInfoClass instance serves every lookup, but GetDiskInfo is called again on each use,
    /// so results reflect the disk info at call time.
    /// </summary>
    private static readonly WHSInfoClass sharedWhsInfo = new WHSInfoClass();
    /// <summary>
    /// Applied after every insertion in AddToDisks so Disks stays ordered by this comparer.
    /// </summary>
    private static readonly DiskSorter diskSorter = new DiskSorter();
    /// <summary>
    /// Tracked disks, one entry per QsmId, because AddToDisks drops any entry with the same id
    /// before adding. The list object is also the lock for the view methods.
    /// </summary>
    internal static List<IDisk> Disks = new List<IDisk>();
    /// <summary>
    /// Catch-all group: GetDiskGroup puts every status other than a healthy system, storage,
    /// archive or unmanaged disk here.
    /// </summary>
    internal static ListViewGroup AttentionRequired = new ListViewGroup(Resources.AttentionRequired);
    internal static ListViewGroup Storage = new ListViewGroup(Resources.StoragePool);
    internal static ListViewGroup Archive = new ListViewGroup(Resources.ServerBackupDisks);
    internal static ListViewGroup Unmanaged = new ListViewGroup(Resources.UnmanagedDisks);
    /// <summary>
    /// Holds defaults until SetSettings is called. Thresholds and temperature unit are read on each
    /// refresh, so a RefreshDisks after SetSettings brings existing items in line.
    /// </summary>
    private static ConsoleTabSettings _settings = new ConsoleTabSettings();

    internal static void SetSettings(ConsoleTabSettings value)
    {
        _settings = value;
    }

    /// <summary>
    /// Replaces any entry with the same QsmId and then re-sorts, so the list never holds two
    /// entries for one disk.
    /// </summary>
    private static void AddToDisks(IDisk disk)
    {
        RemoveFromDisks(disk);

        // A disk that arrives already marked with an operation would have that mark cleared, but
        // its entry was removed above (or never listed), so the lookup inside ChangeDiskOperation
        // finds nothing and no change is made: an operation set from this tab stays marked until
        // it is cancelled.
        if (disk.Operation != DiskOperation.None)
        {
            ChangeDiskOperation(disk.QsmId, DISK_OPERATION.NONE);
        }
        
        Disks.Add(disk);
        // Sorting on every add keeps Disks ordered without a separate pass, at the cost of a full
        // sort per insertion.
        Disks.Sort(diskSorter);
    }

    private static void RemoveFromDisks(IDisk disk)
    {
        // If the disk doesnt even exist in our list then just ignore it
        if (GetDisk(disk.QsmId) == null)
        {
            return;
        }
        // GetDisk returns the tracked instance, which may be a different object from the argument,
        // so the stored reference is what gets removed.
        Disks.Remove(GetDisk(disk.QsmId));
    }

    /// <summary>
    /// Only updates disks that are already tracked. An unknown QsmId is ignored here, so new disks
    /// must come in through AddToView.
    /// </summary>
    private static void ModifyDisk(IDisk disk)
    {
        IDisk tracked = GetDisk(disk.QsmId);
        if (tracked != null)
        {
            RemoveFromDisks(tracked);
            AddToDisks(disk);
        }
    }

    /// <summary>
    /// Adds a disk to both the list and the view only when its QsmId is not yet tracked. A second
    /// call for the same id changes nothing; ChangeDisk is the path for updates.
    /// </summary>
    internal static void AddToView(IDisk disk, ListView listView)
    {
        lock (Disks)
        {
            if (GetDisk(disk.QsmId) == null)
            {
                AddToDisks(disk);

                ListViewItem item = new ListViewItem();
                // Tag carries the physical disk number while Name carries the QsmId string, and
                // Name is the key that RemoveFromView, ChangeDisk and RefreshDisks search by.
                item.Tag = disk.PhysicalDiskId;
                item.Name = disk.QsmId.ToString();
                item.Text = GetText(disk);

                // Each cell is named so RefreshView can fetch it by key, and the Add order below
                // fixes the column order after the main text.
                ListViewItem.ListViewSubItem subInterface = new ListViewItem.ListViewSubItem();
                subInterface.Name = "Interface";

                ListViewItem.ListViewSubItem subController = new ListViewItem.ListViewSubItem();
                subController.Name = "DiskController";

                ListViewItem.ListViewSubItem subLocation = new ListViewItem.ListViewSubItem();
                subLocation.Name = "Location";

                ListViewItem.ListViewSubItem subDisk = new ListViewItem.ListViewSubItem();
                subDisk.Name = "DiskName";

                ListViewItem.ListViewSubItem subTotal = new ListViewItem.ListViewSubItem();
                subTotal.Name = "Capacity";

                FilledBarSubItem subUsed = new FilledBarSubItem();
                subUsed.Name = "Used";
                subUsed.WarningColor = Color.Orange;
                subUsed.CriticalColor = Color.Red;
                subUsed.WarningPercentage = _settings.DiskWarningThreshold;
                subUsed.CriticalPercentage = _settings.DiskCriticalThreshold;
                subUsed.DrawStyle = FilledBarStyle.Default;
                // Starts at int.MaxValue so the first RefreshView comparison differs from any real
                // percentage and writes both the bar and its text.
                subUsed.PercentageFilled = int.MaxValue;

                ListViewItem.ListViewSubItem subStatus = new ListViewItem.ListViewSubItem();
                subStatus.Name = "Status";

                ListViewItem.ListViewSubItem subTemperature = new ListViewItem.ListViewSubItem();
                subTemperature.Name = "Temperature";

                ListViewItem.ListViewSubItem subActivity = new ListViewItem.ListViewSubItem();
                subActivity.Name = "Activity";

                item.SubItems.Add(subInterface);
                item.SubItems.Add(subController);
                item.SubItems.Add(subLocation);
                item.SubItems.Add(subDisk);
                item.SubItems.Add(subTotal);
                item.SubItems.Add(subUsed);
                item.SubItems.Add(subStatus);
                item.SubItems.Add(subTemperature);
                item.SubItems.Add(subActivity);

                // Fills the cells and sets group and image before the item joins the view, so it
                // is sorted with its final text.
                RefreshView(disk, item);

                listView.Items.Add(item);
                listView.Sort();
            }
        }
    }

    /// <summary>
    /// The view item is removed by key, so it goes even when its disk is no longer tracked.
    /// </summary>
    internal static void RemoveFromView(IDisk disk, ListView listView)
    {
        lock (Disks)
        {
            RemoveFromDisks(disk);
            listView.Items.RemoveByKey(disk.QsmId.ToString());
        }
    }

    /// <summary>
    /// Replaces the tracked entry and redraws the first item whose Name matches. For a disk that
    /// was never tracked, the list is left alone, but a matching item is still refreshed with the
    /// new data.
    /// </summary>
    internal static void ChangeDisk(IDisk disk, ListView listView)
    {
        lock (Disks)
        {
            ModifyDisk(disk);
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Name == disk.QsmId.ToString())
                {
                    RefreshView(disk, item);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Redraws every tracked disk from the stored objects. This also suits a settings change, since
    /// nothing in the disk data has to differ.
    /// </summary>
    internal static void RefreshDisks(ListView listView)
    {
        lock (Disks)
        {
            foreach (IDisk _disk in Disks)
            {
                foreach (ListViewItem item in listView.Items)
                {
                    if (item.Name == _disk.QsmId.ToString())
                    {
                        RefreshView(_disk, item);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each cell is written only when its newly computed value differs, and values are computed
    /// once for the comparison and again for the assignment. Group and image come from
    /// GetDiskLogicalStatus, so a pending operation does not move the item or change its icon.
    /// </summary>
    private static void RefreshView(IDisk disk, ListViewItem item)
    {
        // Set any changed images
        if (item.Group != GetDiskGroup(GetDiskLogicalStatus(disk)))
        {
            item.Group = GetDiskGroup(GetDiskLogicalStatus(disk));
        }
        if (item.ImageKey != GetImageKey(GetDiskLogicalStatus(disk)))
        {
            item.ImageKey = GetImageKey(GetDiskLogicalStatus(disk));
        }

        if (item.Text != GetText(disk))
        {
            item.Text = GetText(disk);
        }
        if (item.SubItems["Interface"].Text != disk.Interface)
        {
            item.SubItems["Interface"].Text = disk.Interface;
        }
        if (item.SubItems["DiskController"].Text != disk.IDiskPath.Controller)
        {
            item.SubItems["DiskController"].Text = disk.IDiskPath.Controller;
        }
        if (item.SubItems["Location"].Text != GetInternalLocation(disk))
        {
            item.SubItems["Location"].Text = GetInternalLocation(disk);
        }
        if (item.SubItems["DiskName"].Text != disk.NameDisplay)
        {
            item.SubItems["DiskName"].Text = disk.NameDisplay;
        }
        if (item.SubItems["Capacity"].Text != ByteFormatter.GetFormattedString(disk.Capacity))
        {
            item.SubItems["Capacity"].Text = ByteFormatter.GetFormattedString(disk.Capacity);
            // Tag keeps the raw byte count. It is refreshed only when the formatted text changes,
            // so a change too small to alter the text leaves the old Tag.
            item.SubItems["Capacity"].Tag = disk.Capacity;
        }

        // The bar and its text change together; a percentage of 25 gives the text "25%".
        int percentageFilled = ByteFormatter.GetPercentage(disk.Used, disk.Capacity);
        if (((FilledBarSubItem)item.SubItems["Used"]).PercentageFilled != percentageFilled)
        {
            ((FilledBarSubItem)item.SubItems["Used"]).PercentageFilled = percentageFilled;
            item.SubItems["Used"].Text = string.Format("{0}%", percentageFilled);
        }
        // Thresholds are compared on every refresh so that a SetSettings change reaches items
        // created earlier.
        if (((FilledBarSubItem)item.SubItems["Used"]).WarningPercentage != _settings.DiskWarningThreshold)
        {
            ((FilledBarSubItem)item.SubItems["Used"]).WarningPercentage = _settings.DiskWarningThreshold;
        }
        if (((FilledBarSubItem)item.SubItems["Used"]).CriticalPercentage != _settings.DiskCriticalThreshold)
        {
            ((FilledBarSubItem)item.SubItems["Used"]).CriticalPercentage = _settings.DiskCriticalThreshold;
        }
        if (item.SubItems["Status"].Text != GetStatus(GetDiskLogicalStatus(disk), disk))
        {
            item.SubItems["Status"].Text = GetStatus(GetDiskLogicalStatus(disk), disk);
        }
        if (item.SubItems["Temperature"].Text != GetTemperatureText(disk))
        {
            item.SubItems["Temperature"].Text = GetTemperatureText(disk);
            item.SubItems["Temperature"].Tag = disk.Temperature;
        }
        // The text is the formatted byte rate with "/s" appended, and Tag keeps the raw rate under
        // the same text-change rule as Capacity.
        if (item.SubItems["Activity"].Text != string.Format("{0}/s", ByteFormatter.GetFormattedString(disk.DiskActivityBytesPerSecond)))
        {
            item.SubItems["Activity"].Text = string.Format("{0}/s", ByteFormatter.GetFormattedString(disk.DiskActivityBytesPerSecond));
            item.SubItems["Activity"].Tag = disk.DiskActivityBytesPerSecond;
        }
    }

    private static string GetText(IDisk disk)
    {
        // If the disk has not been initialized yet or has no physical disk id

        if (disk.Status == qsmif.QSM_OBJECT_STATUS.NOT_INITIALIZED || disk.PhysicalDiskId == -1)
        {
            return Resources.Unknown;
        }

        // Otherwise the Disk resource, a space, then the physical number; for example, id 2 ends
        // in " 2".
        return string.Format("{0} {1}", Resources.Disk, disk.PhysicalDiskId);
    }

    /// <summary>
    /// Uses GetDiskLogicalStatus, so a pending operation does not change the image. Unknown and
    /// every error status share the error image.
    /// </summary>
    internal static Image GetImage(IDisk disk)
    {
        switch (GetDiskLogicalStatus(disk))
        {
            case LogicalStatus.SystemDisk:
                return Resources.computer;
            case LogicalStatus.ArchiveDisk:
                return Resources.database_copy;
            case LogicalStatus.StorageDisk:
                return Resources.database;
            case LogicalStatus.UnmanagedDisk:
                return Resources.server_database;
            case LogicalStatus.Unknown:
            case LogicalStatus.ErrorSystemDisk:
            case LogicalStatus.ErrorArchiveDisk:
            case LogicalStatus.ErrorStorageDisk:
            case LogicalStatus.ErrorUnmanagedDisk:
                return Resources.database_error;
            default:
                return Resources.database;
        }
    }

    /// <summary>
    /// For IDE disks the SCSI target gives the position: 0 is Master and 1 is Slave. Any other
    /// target, and every non-IDE disk, shows the raw path.
    /// </summary>
    private static string GetInternalLocation(IDisk disk)
    {
        if (disk.Interface == "IDE")
        {
            switch (disk.IDiskPath.SCSITarget)
            {
                case 0:
                    return Resources.Master;
                case 1:
                    return Resources.Slave;
                default:
                    return disk.IDiskPath.Path;
            }
        }

        return disk.IDiskPath.Path;
    }

    /// <summary>
    /// Only positive readings are shown, and zero or below gives "-". Fahrenheit is 1.8 times the
    /// Celsius value plus 32, so a reading of 40 shows "104 F".
    /// </summary>
    internal static string GetTemperatureText(IDisk disk)
    {
        if (disk.Temperature > 0 && _settings.IsDegreesCelcius)
        {
            return string.Format("{0} C", disk.Temperature);
        }

        if (disk.Temperature > 0 && !_settings.IsDegreesCelcius)
        {
            return string.Format("{0} F", (1.8 * disk.Temperature) + 32);
        }

        return "-";
    }

    /// <summary>
    /// Keys name images in the view's image list. Every status other than the four healthy ones
    /// maps to the error key.
    /// </summary>
    private static string GetImageKey(LogicalStatus status)
    {
        switch (status)
        {
            case LogicalStatus.SystemDisk:
                return "noalpha_computer";
            case LogicalStatus.ArchiveDisk:
                return "noalpha_database_copy";
            case LogicalStatus.StorageDisk:
                return "noalpha_database";
            case LogicalStatus.UnmanagedDisk:
                return "noalpha_server_database";
        }
        return "noalpha_database_error";
    }

    /// <summary>
    /// System disks show their status text with the System label appended. Unmanaged disks show
    /// their mounted drives with the status text in brackets, or the unknown-volume label when the
    /// status text is "-1". Every other status shows the raw status text.
    /// </summary>
    private static string GetStatus(LogicalStatus status, IDisk disk)
    {
        switch (status)
        {
            case LogicalStatus.SystemDisk:
            case LogicalStatus.ErrorSystemDisk:
                return string.Format("{0} ({1})", disk.StatusText, Resources.System);
            case LogicalStatus.UnmanagedDisk:
            case LogicalStatus.ErrorUnmanagedDisk:
                if (disk.StatusText != "-1")
                {
                    // For example, mount points E:\ and F:\ with status text Healthy give "E:\,
                    // F:\ (Healthy)".
                    return string.Format("{0} ({1})", GetDrivesText(disk), disk.StatusText);
                }
                else
                {
                    return string.Format("{0} ({1})", GetDrivesText(disk), Resources.UnknownVolume);
                }
        }
        return disk.StatusText;
    }

    /// <summary>
    /// Joins the mount points that do not contain the unmounted marker with ", ", keeping their
    /// order, so E:\, \\.\Unmounted1 and F:\ give "E:\, F:\". With no mount points, or only
    /// unmounted ones, the result is an empty string.
    /// </summary>
    internal static string GetDrivesText(IDisk disk)
    {
        string text = string.Empty;
        for (int i = 0; i < disk.VolumeMountPoints.Count; i++)
        {
            if (!disk.VolumeMountPoints[i].Contains(@"\\.\Unmounted"))
            {
                if (string.IsNullOrEmpty(text))
                {
                    text = string.Format("{0}", disk.VolumeMountPoints[i]);
                }
                else
                {
                    text = string.Format("{0}, {1}", text, disk.VolumeMountPoints[i]);
                }
            }
        }
        return text;
    }

    /// <summary>
    /// System disks share the storage pool group with storage disks. Error states, Unknown and any
    /// other value land in AttentionRequired.
    /// </summary>
    private static ListViewGroup GetDiskGroup(LogicalStatus status)
    {
        switch (status)
        {
            case LogicalStatus.SystemDisk:
            case LogicalStatus.StorageDisk:
                return Storage;
            case LogicalStatus.ArchiveDisk:
                return Archive;
            case LogicalStatus.UnmanagedDisk:
                return Unmanaged;
        }
        return AttentionRequired;
    }

    internal static LogicalStatus GetLogicalStatus(IDisk disk)
    {
        // the data of a new disk, just added to the disk but before rebooting, the Disk Id has not been changed
        // resulting in probably an incorrect icon. By checking for the operation we can resolve this issue.
        if (disk.Operation != DiskOperation.None)
        {
            return LogicalStatus.OperationInProgress;
        }

        // RefreshView and GetImage call GetDiskLogicalStatus directly, so only callers of this
        // method see OperationInProgress.
        return GetDiskLogicalStatus(disk);
    }

    /// <summary>
    /// Maps role plus connection state. System, backup and redundancy roles give their healthy
    /// status only when CONNECTED and the matching error status otherwise. Unknown and inactive
    /// roles depend on mount points, and any other role is Unknown.
    /// </summary>
    internal static LogicalStatus GetDiskLogicalStatus(IDisk disk)
    {
        if (disk.Role == DiskRole.SYSTEM)
        {
            if (disk.Status == QSM_OBJECT_STATUS.CONNECTED)
                return LogicalStatus.SystemDisk;
            else
                return LogicalStatus.ErrorSystemDisk;
        }

        else if (disk.Role == DiskRole.BACKUP)
        {
            if (disk.Status == QSM_OBJECT_STATUS.CONNECTED)
                return LogicalStatus.ArchiveDisk;
            else
                return LogicalStatus.ErrorArchiveDisk;
        }
        else if (disk.Role == DiskRole.REDUNDANCY)
        {
            if (disk.Status == QSM_OBJECT_STATUS.CONNECTED)
                return LogicalStatus.StorageDisk;
            else
                return LogicalStatus.ErrorStorageDisk;
        }
        else if (disk.Role == DiskRole.UNKNOWN || disk.Role == DiskRole.INACTIVE)
        {
            // Only the first mount point is checked. A present disk whose first entry is unmounted
            // is Unknown even when later entries are mounted.
            if (disk.VolumeMountPoints.Count > 0 && disk.Status != QSM_OBJECT_STATUS.NOT_PRESENT)
            {
                if (!disk.VolumeMountPoints[0].Contains(@"\\.\Unmounted"))
                {
                    return LogicalStatus.UnmanagedDisk;
                }
                else
                {
                    return LogicalStatus.Unknown;
                }
            }
            else if (disk.VolumeMountPoints.Count > 0 && disk.Status == QSM_OBJECT_STATUS.NOT_PRESENT)
            {
                return LogicalStatus.ErrorUnmanagedDisk;
            }
            else
            {
                return LogicalStatus.Unknown;
            }
        }
        else
        {
            return LogicalStatus.Unknown;
        }
    }

    /// <summary>
    /// Finds the tracked disk, then the first disk info whose SystemName equals its SystemId
    /// string, and returns that LocationDisplayName. An untracked id or no match gives an empty
    /// string.
    /// </summary>
    internal static string GetComputerName(Guid id)
    {
        foreach (IDisk _disk in Disks)
        {
            if (id == _disk.QsmId)
            {
                foreach (IDiskInfo2 diskInfo in sharedWhsInfo.GetDiskInfo())
                {
                    if (_disk.SystemId.ToString() == diskInfo.SystemName)
                        return diskInfo.LocationDisplayName;
                }
                break;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Acts only when the id is tracked; an unknown id is ignored, which AddToDisks relies on.
    /// </summary>
    internal static void ChangeDiskOperation(Guid id, DISK_OPERATION operation)
    {
        foreach (IDisk _disk in Disks)
        {
            if (id == _disk.QsmId)
            {
                ChangeDiskOperation(_disk, operation);
                break;
            }
        }
    }

    internal static IDiskInfo2 GetIDiskInfo2(IDisk disk)
    {
        // Fetches the full disk info array on each call, and the first matching entry wins.
        IDiskInfo2[] diskInfo = sharedWhsInfo.GetDiskInfo();

        foreach (IDiskInfo2 info in diskInfo)
        {
            // Returns null when no SystemName matches.
            if (disk.SystemId.ToString() == info.SystemName)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// Rewrites the operation label in the disk info's LocationDisplayName, then forwards the
    /// mapped operation to the service.
    /// </summary>
    internal static void ChangeDiskOperation(IDisk disk, DISK_OPERATION operation)
    {
        IDiskInfo2 info = GetIDiskInfo2(disk);

        // Logs the device path when disk info was found, and the QsmId otherwise.
        Logger.Write(TraceLevel.Info, Component.CoreUI, string.Format("ChangeDiskOperation(IDiskInfo2) changing Disk Operation of {0} to {1}", info != null ? info.DevicePath : disk.QsmId.ToString(), operation));

        // Stripping runs only when the disk already has an operation, so the name of an idle disk
        // is left untouched even if it contains label text.
        if (info != null && !string.IsNullOrEmpty(info.LocationDisplayName) && disk.Operation != DiskOperation.None)
        {
            // The forms with the trailing separator are removed before the bare forms. In the
            // other order, "label - name" would leave " - name" behind.
            info.LocationDisplayName = info.LocationDisplayName.Replace(string.Format("{0} ({1}) - ", Enum<DISK_OPERATION>.GetDescription(DISK_OPERATION.ADD), Resources.DiskManagement), string.Empty);
            info.LocationDisplayName = info.LocationDisplayName.Replace(string.Format("{0} ({1}) - ", Enum<DISK_OPERATION>.GetDescription(DISK_OPERATION.REMOVE), Resources.DiskManagement), string.Empty);
            info.LocationDisplayName = info.LocationDisplayName.Replace(string.Format("{0} ({1}) - ", Enum<DISK_OPERATION>.GetDescription(DISK_OPERATION.REPAIR), Resources.DiskManagement), string.Empty);

            info.LocationDisplayName = info.LocationDisplayName.Replace(string.Format("{0} ({1})", Enum<DISK_OPERATION>.GetDescription(DISK_OPERATION.ADD), Resources.DiskManagement), string.Empty);
            info.LocationDisplayName = info.LocationDisplayName.Replace(string.Format("{0} ({1})", Enum<DISK_OPERATION>.GetDescription(DISK_OPERATION.REMOVE), Resources.DiskManagement), string.Empty);
            info.LocationDisplayName = info.LocationDisplayName.Replace(string.Format("{0} ({1})", Enum<DISK_OPERATION>.GetDescription(DISK_OPERATION.REPAIR), Resources.DiskManagement), string.Empty);
        }

        // NONE only strips the prefix. Other operations put their label in front of the existing
        // name, or use the label alone when the name is empty. A disk without server disk
        // information keeps no label; the service still gets the operation.
        if (info != null && operation != DISK_OPERATION.NONE)
        {
            // For example, switching to REMOVE on a disk named Bay 2 gives the REMOVE description,
            // the DiskManagement label in brackets, a dash, then Bay 2.
            if (!string.IsNullOrEmpty(info.LocationDisplayName))
            {
                info.LocationDisplayName = string.Format("{0} ({1}) - {2}", (Enum<DISK_OPERATION>.GetDescription(operation)), Resources.DiskManagement, info.LocationDisplayName);
            }
            else
            {
                info.LocationDisplayName = string.Format("{0} ({1})", (Enum<DISK_OPERATION>.GetDescription(operation)), Resources.DiskManagement);
            }
        }

        // Maps to the service's operation type. A value other than these four makes no service
        // call.
        switch (operation)
        {
            case DISK_OPERATION.ADD:
                ChangeDiskOperation(disk.QsmId, DiskOperation.Add);
                break;
            case DISK_OPERATION.REMOVE:
                ChangeDiskOperation(disk.QsmId, DiskOperation.Remove);
                break;
            case DISK_OPERATION.REPAIR:
                ChangeDiskOperation(disk.QsmId, DiskOperation.Repair);
                break;
            case DISK_OPERATION.NONE:
                ChangeDiskOperation(disk.QsmId, DiskOperation.None);
                break;
        }
    }

    /// <summary>
    /// The string must be a GUID, since new Guid throws FormatException otherwise.
    /// </summary>
    internal static IDisk GetDisk(string id)
    {
        return GetDisk(new Guid(id));
    }

    internal static IDisk GetDisk(Guid id)
    {
        foreach (IDisk _disk in Disks)
        {
            if (id == _disk.QsmId)
            {
                return _disk;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches on the path name and returns the first tracked disk with that name.
    /// </summary>
    internal static IDisk GetDisk(DrivePath drivePath)
    {
        foreach (IDisk _disk in Disks)
        {
            if (drivePath.Name == _disk.IDiskPath.Name)
            {
                return _disk;
            }
        }
        return null;
    }

    /// <summary>
    /// Asks QSMMgr for the current disks on each call instead of reading Disks, and returns null
    /// when no ID matches.
    /// </summary>
    internal static Disk GetAddInDisk(Guid id)
    {
        Disk[] diskInfo = QSMMgr.GetDisks();

        for (int i = 0; i < diskInfo.Length; i++)
        {
            if (diskInfo[i].ID == id)
                return diskInfo[i];
        }

        return null;
    }

    /// <summary>
    /// The id must be tracked, because its NameDisplay seeds the form. The Saved handler is
    /// attached only while the modal dialog is open, and since it is a static method the removal
    /// matches the added delegate.
    /// </summary>
    internal static void ChangeDisplayName(Guid id)
    {
        using (ChangeDisplayNameForm form = new ChangeDisplayNameForm())
        {
            form.DisplayName = GetDisk(id).NameDisplay;

            form.QsmId = id;

            form.Saved += new ChangeDisplayNameSaved(form_Saved);
            form.ShowDialog();
            form.Saved -= new ChangeDisplayNameSaved(form_Saved);
        }
    }

    /// <summary>
    /// An empty name resets the display name to the disk's Name; any other name is sent as typed.
    /// </summary>
    private static void form_Saved(object sender, SavedEventArgs e)
    {
        if (string.IsNullOrEmpty(e.Name))
        {
            ChangeDisplayName(e.QsmId, GetDisk(e.QsmId).Name);
        }
        else
        {
            ChangeDisplayName(e.QsmId, e.Name);
        }
    }

    /// <summary>
    /// Looks up the tracked disk and hands it to the service with the new name. The tracked entry
    /// itself is not modified here.
    /// </summary>
    internal static void ChangeDisplayName(Guid id, string displayName)
    {
        IDiskManagementService ds = ServiceClient.GetService();

        IDisk disk = GetDisk(id);

        ds.ChangeDiskDisplayName(disk, displayName);
    }

    /// <summary>
    /// Passes the tracked disk object to the service. The tracked entry's Operation is not changed
    /// here.
    /// </summary>
    internal static void ChangeDiskOperation(Guid id, DiskOperation operation)
    {
        IDiskManagementService ds = ServiceClient.GetService();

        IDisk disk = GetDisk(id);

        ds.ChangeDiskOperation(disk, operation);
    }
}
