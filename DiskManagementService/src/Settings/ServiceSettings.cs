/*
 * Holds the service's tunable values: the trace level, the refresh intervals for the QSM, SMART,
 * activity, size and drive-letter polls, whether the SMART and activity timers run, and the disk
 * logging switches with their interval.
 */
using System;
using System.Diagnostics;
using JalraNo.DiskMgt.Common;

namespace JalraNo.DiskMgt.Service.Settings
{
    /// <summary>
    /// The service's settings, kept in whsdiskmgt.serversettings.xml. The constructor sets the
    /// defaults, because a missing or blank file yields a new instance.
    /// </summary>
    [Serializable]
    public class ServiceSettings
    {
        /// <summary>
        /// Every value is seeded from the Constants defaults except the three LogDisk switches,
        /// which keep the bool default of false until they are set.
        /// </summary>
        public ServiceSettings()
        {
            TraceLevel = Constants.DefaultTraceLevel;
            RefreshIntervalQsm = Constants.DefaultRefreshIntervalQsm;
            RefreshIntervalSmart = Constants.DefaultRefreshIntervalSmart;
            RefreshIntervalActivity = Constants.DefaultRefreshIntervalActivity;
            RefreshIntervalSize = Constants.DefaultRefreshIntervalSize;
            RefreshIntervalDriveLetter = Constants.DefaultLogicalDiskWatcherInterval;
            EnableTimerSmart = Constants.DefaultEnableTimerSmart;
            EnableTimerActivity = Constants.DefaultEnableTimerActivity;
            LogDiskInterval = Constants.DefaultLogDiskInterval;
        }

        public TraceLevel TraceLevel { get; set; }
        public int RefreshIntervalQsm { get; set; }
        public int RefreshIntervalSmart { get; set; }
        public int RefreshIntervalActivity { get; set; }
        public int RefreshIntervalSize { get; set; }
        public int RefreshIntervalDriveLetter { get; set; }
        public bool EnableTimerSmart { get; set; }
        public bool EnableTimerActivity { get; set; }
        public bool LogDiskActivity { get; set; }
        public bool LogDiskTemperature { get; set; }
        public bool LogDiskUsage { get; set; }
        public int LogDiskInterval { get; set; }
    }
}
