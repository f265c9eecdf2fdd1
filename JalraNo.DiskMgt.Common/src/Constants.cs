namespace JalraNo.DiskMgt.Common
{
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;

    #endregion

    /// <summary>
    /// Values shared by the service and its clients. The channel, port and service names must match
    /// exactly on both sides, or IPC cannot find the other end.
    /// </summary>
    public static class Constants
    {
        #region Identifiers

        // Service Name
        // The default name of the server side service of this add-in
        public const string ServiceName = "DiskManagement";

        // Server Channel Name
        // Name registered on the server and used by the client service to locate the channel on the remote server, must not be translated
        public const string ServerChannelName = "DiskManagementServerChannel";

        // Client Channel Name
        // Name registered by the client and used by the service for callback on the server, must not be translated
        public const string ClientChannelName = "JalraNo.DiskManagementClientChannel";

        // Server Channel Port Name
        // Name used by the client to determine port of the server to communicate with on the remote server, must not be translated
        public const string ServerChannelPortName = "JalraNo.DiskManagement";

        // Service Entry Point
        // Entry point for the service, must not be translated
        public const string ServiceTypeEntryPoint = "DiskManager";

        #endregion

        #region Ipc

        /// <summary>
        /// Built once, when the class is first initialised. It joins ApplicationGuid, a random
        /// number from 0 to 999998 and the local start time as yyyy.MM.dd.HHmmss with dashes, so
        /// each client process gets its own IPC port name for callbacks. ApplicationGuid can be
        /// used above its declaration only because it is const; as a static readonly field declared
        /// later it would still be null here.
        /// </summary>
        public static string ClientName = string.Format(
            "{0}-{1}-{2}",
            ApplicationGuid,
            new Random().Next(0, 999999),
#warning Message="Requirement to format Date Time for machine readable only. False Positive, see http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=238538"
            DateTime.Now.ToString("yyyy.MM.dd.HHmmss", CultureInfo.CurrentCulture));

        #endregion

        #region IpcRetry

        // Channel Retry Max
        public const int IpcClientRetryMaximumCount = 15;

        // Server Retry Max
        public const int IpcServerRetryMaximumCount = 15;

        // IPC Retry Interval
        public const int IpcRetryInterval = 1000;

        #endregion

        #region Intervals

        // Server Status Check Interval
        // Interval in ms that the server will check the service state for changes
        public const int ServiceCheckInterval = 180000;

        #endregion

        #region Application Folders

        // Application Guid
        public const string ApplicationGuid = "AD6D2DAD-BBCB-4c4d-878C-A8A19935FD0A";

        // Application Folder Friendly Name
        public const string AppFolderFriendlyName = "Disk Management";

        #endregion

        #region XML

        // XML Configuration File Name
        public const string XmlFileServiceSettings = "whsdiskmgt.serversettings.xml";

        // XML Display Name List File Name
        public const string XmlFileDiskNames = "whsdiskmgt.disknamelist.xml";

        #endregion

        #region Help

        // Help file name
        public const string HelpFileName = "JalraNo.DiskMgt" + ".chm";

        #endregion

        #region Tabs

        // This is the ID of the Windows Home Server Administration Console Control Tab called DE.
        public const string BackupPath = @"DE\folders\{00008086-058D-4C89-AB57-A7F909A47AB4}";

        // This is the ID of the Windows Home Server Administration Console Control Tab called Hard drives.
        public const string ServerStorageTab = @"a3989af6-6d33-4c12-b965-59399d05f283";

        #endregion

        #region EventLog

        /// <summary>
        /// Support writes its event log entries to this log under this source. Its static
        /// constructor drops any existing registration of the source before setting it.
        /// </summary>
        public const string EventLog = "Application";
        public const string EventSource = "JalraNo Disk Management";

        #endregion

        #region Logging

        /// <summary>
        /// This extension is also the cleanup filter. Tracing deletes every file ending in it in
        /// the application folder once it is older than DaysToKeepTraceLog, whoever wrote it.
        /// </summary>
        public const string TraceLogExtension = ".log";


        // Trace logging days to keep
        public const int DaysToKeepTraceLog = 5;

        // Trace level default
        public const TraceLevel DefaultTraceLevel = TraceLevel.Error;

        #endregion

        #region Intervals

        /// <summary>
        /// Each default below is at or above its matching minimum: Qsm 45 and 5, Smart 45 and 10,
        /// Activity 10 and 1, Size 90 and 20, LogicalDiskWatcher 45 and 5. Keep that order when
        /// changing either side.
        /// </summary>
        public const int DefaultLogDiskInterval = 30;

        public const int DefaultRefreshIntervalSmart = 45;

        public const int DefaultRefreshIntervalActivity = 10;

        public const int DefaultLogicalDiskWatcherInterval = 45;

        public const int DefaultRefreshIntervalQsm = 45;

        public const int DefaultRefreshIntervalSize = 90;

        /// <summary>
        /// The Qsm values pair with RefreshIntervalStatus and the LogicalDiskWatcher values with
        /// RefreshIntervalDriveLetter in IDiskManagementServiceSettings.
        /// </summary>
        public const int MinimumRefreshIntervalQsm = 5;

        public const int MinimumRefreshIntervalSmart = 10;

        public const int MinimumRefreshIntervalActivity = 1;

        public const int MinimumRefreshIntervalSize = 20;

        public const int MinimumLogicalDiskWatcherInterval = 5;

        #endregion
        
        #region FeatureFlags

        /// <summary>
        /// Defaults for EnableTimerSmart and EnableTimerActivity in IDiskManagementServiceSettings.
        /// </summary>
        public const bool DefaultEnableTimerSmart = true;

        public const bool DefaultEnableTimerActivity = true;

		// Temperature of the drive, this is the default units when first loading the disk management configuration,
		// if true then the default is Degrees Celcius, if false the default is Degrees Fahrenheit.
		public const bool IsDegreesCelcius = true;

        #endregion

        // Warning Threshold setting as percentage.
        public const int DiskWarningThreshold = 75;

        // Critical Threshold setting as percentage.
        public const int DiskCriticalThreshold = 90;

        // Warning Threshold setting as percentage.
        public const int StoragePoolWarningThreshold = 75;

        // Critical Threshold setting as percentage.
        public const int StoragePoolCriticalThreshold = 90;

        #region 3D Scene

        // Width of a 3.5 inch drive bay in 3D space.
        public const double ThreeInchWidth = 70.0;

        // Height of a 3.5 inch drive bay in 3D space.
        public const double ThreeInchHeight = 35.0;

        // Depth of a 3.5 inch drive bay in 3D space.
        public const double ThreeInchDepth = -100.0;

        // Width of a 5.25 inch drive bay in 3D space.
        public const double FiveInchWidth = 100.0;

        // Height of a 5.25 inch drive bay in 3D space.
        public const double FiveInchHeight = 50.0;

        // Depth of a 5.25 inch drive bay in 3D space.
        public const double FiveInchDepth = -150.0;

        // Margin on the X axis to use between Drive Bay instances that are on the X axis.
        public const double MarginX = 40.0;

        // Margin on the Y axis to use between Drive Bay instances that are on the Y axis.
        public const double MarginY = 40.0;

        // Margin on the Z axis to use between Drive Bay instances that are on the Z axis.
        public const double MarginZ = 40.0;

        // Distance to move the handle when a Move operation is directed.
        public const double MoveDistance = 5.0;

        // Distance to rotate the handle when a Rotate operation is directed.
        public const double RotateDistance = 10.0;

        // Target frame rate for the server wireframe rendering spin/rotate operations.
        public const double ServerWireframeFrameRate = 100.0;

        #endregion

        #region Operations

        // Enum GUI text.
        public const string DiskOperationAdd = "AddSelectedDisk";

        // Enum GUI text.
        public const string DiskOperationRemove = "RemoveSelectedDisk";

        // Enum GUI text.
        public const string DiskOperationRepair = "RepairSelectedDisk";

        // This is the string representing the drive bay is above the context.
        public const string DriveBayOperationAbove = "Above";

        // This is the string representing the drive bay is behind the context.
        public const string DriveBayOperationBehind = "Behind";

        // This is the string representing the drive bay is below the context.
        public const string DriveBayOperationBelow = "Below";

        // This is the string representing the drive bay is in front of the context.
        public const string DriveBayOperationFront = "Front";

        // This is the string representing the drive bay is left of the context.
        public const string DriveBayOperationLeft = "Left";

        // This is the string representing the drive bay is new.
        public const string DriveBayOperationNew = "New";

        // This is the string representing the drive bay is right of the context.
        public const string DriveBayOperationRight = "Right";

        // This is the string representing a Five Point Two Five Inch Drive Bay.
        public const string DriveBaySizeFive = "FivePointTwoFiveInch";

        // This is the string representing a Multi drive bay.
        public const string DriveBaySizeMulti = "MultiDriveBay";

        // This is the string representing a Three Point Five Inch Drive Bay.
        public const string DriveBaySizeThree = "ThreePointFiveInch";

        /// <summary>
        /// Unlike MainTabRemove and MainTabRepair, this value keeps the MainTab prefix.
        /// </summary>
        public const string MainTabAdd = "MainTabAdd";

        // Main tab operation common strings.
        public const string MainTabRemove = "Remove";

        // Main tab operation common strings.
        public const string MainTabRepair = "Repair";

        #endregion

        #region Colors

        // The color used to render the blank Drive Bay on the GUI.
        public static Color ColorBlankWireframe = Color.WhiteSmoke;

        // The color used to render the Normal state on the GUI.
        public static Color ColorNormal = Color.Green;

        // The color used to highlight a Normal Drive Bay on the GUI.
        public static Color ColorNormalHighlight = Color.LightGreen;

        // The color used to outline an Normal Drive Bay on the GUI.
        public static Color ColorNormalBorder = Color.DarkGreen;

        // The color used to render the Warning state on the GUI.
        public static Color ColorWarning = Color.Orange;

        // The color used to highlight a Warning Threshold Reached Drive Bay on the GUI.
        public static Color ColorWarningHighlight = Color.LightGoldenrodYellow;

        // The color used to outline a Warning Drive Bay on the GUI.
        public static Color ColorWarningBorder = Color.Orange;

        // The color used to render the Critical state on the GUI.
        public static Color ColorCritical = Color.Red;

        // The color used to highlight a Critical Drive Bay on the GUI.
        public static Color ColorCriticalHighlight = Color.LightSalmon;

        // The color used to outline a Critical Drive Bay on the GUI.
        public static Color ColorCriticalBorder = Color.DarkRed;

        // The color used to render the VSS component on the GUI.
        public static Color ColorVss = Color.DarkGray;

        // The color used to highlight a VSS Drive Bay on the GUI.
        public static Color ColorVssHighlight = Color.White;

        // The color used to outline an VSS Drive Bay on the GUI.
        public static Color ColorVssBorder = Color.Gray;

        // The color used to render the Backups component on the GUI.
        public static Color ColorBackup = Color.DodgerBlue;

        // The color used to highlight a Backup Drive Bay on the GUI.
        public static Color ColorBackupHighlight = Color.White;

        // The color used to outline an Backup Drive Bay on the GUI.
        public static Color ColorBackupBorder = Color.RoyalBlue;

        // The color used to fill the free space on the GUI.
        public static Color ColorFree = Color.WhiteSmoke;

        // The color used to highlight a Free Drive Bay on the GUI.
        public static Color ColorFreeHighlight = Color.White;

        // The color used to outline a Free Drive Bay on the GUI.
        public static Color ColorFreeBorder = Color.DarkGray;

        #endregion

        #region Legend

        // Legend Key Size
        public static Size PieChartKeySize = new Size(8, 8);

        #endregion
    }
}
