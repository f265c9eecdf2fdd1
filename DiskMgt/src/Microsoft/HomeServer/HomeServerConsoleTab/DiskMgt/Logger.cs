using System.Diagnostics;
using JalraNo.DiskMgt.Common.Log;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt
{
    /// <summary>
    /// The console side's one logger, over the common library's Support: traces are filtered by the
    /// trace level, event log entries are written as they come.
    /// </summary>
    internal static class Logger
    {
        internal static void Write(TraceLevel level, Component component, string message)
        {
            Support.TraceMessage(level, component, message);
        }

        internal static void SetTraceLevel(TraceLevel level)
        {
            Support.ChangeTraceLevel(level);
        }

        internal static void WriteEventLog(TraceLevel level, Component component, string message)
        {
            EventLogEntryType entryType = level == TraceLevel.Error ? EventLogEntryType.Error
                : level == TraceLevel.Warning ? EventLogEntryType.Warning : EventLogEntryType.Information;
            Support.LogMessage(entryType, component, message);
        }
    }
}
