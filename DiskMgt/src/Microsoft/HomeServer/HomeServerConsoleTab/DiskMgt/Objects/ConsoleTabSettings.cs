/*
 * Serializable set of console tab options. The constructor fills every field with a default, and
 * the properties read and write the fields without any checks. HomeServerSettingsExtender.Commit
 * writes an instance as XML through Serialize<ConsoleTabSettings>.ToXml. The defaults apply to any
 * instance built through this constructor.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using JalraNo.DiskMgt.Common;
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	[Serializable]
	public class ConsoleTabSettings
	{
		private string _schema;
		private string _username;
		private bool _isDegreesCelcius;  // For temperature units
		private int _diskWarningThreshold;
		private int _diskCriticalThreshold;
		private int _storagePoolWarningThreshold;
		private int _storagePoolCriticalThreshold;
		private TraceLevel _traceLevel;
		private bool _showDiskOperationWizard; // Show the WHSDM Disk Operation Wizard to the user, guiding through each step.
		
        public ConsoleTabSettings()
		{
			this.Schema = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			this.Username = "trial.user@vendor.example";
			// Temperatures default to degrees Celsius.
			this.IsDegreesCelcius = true;
			// The four threshold defaults come from Constants. Nothing here keeps a warning value
			// on either side of its critical partner, neither now nor when the setters run later.
			this.DiskWarningThreshold = Constants.DiskWarningThreshold;
			this.DiskCriticalThreshold = Constants.DiskCriticalThreshold;
			this.StoragePoolWarningThreshold = Constants.StoragePoolWarningThreshold;
			this.StoragePoolCriticalThreshold = Constants.StoragePoolCriticalThreshold;
			// By default, only error-level trace messages are logged.
			this.TraceLevel = TraceLevel.Error;
			// The wizard is shown unless a saved setting turns it off.
			this.ShowDiskOperationWizard = true;
		}

		public string Schema
		{
			get { return this._schema; }
			set { this._schema = value; }
		}

		public string Username
		{
			get { return this._username; }
			set { this._username = value; }
		}

		public bool IsDegreesCelcius
		{
			get { return this._isDegreesCelcius; }
			set { this._isDegreesCelcius = value; }
		}

		public int DiskWarningThreshold
		{
			get { return this._diskWarningThreshold; }
			set { this._diskWarningThreshold = value; }
		}

		public int DiskCriticalThreshold
		{
			get { return this._diskCriticalThreshold; }
			set { this._diskCriticalThreshold = value; }
		}

		public int StoragePoolWarningThreshold
		{
			get { return this._storagePoolWarningThreshold; }
			set { this._storagePoolWarningThreshold = value; }
		}

		public int StoragePoolCriticalThreshold
		{
			get { return this._storagePoolCriticalThreshold; }
			set { this._storagePoolCriticalThreshold = value; }
		}

		public TraceLevel TraceLevel
		{
			get { return this._traceLevel; }
			set { this._traceLevel = value; }
		}

		public bool ShowDiskOperationWizard
		{
			get { return this._showDiskOperationWizard; }
			set { this._showDiskOperationWizard = value; }
		}
	}
}
