using System;
using System.Diagnostics;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Log;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
	/// <summary>
	/// Notification call back, used by WHS to notify of events
	/// </summary>
	public class NotificationCallback : INotificationCallback
	{
		/// <summary>
		/// May be null; NotificationChanged then only logs.
		/// </summary>
		private readonly MainTabUserControl.RefreshSettingsDelegate _refreshDelegate;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="RefreshDelegate">The delegate to call for certain events</param>
		public NotificationCallback(MainTabUserControl.RefreshSettingsDelegate RefreshDelegate)
		{
			this._refreshDelegate = RefreshDelegate;
		}

		/// <summary>
		/// Nothing
		/// </summary>
		public void BackupStateChanged(WHSBackupState State) { }

		/// <summary>
		/// Nothing
		/// </summary>
		public void Disconnected() { }

		/// <summary>
		/// The notification object
		/// </summary>
		/// <param name="UniqueID"></param>
		/// <param name="Type"></param>
		/// <param name="Severity"></param>
		/// <param name="IsSuppressed"></param>
		/// <param name="textHeader"></param>
		/// <param name="textDescription"></param>
		/// <param name="helpFilename"></param>
		/// <param name="helpSection"></param>
		/// <param name="helpLinkText"></param>
		public void NotificationChanged(String UniqueID, WHS_Notification_Type Type, WHS_Notification_Severity Severity, Int32 IsSuppressed, String textHeader, String textDescription, String helpFilename, String helpSection, String helpLinkText)
		{
			// Only the settings-saved task notification triggers a refresh; all other
			// notifications are ignored, and both the ID and the type must match.
			if (UniqueID == "WHSDiskManagement.SettingsTab.Settings.Saved" && Type == WHS_Notification_Type.WHSNotificationType_Task)
			{
				// The server's header and description are logged, joined by a space, before the
				// screen is refreshed.
				Logger.Write(TraceLevel.Info, Component.EventLog, string.Format("{0} {1}", textHeader, textDescription));
				if (this._refreshDelegate != null)
					this._refreshDelegate();
			}
		}

		/// <summary>
		/// Nothing
		/// </summary>
		public void PhysicalDiskChanged(IDiskInfo changedIDiskInfo) { }

		/// <summary>
		/// Nothing
		/// </summary>
		public void ReConnected() { }

		/// <summary>
		/// Nothing
		/// </summary>
		public void UserInfoChanged() { }
	}
}
