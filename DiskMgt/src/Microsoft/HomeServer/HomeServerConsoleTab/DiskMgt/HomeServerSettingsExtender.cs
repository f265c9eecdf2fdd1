/*
 * Settings tab of the Disk Management console. The constructor initialises a WHSInfoClass and
 * hands it to a SettingsTabUserControl, which holds the edited AppSettings and ServerWireframe.
 * Commit acts only when the control reports IsApplyPending: it writes both objects as XML files
 * into the application folder, then reposts a "settings saved" notification. IsNotificationAdded
 * carries over between Commit calls and records whether that notification has been posted. GetHelp
 * opens the help file with the control as parent.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.HomeServer.Extensibility;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.SDK.Interop.v1;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Log;
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt
{
    public class HomeServerSettingsExtender : IConsoleTab, ISettingsTab
    {
        private readonly IConsoleServices consoleServices;
		private readonly SettingsTabUserControl settingsControl;
		private readonly WHSInfoClass whsInfo = new WHSInfoClass();
		/// <summary>
		/// True after Commit has posted the saved notification and until it is removed again. It is
		/// public, so other code can read or reset it.
		/// </summary>
		public bool IsNotificationAdded;

        // This is the "entry point" and needs to be public.
        public HomeServerSettingsExtender(int width, int height, IConsoleServices consoleServices)
        {
            this.consoleServices = consoleServices;
            // Init runs before the control is created and given this object as Interop.
            whsInfo.Init("WHSDiskManagement.SettingsTab");
            this.settingsControl = new SettingsTabUserControl(width, height, consoleServices)
	            {
	            	Interop = this.whsInfo
	            };
	    }

        #region ISettingsTab Members

        public Guid SettingsGuid
        {
            get { return new Guid(Resources.ApplicationGuid); }
        }

        public Control TabControl
        {
            get { return this.settingsControl; }
        }

        public Bitmap TabImage
        {
            get { return Resources.applications_32; }
        }

        public string TabText
        {
            get { return Resources.DiskManagement; }
        }

        #endregion

        #region IConsoleTab Members

        public bool Commit()
        {
            // When no change is pending, nothing is written and no notification changes.
            if (this.settingsControl.IsApplyPending)
            {
                // The same notification id is added again below, so an earlier one is removed
                // first. If the removal throws, the error is only logged and the flag stays true.
                if (this.IsNotificationAdded)
                {
					try
					{
						this.whsInfo.RemoveNotification("WHSDiskManagement.SettingsTab.Settings.Saved");
						IsNotificationAdded = false;
					}
					catch(Exception ex) 
					{
						Logger.Write(TraceLevel.Error, Component.WHSInfo_Notifications, string.Format("Unable to RemoveNotification. {0}", ex.Message));
					}
                }

				// Both files go in the application folder, joined with a backslash; AppFolder is
				// looked up again for each path.
				string xmlConsoleTabSettingsPath = string.Format("{0}\\{1}", ApplicationFolders.AppFolder(this.whsInfo).Path, Resources.XMLFileAppSettings);
				Serialize<Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects.ConsoleTabSettings>.ToXml(this.settingsControl.AppSettings, xmlConsoleTabSettingsPath);

				string xmlServerWireframePath = string.Format("{0}\\{1}", ApplicationFolders.AppFolder(this.whsInfo).Path, Resources.XMLServerWireframe);
				Serialize<Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD.ServerWireframe>.ToXml(this.settingsControl.ServerWireframe, xmlServerWireframePath);

                Logger.Write(TraceLevel.Info, Component.WHSInfo_Console_Settings, "Settings committed.");
                this.whsInfo.AddNotification("WHSDiskManagement.SettingsTab.Settings.Saved", WHS_Notification_Severity.WHS_Notification_Severity_Information, "WHS Disk Management Settings", "Settings have been saved. Refresh GUI.", null, null, null);
                IsNotificationAdded = true;
                // This is cleared last, so if either write throws, Commit exits before this line
                // and the apply stays pending.
                this.settingsControl.IsApplyPending = false;
            }
            return false;
        }

        public bool GetHelp()
        {
            try
            {
                // The help file is looked for next to the running executable. Any failure in
                // building the path or showing help is swallowed and reported as false.
                string path = Path.Combine(Application.StartupPath, "JalraNo.DiskMgt.chm");
                Help.ShowHelp(this.settingsControl, path);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        #endregion
    }
}
