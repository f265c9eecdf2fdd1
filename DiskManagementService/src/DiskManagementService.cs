/*
 * Hosts the disk monitor as a Windows service and exposes it to other processes over an IPC
 * remoting channel. OnStart only launches a worker thread. On that thread, ServiceMain initializes
 * the Home Server info object, creates the server channel and publishes a DiskMonitorService under
 * the URI DiskManager. OnStop, also reached through OnShutdown, waits for that thread, shuts down
 * the monitor, destroys the channel and removes the event log source.
 */
using System;
using System.Threading;
using System.ServiceProcess;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Ipc;
using LogComponent = JalraNo.DiskMgt.Common.Log.Component;

public sealed class DiskManagementService : ServiceBase
{
    private IContainer components;

    private DiskMonitorService diskMgr;
    private WHSInfoClass whsInfo;
    /// <summary>
    /// Runs ServiceMain; OnStop joins it so teardown does not overlap setup.
    /// </summary>
    private Thread svcThread;
    /// <summary>
    /// Kept so OnStop can destroy the same channel that ServiceMain created.
    /// </summary>
    private IpcChannel ipcChan;

    public DiskManagementService()
    {
        this.InitializeComponent();
        // Pause and continue are refused. Stop and system shutdown reach OnStop and OnShutdown.
        this.CanPauseAndContinue = false;
        this.CanShutdown = true;
        this.CanStop = true;
    }

    protected override void Dispose(bool disposing)
    {
        if ((disposing && (this.components != null)))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.ServiceName = "DiskManagement";
    }

    private void ServiceMain()
    {
        try
        {
            this.whsInfo = new WHSInfoClass();
            // Init runs before DiskMonitorService is built, because the monitor receives this
            // object.
            this.whsInfo.Init("YOUR-WHS-APPLICATION-ID");

            this.ipcChan = IpcChannelHelper.CreateServerIpcChannel();

            this.diskMgr = new DiskMonitorService(this.whsInfo);
            // Publishes this one instance, so every remote client shares the same monitor through
            // the channel created above.
            RemotingServices.Marshal(this.diskMgr, "DiskManager");

            DiskLogger.WriteTrace(TraceLevel.Info, LogComponent.Service, "JalraNo Disk Management Service initialized successfully.");
            DiskLogger.WriteTrace(TraceLevel.Info, LogComponent.Service, string.Format("Registered channel(s) {0}", IpcChannelHelper.RegisteredIpcChannels()));
        }
        catch (Exception x)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, LogComponent.Service, String.Format("JalraNo Disk Management Service failed to initialize. {0}", x));
            DiskLogger.WriteTrace(TraceLevel.Error, LogComponent.Service, String.Format("JalraNo Disk Management Service failed to initialize. {0}", x));
            // Setup runs on the worker thread, not in OnStart, so the controller may already
            // report the service as running; a failure stops it.
            this.ExitCode = 500;
            this.Stop();
        }
    }

    # region Service Control Events

    protected override void OnStart(String[] args)
    {
        try
        {
            DiskLogger.WriteTrace(TraceLevel.Info, LogComponent.Service, "JalraNo Disk Management Service is starting.");

            //Start the service main thread
            svcThread = new Thread(new ThreadStart(this.ServiceMain));
            // OnStart returns without waiting for setup, so setup errors never reach this catch
            // block.
            this.svcThread.Start();
        }
        catch (Exception x)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, LogComponent.Service, String.Format("JalraNo Disk Management Service failed to start. {0}", x));
            DiskLogger.WriteTrace(TraceLevel.Error, LogComponent.Service, String.Format("JalraNo Disk Management Service failed to start. {0}", x));
            // Rethrowing makes the service controller report the start as failed.
            throw;
        }
    }

    /// <summary>
    /// Waits for ServiceMain to finish unless it is the caller. If setup failed, diskMgr or ipcChan
    /// may be null, and the exit code stays 500.
    /// </summary>
    protected override void OnStop()
    {
        try
        {
            DiskLogger.WriteTrace(TraceLevel.Info, LogComponent.Service, "JalraNo Disk Management Service is stopping.");

            // When ServiceMain's failure handler calls Stop, OnStop runs on the worker thread
            // itself, and joining it would block forever.
            if (Thread.CurrentThread != svcThread)
                svcThread.Join();

            //Signal the service to stop
            if (diskMgr != null)
                diskMgr.Shutdown();

            //Shutdown IPC Listener
            if (ipcChan != null)
                IpcChannelHelper.DestroyIpcChannel(ipcChan);

            // Runs on every stop, including a stop caused by system shutdown.
            if (EventLog.SourceExists("JalraNo Disk Management"))
                EventLog.DeleteEventSource("JalraNo Disk Management");

            DiskLogger.WriteTrace(TraceLevel.Info, LogComponent.Service, "JalraNo Disk Management Service stopped successfully.");
            // A non-null diskMgr means setup got at least as far as creating the monitor.
            if (diskMgr != null)
                this.ExitCode = 0;
        }
        catch (Exception x)
        {
            DiskLogger.WriteEventLog(EventLogEntryType.Error, LogComponent.Service, String.Format("JalraNo Disk Management Service encountered an error while stopping. {0}", x));
            DiskLogger.WriteTrace(TraceLevel.Error, LogComponent.Service, String.Format("JalraNo Disk Management Service encountered an error while stopping. {0}", x));
            // A failure stops teardown partway. For example, if Shutdown throws, the channel is
            // never destroyed.
            this.ExitCode = 500;
        }
    }

    /// <summary>
    /// CanShutdown = true is what lets the controller deliver this call, which reuses the normal
    /// stop path.
    /// </summary>
    protected override void OnShutdown()
    {
        //Stop things for System Shutdown
        this.OnStop();
    }

    #endregion
}
