namespace JalraNo.DiskMgt.Common.Log
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using Interface;
    using Io;
    using Microsoft.HomeServer.SDK.Interop.v1;

    #endregion

    /// <summary>
    /// All members depend on the static constructor. If it throws, for example while getting the
    /// application folder, the type cannot be used for the rest of the process lifetime.
    /// </summary>
    public static class Support
    {
        #region Fields

        // Event Log Instance.
        private static readonly EventLog EventLog = null;

        // Tracing Instance.
        private static readonly Tracing Tracer;

        // Tracing Level.
        private static TraceLevel traceLevel;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes static members of the <see cref="Support"/> class.
        /// Sets the Event Log Event Source to Add In.
        /// Removes the Event Log Event Source if registered by default.
        /// Sets default Trace Level.
        /// Creates the Tracing instance.
        /// </summary>
        static Support()
        {
            // This block to be used for setting up the EventLog instance.
            if (EventLog.Exists(Constants.EventLog))
            {
                // When the Application log does not exist, EventLog stays null and LogMessage
                // writes nothing.
                EventLog = new EventLog(Constants.EventLog);
                if (EventLog.SourceExists(Constants.EventSource))
                {
                    EventLog.DeleteEventSource(Constants.EventSource);
                }

                EventLog.Source = Constants.EventSource;
            }

            // The default is Error, so Warning, Info and Verbose messages are dropped until
            // ChangeTraceLevel is called.
            traceLevel = Constants.DefaultTraceLevel;

            // This must come after EventLog is set. The Tracing constructor reports its own
            // failures through Support.LogMessage while this constructor is still running. If that
            // happens, its writer stays null and each later WriteLine ends in its catch, going to
            // the event log instead.
            string path = ApplicationFolders.AppFolder(new WHSInfoClass()).Path;
            Tracer = new Tracing(path, LogType.Common);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the specified IDisk to the log.
        /// </summary>
        /// <param name="disk">
        /// Disk to be written.
        /// </param>
        /// <param name="usage">
        /// Writes the usage.
        /// </param>
        /// <param name="activity">
        /// Writes the activity.
        /// </param>
        /// <param name="temperature">
        /// Writes the temperature.
        /// </param>
        public static void LogDisk(IDisk disk, bool usage, bool activity, bool temperature)
        {
            // Configure filename.
            string filename = string.Format(
                CultureInfo.CurrentCulture, @"{0}\Disk.{1}.csv", ApplicationFolders.AppFolder(new WHSInfoClass()).Path, disk.QsmId);

            // File doesn't exist.
            if (!File.Exists(filename))
            {
                // The header, a separator, a blank line and the column names are written only when
                // the file is first created. After that, lines are only appended.
                using (StreamWriter sw = File.CreateText(filename))
                {
                    sw.WriteLine(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "Disk {0} - {1} | {2} | {3}",
                            disk.PhysicalDiskId,
                            disk.QsmId,
                            disk.NameDisplay,
                            disk.IDiskPath.Name));
                    sw.WriteLine(
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "----------------------------------------------------------"));
                    sw.WriteLine(string.Format(CultureInfo.CurrentCulture, string.Empty));
                    sw.WriteLine(
                        string.Format(
                            CultureInfo.CurrentCulture, "Time,UsedSpace,BytesPerSecond,TemperatureCelcius"));
                }
            }

            // File exists.
            using (StreamWriter sw = File.AppendText(filename))
            {
                // A flag set to false leaves its field empty, so every row keeps four columns
                // under the same header.
                string logUsed = string.Empty;
                string logActivity = string.Empty;
                string logTemperature = string.Empty;

                if (usage)
                {
                    logUsed = (disk.Used).ToString(CultureInfo.CurrentCulture);
                }

                if (activity)
                {
                    logActivity = (disk.DiskActivityBytesPerSecond).ToString(CultureInfo.CurrentCulture);
                }

                if (temperature)
                {
                    logTemperature = (disk.Temperature).ToString(CultureInfo.CurrentCulture);
                }

                sw.WriteLine(
                    string.Format(
#warning Message="Requirement to format Date Time for machine readable only. False Positive, see http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=238538"
                        CultureInfo.CurrentCulture,
                        "{0},{1},{2},{3}",
                        DateTime.Now,
                        logUsed,
                        logActivity,
                        logTemperature));

                sw.Flush();
            }
        }

        /// <summary>
        /// Write a Trace Message using the Tracer.
        /// </summary>
        /// <param name="traceLevel">
        /// Trace Level to be written.
        /// </param>
        /// <param name="component">
        /// Commponent to which the trace relates.
        /// </param>
        /// <param name="message">
        /// Message to evaluate for writing.
        /// </param>
        public static void TraceMessage(TraceLevel traceLevel, Component component, string message)
        {
            // TraceLevel runs Off=0, Error=1, Warning=2, Info=3, Verbose=4, and a message is
            // written when its level is at or below the configured one. With Warning configured,
            // Error and Warning are written and Info is dropped.
            if (traceLevel <= Support.traceLevel)
            {
                // Newlines are removed so each trace stays a single line in the log file.
                Tracer.WriteLine(
                    string.Format(
                        CultureInfo.CurrentCulture, "{0} {1}: {2}", traceLevel, component, message.Replace(Environment.NewLine, string.Empty)));
            }
        }

        /// <summary>
        /// Write to the EventLog.
        /// </summary>
        /// <param name="entryType">
        /// Entry Type to be used by EventLog.
        /// </param>
        /// <param name="component">
        /// Component type to be used to build up the Trace Message.
        /// </param>
        /// <param name="message">
        /// Message to be used to build up the Trace Message.
        /// </param>
        public static void LogMessage(EventLogEntryType entryType, Component component, string message)
        {
            if (EventLog != null)
            {
                // The component number becomes the event ID, which EventLog.WriteEntry accepts
                // only from 0 to 65535.
                EventLog.WriteEntry(string.Format(CultureInfo.CurrentCulture, "{0}", message), entryType, (int)component);
            }
        }

        /// <summary>
        /// Change the Trace Level to use as a filter for writing to tracing.
        /// </summary>
        /// <param name="traceLevel">
        /// New log level to use as a filter.
        /// </param>
        public static void ChangeTraceLevel(TraceLevel traceLevel)
        {
            // The parameter hides the field, hence the class qualifier.
            Support.traceLevel = traceLevel;
            // This is reported at Info, so it is only written when the new level is Info or
            // Verbose.
            ReportTraceLevel();
        }

        #endregion

        #region Private Members

        private static void ReportTraceLevel()
        {
            TraceMessage(
                TraceLevel.Info, Component.Logging, string.Format(CultureInfo.CurrentCulture, "Current tracing level is {0}.", traceLevel));
        }

        #endregion
    }
}
