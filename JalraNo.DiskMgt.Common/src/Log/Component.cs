namespace JalraNo.DiskMgt.Common.Log
{
    public enum Component
    {
        /// <summary>
        /// Service
        /// </summary>
        Service = 0,
        Logging,   /// Logging class
        Timers,   /// Timers class
        Xml,   /// Xml logging
        Ipc,   /// Ipc class
        Observers,   /// Disk event observers
        Settings,   /// Settings class

        /// <summary>
        /// Members are grouped in blocks of ten (10, 20, 30, 40, 50, 60); Monitor stands apart at
        /// 100.
        /// </summary>
        Monitor = 100,
        /// <summary>
        /// The explicit value restarts numbering, so DiskActivity through DriveLetterWatcher are 11
        /// to 14.
        /// </summary>
        Wmi = 10,   /// WMI monitoring class
        DiskActivity,   /// Disk activity monitoring
        DiskStorage,   /// Disk storage monitoring
        DiskSmart,   /// Disk smart monitoring
        DriveLetterWatcher,   /// DriveLetterWatcher

        #region ___QSM___
        Qsm = 20,   /// QSM API
        NotificationCallback = 21,   /// Native QSM Notifications

        /// <summary>
        /// IDiskInfo interface 
        /// </summary>
        IDiskInfo = 22,
        QsmDisk = 23,   /// QsmDisk class
        #endregion ___QSM___
        #region ___UNIQUE IDENTIFIERS_____________________________________________________________
        /// <summary>
        /// SerialNumber follows as 31.
        /// </summary>
        DiskDrive = 30,   /// DiskDrive class
        SerialNumber,   /// SerialNumber class
        #endregion ___UNIQUE IDENTIFIERS__________________________________________________________
        #region ___GUI___
        /// <summary>
        /// ConsoleTab and SettingsTab become 41 and 42.
        /// </summary>
        Gui = 40,   /// Gui
        ConsoleTab,   /// ConsoleTab
        SettingsTab,   /// SettingsTab
        #endregion ___GUI___
        #region ___LICENSE_______
        License = 50,
        LicenseExpired,
        #endregion _______________
        ApplicationFolder = 60,

        // Event IDs of the service.
        Setup = 7,
        Timer = 8,
        Observer = 9,
        Watcher = 15,
        LogicalDisk = 16,
        Smart = 17,
        DiskUpdate = 18,
        WhsPlugin = 24,
        Disk = 32,
        Core = 33,
        Globals = 34,

        // Event IDs of the main tab and the console.
        MainTab = 43,
        DiskMgt = 44,
        StorageHardeware = 45,
        CoreUI = 46,
        DiskOperation = 47,
        EventLog = 62,
        ServiceConnection = 70,
        ServiceControl = 71,
        ServiceSettings = 72,
        DiskManagementService = 73,
        IpcChannel = 74,
        IpcSend = 75,

        // Event IDs of the settings tab.
        frmchkserverpower = 48,
        WHSInfo_Console_Settings = 49,
        WHSInfo_Notifications = 61,
    }
}
