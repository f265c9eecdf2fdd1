/*
 * Appends timestamped lines to a log file created at each start under a given folder, and pauses
 * while that folder's drive is low on space. The constructor first prunes old .log files, then
 * creates the file with a start line and opens one synchronized append writer. WriteLine reuses
 * that writer for the object's lifetime. Errors in either path are reported to the event log
 * through Support instead of propagating.
 */
namespace JalraNo.DiskMgt.Common.Log
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;

    #endregion

    public class Tracing
    {
        #region Fields

        /// <summary>
        /// Root of the log folder, which WriteLine uses to query free space.
        /// </summary>
        private readonly string driveName;

        private readonly string filePath;

        private readonly string fileName;

        /// <summary>
        /// Synchronized wrapper, so concurrent WriteLine calls do not interleave in the middle of a
        /// line.
        /// </summary>
        private readonly TextWriter tw;

        private bool isDiskSpaceLow;

        /// <summary>
        /// Set to true once the low-space warning line is written, so the warning appears only once
        /// per low-space period.
        /// </summary>
        private bool isLowLogWarningWritten;

        /// <summary>
        /// MinValue forces the free-space check on the first WriteLine.
        /// </summary>
        private DateTime lowDiskCheckLastRun = DateTime.MinValue;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Tracing"/> class.
        /// </summary>
        /// <param name="filePath">
        /// The path to the file
        /// </param>
        /// <param name="logType">
        /// The LogType
        /// </param>
        public Tracing(string filePath, LogType logType)
        {
            try
            {
                driveName = Path.GetPathRoot(filePath);

                // Set up internal fields.
                this.filePath = filePath;
                // The pattern is <folder>\<LogType>.yyyy.MM.dd.HHmmss.log, so each start in a
                // different second gets a new file.
                fileName = string.Format(
                    CultureInfo.CurrentCulture, 
                    @"{0}\{1}.{2}{3}", 
                    filePath, 
                    logType, 
#warning Message="Requirement to format Date Time for machine readable only. False Positive, see http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=238538"
                    DateTime.Now.ToString("yyyy.MM.dd.HHmmss", CultureInfo.CurrentCulture),
                    Constants.TraceLogExtension);

                // Pruning runs before the new file is created, so the file about to be written is
                // never a deletion candidate.
                CleanupLog(Constants.DaysToKeepTraceLog);

                // Write a new file if we don't already have one pending.
                if (!File.Exists(fileName))
                {
                    // Two instances started in the same second share the file, and only the first
                    // writes the start line.
                    using (StreamWriter sw = File.CreateText(fileName))
                    {
                        sw.WriteLine(
#warning Message="Requirement to format Date Time for machine readable only. False Positive, see http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=238538"
                            string.Format(
                                CultureInfo.CurrentCulture,
                                "{0} | Info Logging: Tracing started.",
                                DateTime.Now));
                    }
                }

                tw = TextWriter.Synchronized(File.AppendText(fileName));
            }
            catch (Exception ex)
            {
                Support.LogMessage(EventLogEntryType.Error, Component.Logging, ex.Message);
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Write a message out to a line.
        /// </summary>
        /// <param name="message">
        /// The message to be written.
        /// </param>
        public void WriteLine(string message)
        {
            try
            {
                // Free space is sampled at most every five minutes; between checks, the last
                // result decides whether messages are kept or dropped.
                if (lowDiskCheckLastRun.AddMinutes(5) <= DateTime.Now)
                {
                    lowDiskCheckLastRun = DateTime.Now;
                    DriveInfo checkLowDiskspace = new DriveInfo(driveName);
                    isDiskSpaceLow = checkLowDiskspace.AvailableFreeSpace < 50000000; // 50 Mb

                    if (isDiskSpaceLow)
                    {
                        if (!isLowLogWarningWritten)
                        {
                            tw.WriteLine(
                                string.Format(CultureInfo.CurrentCulture, "{0} | {1}", DateTime.Now, "Error Logging: Disk space low, tracing paused."));
                            isLowLogWarningWritten = true;
                            tw.Flush();
                        }
                    }
                    else
                    {
                        // Space has recovered, so the warning can be written again the next time
                        // it drops.
                        isLowLogWarningWritten = false;
                    }
                }

                // While space is low, every message is discarded, not queued.
                if (!isDiskSpaceLow)
                {
                    tw.WriteLine(string.Format(CultureInfo.CurrentCulture, "{0} | {1}", DateTime.Now, message));
                    tw.Flush();
                }
            }
            catch (Exception ex)
            {
                Support.LogMessage(EventLogEntryType.Warning, Component.Logging, ex.Message);
            }
        }

        #endregion

        #region Private Members

        private void CleanupLog(int maxDaysOld)
        {
            DirectoryInfo directory = new DirectoryInfo(filePath);
            // The pattern matches every .log file in the folder, whatever its LogType.
            FileInfo[] files = directory.GetFiles(string.Format(CultureInfo.CurrentCulture, "*{0}", Constants.TraceLogExtension));

            // With maxDaysOld set to 5, a file last written six days ago is older than the cutoff
            // and is deleted.
            DateTime archive = DateTime.Now.Subtract(TimeSpan.FromDays(maxDaysOld));

            for (int index = 0; index < files.Length; index++)
            {
                FileSystemInfo fileInfo = files[index];
                if (fileInfo.LastWriteTime.CompareTo(archive) < 0)
                {
                    fileInfo.Delete();
                }
            }
        }

        #endregion
    }
}
