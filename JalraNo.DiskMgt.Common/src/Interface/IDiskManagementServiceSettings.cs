namespace JalraNo.DiskMgt.Common.Interface
{
    #region Using Directives

    #endregion
    
    /// <summary>
    /// Interface declaring intent of DiskManagementServiceSettings.
    /// </summary>
	public interface IDiskManagementServiceSettings
	{
        #region Public Properties

        /// <summary>
        /// Gets or sets Refresh Interval for Qsm.
        /// </summary>
		int RefreshIntervalStatus { get; set; }

        /// <summary>
        /// Gets or sets Refresh Interval for Settings for Smart.
        /// </summary>
		int RefreshIntervalSmart { get; set; }

        /// <summary>
        /// Gets or sets Refresh Interval for Settings for Activity.
        /// </summary>
		int RefreshIntervalActivity { get; set; }

        /// <summary>
        /// Gets or sets Refresh Interval for Settings for Size (Usage).
        /// </summary>
		int RefreshIntervalSize { get; set; }

        /// <summary>
        /// Gets or sets Refresh Interval for Settings for DriveLetter (LogicalDiskWatcher).
        /// </summary>
		int RefreshIntervalDriveLetter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether EnableTimerSmart.
        /// </summary>
		bool EnableTimerSmart { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether EnableTimerActivity.
        /// </summary>
		bool EnableTimerActivity { get; set; }

        #endregion
    }
}
