/*
 * Builds and refreshes the service's DiskDrive objects by joining three sources on each disk's
 * identity: the home-server disk list (IDiskInfo/IDiskInfo2), the storage manager's disk list
 * (QSMMgr), and DiskInventory's shadow-copy, SMART and detail readers. A drive is created from an
 * IDiskInfo and then re-synchronised by the Update* methods, most of which log and rethrow
 * failures. The class shares two static fields: WhsInfo, which locates the home-server disks and
 * the application folder, and DiskNameList, a list of user-chosen display names keyed by PnP
 * device id that is loaded from and saved to an XML file in that folder. Ongoing disk operations
 * are detected from, and cleared in, the IDiskInfo2 LocationDisplayName text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Text.RegularExpressions;
using Microsoft.HomeServer.Controls.QSM;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Log;
using JalraNo.DiskMgt.Service.Disks;

static class DiskManager
{
    static readonly WHSInfoClass WhsInfo;
    static List<DiskName> DiskNameList;
    /// <summary>
    /// WhsInfo is assigned first because LoadDiskNames needs it to find the application folder. If
    /// loading fails, the field gets an empty list, not null.
    /// </summary>
    static DiskManager()
    {
        WhsInfo = new WHSInfoClass();
        DiskNameList = LoadDiskNames();
    }
    /// <summary>
    /// Builds one DiskDrive per home-server disk, sorted by Name ascending. If any single disk
    /// fails, the whole call fails: the error is logged and rethrown, and no partial list is
    /// returned.
    /// </summary>
    internal static List<DiskDrive> CreateDisks()
    {
        List<DiskDrive> disks = new List<DiskDrive>();
        try
        {
            foreach (IDiskInfo diskInfo in WhsInfo.GetDiskInfo())
                disks.Add(CreateDiskDriveFromIDiskInfo(diskInfo));
            disks.Sort(new DiskDriveComparer(SortField.Name, SortDirection.Ascending));
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Core, string.Format("CreateDisks failed. {0}", ex));
            throw;
        }
        return disks;
    }
    /// <summary>
    /// Finds the IDiskInfo whose SystemName text equals the QSM disk's SystemId.ToString(), and
    /// returns null when none does. This is a plain string comparison, so the two must also agree
    /// in case and format.
    /// </summary>
    internal static DiskDrive CreateDiskFromQsmDisk(Microsoft.HomeServer.Controls.QSM.Disk qsmdisk)
    {
        try
        {
            foreach (IDiskInfo diskInfo in WhsInfo.GetDiskInfo())
                if (diskInfo.SystemName == qsmdisk.SystemId.ToString())
                    return CreateDiskDriveFromIDiskInfo(diskInfo);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Qsm,
                string.Format("CreateDiskFromQsmDisk on {0} failed. {1}", qsmdisk.ID, ex));
            throw;
        }
        return null;
    }
    /// <summary>
    /// Order matters here. SystemId must be set before SetQsmFields, which matches on it and fills
    /// Name, Status and the volumes. A SystemName that is not a GUID makes new Guid throw, and that
    /// error is logged and rethrown.
    /// </summary>
    internal static DiskDrive CreateDiskDriveFromIDiskInfo(IDiskInfo idiskinfo)
    {
        try
        {
            DiskDrive dd = new DiskDrive();
            dd.SystemId = new Guid(idiskinfo.SystemName);
            SetQsmFields(dd);
            dd.DeviceId = NormalizeDevicePath(idiskinfo.DevicePath);
            dd.PhysicalDiskId = ParsePhysicalDiskId(idiskinfo.DevicePath);
            DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                string.Format("IDiskInfo {0} checking current operation.", idiskinfo.SystemName));
            // A disk whose location text shows a parenthesised operation is marked as being added.
            if (IsOperationInProgress(idiskinfo))
            {
                dd.Operation = DiskOperation.Add;
                DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                    string.Format("IDiskInfo {0} current operation is now {1}.", idiskinfo.SystemName, dd.Operation));
            }
            try
            {
                DiskInventory.ReadShadowCopySize(dd, true);
                // LoadDiskDetails sets the PnpDeviceId that the SMART data is matched on.
                DiskInventory.LoadDiskDetails(dd, true);
                DiskInventory.ReadSmartStatus(dd, true);
                // Runs last because the fallback display name is the pool Name set by
                // SetQsmFields.
                SetDiskDriveName(dd);
            }
            catch (Exception ex)
            {
                DiskLogger.WriteTrace(TraceLevel.Error, Component.WhsPlugin,
                    string.Format("CreateDiskDriveFromIDiskInfo on {0} failed. {1}", dd.QsmId, ex));
                throw;
            }
            return dd;
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Disk,
                string.Format("CreateDiskDrive on {0} failed. {1}", idiskinfo.SystemName, ex));
            throw;
        }
    }
    /// <summary>
    /// Matches the IDiskInfo to a QSM disk by parsed GUID. Returns Guid.Empty when no QSM disk has
    /// that SystemId.
    /// </summary>
    internal static Guid FindQsmDiskId(IDiskInfo idiskinfo)
    {
        Microsoft.HomeServer.Controls.QSM.Disk[] qsmdisks = QSMMgr.GetDisks();
        for (int i = 0; i < qsmdisks.Length; i++)
            if (new Guid(idiskinfo.SystemName) == qsmdisks[i].SystemId)
                return qsmdisks[i].ID;
        return Guid.Empty;
    }
    /// <summary>
    /// Takes the first DiskNameList entry with an exactly equal PnpDeviceId. Without a match,
    /// NameDisplay falls back to the QSM Name. A drive whose PnpDeviceId has not been loaded yet
    /// can only match an entry with the same unset value.
    /// </summary>
    static void SetDiskDriveName(DiskDrive diskdrive)
    {
        bool found = false;
        foreach (DiskName n in DiskNameList)
        {
            if (diskdrive.PnpDeviceId == n.PNPDeviceID)
            {
                diskdrive.NameDisplay = n.Name;
                found = true;
                break;
            }
        }
        if (!found) diskdrive.NameDisplay = diskdrive.Name;
    }
    /// <summary>
    /// Copies the first QSM disk that matches either the drive's SystemId or its QsmId, so the
    /// method works both for a new drive (only SystemId known) and for an existing one. It returns
    /// after that first match. If nothing matches, it logs and throws DiskManagerException.
    /// </summary>
    static void SetQsmFields(DiskDrive diskdrive)
    {
        Microsoft.HomeServer.Controls.QSM.Disk[] qsmdisks = QSMMgr.GetDisks();
        for (int i = 0; i < qsmdisks.Length; i++)
        {
            if (diskdrive.SystemId != qsmdisks[i].SystemId && diskdrive.QsmId != qsmdisks[i].ID) continue;
            diskdrive.QsmId = qsmdisks[i].ID;
            diskdrive.SystemId = qsmdisks[i].SystemId;
            diskdrive.Name = qsmdisks[i].Name;
            diskdrive.IsConnected = qsmdisks[i].IsConnected;
            diskdrive.IsExternal = qsmdisks[i].IsExternal;
            diskdrive.IsHidden = qsmdisks[i].IsHidden;
            diskdrive.IsUsedByBackupDatabase = qsmdisks[i].IsUsedByBackupDatabase;
            diskdrive.Location = qsmdisks[i].Location;
            diskdrive.Role = qsmdisks[i].Role;
            // Any change in QSM status is taken as the end of the tracked operation, so the
            // operation flag and the location text are cleared.
            if (diskdrive.Status != qsmdisks[i].Status)
            {
                diskdrive.Status = qsmdisks[i].Status;
                if (diskdrive.Operation != DiskOperation.None)
                    ClearDiskOperation(diskdrive);
            }
            diskdrive.StatusText = qsmdisks[i].StatusText;
            diskdrive.Capacity = qsmdisks[i].Capacity;
            // Used and Free are only refreshed for disks with a non-default role. Otherwise they
            // keep whatever values they already had.
            if (qsmdisks[i].Role != default(DiskRole))
            {
                diskdrive.Used = qsmdisks[i].UsedSpace;
                diskdrive.Free = qsmdisks[i].FreeSpace;
            }
            // Both collections are rebuilt from scratch on every sync, so volumes that have been
            // removed do not linger.
            diskdrive.VolumeMountPoints.Clear();
            diskdrive.VolumeUsedHistory.Clear();
            foreach (qsmif.IQSMVolume v in qsmdisks[i].QsmDisk.QueryObjects(qsmif.QSM_OBJECT_TYPE.QSM_OBJECT_VOLUME))
            {
                Dictionary<DateTime, long> spaceused = new Dictionary<DateTime, long>();
                Array filetimes;
                Array clustercounts;
                v.UsedSpaceHistory(out filetimes, out clustercounts);
                // The two arrays are parallel: element x of filetimes is a UTC FILETIME and
                // element x of clustercounts is its count. When a timestamp repeats, the first
                // count is kept. For example, times [t1, t1, t2] with counts [5, 7, 9] give {t1:
                // 5, t2: 9}.
                for (int x = 0; x < filetimes.Length; x++)
                    if (!spaceused.ContainsKey(DateTime.FromFileTimeUtc((long)filetimes.GetValue(x))))
                        spaceused.Add(DateTime.FromFileTimeUtc((long)filetimes.GetValue(x)),
                                      (long)clustercounts.GetValue(x));
                // A repeated volume path keeps its first mount point and history entry; the later
                // ones are only logged.
                if (!diskdrive.VolumeMountPoints.Contains(v.Path)) diskdrive.VolumeMountPoints.Add(v.Path);
                else
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Qsm,
                        string.Format("SetQsmFields found duplicate mount point at {0}.", v.Path));
                if (!diskdrive.VolumeUsedHistory.ContainsKey(v.Path)) diskdrive.VolumeUsedHistory.Add(v.Path, spaceused);
                else
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Qsm,
                        string.Format("SetQsmFields found duplicate VolumeUsedHistory at {0}.", v.Path));
            }
            return;
        }
        DiskLogger.WriteTrace(TraceLevel.Error, Component.Qsm,
            string.Format("SetQsmFields failed. Unable to locate {0}.", diskdrive.QsmId));
        throw new DiskManagerException(string.Format("SetQsmFields failed. Unable to locate {0}.",
                                                                  diskdrive.QsmId));
    }
    /// <summary>
    /// SMART is read before LoadDiskDetails here, the reverse of creation, so it works from the
    /// PnpDeviceId already on the drive. The display name is not refreshed here;
    /// UpdateDiskDisplayName does that.
    /// </summary>
    internal static void UpdateDiskDrive(DiskDrive diskdrive)
    {
        try
        {
            SetQsmFields(diskdrive);
            DiskInventory.ReadShadowCopySize(diskdrive, true);
            DiskInventory.ReadSmartStatus(diskdrive, true);
            DiskInventory.LoadDiskDetails(diskdrive, true);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("UpdateDiskDrive on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
    }
    /// <summary>
    /// The property is only assigned when the sampled value actually differs, so unchanged samples
    /// never reach its setter.
    /// </summary>
    internal static void UpdateDiskActivityValue(DiskDrive diskdrive)
    {
        try
        {
            float current = diskdrive.GetDiskActivityBytesPerSecond();
            if (current != diskdrive.DiskActivityBytesPerSecond) diskdrive.DiskActivityBytesPerSecond = current;
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskActivity,
                string.Format("UpdateDiskActivityValue on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
    }
    internal static void UpdateDiskSmart(DiskDrive diskdrive, bool forcedupdate)
    {
        try
        {
            DiskInventory.ReadSmartStatus(diskdrive, forcedupdate);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("UpdateDiskSmart on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
    }
    internal static void UpdateDiskSize(DiskDrive diskdrive, bool forcedupdate)
    {
        try
        {
            SetQsmFields(diskdrive);
            DiskInventory.LoadDiskDetails(diskdrive, forcedupdate);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("UpdateDiskSize on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
    }
    internal static void UpdateDiskStorageInfo(DiskDrive diskdrive, bool forcedupdate)
    {
        try
        {
            DiskInventory.LoadDiskDetails(diskdrive, forcedupdate);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("UpdateDiskStorageInfo on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
    }
    internal static void UpdateDiskQsm(DiskDrive diskdrive)
    {
        try
        {
            SetQsmFields(diskdrive);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("UpdateDiskQsm on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
    }
    /// <summary>
    /// Unlike the other Update methods, this one only logs failures and does not rethrow, so
    /// callers never see a naming error.
    /// </summary>
    internal static void UpdateDiskDisplayName(DiskDrive diskdrive)
    {
        try
        {
            SetDiskDriveName(diskdrive);
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("UpdateDiskDisplayName on {0} failed. {1}", diskdrive.QsmId, ex));
        }
    }
    /// <summary>
    /// Turns every '?' into '.' and upper-cases the result using the current culture. For example,
    /// "\\?\abc" becomes "\\.\ABC".
    /// </summary>
    internal static string NormalizeDevicePath(string input)
    {
        return input.Replace("?", ".").ToUpper();
    }
    /// <summary>
    /// Parses everything after the first 17 characters as an integer. A path shorter than 17
    /// characters gives -1. A path of exactly 17 characters, or one with non-numeric text after
    /// that point, throws a FormatException that is not caught here.
    /// </summary>
    internal static int ParsePhysicalDiskId(string devicepath)
    {
        try
        {
            return int.Parse(devicepath.Substring(17));
        }
        catch (ArgumentOutOfRangeException)
        {
            return -1;
        }
    }
    /// <summary>
    /// Collects every counter of the PhysicalDisk category, across all instances or from the
    /// single-instance set when there are none. It returns the "Disk Bytes/sec" counter whose
    /// instance name, cut at its first space, equals PhysicalDiskId. For example, an instance "2
    /// D:" becomes "2" and matches disk 2. Returns null when nothing matches, including when the id
    /// is -1.
    /// </summary>
    internal static PerformanceCounter GetDiskActivityCounter(DiskDrive diskdrive)
    {
        try
        {
            PerformanceCounterCategory category = new PerformanceCounterCategory("PhysicalDisk");
            string[] names = category.GetInstanceNames();
            List<PerformanceCounter> counters = new List<PerformanceCounter>();
            if (names.Length == 0) counters.AddRange(category.GetCounters());
            else 
                for (int index = 0; index < names.Length; index++)
                    counters.AddRange(category.GetCounters(names[index]));
            foreach (PerformanceCounter counter in counters)
                if (counter.CounterName == "Disk Bytes/sec")
                {
                    string value = counter.InstanceName;
                    int spaceindex = value.IndexOf(" ");
                    if (spaceindex != -1) value = value.Remove(spaceindex);
                    if (value == diskdrive.PhysicalDiskId.ToString()) return counter;
                }
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskActivity,
                string.Format("GetDiskActivityCounter on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
        return null;
    }
    /// <summary>
    /// Swaps each adjacent pair of characters by reading alternately one ahead and one behind. For
    /// example, "ABCD" gives indexes 1, 0, 3, 2 and so produces "BADC". For an odd-length input,
    /// the last step reads past the end, and the input is returned unchanged.
    /// </summary>
    internal static string UnscrambleSerial(string serial)
    {
        char[] stringarray = serial.ToCharArray();
        string unscrambled = "";
        int x = 0;
        int y = 1;
        try
        {
            while (x < stringarray.Length)
            {
                unscrambled += stringarray[x + y];
                if (y == -1)
                    y = 1;
                else
                    if (y == 1) y = -1;
                x++;
            }
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Globals,
                string.Format("UnscrambleSerial on {0} failed. {1}", serial, ex));
            return serial;
        }
        return unscrambled;
    }
    internal static DiskName FindDiskNameByPnpDeviceId(string pnpdeviceid, List<DiskName> disknames)
    {
        foreach (DiskName n in disknames)
            if (n.PNPDeviceID == pnpdeviceid) return n;
        return null;
    }
    internal static DiskDrive FindDiskDriveByQsmId(Guid qsmid, List<DiskDrive> diskdrives)
    {
        foreach (DiskDrive dd in diskdrives)
            if (qsmid == dd.QsmId) return dd;
        return null;
    }
    /// <summary>
    /// Text that is not a GUID makes the Guid constructor throw, and that exception reaches the
    /// caller.
    /// </summary>
    internal static DiskDrive FindDiskDriveByQsmIdText(string qsmid, List<DiskDrive> diskdrives)
    {
        return FindDiskDriveByQsmId(new Guid(qsmid), diskdrives);
    }
    /// <summary>
    /// Compares SystemName against the GUID's ToString() text, which is lowercase and hyphenated. A
    /// SystemName written in another case or format is therefore not found. Returns null when there
    /// is no match.
    /// </summary>
    internal static IDiskInfo2 FindDiskInfo2(DiskDrive diskdrive)
    {
        foreach (IDiskInfo2 diskinfo in WhsInfo.GetDiskInfo())
            if (diskdrive.SystemId.ToString() == diskinfo.SystemName) return diskinfo;
        return null;
    }
    /// <summary>
    /// Goes from IDiskInfo to QSM disk by SystemId, then to the DiskDrive by QsmId. Every failure,
    /// including a SystemName that is not a GUID, is logged and reported as null rather than
    /// thrown.
    /// </summary>
    internal static DiskDrive MatchIDiskInfoToDiskDrive(IDiskInfo idiskinfo, List<DiskDrive> diskdrives)
    {
        try
        {
            Microsoft.HomeServer.Controls.QSM.Disk[] qsmdisks = Microsoft.HomeServer.Controls.QSM.QSMMgr.GetDisks();
            for (int i = 0; i < qsmdisks.Length; i++)
                if (qsmdisks[i].SystemId == new Guid(idiskinfo.SystemName))
                    foreach (DiskDrive d in diskdrives)
                        if (d.QsmId == qsmdisks[i].ID)
                        {
                            DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                                      string.Format("Found DiskDrive with QsmId {0} and SystemName {1}.", d.QsmId,
                                                    d.SystemId));
                            return d;
                        }
            return null;
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Disk,
                      string.Format("MatchIDiskInfoToDiskDrive on {0} failed. {1}", idiskinfo.SystemName, ex));
            return null;
        }
    }
    /// <summary>
    /// Matches on QsmId only and returns null when no QSM disk has it. Errors fetching the QSM list
    /// are rethrown.
    /// </summary>
    internal static Microsoft.HomeServer.Controls.QSM.Disk MatchDiskDriveToQsmDisk(DiskDrive diskdrive)
    {
        try
        {
            Microsoft.HomeServer.Controls.QSM.Disk[] qsmdisks = Microsoft.HomeServer.Controls.QSM.QSMMgr.GetDisks();
            for (int i = 0; i < qsmdisks.Length; i++)
            {
                Microsoft.HomeServer.Controls.QSM.Disk qsmdisk = qsmdisks[i];
                if (qsmdisk.ID == diskdrive.QsmId)
                    return qsmdisk;
            }
        }
        catch (Exception ex)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.DiskUpdate,
                string.Format("MatchDiskDriveToQsmDisk on {0} failed. {1}", diskdrive.QsmId, ex));
            throw;
        }
        return null;
    }
    /// <summary>
    /// The in-memory list is replaced before the file is written. If writing fails, the new names
    /// stay in effect for this run, and the error is only logged to the event log and trace.
    /// </summary>
    internal static void SaveDiskNames(List<DiskName> disknames)
    {
        try
        {
            DiskNameList = disknames;
            Serialize<List<DiskName>>.ToXml(disknames,
                                         string.Format("{0}\\{1}", ApplicationFolders.AppFolder(WhsInfo).Path,
                                                       "whsdiskmgt.disknamelist.xml"));
        }
        catch (Exception ex)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, Component.Settings, string.Format("Unable to serialize DiskNames. {0}", ex));
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Settings, string.Format("Unable to serialize DiskNames. {0}", ex));
        }
    }
    /// <summary>
    /// On success, this also replaces the shared DiskNameList. On failure, it returns a fresh empty
    /// list but leaves the field unchanged; the static constructor assigns that return value
    /// itself.
    /// </summary>
    internal static List<DiskName> LoadDiskNames()
    {
        try
        {
            DiskNameList = Serialize<List<DiskName>>.FromXml(
                string.Format("{0}\\{1}", ApplicationFolders.AppFolder(WhsInfo).Path, "whsdiskmgt.disknamelist.xml"));
            return DiskNameList;
        }
        catch (Exception ex)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, Component.Settings, string.Format("Unable to deserialize DiskNames. {0}", ex));
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Settings, string.Format("Unable to deserialize DiskNames. {0}", ex));
        }
        return new List<DiskName>();
    }
    /// <summary>
    /// Re-reads the disk list as IDiskInfo2 and checks the entry with the same SystemName. An
    /// unlisted disk counts as having no operation.
    /// </summary>
    internal static bool IsOperationInProgress(IDiskInfo diskinfo)
    {
        DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                  string.Format("IDiskInfo {0} checking DiskOperationInProgress.", diskinfo.SystemName));
        foreach (IDiskInfo2 diskinfo2 in WhsInfo.GetDiskInfo())
            if (diskinfo2.SystemName == diskinfo.SystemName)
                return HasCurrentOperation(diskinfo2);
        return false;
    }
    internal static bool HasCurrentOperation(IDiskInfo2 diskinfo2)
    {
        if (diskinfo2 != null)
        {
            DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                      string.Format("IDiskInfo2 {0} not null.", diskinfo2.SystemName));
            DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                      string.Format("IDiskInfo2 {0} current LocationDisplayName is {1}.", diskinfo2.SystemName,
                                    diskinfo2.LocationDisplayName));
            // The pattern is unanchored: it needs some text, then whitespace, then a parenthesised
            // part anywhere in the string. For example, "Bay 1 (x)" matches, while "Bay 1" does
            // not.
            Regex regex = new Regex(".+\\s\\(.+\\)", RegexOptions.IgnoreCase);
            Match matches = regex.Match(diskinfo2.LocationDisplayName);
            DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk,
                      string.Format("IDiskInfo2 {0} current operation was {1}.", diskinfo2.SystemName, matches.Success));
            return matches.Success;
        }
        DiskLogger.WriteTrace(TraceLevel.Info, Component.Disk, string.Format("IDiskInfo2 was null."));
        return false;
    }
    /// <summary>
    /// The drive's Operation is reset only when its IDiskInfo2 is found; otherwise it keeps its
    /// current value.
    /// </summary>
    internal static void ClearDiskOperation(DiskDrive diskdrive)
    {
        IDiskInfo2 diskinfo2 = FindDiskInfo2(diskdrive);
        if (diskinfo2 != null)
        {
            if (!string.IsNullOrEmpty(diskinfo2.LocationDisplayName))
            {
                // Removes a leading "text (text) - " prefix and keeps the rest. Because .+ is
                // greedy, with several such prefixes everything up to the last " - " is removed.
                // For example, "Bay (x) - Bay 1" becomes "Bay 1". Text without that shape is
                // cleared entirely.
                Regex regex = new Regex(".+\\s\\(.+\\)\\s\\-\\s", RegexOptions.IgnoreCase);
                Match matches = regex.Match(diskinfo2.LocationDisplayName);
                if (matches.Success)
                    diskinfo2.LocationDisplayName = diskinfo2.LocationDisplayName.Replace(matches.Value,
                                                                                          string.Empty);
                else diskinfo2.LocationDisplayName = string.Empty;
            }
            diskdrive.Operation = DiskOperation.None;
        }
    }
}
