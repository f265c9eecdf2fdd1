/*
 * Main Disk Management tab of the console. It builds a MainTabUserControl with its own
 * WHSInfoClass and returns that control, an icon and a caption for display. Prepare connects the
 * control to its service. Refresh does no work, and the tab has no following extender and no
 * status. SettingsGuid reads the same resource as the settings tab's SettingsGuid.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.HomeServer.Extensibility;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.SDK.Interop.v1;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt
{
    [TabIdentifier("5A04D855-B2D1-48af-B905-BB117C7EA556")]
    public class HomeServerTabExtender : IConsoleTab, ITabExtender
    {
        private readonly MainTabUserControl mainControl;
		private readonly WHSInfoClass whsInfo = new WHSInfoClass();

        /// <summary>
        /// The constructor only builds the control; connecting to the service waits until Prepare
        /// is called.
        /// </summary>
        public HomeServerTabExtender(int width, int height, IConsoleServices consoleServices)
        {
            this.mainControl = new MainTabUserControl(width, height, consoleServices)
	            {
	            	Interop = this.whsInfo
	            };
	    }

        public void Prepare()
        {
            this.mainControl.ConnectToService();
        }

        #region ITabExtender Members

        public System.Guid SettingsGuid
        {
            get { return new System.Guid(Resources.ApplicationGuid); }
        }

        public Control TabControl
        {
            get { return mainControl; }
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

        public bool GetHelp()
        {
            try
            {
                // This is the same help lookup as the settings tab, with the main control as
                // parent. Any exception is swallowed and the method returns false.
                string path = Path.Combine(Application.StartupPath, "JalraNo.DiskMgt.chm");
                Help.ShowHelp(this.mainControl, path);
                return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }

        #endregion

        #region ITabExtender Members


        public void Refresh()
        {
        }

        public ITabExtender Next
        {
            get { return null; }
        }

        public ITabStatus Status
        {
            get { return null; }
        }

        public int TabOrdinal
        {
            // A fixed value the console uses to place this tab among the others.
            get { return 33; }
        }

        #endregion

    }
}
