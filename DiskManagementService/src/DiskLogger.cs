/*
 * Writes service diagnostics two ways. Trace lines are filtered by level and written to a service
 * log under the application folder, and entries go to the Application event log under a fixed
 * source. The static constructor sets up both and starts tracing at Error.
 */
#region References

using System;
using System.Diagnostics;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Log;

#endregion

internal static class DiskLogger
{
    #region Static Fields

    private static readonly EventLog eventLog;
    private static readonly Tracing tracing;
    private static TraceLevel currentTraceLevel;

    #endregion

    #region Constructor

    static DiskLogger()
    {
        if (EventLog.Exists("Application"))
        {
            eventLog = new EventLog("Application");

            if (EventLog.SourceExists("JalraNo Disk Management"))
            {
                EventLog.DeleteEventSource("JalraNo Disk Management");
            }

            eventLog.Source = "JalraNo Disk Management";
        }

        currentTraceLevel = TraceLevel.Error;

        tracing = new Tracing(ApplicationFolders.AppFolder(new WHSInfoClass()).Path, LogType.Service);
    }

    #endregion

    #region Internal methods

    internal static void WriteTrace(TraceLevel traceLevel, Component component, string message)
    {
        // Lines above the current level are dropped, except for Settings. At Error, an Info line
        // from Settings is still written. Newlines are stripped so each message stays on one line.
        if (traceLevel > currentTraceLevel && component != Component.Settings)
            return;

        tracing.WriteLine(string.Format("{0} {1}: {2}", traceLevel, component, message.Replace(Environment.NewLine, string.Empty)));
    }

    internal static void WriteEventLog(EventLogEntryType eventLogEntryType, Component component, string message)
    {
        // The component's numeric value is used as the event ID.
        eventLog.WriteEntry(string.Format("{0}", message), eventLogEntryType, (int) component);
    }

    internal static void SetTraceLevel(TraceLevel level)
    {
        currentTraceLevel = level;
        // The level change is itself traced at Info, so it appears only when the new level lets
        // Info through.
        LogTraceLevel();
    }

    #endregion

    #region Private methods

    private static void LogTraceLevel()
    {
        WriteTrace(TraceLevel.Info, Component.Service, $"Current tracing level is {currentTraceLevel}.");
    }

    #endregion
}
