// The main tab and DiskHelper's lists are process-wide; no two tests use them at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Console.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Channels;
    using System.Runtime.Remoting.Channels.Ipc;
    using System.ServiceProcess;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using JalraNo.DiskMgt.Common.Interface;
    using JalraNo.DiskMgt.Common.Io;
    using Microsoft.HomeServer.Extensibility;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.SDK.Interop.v1;
    using Service.Tests;
    using Xunit;

    [CollectionDefinition("MainTab")]
    public class MainTabCollection : ICollectionFixture<MainTabFixture>
    {
    }

    /// <summary>
    /// The main tab as the console stand-in builds it (HomeServerTabExtender, Prepare, a window),
    /// on its own UI thread, against the service started in this process (as in the service tests)
    /// on a copy of stubs/server.xml. The licence stand-in refuses, so Prepare leaves the tab
    /// unsubscribed; the fixture then calls the subscription directly, behind the licence check.
    /// The tab's server picture has four bays: disks 1-3 and a path no disk has.
    /// </summary>
    public sealed class MainTabFixture : IDisposable, IConsoleServices
    {
        public const string SavedNotification = "WHSDiskManagement.SettingsTab.Settings.Saved";

        private readonly DiskManagementService service = new DiskManagementService();
        private readonly string original;
        private readonly Form window;
        private readonly ServerWireframe wireframe = new ServerWireframe();

        public MainTabFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "diskmgt-maintab-" + Guid.NewGuid().ToString("N"));
            ServerXml = Path.Combine(Root, "server.xml");
            Directory.CreateDirectory(Root);
            original = File.ReadAllText(ServiceFixture.Sample());
            File.WriteAllText(ServerXml, original);
            Environment.SetEnvironmentVariable("DISKMGT_SERVER_XML", ServerXml);
            Environment.SetEnvironmentVariable("DISKMGT_APPFOLDER_ROOT", Path.Combine(Root, "folders"));
            Environment.SetEnvironmentVariable("DISKMGT_SERVICE_LOCK", Path.Combine(Root, "service.lock"));
            Environment.SetEnvironmentVariable("DISKMGT_SERVICE_EXE", null);
            ServiceFixture.WaitForFreePort();

            // A socket still there after that wait was left by a test run that crashed.
            File.Delete(Path.Combine(Path.GetTempPath(), "JalraNo.DiskManagement"));
            Remote = (IDiskManagementService)Activator.GetObject(typeof(IDiskManagementService), "ipc://JalraNo.DiskManagement/DiskManager");
            StartService();

            ManualResetEventSlim shown = new ManualResetEventSlim();
            Thread ui = new Thread(() =>
            {
                Extender = new HomeServerTabExtender(982, 565, this);
                Extender.Prepare();
                Tab = (MainTabUserControl)Extender.TabControl;
                Form form = new Form { ClientSize = new Size(990, 600) };
                form.Controls.Add(Tab);
                form.Shown += (sender, e) => shown.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // A display that can't be opened ends the UI thread before the window shows.
            Assert.True(shown.Wait(TimeSpan.FromSeconds(60)), "the main tab's window did not show");
            window = Tab.FindForm();

            RefusedLabel = Ui(() => Item("ButtonLicense").Text);
            RowsBeforeSubscribe = Ui(() => Tab.ListViewDisks.Items.Count);
            Ui(() => Tab.Subscribe());
            ServiceFixture.WaitUntil(() => Ui(() => Tab.ListViewDisks.Items.Count) == 4);

            wireframe.AddInternalDriveBay(DRIVE_BAY_SIZE.SIZE_3_5, DRIVE_BAY_ORIENTATION.HORIZONTAL);
            for (int i = 1; i < 4; i++)
            {
                wireframe.AddInternalDriveBay(DRIVE_BAY_SIZE.SIZE_3_5, DRIVE_BAY_ORIENTATION.HORIZONTAL, DRIVE_BAY_OPERATION.ADD_ABOVE, wireframe.DriveBays[i - 1]);
                wireframe.DriveBays[i - 1].DrivePath = new DrivePath(Disk(i).IDiskPath);
            }

            wireframe.DriveBays[3].DrivePath = new DrivePath { DriveController = "Removed controller", SCSIPort = 7 };
            Reset();
        }

        public string Root { get; }

        public string ServerXml { get; }

        public HomeServerTabExtender Extender { get; private set; }

        public MainTabUserControl Tab { get; private set; }

        public IDiskManagementService Remote { get; }

        public string RefusedLabel { get; }

        public int RowsBeforeSubscribe { get; }

        /// <summary>
        /// The console services the tab called: "OpenTab guid", "OpenSettings guid", "OpenUrl url".
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        public string AppFolder => Path.Combine(Root, "folders", "ad6d2dad-bbcb-4c4d-878c-a8a19935fd0a");

        public string SettingsFile => Path.Combine(AppFolder, "whsdiskmgt.consolesettings.xml");

        public static string QsmId(int disk) => "6f1c2a10-0b0e-4f55-9a36-1d2e3f4a5b0" + disk;

        /// <summary>
        /// The service's start, which publishes the monitor on a thread of its own; returns once
        /// it answers.
        /// </summary>
        public void StartService()
        {
            ServiceFixture.Call(service, typeof(ServiceBase), "OnStart", new object[] { new string[0] });
            ServiceFixture.WaitUntil(() => Remote.GetDisks() != null);
        }

        /// <summary>
        /// The service's stop. A real stop ends the process; here its published monitor is
        /// disconnected, so that the next start publishes a new one.
        /// </summary>
        public void StopService()
        {
            MarshalByRefObject monitor = (MarshalByRefObject)typeof(DiskManagementService).GetField("diskMgr", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            ServiceFixture.Call(service, typeof(ServiceBase), "OnStop");
            RemotingServices.Disconnect(monitor);
        }

        public IDisk Disk(int disk) => Remote.GetDisks().Single(d => d.QsmId.ToString() == QsmId(disk));

        public ListViewItem Row(int disk) => Tab.ListViewDisks.Items[QsmId(disk)];

        public string Cell(int disk, string column) => Ui(() => Row(disk).SubItems[column].Text);

        public ToolStripItem Item(string name) => ((ToolStrip)Tab.Controls.Find("consoleToolBar", true)[0]).Items[name];

        public ToolStripItem MenuItem(string name) => Tab.ListViewDisks.ContextMenuStrip.Items[name];

        public T Control<T>(string name) where T : Control => (T)Tab.Controls.Find(name, true)[0];

        public T Field<T>(string name) => (T)typeof(MainTabUserControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tab);

        public void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

        public T Ui<T>(Func<T> f) => (T)window.Invoke(f);

        public void Ui(Action action) => window.Invoke(action);

        /// <summary>
        /// Starts a click that opens a modal dialog, and returns that dialog once it is shown.
        /// </summary>
        public T Dialog<T>(Action click) where T : Form
        {
            window.BeginInvoke(click);
            T dialog = null;
            ServiceFixture.WaitUntil(() => (dialog = Ui(() => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f != window))) != null);
            return dialog;
        }

        public void Select(int disk)
        {
            Ui(() => Row(disk).Selected = true);
            ServiceFixture.WaitUntil(() => Ui(() => Tab.ListViewDisks.SelectedItems.Count == 1 && Tab.ListViewDisks.SelectedItems[0].Name == QsmId(disk)));
        }

        public string LocationDisplayName(int disk) =>
            XDocument.Load(ServerXml).Root.Elements("disk").Single(d => (string)d.Attribute("qsmId") == QsmId(disk)).Attribute("locationDisplayName").Value;

        /// <summary>
        /// Changes the server description, as a disk change the WHS notifications report (or, when
        /// silent, one that only the service's timers would see).
        /// </summary>
        public void Edit(int disk, string attribute, string value, bool silent = false)
        {
            XDocument doc = XDocument.Load(ServerXml);
            XElement element = disk == 0 ? doc.Root : doc.Root.Elements("disk").Single(d => (string)d.Attribute("qsmId") == QsmId(disk));
            element.SetAttributeValue(attribute, value);
            ServiceFixture.Write(ServerXml, doc.ToString(), silent);
        }

        /// <summary>
        /// The settings dialog's save: the files written, then the "settings saved" notification
        /// sent (on the UI thread, as the dialog does), which the tab answers with RefreshSettings.
        /// </summary>
        public void SaveSettings(Action<ConsoleTabSettings> change)
        {
            ConsoleTabSettings settings = new ConsoleTabSettings();
            change?.Invoke(settings);
            Serialize<ConsoleTabSettings>.ToXml(settings, SettingsFile);
            Serialize<ServerWireframe>.ToXml(wireframe, Path.Combine(AppFolder, "whsdiskmgt.serverwireframe.xml"));
            Ui(() => new WHSInfoClass().AddNotification(SavedNotification, WHS_Notification_Severity.WHS_Notification_Severity_Information, "Settings", "Saved", null, null, null));
        }

        /// <summary>
        /// Back to the sample server, no saved names, the given console settings (defaults
        /// otherwise), nothing selected, and the rows rebuilt by the service's ForceRefresh.
        /// </summary>
        public void Reset(Action<ConsoleTabSettings> settings = null)
        {
            // Openly, so the host-data stand-in's picture of the disks is the sample again (a later
            // edit to a value it last saw would go unreported); its notifications are let pass
            // before the rebuild.
            if (File.ReadAllText(ServerXml) != original)
            {
                ServiceFixture.Write(ServerXml, original, false);
                Thread.Sleep(2500);
            }

            File.Delete(Path.Combine(AppFolder, "whsdiskmgt.disknamelist.xml"));
            Ui(() => Tab.ListViewDisks.SelectedItems.Clear());
            SaveSettings(settings);
            Remote.ForceRefresh();
            WaitForRows(4);
            lock (Calls)
            {
                Calls.Clear();
            }
        }

        /// <summary>
        /// Waits until the tab has handled every queued notification and shows this many rows.
        /// </summary>
        public void WaitForRows(int count) =>
            ServiceFixture.WaitUntil(() => Ui(() => Field<Queue<JalraNo.DiskMgt.Common.Ipc.Notification>>("notifications").Count == 0
                && !Field<bool>("processingNotifications") && Tab.ListViewDisks.Items.Count == count));

        /// <summary>
        /// Runs the action with this process's service stopped and DISKMGT_SERVICE_EXE set, so the
        /// tab's ServiceController stand-in can start the service under mono-service; then stops
        /// that one, starts this process's service again and subscribes the tab.
        /// </summary>
        public void WithServiceDown(Action action)
        {
            string lockFile = Environment.GetEnvironmentVariable("DISKMGT_SERVICE_LOCK");
            StopService();
            File.Delete(lockFile);
            WaitUntilRefused();
            Environment.SetEnvironmentVariable("DISKMGT_SERVICE_EXE", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalraNo.DiskMgt.Service.exe"));
            try
            {
                action();
            }
            finally
            {
                // The started service's connections outlive its socket, until it has exited.
                if (File.Exists(lockFile))
                {
                    using (Process started = Process.GetProcessById(int.Parse(File.ReadAllText(lockFile).Trim())))
                    {
                        Process.Start("kill", "-TERM " + started.Id).WaitForExit();
                        started.WaitForExit(30000);
                    }
                }

                Environment.SetEnvironmentVariable("DISKMGT_SERVICE_EXE", null);
                WaitUntilRefused();
                ServiceFixture.WaitForFreePort();
                StartService();
                Ui(() => Tab.Subscribe());
                WaitForRows(4);
            }
        }

        /// <summary>
        /// A stopped service closes its connections on threads of its own; until then a call may
        /// go out on one (and fail, or reach a service that is going). Once a call is refused, none
        /// is left.
        /// </summary>
        private void WaitUntilRefused() => ServiceFixture.WaitUntil(() =>
        {
            try
            {
                Remote.GetDisks();
            }
            catch (RemotingException e) when (e.Message.Contains("refused"))
            {
                return true;
            }

            return false;
        });

        public bool Called(string call)
        {
            lock (Calls)
            {
                return Calls.Contains(call);
            }
        }

        public void OpenTab(string tabGuid) => Record("OpenTab " + tabGuid);

        public void OpenSettings(Guid settingsGuid) => Record("OpenSettings " + settingsGuid);

        public void OpenUrl(string url) => Record("OpenUrl " + url);

        public void EnableSettingsApply()
        {
        }

        public void Dispose()
        {
            Ui(() => window.Close());
            StopService();

            // The tab's client channel, so that another fixture in this process can open one; no
            // service to start for the tests that follow.
            ChannelServices.UnregisterChannel(Field<IpcChannel>("channel"));
            Environment.SetEnvironmentVariable("DISKMGT_SERVICE_LOCK", null);
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }

        private void Record(string call)
        {
            lock (Calls)
            {
                Calls.Add(call);
            }
        }
    }
}
