/*
 * Connects the console to the local disk-management Windows service over .NET Remoting IPC.
 * EnsureServiceAvailable first drives the service to Running through StartService, then probes it
 * with GetDisks until a call succeeds or the retries run out, logging to the trace log and the
 * event log on failure. GetService builds one remoting proxy lazily and caches it in a static
 * field that every remote call reuses, including SetRefreshSettings. Creating the proxy does not
 * contact the server, so connection failures appear as RemotingException on the first member
 * access.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Remoting.Channels.Ipc;
using System.ServiceProcess;
using System.Threading;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Ipc;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Log;
using System.Runtime.Remoting;
using Component = JalraNo.DiskMgt.Common.Log.Component;

internal static class ServiceClient
{
    #region Member Fields

    /// <summary>
    /// Cached remoting proxy; null until the first GetService call and never cleared afterwards.
    /// </summary>
    private static IDiskManagementService service;
    /// <summary>
    /// ServiceController caches status, so each status check below calls Refresh first to read the
    /// current state.
    /// </summary>
    private static readonly ServiceController serviceController = new ServiceController("DiskManagement");
    #endregion

    #region Member Functions

    #region Internal

    /// <summary>
    /// Sets service refresh settings.
    /// </summary>
    /// <param name="interval">The Activity refresh interval.</param>
    /// <param name="smartInterval">The SMART refresh interval.</param>
    /// <param name="enabled">Whether the refresh timers are enabled.</param>
    internal static void SetRefreshSettings(int interval, int smartInterval, bool enabled)
    {
        try
        {
            // Every GetService() member access is a separate remote call; the current values are
            // read first so only changed settings are written back.
            int currentInterval = GetService().RefreshIntervalActivity;
            int currentSmartInterval = GetService().RefreshIntervalSmart;
            bool activityEnabled = GetService().EnableTimerActivity;
            bool smartEnabled = GetService().EnableTimerSmart;

            if (currentInterval != interval)
                GetService().RefreshIntervalActivity = interval;

            if (currentSmartInterval != smartInterval)
                GetService().RefreshIntervalSmart = smartInterval;

            // Both timers are written together when either one differs, e.g. activity true, SMART
            // false, enabled true sets both to true.
            if (activityEnabled != enabled || smartEnabled != enabled)
            {
                GetService().EnableTimerActivity = enabled;
                GetService().EnableTimerSmart = enabled;
            }
        }
        catch (RemotingException e)
        {
            Logger.Write(TraceLevel.Error, Component.IpcSend, e.Message);
        }
    }

    internal static IDiskManagementService GetService()
    {
        if (service == null)
            service = (IDiskManagementService)Activator.GetObject(typeof(IDiskManagementService), string.Format("ipc://{0}/{1}", "JalraNo.DiskManagement", "DiskManager"));

        return service;
    }

    internal static IpcChannel CreateClientChannel()
    {
        return IpcChannelHelper.CreateClientIpcChannel();
    }

    internal static bool EnsureServiceAvailable()
    {
        if (StartService())
        {
            for (int i = 0; i < Constants.IpcClientRetryMaximumCount; i++)
            {
                // The sleep comes before each attempt, including the first, giving a newly started
                // service time to open its endpoint; the worst case waits the retry count times
                // the interval plus call time.
                Thread.Sleep(Constants.IpcRetryInterval);
                try
                {
                    // GetDisks serves only as a connectivity probe; its result is discarded.
                    GetService().GetDisks();
                    return true;
                }
                catch (RemotingException e)
                {
                    Logger.Write(TraceLevel.Error, Component.ServiceControl, string.Format("Failed to contact service, retrying. {0}", e.Message));
                }
            }

            Logger.Write(TraceLevel.Error, Component.ServiceControl, "Failed to contact service. Maximum retries exceeded.");
            Logger.WriteEventLog(TraceLevel.Error, Component.ServiceControl, "Unable to contact WHS Disk Management Service. Please restart your home server.");
        }
        else
        {
            Logger.Write(TraceLevel.Error, Component.ServiceControl, "Unable to start DiskManagement Service");
            Logger.WriteEventLog(TraceLevel.Error, Component.ServiceControl, "Unable to contact WHS Disk Management Service. Please restart your home server.");
        }
        return false;
    }

    /// <summary>
    /// Reading Status raises InvalidOperationException when the service cannot be found; this
    /// method does not catch it.
    /// </summary>
    internal static bool IsServiceRunning()
    {
        serviceController.Refresh();
        return serviceController.Status == ServiceControllerStatus.Running;
    }

    #endregion

    #region Private Functions
    /// <summary>
    /// Works toward Running from the observed state: StartPending waits up to 30 seconds for
    /// Running and then rechecks, StopPending waits up to 30 seconds for Stopped and then recurses
    /// into the Stopped branch, and Stopped starts the service and waits up to 30 seconds. For
    /// example, StopPending becomes Stopped, then Start, then Running, and the method returns true.
    /// </summary>
    private static bool StartService()
    {
        try
        {
            serviceController.Refresh();
            if (serviceController.Status == ServiceControllerStatus.Running)
                return true;
        }
        catch (InvalidOperationException e)
        {
            Logger.Write(TraceLevel.Error, Component.ServiceControl, e.Message);
            return false;
        }

        // Status here holds the value refreshed at the top of this call.
        if (serviceController.Status == ServiceControllerStatus.StartPending)
        {
            try
            {
                serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
                return StartService();
            }
            catch (System.ServiceProcess.TimeoutException e)
            {
                Logger.Write(TraceLevel.Error, Component.ServiceControl, e.Message);
                return false;
            }
        }

        if (serviceController.Status == ServiceControllerStatus.StopPending)
        {
            try
            {
                serviceController.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
                return StartService();
            }
            catch (System.ServiceProcess.TimeoutException e)
            {
                Logger.Write(TraceLevel.Error, Component.ServiceControl, e.Message);
                return false;
            }
        }

        if (serviceController.Status == ServiceControllerStatus.Stopped)
        {
            try
            {
                // Start raises Win32Exception when the system call fails and
                // InvalidOperationException when the service is not found; each is logged and
                // yields false.
                serviceController.Start();
                serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 30));
                return true;
            }
            catch (System.ServiceProcess.TimeoutException e)
            {
                Logger.Write(TraceLevel.Error, Component.ServiceControl, e.Message);
                return false;
            }
            catch (Win32Exception e)
            {
                Logger.Write(TraceLevel.Error, Component.ServiceControl, e.Message);
                return false;
            }
            catch (InvalidOperationException e)
            {
                Logger.Write(TraceLevel.Error, Component.ServiceControl, e.Message);
                return false;
            }
        }

        // Paused, PausePending and ContinuePending reach this line and count as not started.
        return false;
    }
    #endregion

    #endregion

}
