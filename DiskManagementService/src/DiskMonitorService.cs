/*
 * Keeps one in-memory list of the server's physical disks, fills it from DiskManager.CreateDisks,
 * and reports each change to remote viewers through ObserverConnection objects. Five refresh paths
 * keep the entries current: QSM status, SMART temperature, disk activity, size and a WMI
 * Win32_LogicalDisk event watcher. A sixth timer writes disk logs when any logging flag is set.
 * Each path compares old and new values and calls NotifyObservers, which sends a fresh
 * Notification to each connected observer and drops observers whose client has gone. Settings are
 * read from an XML file in the application folder before any timer is built, because every
 * interval comes from them. Changing a setting through a property writes the file, then stops,
 * rebuilds and restarts the timers and the watcher.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Runtime.CompilerServices;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Ipc;
using JalraNo.DiskMgt.Common.Log;
using JalraNo.DiskMgt.Service.Disks;
using JalraNo.DiskMgt.Service.Settings;
using System.Reflection;
using JalraNo.DiskMgt.Common.Io;
using System.Diagnostics;
using Microsoft.HomeServer.Controls.QSM;
using qsmif;
using System.Management;

/// <summary>
/// Long-lived service object shared over remoting. It owns the list of disks, refreshes it on
/// several timers and a WMI drive-letter watcher, and pushes every Add, Remove and Update to the
/// subscribed observers. Timers, the watcher, the WHS notifications and remote calls work on the
/// list one at a time (methods marked Synchronized lock this object).
/// </summary>
public sealed class DiskMonitorService : MarshalByRefObject, IDiskManagementService, IDiskManagementServiceSettings, IDiskManager, IDiskPublisher
{
    /// <summary>
    /// Set once in the constructor. ReadSettings and WriteSettings build the settings file path
    /// from it, and the notification sink is registered and unregistered through it.
    /// </summary>
    private readonly WHSInfoClass _whsInfoClass;
    /// <summary>
    /// Kept in a field so that ForceRefresh can register the same sink again after unregistering
    /// it.
    /// </summary>
    private readonly DiskNotificationSink _whsNotificationCallback;
    /// <summary>
    /// Display-name overrides keyed by PnP device id. The list is reloaded in ForceRefresh and
    /// saved whole on each rename.
    /// </summary>
    private List<DiskName> _diskNames;
    /// <summary>
    /// Replaced by ReadSettings in the constructor and in ForceRefresh. The property setters change
    /// it in place.
    /// </summary>
    private ServiceSettings _serviceSettings;
    private Timer _timerDiskLog;
    private Timer _timerDiskActivity;
    private Timer _timerDiskQSM;
    private Timer _timerDiskSmart;
    private Timer _timerDiskStorage;
    /// <summary>
    /// Enable and Disable walk this list. SetupTimers rebuilds it on each call, and the log timer
    /// is in it only when a logging flag is set.
    /// </summary>
    private List<Timer> _timers;
    /// <summary>
    /// Stays null if building the first watcher throws. After a later failed rebuild it keeps the
    /// previous watcher. Enable and Disable skip it when null.
    /// </summary>
    private ManagementEventWatcher _watcher;
    /// <summary>
    /// Guarded by lock(_observers) in RemoveObserver, NotifyObservers and ObserverSubscribed, and
    /// around the Add in AddObserver.
    /// </summary>
    private readonly List<ObserverConnection> _observers = new List<ObserverConnection>();
    /// <summary>
    /// Only the duplicate scan in AddDiskDrive locks this list directly. The other paths reach it
    /// from methods that hold the service lock, or from the constructor.
    /// </summary>
    private readonly List<DiskDrive> _diskDrives = new List<DiskDrive>();

    /// <summary>
    /// _whsInfoClass is assigned first because ReadSettings needs it for the settings path. The
    /// disk list is filled before the timers exist, so the first pass of each timer sees every
    /// disk. EnableTimers runs after the sink is registered.
    /// </summary>
    public DiskMonitorService(WHSInfoClass whsInfo)
    {
        _whsInfoClass = whsInfo;
        _serviceSettings = ReadSettings();
        _diskNames = DiskManager.LoadDiskNames();

        FillDiskDrives();

        SetupTimers();

        _whsNotificationCallback = new DiskNotificationSink(this);
        _whsInfoClass.RegisterForNotifications(_whsNotificationCallback);

        EnableTimers();
    }

    /// <summary>
    /// The timers and the watcher are stopped first, so no refresh pass starts while the WHS
    /// notifications are being unregistered. Observer connections are then dropped from the list.
    /// </summary>
    public void Shutdown()
    {
        DisableTimers();

        _whsInfoClass.UnRegisterForNotifications();

        _observers.Clear();
    }

    /// <summary>
    /// A null lease makes the remoting object live for the process lifetime instead of expiring
    /// while clients still hold proxies.
    /// </summary>
    public override object InitializeLifetimeService()
    {
        return null;
    }

    #region Internal Disks Methods

    /// <summary>
    /// Adds a disk, first removing any entry with the same PnpDeviceId through RemoveDiskDrive.
    /// Each such removal sends a Removed notification before the new disk's Added. If QSM reports a
    /// drive that is already listed, the old entry is replaced rather than kept twice.
    /// </summary>
    internal void AddDiskDrive(DiskDrive diskDrive)
    {
        DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("Adding DiskDrive {0}", diskDrive.QsmId));

        // System.Diagnostics.TraceLevel orders Off < Error < Warning < Info < Verbose. The
        // reflection dump of every public property runs only at Info or Verbose, and a property
        // getter that throws ends the dump but not the add.
        if (_serviceSettings.TraceLevel >= TraceLevel.Info)
        {
            try
            {
                foreach (PropertyInfo pi in typeof(DiskDrive).GetProperties())
                {
                    DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("{0}: {1}", pi.Name, pi.GetValue(diskDrive, null)));
                }
            }
            catch (Exception e)
            {
                DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format(e.ToString()));
            }
        }

        try
        {
            DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("Duplicate matching..."));

            // Matches are collected first and removed after the scan, because RemoveDiskDrive
            // changes _diskDrives and would break the foreach enumerator.
            List<DiskDrive> lstDuplicateDrives = new List<DiskDrive>();

            lock (_diskDrives)
            {
                foreach (DiskDrive dd in _diskDrives)
                {
                    try
                    {
                        if (dd.PnpDeviceId == diskDrive.PnpDeviceId)
                        {
                            lstDuplicateDrives.Add(dd);
                        }
                    }
                    catch (Exception e)
                    {
                        DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Duplicate DiskDrive match failed. {0}", e.ToString()));
                    }
                }
            }

            DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("Duplicates found: {0}", lstDuplicateDrives.Count));

            foreach (DiskDrive dd in lstDuplicateDrives)
            {
                try
                {
                    if (dd != null)
                    {
                        DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("Duplicate DiskDrive with PhysicalDiskId {0} found for {1}", diskDrive.PhysicalDiskId, diskDrive.QsmId));

                        RemoveDiskDrive(dd);

                        DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("Duplicate DiskDrive removed for {0}", diskDrive.QsmId));
                    }
                }
                catch (Exception e)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Duplicate DiskDrive remove failed. {0}", e.ToString()));
                }
            }
        }
        catch (Exception e)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Duplicate DiskDrive check failed. {0}", e.ToString()));
        }

        DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("DiskDrive {0} current operation is {1}.", diskDrive.QsmId, diskDrive.Operation));
        // A disk with an operation other than None is passed to DiskManager.ClearDiskOperation
        // before it joins the list.
        if (diskDrive.Operation != DiskOperation.None)
        {
            DiskManager.ClearDiskOperation(diskDrive);

            DiskLogger.WriteTrace(TraceLevel.Info, Component.Service, string.Format("DiskDrive {0} operation removed.", diskDrive.QsmId));
        }

        _diskDrives.Add(diskDrive);

        NotifyObservers(diskDrive, NotificationType.Added);
    }

    /// <summary>
    /// Clears a pending operation the same way AddDiskDrive does, takes the disk out of the list
    /// and sends Removed. The notification is sent whether or not the disk was found in the list.
    /// </summary>
    internal void RemoveDiskDrive(DiskDrive diskDrive)
    {
        if (diskDrive.Operation != DiskOperation.None)
        {
            DiskManager.ClearDiskOperation(diskDrive);
        }

        _diskDrives.Remove(diskDrive);

        NotifyObservers(diskDrive, NotificationType.Removed);
    }

    /// <summary>
    /// UpdateDiskStorage may remove the disk on a DiskManagerException. The Contains check keeps an
    /// Updated notification from following that disk's Removed.
    /// </summary>
    internal void OnDiskDriveChanged(DiskDrive diskDrive)
    {
        UpdateDiskStorage(diskDrive);

        if (_diskDrives.Contains(diskDrive))
        {
            NotifyObservers(diskDrive, NotificationType.Updated);
        }
    }

    internal DiskDrive FindDiskDrive(IDiskInfo diskInfo)
    {
        return DiskManager.MatchIDiskInfoToDiskDrive(diskInfo, _diskDrives);
    }

    /// <summary>
    /// Only DiskManagerException is treated as the disk being gone. Any other exception propagates
    /// to the caller.
    /// </summary>
    private void UpdateDiskStorage(DiskDrive diskDrive)
    {
        try
        {
            DiskManager.UpdateDiskDrive(diskDrive);
        }
        catch (DiskManagerException)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskStorage for {0} {1}. Removing DiskDrive.", diskDrive.NameDisplay, diskDrive.DiskPath.Path));

            RemoveDiskDrive(diskDrive);
        }
    }

    /// <summary>
    /// Adds every disk of the server. A failure is only logged, since an exception escaping the
    /// constructor would end the service.
    /// </summary>
    private void FillDiskDrives()
    {
        try
        {
            foreach (DiskDrive d in DiskManager.CreateDisks())
            {
                AddDiskDrive(d);
            }
        }
        catch (Exception e)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to create the disk list. {0}", e));
        }
    }

    #endregion Internal Disks Methods

    #region Private Disks Methods

    /// <summary>
    /// Uses an index loop because RemoveDiskDrive shrinks the list during the pass. For example,
    /// with three disks where the second fails, it is removed, i goes from 1 to 0 and the loop's
    /// increment brings it back to 1. Index 1 now holds the former third disk, so no disk is
    /// skipped.
    /// </summary>
    private void UpdateDisks()
    {
        for (int i = 0; i < _diskDrives.Count; i++)
        {
            DiskDrive dd = _diskDrives[i];

            lock (dd)
            {
                try
                {
                    // DiskManager.UpdateDiskSize gets true only for the first disk of the pass and
                    // false for each later one.
                    if (i == 0)
                    {
                        DiskManager.UpdateDiskSize(dd, true);
                    }
                    else
                    {
                        DiskManager.UpdateDiskSize(dd, false);
                    }
                }
                catch (DiskManagerException)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskStorage for {0} {1}. Removing DiskDrive.", dd.NameDisplay, dd.DiskPath.Path));

                    RemoveDiskDrive(dd);
                    i--;
                    continue;
                }
                catch (Exception e)
                {
                    // Any other exception keeps the disk in the list. The Updated notification
                    // below is still sent.
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskStorage for {0} {1}. {2}", dd.NameDisplay, dd.DiskPath.Path, e.Message));
                }

                NotifyObservers(dd, NotificationType.Updated);
            }
        }
    }

    /// <summary>
    /// Snapshots temperature and the failing flag before the SMART read. Observers are notified
    /// only when either value changed, so steady readings produce no traffic. Removal on
    /// DiskManagerException uses the same i-- step as UpdateDisks.
    /// </summary>
    private void UpdateDisksTemperature()
    {
        for (int i = 0; i < _diskDrives.Count; i++)
        {
            DiskDrive dd = _diskDrives[i];

            lock (dd)
            {
                int temp = dd.Temperature;
                bool isFailing = dd.IsFailing;

                try
                {
                    if (i == 0)
                    {
                        DiskManager.UpdateDiskSmart(dd, true);
                    }
                    else
                    {
                        DiskManager.UpdateDiskSmart(dd, false);
                    }
                }
                catch (DiskManagerException)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskStorage for {0} {1}. Removing DiskDrive.", dd.NameDisplay, dd.DiskPath.Path));

                    RemoveDiskDrive(dd);
                    i--;
                    continue;
                }
                catch (Exception e)
                {
                    // Logged at Verbose under the Smart component, so a disk without readable
                    // SMART data only shows up when tracing is Verbose.
                    DiskLogger.WriteTrace(TraceLevel.Verbose, Component.Smart, string.Format("Unable to UpdateDiskSmart for {0} {1}. {2}", dd.NameDisplay, dd.DiskPath.Path, e.Message));
                }

                if (temp != dd.Temperature || isFailing != dd.IsFailing)
                {
                    NotifyObservers(dd, NotificationType.Updated);
                }
            }
        }
    }

    /// <summary>
    /// Walks a copy of the list so the body can add and remove entries. A disk with no matching QSM
    /// disk is dropped, and QSM is rescanned for disks not yet listed by QsmId. A changed status
    /// triggers a full storage update. A disk with OK status is refreshed only when role, backup
    /// use, capacity, used or free space differ. Disks added by the rescan are not visited until
    /// the next pass.
    /// </summary>
    private void UpdateDisksQsm()
    {
        foreach (DiskDrive dd in new List<DiskDrive>(_diskDrives))
        {
            lock (dd)
            {
                try
                {
                    Disk disk = DiskManager.MatchDiskDriveToQsmDisk(dd);

                    if (disk == null)
                    {
                        // Removes the entry directly, without the ClearDiskOperation step that
                        // RemoveDiskDrive performs.
                        _diskDrives.Remove(dd);

                        NotifyObservers(dd, NotificationType.Removed);

                        foreach (Disk d in QSMMgr.GetDisks())
                        {
                            if (DiskManager.FindDiskDriveByQsmId(d.ID, _diskDrives) == null)
                            {
                                // New entries come from CreateDiskFromQsmDisk and are added
                                // directly, not through AddDiskDrive, so its PnP duplicate scan
                                // and property dump do not run here.
                                DiskDrive diskDrive = DiskManager.CreateDiskFromQsmDisk(d);

                                if (diskDrive != null)
                                {
                                    _diskDrives.Add(diskDrive);

                                    NotifyObservers(diskDrive, NotificationType.Added);
                                }
                            }
                        }
                    }
                    else if (dd.Status != disk.Status)
                    {
                        // UpdateDiskStorage can remove the disk, so Contains decides whether
                        // Updated is still sent.
                        UpdateDiskStorage(dd);

                        if (_diskDrives.Contains(dd))
                        {
                            NotifyObservers(dd, NotificationType.Updated);
                        }
                    }
                    else
                    {
                        // A disk whose status is unchanged and not OK gets no field comparison and
                        // no notification in this pass.
                        if (dd.Status == QSM_OBJECT_STATUS.QSM_STATUS_OK)
                        {
                            if (dd.Role != disk.Role ||
                                dd.IsUsedByBackupDatabase != disk.IsUsedByBackupDatabase ||
                                dd.Capacity != disk.Capacity ||
                                dd.Used != disk.UsedSpace ||
                                dd.Free != disk.FreeSpace)
                            {
                                DiskManager.UpdateDiskQsm(dd);

                                NotifyObservers(dd, NotificationType.Updated);
                            }
                        }
                    }
                }
                catch (DiskManagerException)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskStorage for {0} {1}. Removing DiskDrive.", dd.NameDisplay, dd.DiskPath.Path));

                    RemoveDiskDrive(dd);
                }
                catch (Exception e)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskQsm for {0} {1}. {2}", dd.NameDisplay, dd.DiskPath.Path, e.Message));
                }
            }
        }
    }

    /// <summary>
    /// Works on a copy of the list, so RemoveDiskDrive inside the loop is allowed. The rate is
    /// compared as an exact float, so any change in the value sends Updated.
    /// </summary>
    private void UpdateDisksActivity()
    {
        foreach (DiskDrive dd in new List<DiskDrive>(_diskDrives))
        {
            lock (dd)
            {
                try
                {
                    float oldActivity = dd.DiskActivityBytesPerSecond;

                    DiskManager.UpdateDiskActivityValue(dd);

                    if (oldActivity != dd.DiskActivityBytesPerSecond)
                    {
                        NotifyObservers(dd, NotificationType.Updated);
                    }
                }
                catch (DiskManagerException)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskStorage for {0} {1}. Removing DiskDrive.", dd.NameDisplay, dd.DiskPath.Path));

                    RemoveDiskDrive(dd);
                }
                catch (Exception e)
                {
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.Service, string.Format("Unable to UpdateDiskActivityValues for {0} {1}. {2}", dd.NameDisplay, dd.DiskPath.Path, e.Message));
                }
            }
        }
    }

    /// <summary>
    /// The caller passes the negated enable flag. When the SMART timer is off, all is true: every
    /// disk's temperature is set to 0 and its failing flag to false, so viewers stop showing old
    /// readings. When the timer is on, an immediate SMART pass runs instead.
    /// </summary>
    private void ClearDisksTemperature(bool all)
    {
        if (!all)
        {
            UpdateDisksTemperature();
            return;
        }

        foreach (DiskDrive dd in _diskDrives)
        {
            lock (dd)
            {
                dd.Temperature = 0;
                dd.IsFailing = false;

                NotifyObservers(dd, NotificationType.Updated);
            }
        }
    }

    /// <summary>
    /// Same pattern for activity. When the activity timer is off, each disk's rate is set to 0 and
    /// sent as Updated. When it is on, one activity pass runs at once.
    /// </summary>
    private void ClearDisksActivity(bool all)
    {
        if (!all)
        {
            UpdateDisksActivity();
            return;
        }

        foreach (DiskDrive dd in _diskDrives)
        {
            lock (dd)
            {
                dd.DiskActivityBytesPerSecond = 0;

                NotifyObservers(dd, NotificationType.Updated);
            }
        }
    }

    #endregion Private Disks Methods

    #region IDiskManager Methods

    /// <summary>
    /// Finds the disk by QsmId and does nothing for an unknown disk. Any stored override for the
    /// disk's PnP id is removed, and a new one is stored only when displayName differs from
    /// dd.Name. Setting the name back to dd.Name therefore removes the override. The whole list is
    /// then saved and the display name is refreshed through DiskManager.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void ChangeDiskDisplayName(IDisk diskDrive, string displayName)
    {
        DiskDrive dd = DiskManager.FindDiskDriveByQsmId(diskDrive.QsmId, _diskDrives);

        if (dd != null)
        {
            lock (dd)
            {
                DiskName diskName = DiskManager.FindDiskNameByPnpDeviceId(dd.PnpDeviceId, _diskNames);
                if (diskName != null)
                {
                    _diskNames.Remove(diskName);

                    if (displayName != dd.Name)
                    {
                        _diskNames.Add(new DiskName(displayName, dd.PnpDeviceId));
                    }
                }
                else
                {
                    if (displayName != dd.Name)
                    {
                        _diskNames.Add(new DiskName(displayName, dd.PnpDeviceId));
                    }
                }

                DiskManager.SaveDiskNames(_diskNames);

                DiskManager.UpdateDiskDisplayName(dd);

                NotifyObservers(dd, NotificationType.Updated);
            }

        }
    }

    /// <summary>
    /// Sets the operation on the listed disk found by QsmId and sends Updated. Nothing here saves
    /// it, and a later AddDiskDrive or RemoveDiskDrive of that disk clears it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void ChangeDiskOperation(IDisk diskDrive, DiskOperation operation)
    {
        DiskDrive dd = DiskManager.FindDiskDriveByQsmId(diskDrive.QsmId, _diskDrives);

        if (dd != null)
        {
            lock (dd)
            {
                dd.Operation = operation;

                NotifyObservers(dd, NotificationType.Updated);
            }
        }
    }

    /// <summary>
    /// Returns a new list holding the same disk objects. Adding to it or removing from it does not
    /// change _diskDrives.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public List<IDisk> GetDisks()
    {
        List<IDisk> disks = new List<IDisk>();

        foreach (DiskDrive dd in _diskDrives)
        {
            disks.Add(dd);
        }

        return disks;
    }

    /// <summary>
    /// The whole rebuild runs under the service lock, so timer handlers and the watcher handler
    /// cannot run partway through it. Settings and display names are reread from disk before the
    /// list is filled again.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void ForceRefresh()
    {
        DisableTimers();

        _whsInfoClass.UnRegisterForNotifications();

        // Viewers get a Remove for every disk before the list is emptied; the list is then filled
        // again from the server's disks, and viewers get an Add for each.
        foreach (DiskDrive dd in _diskDrives)
        {
            NotifyObservers(dd, NotificationType.Removed);
        }

        _serviceSettings = ReadSettings();
        _diskNames = DiskManager.LoadDiskNames();

        // Cleared only after the Removed notifications, since those still need the disk objects.
        _diskDrives.Clear();

        FillDiskDrives();

        SetupTimers();

        _whsInfoClass.RegisterForNotifications(_whsNotificationCallback);

        EnableTimers();
    }

    #endregion IDiskManager Methods

    #region IDiskObserver Methods

    /// <summary>
    /// Observers are identified here by ObserverId. A new observer is replayed an Added for every
    /// disk before joining the list, so it starts with the full set. A known id gets a Removed,
    /// then an Added, for every disk, which resyncs its view without a second connection.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddObserver(IDiskObserver observer)
    {
        ObserverConnection existing = _observers.Find(k => k.GetObserverId() == observer.ObserverId);

        if (existing == null)
        {
            ObserverConnection o = new ObserverConnection(observer);

            DiskLogger.WriteTrace(TraceLevel.Info, Component.Observer, string.Format("Successfully added Observer {0}.", o.GetObserverId().ToString()));

            foreach (DiskDrive dd in _diskDrives)
            {
                Notification n = new Notification();
                n.Attempts = 0;
                n.Disk = dd;
                n.Type = NotificationType.Added;

                o.NotifyObserver(n);
            }

            lock (_observers)
            {
                _observers.Add(o);
            }
        }
        else
        {

            DiskLogger.WriteTrace(TraceLevel.Info, Component.Observer, string.Format("Observer {0} already added, notifying to refresh all disks.", observer.ObserverId));

            foreach (DiskDrive dd in _diskDrives)
            {
                Notification n = new Notification();
                n.Attempts = 0;
                n.Disk = dd;
                n.Type = NotificationType.Removed;

                existing.NotifyObserver(n);
            }

            foreach (DiskDrive dd in _diskDrives)
            {
                Notification n = new Notification();
                n.Attempts = 0;
                n.Disk = dd;
                n.Type = NotificationType.Added;

                existing.NotifyObserver(n);
            }
        }
    }

    /// <summary>
    /// Matches by the observer reference, not by ObserverId as AddObserver does. The connection is
    /// disposed before it leaves the list. An unknown observer is only logged.
    /// </summary>
    public void RemoveObserver(IDiskObserver observer)
    {
        lock (_observers)
        {
            ObserverConnection o = _observers.Find(k => k.GetObserver() == observer);
            if (o != null)
            {
                o.Dispose();

                _observers.Remove(o);

                DiskLogger.WriteTrace(TraceLevel.Info, Component.Observer, string.Format("Successfully removed Observer {0}.", o.GetObserverId()));
            }
            else
            {
                DiskLogger.WriteTrace(TraceLevel.Error, Component.Observer, string.Format("Unable to find Observer to remove."));
            }
        }
    }

    /// <summary>
    /// Walks the list backwards, so RemoveAt(i) does not shift an observer that is still to be
    /// visited. For example, with three observers, removing index 2 leaves indices 1 and 0 valid.
    /// Each observer gets its own Notification with Attempts 0. An exception from one observer is
    /// swallowed so the rest are still notified, and that observer stays in the list.
    /// </summary>
    public void NotifyObservers(IDisk disk, NotificationType type)
    {
        lock (_observers)
        {
            for (int i = _observers.Count - 1; i >= 0; i--)
            {
                try
                {
                    if (_observers[i].ObserverClientExists())
                    {
                        _observers[i].NotifyObserver(
                            new Notification()
                            {
                                Disk = disk,
                                Type = type,
                                Attempts = 0
                            });
                    }
                    else
                    {
                        DiskLogger.WriteTrace(TraceLevel.Info, Component.Observer, string.Format("Observer {0} not connected, removing.", _observers[i].GetObserverId()));

                        _observers.RemoveAt(i);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Uses the same reference match as RemoveObserver.
    /// </summary>
    public bool ObserverSubscribed(IDiskObserver observer)
    {
        lock (_observers)
        {
            if (_observers.Find(k => k.GetObserver() == observer) != null)
            {
                return true;
            }

            return false;
        }
    }

    #endregion IDiskObserver Methods

    #region IDiskManagerSettings Methods

    /// <summary>
    /// Values at or above the minimum are stored only when they differ from the current value, and
    /// a change restarts the timers. A value below the minimum stores the minimum and restarts even
    /// if the minimum was already stored. For a minimum M, setting M-1 stores M, and setting the
    /// current value again does nothing.
    /// </summary>
    public int RefreshIntervalStatus
    {
        get { return _serviceSettings.RefreshIntervalQsm; }
        set
        {
            if (value >= Constants.MinimumRefreshIntervalQsm && value != RefreshIntervalStatus)
            {
                _serviceSettings.RefreshIntervalQsm = value;
                ServiceSettingsChanged();
            }
            else if (value < Constants.MinimumRefreshIntervalQsm)
            {
                _serviceSettings.RefreshIntervalQsm = Constants.MinimumRefreshIntervalQsm;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Same rule as RefreshIntervalStatus, checked against the SMART minimum.
    /// </summary>
    public int RefreshIntervalSmart
    {
        get { return _serviceSettings.RefreshIntervalSmart; }
        set
        {
            if (value >= Constants.MinimumRefreshIntervalSmart && value != RefreshIntervalSmart)
            {
                _serviceSettings.RefreshIntervalSmart = value;
                ServiceSettingsChanged();
            }
            else if (value < Constants.MinimumRefreshIntervalSmart)
            {
                _serviceSettings.RefreshIntervalSmart = Constants.MinimumRefreshIntervalSmart;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Same rule as RefreshIntervalStatus, checked against the activity minimum.
    /// </summary>
    public int RefreshIntervalActivity
    {
        get { return _serviceSettings.RefreshIntervalActivity; }
        set
        {
            if (value >= Constants.MinimumRefreshIntervalActivity && value != RefreshIntervalActivity)
            {
                _serviceSettings.RefreshIntervalActivity = value;
                ServiceSettingsChanged();
            }
            else if (value < Constants.MinimumRefreshIntervalActivity)
            {
                _serviceSettings.RefreshIntervalActivity = Constants.MinimumRefreshIntervalActivity;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Same rule as RefreshIntervalStatus, checked against the size minimum.
    /// </summary>
    public int RefreshIntervalSize
    {
        get { return _serviceSettings.RefreshIntervalSize; }
        set
        {
            if (value >= Constants.MinimumRefreshIntervalSize && value != RefreshIntervalSize)
            {
                _serviceSettings.RefreshIntervalSize = value;
                ServiceSettingsChanged();
            }
            else if (value < Constants.MinimumRefreshIntervalSize)
            {
                _serviceSettings.RefreshIntervalSize = Constants.MinimumRefreshIntervalSize;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Same rule, checked against the logical disk watcher minimum. The value becomes the WMI
    /// WithinInterval in seconds when SetupTimers rebuilds the watcher.
    /// </summary>
    public int RefreshIntervalDriveLetter
    {
        get { return _serviceSettings.RefreshIntervalDriveLetter; }
        set
        {
            if (value >= Constants.MinimumLogicalDiskWatcherInterval && value != RefreshIntervalDriveLetter)
            {
                _serviceSettings.RefreshIntervalDriveLetter = value;
                ServiceSettingsChanged();
            }
            else if (value < Constants.MinimumLogicalDiskWatcherInterval)
            {
                _serviceSettings.RefreshIntervalDriveLetter = Constants.MinimumLogicalDiskWatcherInterval;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Restarts only on an actual change. ServiceSettingsChanged then either zeroes SMART values or
    /// runs one SMART pass, as ClearDisksTemperature describes.
    /// </summary>
    public bool EnableTimerSmart
    {
        get { return _serviceSettings.EnableTimerSmart; }
        set
        {
            if (value != _serviceSettings.EnableTimerSmart)
            {
                _serviceSettings.EnableTimerSmart = value;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Restarts only on an actual change. ServiceSettingsChanged then either zeroes activity or
    /// runs one activity pass.
    /// </summary>
    public bool EnableTimerActivity
    {
        get { return _serviceSettings.EnableTimerActivity; }
        set
        {
            if (value != _serviceSettings.EnableTimerActivity)
            {
                _serviceSettings.EnableTimerActivity = value;
                ServiceSettingsChanged();
            }
        }
    }

    /// <summary>
    /// Serializes to whsdiskmgt.serversettings.xml in the application folder. A failure is written
    /// to the event log and the trace, and the in-memory settings still apply until the next
    /// ReadSettings.
    /// </summary>
    private void WriteSettings()
    {
        try
        {
            Serialize<ServiceSettings>.ToXml(_serviceSettings, string.Format("{0}\\{1}", ApplicationFolders.AppFolder(_whsInfoClass).Path, "whsdiskmgt.serversettings.xml"));
        }
        catch (Exception e)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, Component.Setup, string.Format("Unable to serialize ServiceSettings. {0}", e.Message));
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Setup, string.Format("Unable to serialize ServiceSettings. {0}", e.Message));
        }
    }

    /// <summary>
    /// Also pushes the file's trace level to DiskLogger. On any failure, such as a missing or
    /// malformed file, it logs and returns a new ServiceSettings. SetTraceLevel is not called for
    /// those defaults, and the constructor does not fail here.
    /// </summary>
    private ServiceSettings ReadSettings()
    {
        try
        {
            ServiceSettings ss = Serialize<ServiceSettings>.FromXml(string.Format("{0}\\{1}", ApplicationFolders.AppFolder(_whsInfoClass).Path, "whsdiskmgt.serversettings.xml"));

            DiskLogger.SetTraceLevel(ss.TraceLevel);

            return ss;
        }
        catch (Exception e)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, Component.Setup, string.Format("Unable to deserialize ServiceSettings. {0}", e.Message));
            DiskLogger.WriteTrace(TraceLevel.Error, Component.Setup, string.Format("Unable to deserialize ServiceSettings. {0}", e.Message));

            return new ServiceSettings();
        }
    }

    #endregion IDiskManagerSettings Methods

    #region Timer Methods

    /// <summary>
    /// Settings changed, restart timers
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void ServiceSettingsChanged()
    {
        // The setters reach this method without holding a lock. Being Synchronized, it waits for
        // any running timer pass to finish. The settings are saved before the timers are stopped
        // and rebuilt, so a new file exists even if a later step throws.
        DiskLogger.WriteTrace(TraceLevel.Info, Component.Settings, "Settings changed.");

        //write settings
        WriteSettings();

        //stop timers
        DisableTimers();

        // These run while the timers are stopped and before they are rebuilt, so a pass they
        // trigger does not overlap a timer pass.
        ClearDisksActivity(!_serviceSettings.EnableTimerActivity);
        ClearDisksTemperature(!_serviceSettings.EnableTimerSmart);

        SetupTimers();

        EnableTimers();
    }

    /// <summary>
    /// Starts all timers
    /// </summary>
    private void EnableTimers()
    {
        // The activity and SMART timers follow their enable flags. The storage, QSM and log timers
        // are always started.
        foreach (Timer t in _timers)
        {
            if (t == _timerDiskActivity)
            {
                t.Enabled = _serviceSettings.EnableTimerActivity;
            }
            else if (t == _timerDiskSmart)
            {
                t.Enabled = _serviceSettings.EnableTimerSmart;
            }
            else
            {
                t.Enabled = true;
            }
        }

        if (_watcher != null)
        {
            try
            {
                // A start failure is only traced. The timers keep running without drive-letter
                // events.
                _watcher.Start();
            }
            catch (Exception e)
            {
                DiskLogger.WriteTrace(TraceLevel.Error, Component.Watcher, string.Format("Error starting Win32LogicalDiskWatcher. {0}", e));
            }
        }

        DiskLogger.WriteTrace(TraceLevel.Info, Component.Timer, "Timers started.");
    }

    /// <summary>
    /// Stops all timers
    /// </summary>
    private void DisableTimers()
    {
        // Every timer in the list is disabled, including those whose enable flag is already false.
        foreach (Timer t in _timers)
        {
            t.Enabled = false;
        }

        if (_watcher != null)
        {
            try
            {
                _watcher.Stop();
            }
            catch (Exception e)
            {
                DiskLogger.WriteTrace(TraceLevel.Error, Component.Watcher, string.Format("Error stopping Win32LogicalDiskWatcher. {0}", e));
            }
        }

        DiskLogger.WriteTrace(TraceLevel.Info, Component.Timer, "Timers stopped.");
    }

    /// <summary>
    /// Initializes all timers
    /// </summary>
    private void SetupTimers()
    {
        // Builds a WMI watcher on the local root\cimv2 namespace. It covers creation, deletion and
        // modification events for Win32_LogicalDisk, polled every RefreshIntervalDriveLetter
        // seconds. A failure is logged and the timers are still built.
        try
        {

            ManagementScope scope = new ManagementScope(@"\\.\ROOT\CIMV2");

            WqlEventQuery query = new WqlEventQuery();
            query.EventClassName = "__InstanceOperationEvent";
            // TimeSpan(hours, minutes, seconds), so the setting is taken as seconds.
            query.WithinInterval = new TimeSpan(0, 0, _serviceSettings.RefreshIntervalDriveLetter);
            query.Condition = "TargetInstance ISA 'Win32_LogicalDisk'";

            _watcher = new ManagementEventWatcher(scope, query);
            _watcher.EventArrived += _watcher_EventArrived;
        }
        catch (Exception e)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, Component.LogicalDisk, string.Format("Unable to initialize ManagementEventWatcher. {0}", e.Message));
            DiskLogger.WriteTrace(TraceLevel.Error, Component.LogicalDisk, string.Format("Unable to initialize ManagementEventWatcher. {0}", e.Message));
        }

        _timerDiskQSM = new Timer();
        // System.Timers.Timer raises Elapsed on thread-pool threads, which is why each pass holds
        // the service's lock and each disk is locked while it is refreshed.
        _timerDiskQSM.AutoReset = true;
        // Settings are in seconds and Interval in milliseconds. A stored 30 gives 30000 ms.
        _timerDiskQSM.Interval = _serviceSettings.RefreshIntervalQsm * 1000;
        _timerDiskQSM.Elapsed += _timerDiskQSM_Elapsed;

        _timerDiskActivity = new Timer();
        _timerDiskActivity.AutoReset = true;
        _timerDiskActivity.Interval = _serviceSettings.RefreshIntervalActivity * 1000;
        _timerDiskActivity.Elapsed += _timerDiskActivity_Elapsed;

        _timerDiskSmart = new Timer();
        _timerDiskSmart.AutoReset = true;
        _timerDiskSmart.Interval = _serviceSettings.RefreshIntervalSmart * 1000;
        _timerDiskSmart.Elapsed += _timerDiskSmart_Elapsed;

        _timerDiskStorage = new Timer();
        _timerDiskStorage.AutoReset = true;
        _timerDiskStorage.Interval = _serviceSettings.RefreshIntervalSize * 1000;
        _timerDiskStorage.Elapsed += _timerDiskStorage_Elapsed;

        _timers = new List<Timer> { _timerDiskActivity, _timerDiskStorage, _timerDiskSmart, _timerDiskQSM };

        // The log timer exists only when at least one of usage, activity or temperature logging is
        // on.
        if (_serviceSettings.LogDiskActivity || _serviceSettings.LogDiskTemperature || _serviceSettings.LogDiskUsage)
        {
            _timerDiskLog = new Timer();
            _timerDiskLog.AutoReset = true;
            _timerDiskLog.Interval = _serviceSettings.LogDiskInterval * 1000;
            _timerDiskLog.Elapsed += _timerDiskLog_Elapsed;

            _timers.Add(_timerDiskLog);
        }

        DiskLogger.WriteTrace(TraceLevel.Info, Component.Timer, "Timers created.");
    }

    #endregion Timer Methods

    #region WatcherWin32LogicalDisk Methods

    /// <summary>
    /// Takes the event class and the DeviceID of the target Win32_LogicalDisk, which holds a drive
    /// letter such as "E:". If either read fails, both stay empty or incomplete and the event is
    /// dropped. Modification events are received but not acted on.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void _watcher_EventArrived(Object sender, EventArrivedEventArgs e)
    {
        string eventClass = string.Empty;
        string deviceID = string.Empty;

        try
        {
            eventClass = e.NewEvent.ClassPath.ClassName;
            deviceID = ((ManagementBaseObject)e.NewEvent["TargetInstance"])["DeviceID"].ToString();
        }
        catch (Exception exp)
        {
            DiskLogger.WriteTrace(TraceLevel.Error, Component.LogicalDisk, string.Format("Invalid NewEvent returned to ManagementEventWatcher. {0}", exp.Message));
        }

        if (!string.IsNullOrEmpty(eventClass) && !string.IsNullOrEmpty(deviceID))
        {
            switch (eventClass)
            {
                case "__InstanceCreationEvent":
                    WatcherEventHandled(NotificationType.Added, deviceID);
                    break;
                case "__InstanceDeletionEvent":
                    WatcherEventHandled(NotificationType.Removed, deviceID);
                    break;
                case "__InstanceModificationEvent":
                    break;
            }
        }
    }

    /// <summary>
    /// For each disk, a mount point equal to the DeviceID plus a backslash marks it as affected.
    /// For "E:" the check is for "E:\". If the disk does not list it yet, its storage info is
    /// reread and checked again, so a letter just assigned is found. On deletion, a disk that still
    /// lists the letter goes through OnDiskDriveChanged, which refreshes it or removes it.
    /// </summary>
    private void WatcherEventHandled(NotificationType type, string deviceID)
    {
        DiskLogger.WriteTrace(TraceLevel.Info, Component.LogicalDisk, string.Format("{0} {1}", type, deviceID));

        if (_diskDrives.Count > 0)
        {
            for (int i = 0; i < _diskDrives.Count; i++)
            {
                DiskDrive dd = _diskDrives[i];

                try
                {
                    if (dd.VolumeMountPoints.Contains(deviceID + @"\"))
                    {
                        OnDiskDriveChanged(dd);
                    }
                    else
                    {
                        // As in the other passes, DiskManager gets true only for the first disk
                        // and false for the rest.
                        if (i == 0)
                        {
                            DiskManager.UpdateDiskStorageInfo(dd, true);
                        }
                        else
                        {
                            DiskManager.UpdateDiskStorageInfo(dd, false);
                        }

                        if (dd.VolumeMountPoints.Contains(deviceID + @"\"))
                        {
                            OnDiskDriveChanged(dd);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure on one disk is logged to both the event log and the trace, and the
                    // loop goes on with the next disk.
                    DiskLogger.WriteEventLog(EventLogEntryType.Error, Component.LogicalDisk, string.Format("LogicalDisk event handling failed. Unable to update {0} {1}. {2}", dd.NameDisplay, dd.DiskPath.Path, e.Message));
                    DiskLogger.WriteTrace(TraceLevel.Error, Component.LogicalDisk, string.Format("LogicalDisk event handling failed. Unable to update {0} {1}. {2}", dd.NameDisplay, dd.DiskPath.Path, e.Message));
                }
            }
        }
    }

    #endregion WatcherWin32LogicalDisk Methods

    #region Timer Events

    /// <summary>
    /// Each Elapsed handler is Synchronized, so passes from different timers never overlap each
    /// other, the watcher handler or the Synchronized remote calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void _timerDiskQSM_Elapsed(Object sender, ElapsedEventArgs e)
    {
        UpdateDisksQsm();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void _timerDiskSmart_Elapsed(Object sender, ElapsedEventArgs e)
    {
        UpdateDisksTemperature();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void _timerDiskActivity_Elapsed(Object sender, ElapsedEventArgs e)
    {
        UpdateDisksActivity();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void _timerDiskStorage_Elapsed(Object sender, ElapsedEventArgs e)
    {
        UpdateDisks();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void _timerDiskLog_Elapsed(Object sender, ElapsedEventArgs e)
    {
        // Writes one log entry per disk through Support.LogDisk, passing the three logging flags,
        // which decide what the entry contains.
        foreach (DiskDrive dd in _diskDrives)
        {
            JalraNo.DiskMgt.Common.Log.Support.LogDisk(dd, _serviceSettings.LogDiskUsage, _serviceSettings.LogDiskActivity, _serviceSettings.LogDiskTemperature);
        }
    }

    #endregion Timer Events
}
