/*
 * Exercises the disk-management settings tab the way the console hosts it. SettingsHost points the
 * application-folder root at a temp folder through an environment variable and creates the
 * application folder. It then builds HomeServerSettingsExtender into a shown form, and as the
 * console services it records OpenUrl calls and counts EnableSettingsApply calls. Tests reach
 * private controls and handlers by reflection through Get, Call and Click. WhileModal answers
 * dialogs from a timer that ticks inside the modal loop. A host built with an earlier host's Root
 * reopens the files that host left, so save-then-reload can be checked across two hosts.
 */
namespace Console.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using JalraNo.DiskMgt.Common.Io;
    using Microsoft.HomeServer.Extensibility;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using Microsoft.HomeServer.SDK.Interop.v1;
    using Xunit;

    // The settings tests set the process-wide application-folder root, so they run apart from the
    // other collections.
    [CollectionDefinition("SettingsTab", DisableParallelization = true)]
    public class SettingsTabCollection
    {
    }

    /// <summary>
    /// The settings tab as the console stand-in hosts it: HomeServerSettingsExtender in a shown
    /// window on its own application-folder root, with console services that count Apply and URLs.
    /// </summary>
    internal sealed class SettingsHost : IConsoleServices, IDisposable
    {
        /// <summary>
        /// Holds every URL passed to OpenUrl in call order, so the links test can compare the whole
        /// list.
        /// </summary>
        internal readonly List<string> Urls = new List<string>();
        /// <summary>
        /// The 400x420 client area holds the 390x408 tab that the extender is built with below.
        /// </summary>
        internal readonly Form Window = new Form { ClientSize = new Size(400, 420) };

        /// <summary>
        /// With no root, each host gets a fresh folder, so tests never see each other's files;
        /// passing an earlier host's Root reloads what it saved.
        /// </summary>
        internal SettingsHost(string root = null)
        {
            // The "N" format gives 32 hex digits without hyphens, which keeps the folder name
            // unique and free of separators.
            Root = root ?? Path.Combine(Path.GetTempPath(), "diskmgt-settings-" + Guid.NewGuid().ToString("N"));
            // Set before the extender is built so the tab works under this root. Dispose never
            // resets it, so the value stays process-wide until the next host overwrites it.
            Environment.SetEnvironmentVariable("DISKMGT_APPFOLDER_ROOT", Root);
            // The first test expects the tab to write its default settings and wireframe files
            // into this folder.
            Directory.CreateDirectory(AppFolder);
            // Passing the host as the console services routes the tab's EnableSettingsApply and
            // OpenUrl calls to the counters here.
            Extender = new HomeServerSettingsExtender(390, 408, this);
            Window.Controls.Add(Extender.TabControl);
            Window.Show();
            // Handles the messages queued by showing the window before any test reads or changes
            // the tab's controls.
            Application.DoEvents();
        }

        internal string Root { get; }

        /// <summary>
        /// A fixed folder name under the root; both settings files are placed in it.
        /// </summary>
        internal string AppFolder => Path.Combine(Root, "ad6d2dad-bbcb-4c4d-878c-a8a19935fd0a");

        internal string SettingsFile => Path.Combine(AppFolder, Resources.XMLFileAppSettings);

        internal string WireframeFile => Path.Combine(AppFolder, Resources.XMLServerWireframe);

        internal HomeServerSettingsExtender Extender { get; }

        /// <summary>
        /// The cast throws InvalidCastException if the extender's control is of any other type.
        /// </summary>
        internal SettingsTabUserControl Tab => (SettingsTabUserControl)Extender.TabControl;

        /// <summary>
        /// Counts calls rather than tracking a flag, so a test can check that one change enabled
        /// Apply exactly once.
        /// </summary>
        internal int ApplyEnabled { get; private set; }

        /// <summary>
        /// Throws so that any attempt by the tab to navigate elsewhere fails the test.
        /// </summary>
        public void OpenTab(string tabGuid) => throw new NotSupportedException();

        public void OpenSettings(Guid settingsGuid) => throw new NotSupportedException();

        public void OpenUrl(string url) => Urls.Add(url);

        public void EnableSettingsApply() => ApplyEnabled++;

        /// <summary>
        /// Disposes only the window; the temp folder and the environment variable are left as they
        /// are.
        /// </summary>
        public void Dispose() => Window.Dispose();

        /// <summary>
        /// Walks up the base types because Type.GetField with NonPublic does not return private
        /// fields declared on a base class. A name found on no type ends in a
        /// NullReferenceException once BaseType returns null.
        /// </summary>
        internal static T Get<T>(object owner, string field)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            Type type = owner.GetType();
            while (type.GetField(field, flags) == null) type = type.BaseType;
            // The cast to T throws if the field holds a value of another type.
            return (T)type.GetField(field, flags).GetValue(owner);
        }

        /// <summary>
        /// Finds non-public instance methods declared on or inherited by the runtime type, such as
        /// the protected OnClick or private event handlers. Exceptions the method throws reach the
        /// caller wrapped in TargetInvocationException.
        /// </summary>
        internal static object Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

        internal static void Click(object owner, string button)
        {
            ButtonBase b = Get<ButtonBase>(owner, button);
            // OnClick fires even on a disabled button, so this assertion keeps a test from
            // pressing a button a user could not press.
            Assert.True(b.Enabled, button + " is disabled");
            // Raises Click directly, without a mouse event or a message round trip.
            Call(b, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Answers the tab's file dialog (Mono's dialog window) with a file name.
        /// </summary>
        internal void ChooseFile(string dialog, string button, string file)
        {
            // The dialog instance is read from the tab before the click, so the steps can fill its
            // private file-name box once it is modal.
            FileDialog fileDialog = Get<FileDialog>(Tab, dialog);
            // The tab's button opens the dialog modally. The steps type the name and press the
            // dialog's open/save button, which closes it and lets the tab's click return.
            WhileModal(() => Click(Tab, button), modal =>
            {
                Get<ComboBox>(fileDialog, "fileNameComboBox").Text = file;
                Click(fileDialog, "openSaveButton");
            });
        }

        /// <summary>
        /// Reads the box's current text, which may already be rewritten by the tab's handlers.
        /// </summary>
        internal string Text(string box) => Get<TextBox>(Tab, box).Text;

        /// <summary>
        /// Setting Text raises TextChanged just as typing would, so the tab's handlers run and may
        /// rewrite the value; for example, a warning of 95 becomes 89.
        /// </summary>
        internal void Type(string box, string text) => Get<TextBox>(Tab, box).Text = text;

        /// <summary>
        /// Runs the steps inside the next modal window the tab opens, then the tab's call returns.
        /// </summary>
        internal static void WhileModal(Action open, Action<Form> steps)
        {
            // Carries an exception out of the Tick handler, where it would otherwise be thrown
            // inside the modal message loop rather than to the caller.
            Exception failure = null;
            // A Windows Forms timer ticks on the UI thread through the message loop, so it keeps
            // firing while open() is blocked inside ShowDialog.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Picks the most recently opened modal form. Before the dialog appears this is
                // null, and the timer keeps polling every 50 ms.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (modal == null) return;
                // Stopped before the steps run, so they run once even if they are slow or open
                // nested windows.
                timer.Stop();
                try
                {
                    steps(modal);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    // Aborting closes the modal window, so open() returns instead of hanging on a
                    // failed step.
                    modal.DialogResult = DialogResult.Abort;
                }
            };
            timer.Start();
            // Blocks until the modal window closes. If open() shows no modal window, the steps
            // never run and no error is raised.
            open();
            timer.Dispose();
            // Rethrown here, on the caller's stack, with the step's exception as the inner
            // exception.
            if (failure != null) throw new Exception("in the modal window", failure);
        }
    }

    [Collection("SettingsTab")]
    public class SettingsTabTests
    {
        [Fact]
        public void LoadWritesMissingFilesWithDefaultsAndFillsTheControlsFromSavedFiles()
        {
            string root;
            // The first host starts on an empty root, so the tab must write both files with
            // defaults.
            using (SettingsHost host = new SettingsHost())
            {
                root = host.Root;
                // Reading the settings file back shows the tab created it while loading.
                ConsoleTabSettings defaults = Serialize<ConsoleTabSettings>.FromXml(host.SettingsFile);
                Assert.True(File.Exists(host.WireframeFile));
                // The default thresholds are 75% warning and 90% critical, for both disks and the
                // storage pool.
                Assert.Equal(new[] { "75", "90", "75", "90" }, new[] { "textBoxDiskSpaceWarning", "textBoxDiskSpaceCritical", "textBoxStoragePoolWarning", "textBoxStoragePoolCritical" }.Select(host.Text));
                // The default view is no rotation on any axis, with zoom 300.
                Assert.Equal(new[] { "0", "0", "0", "300" }, new[] { "textBoxXRotation", "textBoxYRotation", "textBoxZRotation", "textBoxZoom" }.Select(host.Text));
                Assert.True(defaults.IsDegreesCelcius && defaults.ShowDiskOperationWizard);
                Assert.True(SettingsHost.Get<RadioButton>(host.Tab, "radioTempC").Checked);
                // Filling the controls on load must neither mark Apply as pending nor ask the
                // console to enable it.
                Assert.False(host.Tab.IsApplyPending);
                Assert.Equal(0, host.ApplyEnabled);

                // Written while the first host is still open; only the next host, on the same
                // root, reads these values.
                ConsoleTabSettings saved = new ConsoleTabSettings { IsDegreesCelcius = false, ShowDiskOperationWizard = false, DiskWarningThreshold = 60, DiskCriticalThreshold = 70, StoragePoolWarningThreshold = 50, StoragePoolCriticalThreshold = 55 };
                Serialize<ConsoleTabSettings>.ToXml(saved, host.SettingsFile);
                ServerWireframe wireframe = new ServerWireframe { Zoom = 150 };
                // Y rotation 30 and zoom 150 should come back in the Y-rotation and zoom boxes
                // after reload.
                wireframe.RotationObject.Y.Rotation = 30;
                wireframe.AddInternalDriveBay(DRIVE_BAY_SIZE.SIZE_3_5, DRIVE_BAY_ORIENTATION.HORIZONTAL);
                Serialize<ServerWireframe>.ToXml(wireframe, host.WireframeFile);
            }

            // Reuses the first host's root, so the tab loads the files just written instead of
            // defaults.
            using (SettingsHost host = new SettingsHost(root))
            {
                Assert.Equal(new[] { "60", "70", "50", "55", "30", "150" }, new[] { "textBoxDiskSpaceWarning", "textBoxDiskSpaceCritical", "textBoxStoragePoolWarning", "textBoxStoragePoolCritical", "textBoxYRotation", "textBoxZoom" }.Select(host.Text));
                // IsDegreesCelcius false selects the Fahrenheit radio button.
                Assert.True(SettingsHost.Get<RadioButton>(host.Tab, "radioTempF").Checked);
                Assert.False(SettingsHost.Get<CheckBox>(host.Tab, "CheckBoxShowWizards").Checked);
                // The single drive bay added before saving shows that the wireframe file, not only
                // the view values, was reloaded.
                Assert.Single(host.Tab.ServerWireframe.DriveBays);
                Assert.False(host.Tab.IsApplyPending);
            }
        }

        [Fact]
        public void ConfigurationChangesEnableApplyAndCommitSavesThemOnceAndTellsTheMainTab()
        {
            using (SettingsHost host = new SettingsHost())
            {
                // Counts notifications delivered through WHSInfoClass, which stands in for the
                // main tab being told to refresh.
                int refreshed = 0;
                WHSInfoClass mainTab = new WHSInfoClass();
                mainTab.RegisterForNotifications(new NotificationCallback(() => refreshed++));
                try
                {
                    // With no pending change, Commit writes nothing, so the deleted file stays
                    // absent.
                    File.Delete(host.SettingsFile);
                    host.Extender.Commit();
                    Assert.False(File.Exists(host.SettingsFile));

                    // Checking a radio button raises CheckedChanged, and the first change enables
                    // Apply once.
                    SettingsHost.Get<RadioButton>(host.Tab, "radioTempF").Checked = true;
                    Assert.Equal(1, host.ApplyEnabled);
                    SettingsHost.Get<CheckBox>(host.Tab, "CheckBoxShowWizards").Checked = false;
                    host.Type("textBoxDiskSpaceWarning", "95");
                    // A warning of 95 is clamped to 89, one below the current critical value of
                    // 90.
                    Assert.Equal("89", host.Text("textBoxDiskSpaceWarning"));
                    // A critical value of 150 is capped, and it is saved as 100.
                    host.Type("textBoxDiskSpaceCritical", "150");
                    host.Type("textBoxStoragePoolCritical", "0");
                    // A critical value of 0 becomes 1, and the warning is pulled down to 0, so the
                    // warning stays below the critical value.
                    Assert.Equal(new[] { "0", "1" }, new[] { "textBoxStoragePoolWarning", "textBoxStoragePoolCritical" }.Select(host.Text));
                    KeyPressEventArgs letter = new KeyPressEventArgs('a'), digit = new KeyPressEventArgs('7');
                    // Invoked as a KeyPress handler with no sender. Letters are marked Handled, so
                    // they are dropped, while digits pass through.
                    SettingsHost.Call(host.Tab, "NumericOnly", null, letter);
                    SettingsHost.Call(host.Tab, "NumericOnly", null, digit);
                    Assert.True(letter.Handled && !digit.Handled);
                    Assert.True(host.Tab.IsApplyPending);

                    // Commit still writes the file here; the file is read back right after the
                    // returned value is checked.
                    Assert.False(host.Extender.Commit());
                    ConsoleTabSettings saved = Serialize<ConsoleTabSettings>.FromXml(host.SettingsFile);
                    Assert.False(saved.IsDegreesCelcius || saved.ShowDiskOperationWizard);
                    Assert.Equal(new[] { 89, 100, 0, 1 }, new[] { saved.DiskWarningThreshold, saved.DiskCriticalThreshold, saved.StoragePoolWarningThreshold, saved.StoragePoolCriticalThreshold });
                    // One commit sends one notification.
                    Assert.Equal(1, refreshed);
                    Assert.False(host.Tab.IsApplyPending);

                    SettingsHost.Get<RadioButton>(host.Tab, "radioTempC").Checked = true;
                    // A second change and commit saves Celsius again and sends a second
                    // notification.
                    host.Extender.Commit();
                    Assert.True(Serialize<ConsoleTabSettings>.FromXml(host.SettingsFile).IsDegreesCelcius);
                    Assert.Equal(2, refreshed);
                    Assert.True(host.Extender.IsNotificationAdded);

                    // Typing 95 over the critical 100 passes through 9; the warning is kept below
                    // the critical value only once the box is left.
                    SettingsHost.Get<TabControl>(host.Tab, "settingsTabControl").SelectedIndex = 1;
                    // The critical box is on the tab page selected just above; Focus only succeeds
                    // when that page is showing.
                    TextBox critical = SettingsHost.Get<TextBox>(host.Tab, "textBoxDiskSpaceCritical");
                    Assert.True(critical.Focus());
                    host.Type("textBoxDiskSpaceCritical", "9");
                    // Typing "9" then "95" leaves the warning at 89, because clamping against the
                    // critical value waits until the box is left.
                    host.Type("textBoxDiskSpaceCritical", "95");
                    Assert.Equal(89, host.Tab.AppSettings.DiskWarningThreshold);
                    // Lowering the critical value to 50 and then moving focus to the warning box
                    // pulls the warning down to 49.
                    host.Type("textBoxDiskSpaceCritical", "50");
                    Assert.True(SettingsHost.Get<TextBox>(host.Tab, "textBoxDiskSpaceWarning").Focus());
                    Assert.Equal(new[] { 49, 50 }, new[] { host.Tab.AppSettings.DiskWarningThreshold, host.Tab.AppSettings.DiskCriticalThreshold });
                }
                finally
                {
                    // Unregistered in finally so a failed assertion does not leave this counter
                    // receiving later notifications.
                    mainTab.UnRegisterForNotifications();
                }
            }
        }

        [Fact]
        public void RotationZoomDragsAndClicksChangeTheViewThatCommitSaves()
        {
            using (SettingsHost host = new SettingsHost())
            {
                SettingsTabUserControl tab = host.Tab;
                // Gives the hit test later in the test a bay to find.
                tab.ServerWireframe.AddInternalDriveBay(DRIVE_BAY_SIZE.SIZE_5_25, DRIVE_BAY_ORIENTATION.HORIZONTAL);
                // Typing a rotation updates the model at once and marks Apply as pending.
                host.Type("textBoxXRotation", "30");
                Assert.Equal(30, tab.ServerWireframe.RotationObject.X.Rotation);
                Assert.True(tab.IsApplyPending);

                // Cleared so the test can show that dragging alone does not mark Apply as pending.
                tab.IsApplyPending = false;
                PictureBox picture = SettingsHost.Get<PictureBox>(tab, "pictureBoxServer");
                // A right-button drag from (10,10) to (40,50), starting at X 30 and Y 0, leaves X
                // at 40 and Y at 350.
                SettingsHost.Call(tab, "Pic3dMouseDown", picture, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
                SettingsHost.Call(tab, "Pic3dMouseMove", picture, new MouseEventArgs(MouseButtons.Right, 0, 40, 50, 0));
                Assert.Equal(new[] { 40f, 350f }, new[] { tab.ServerWireframe.RotationObject.X.Rotation, tab.ServerWireframe.RotationObject.Y.Rotation });
                // While the button is held down, Apply is not yet pending.
                Assert.False(tab.IsApplyPending);
                // Releasing the button marks Apply as pending and copies the new angles into the
                // rotation boxes.
                SettingsHost.Call(tab, "Pic3dMouseUp", picture, new MouseEventArgs(MouseButtons.Right, 1, 40, 50, 0));
                Assert.True(tab.IsApplyPending);
                Assert.Equal(new[] { "40", "350" }, new[] { "textBoxXRotation", "textBoxYRotation" }.Select(host.Text));
                // One wheel notch downward (delta -120) takes the zoom from 300 to 276.
                SettingsHost.Call(tab, "Pic3dMouseWheel", picture, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.Equal("276", host.Text("textBoxZoom"));

                // Commit saves the dragged angles and the wheel zoom into the wireframe file.
                host.Extender.Commit();
                ServerWireframe saved = Serialize<ServerWireframe>.FromXml(host.WireframeFile);
                Assert.Equal(new[] { 40f, 350f, 276f }, new[] { saved.RotationObject.X.Rotation, saved.RotationObject.Y.Rotation, saved.Zoom });

                // A left click selects the bay under it (the picture shows a 250x410 render at half
                // size), a second click deselects it, and a click on empty space clears.
                tab.ServerWireframe.RotationObject.X.Rotation = tab.ServerWireframe.RotationObject.Y.Rotation = 0;
                // The rotation was reset to zero just above, so the scan below hits the bay's
                // front view.
                DriveBay bay = tab.ServerWireframe.DriveBays[0];
                // Scans every pixel of the picture box row by row and doubles each coordinate into
                // render space, because the picture shows the render at half size. First throws if
                // no pixel lies over the bay.
                Point onBay = Enumerable.Range(0, picture.Width * picture.Height).Select(i => new Point(i % picture.Width, i / picture.Width))
                    .First(p => tab.ServerWireframe.GetDriveBayAtPoint(new PointF(p.X * 2, p.Y * 2)) == bay);
                SettingsHost.Call(tab, "Pic3dMouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, onBay.X, onBay.Y, 0));
                Assert.True(bay.IsSelected);
                SettingsHost.Call(tab, "Pic3dMouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, onBay.X, onBay.Y, 0));
                Assert.False(bay.IsSelected);
                // The third click selects the bay again, and the click at (0,0) then clears the
                // selection.
                SettingsHost.Call(tab, "Pic3dMouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, onBay.X, onBay.Y, 0));
                SettingsHost.Call(tab, "Pic3dMouseUp", picture, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.False(bay.IsSelected);

                // The wheel takes the zoom below 0; deleting its digits leaves a lone minus sign.
                for (int i = 0; i < 12; i++) SettingsHost.Call(tab, "Pic3dMouseWheel", picture, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                // Each notch takes 24 off the zoom: 300 minus 13 notches of 24 gives -12.
                Assert.Equal("-12", host.Text("textBoxZoom"));
                // A lone minus sign does not parse, so the zoom keeps its last value.
                host.Type("textBoxZoom", "-");
                Assert.Equal(-12, tab.ServerWireframe.Zoom);
            }
        }

        [Fact]
        public void ExportWritesTheWireframeAndImportReplacesItForApply()
        {
            using (SettingsHost host = new SettingsHost())
            {
                // Placed under the host's temp root, so it lives beside the settings files.
                string file = Path.Combine(host.Root, "exported.xml");
                // A stacked row of two bays, so the exported file has something to count.
                host.Tab.ServerWireframe.AddInternalStack(2, STACK_TYPE.STACKED_ROW);
                // Answers the save dialog with the path; exporting writes the file but does not
                // mark Apply as pending.
                host.ChooseFile("settingsSaveFileDialog", "buttonExport", file);
                Assert.Equal(2, Serialize<ServerWireframe>.FromXml(file).DriveBays.Count);
                Assert.False(host.Tab.IsApplyPending);

                // Changes the zoom in the exported XML from 300 to 150 by plain text replacement,
                // so the import can be seen to carry it.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<Zoom>300</Zoom>", "<Zoom>150</Zoom>"));
                // An empty wireframe beforehand makes the imported bays visible.
                host.Tab.ServerWireframe = new ServerWireframe();
                host.ChooseFile("settingsOpenFileDialog", "buttonImport", file);
                Assert.Equal(2, host.Tab.ServerWireframe.DriveBays.Count);
                // Importing marks Apply as pending, so the imported wireframe is saved on the next
                // commit.
                Assert.True(host.Tab.IsApplyPending);
                // The zoom box shows the imported value only after pending messages are handled
                // and a short wait.
                Application.DoEvents();
                System.Threading.Thread.Sleep(300);
                Assert.Equal("150", host.Text("textBoxZoom"));
            }
        }

        [Fact]
        public void LinksOpenTheWireframeDownloadsAndTheHelpFile()
        {
            using (SettingsHost host = new SettingsHost())
            {
                // The handler is called with a null sender and null arguments.
                SettingsHost.Call(host.Tab, "linkDownloadServerWireframes_LinkClicked", null, null);
                // The download link goes through the console services' OpenUrl, so exactly one URL
                // is recorded.
                Assert.Equal(new[] { Resources.URLDownloadWireframes }, host.Urls);

                // Mono's Help.ShowHelp starts MONO_HELP_VIEWER with the help file; touch makes it.
                string help = Path.Combine(Application.StartupPath, "JalraNo.DiskMgt.chm");
                // The current value is kept so that finally can restore it.
                string viewer = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "touch");
                try
                {
                    SettingsHost.Call(host.Tab, "linkDocumentation_LinkClicked", null, null);
                    // Waits for the viewer command to create the help file.
                    Service.Tests.ServiceFixture.WaitUntil(() => File.Exists(help));
                    // Deleted so the next wait shows that GetHelp itself started the viewer again.
                    File.Delete(help);
                    Assert.True(host.Extender.GetHelp());
                    Service.Tests.ServiceFixture.WaitUntil(() => File.Exists(help));
                }
                finally
                {
                    // Setting the variable to a null value removes it, which restores a variable
                    // that was not set before.
                    Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
                    File.Delete(help);
                }
            }
        }
    }
}
