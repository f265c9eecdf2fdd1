/*
 * Acts only on physical disk change callbacks and keeps the monitor service's disk list in step;
 * every other callback does nothing. A changed disk is matched to a QsmDiskId through DiskManager.
 * When an id exists, the monitor service is locked while its drive is found and then removed,
 * refreshed or added. Each outcome and error goes to the disk trace log.
 */
using System;
using System.Diagnostics;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common.Log;
using JalraNo.DiskMgt.Service.Disks;

public sealed class DiskNotificationSink : INotificationCallback
{
  /// <summary>
  /// Also serves as the lock object, so concurrent notifications cannot interleave their
  /// find-then-modify steps.
  /// </summary>
  private readonly DiskMonitorService _diskMonitorService;

  public DiskNotificationSink(DiskMonitorService diskMonitorService)
  {
    _diskMonitorService = diskMonitorService;
  }

  public void BackupStateChanged(WHSBackupState newState)
  {
  }

  public void Disconnected()
  {
  }

  public void NotificationChanged(
    string notificationId, 
    WHS_Notification_Type type, 
    WHS_Notification_Severity severity, 
    int flags, 
    string description, 
    string actionText, 
    string helpUrl, 
    string additionalData, 
    string title)
  {
  }

  public void PhysicalDiskChanged(IDiskInfo diskInfo)
  {
    // A null disk info is logged as an error and dropped before anything dereferences it.
    if (diskInfo == null)
    {
      Trace(TraceLevel.Error, "IDiskInfo was null.");
      return;
    }

    try
    {
      var id = DiskManager.FindQsmDiskId(diskInfo);

      Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} matching QsmId is {id}.");

      // Guid.Empty means no matching id, so the notification is logged and ignored.
      if (id != Guid.Empty)
      {
        lock (_diskMonitorService)
        {
          var disk = _diskMonitorService.FindDiskDrive(diskInfo);

          if (disk != null)
          {
            Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} is {diskInfo.Status}.");

            if (diskInfo.Status == WHSDiskStatus.REMOVED)
            {
              _diskMonitorService.RemoveDiskDrive(disk);
              Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} removed.");
            }
            else
            {
              _diskMonitorService.OnDiskDriveChanged(disk);
              Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} updated.");
            }
          }
          else
          {
            // A matched id with no tracked drive builds a new drive from the disk info.
            Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} was {diskInfo.Status} and not found, adding DiskDrive.");
            _diskMonitorService.AddDiskDrive(DiskManager.CreateDiskDriveFromIDiskInfo(diskInfo));
            Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} added as {id}.");
          }
        }
      }
      else
      {
        Trace(TraceLevel.Info, $"{diskInfo.SystemName} {diskInfo.DevicePath} is new IDiskInfo with no matching QsmId. Ignoring notification.");
      }
    }
    catch (Exception ex)
    {
      // Lookup and update failures are logged here and not rethrown to the notification source.
      Trace(TraceLevel.Error, $"{diskInfo.SystemName} {diskInfo.DevicePath}. {ex}");
    }
  }

  public void ReConnected()
  {
  }

  public void UserInfoChanged()
  {
  }

  private static void Trace(TraceLevel level, string message)
  {
    DiskLogger.WriteTrace(level, Component.Service, message);
  }
}
