/*
 * xUnit tests that drive the disk management tab the way a user would and check what the
 * in-process service records and what the tab shows in return. Every test goes through the shared
 * MainTabFixture: it starts with Reset, reaches controls by name, and runs every control access
 * inside f.Ui. Changes that the service pushes back to the tab arrive asynchronously, so the tests
 * poll for them with ServiceFixture.WaitUntil instead of asserting straight away. The collection
 * attribute puts all these tests in one xUnit collection, which makes them share the fixture and
 * run one after another.
 */
namespace Console.Tests
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using JalraNo.DiskMgt.Common;
    using Microsoft.HomeServer.Controls.FancyListView;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using Service.Tests;
    using Xunit;

    /// <summary>
    /// The main tab's jobs, through its own buttons, menus, dialogs and notifications, against the
    /// service in this process (sample disks: 1 SYSTEM/IDE, 2 REDUNDANCY and 3 BACKUP on SCSI,
    /// 4 unmanaged USB with G:).
    /// </summary>
    [Collection("MainTab")]
    public class MainTabTests
    {
        /// <summary>
        /// The tab sends this exact call text when it switches to the storage view after an
        /// operation is marked. f.Called checks for it among the recorded calls.
        /// </summary>
        private const string StorageTab = "OpenTab a3989af6-6d33-4c12-b965-59399d05f283";
        /// <summary>
        /// This fixture instance is shared by every test in the class. Its disks, settings and
        /// recorded calls carry over between tests unless Reset restores them.
        /// </summary>
        private readonly MainTabFixture f;

        public MainTabTests(MainTabFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void RefusedLicenceLeavesTheTabEmptyAndTheSubscriptionListsEveryDiskInItsGroup()
        {
            // RefusedLabel and RowsBeforeSubscribe were captured before this test's Reset, while
            // the licence was still refused.
            Assert.Equal(Resources.LicenseExpired + Resources.ClickHereToPurchase, f.RefusedLabel);
            Assert.Equal(0, f.RowsBeforeSubscribe);
            f.Reset();

            // Row 1 is the IDE system disk. Its cells are read left to right, so this array also
            // pins the column order.
            Assert.Equal(new[] { "Disk 0", "IDE", "Standard Dual Channel PCI IDE Controller", "Master", "Disk 1", "465.8 Gb", "24%", "Healthy (System)", "38 C", "0 b/s" },
                f.Ui(() => f.Row(1).SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()));
            // Rows 1 to 4 fall into their groups by role: the two pool disks share a header, and
            // the USB disk is unmanaged.
            Assert.Equal(new[] { Resources.StoragePool, Resources.StoragePool, Resources.ServerBackupDisks, Resources.UnmanagedDisks },
                f.Ui(() => Enumerable.Range(1, 4).Select(d => f.Row(d).Group.Header).ToArray()));
            // The unmanaged disk shows its drive letter together with its not-added state.
            Assert.Equal("G:\\ (Not added)", f.Cell(4, "Status"));

            // Updated (DiskHelper.ChangeDisk), Removed and Added as the service reports them.
            f.Edit(3, "status", "NOT_PRESENT");
            // A NOT_PRESENT status moves disk 3 out of its backup group into the attention group.
            ServiceFixture.WaitUntil(() => f.Ui(() => f.Row(3).Group.Header) == Resources.AttentionRequired);
            // Disconnecting disk 4 removes its row, so the count drops from 4 to 3. Reconnecting
            // it brings the count back to 4.
            f.Edit(4, "isConnected", "false");
            f.WaitForRows(3);
            f.Edit(4, "isConnected", "true");
            f.WaitForRows(4);
        }

        [Fact]
        public void SelectionAllowsTheStatusOperationsHighlightsTheBayAndShowsTheDisk()
        {
            f.Reset();
            // The unmanaged USB disk allows only Add. Remove and Repair stay disabled, and Cancel
            // stays hidden because no operation is pending.
            f.Select(4);
            Assert.True(f.Ui(() => f.Item("ButtonAdd").Enabled && !f.Item("ButtonRemove").Enabled && !f.Item("ButtonRepair").Enabled && !f.Item("ButtonCancel").Visible));
            Assert.True(f.Ui(() => f.MenuItem("rightClickMenuAdd").Enabled && f.MenuItem("rightClickMenuChangeDisplayName").Enabled));

            f.Select(2);
            // A pool disk turns this around: only Remove is enabled.
            Assert.True(f.Ui(() => !f.Item("ButtonAdd").Enabled && f.Item("ButtonRemove").Enabled && !f.Item("ButtonRepair").Enabled));
            ServiceFixture.WaitUntil(() => f.Ui(() => f.Control<StorageUsageBasic>("StorageUsage").Title) == "Disk 2");
            // The 3D picture's selected bay must point at the same disk path as the selected row.
            Assert.Equal(f.Disk(2).IDiskPath.Name, f.Ui(() => f.Field<ServerWireframe>("serverWireframe").GetSelectedDriveBay().DrivePath.Name));

            // With nothing selected, the usage panel falls back to the pool title and the picture
            // has no selected bay.
            f.Ui(() => f.Tab.ListViewDisks.SelectedItems.Clear());
            ServiceFixture.WaitUntil(() => f.Ui(() => f.Control<StorageUsageBasic>("StorageUsage").Title) == Resources.StoragePool);
            Assert.False(f.Ui(() => f.Item("ButtonRemove").Enabled || f.MenuItem("rightClickMenuChangeDisplayName").Enabled));
            Assert.Null(f.Ui(() => f.Field<ServerWireframe>("serverWireframe").GetSelectedDriveBay()));
        }

        [Fact]
        public void WizardAddMarksTheDiskAtStepOneAndCancelOperationClearsIt()
        {
            f.Reset();
            f.Select(4);

            // Cancelled at step 0: nothing is marked.
            DiskOperationForm wizard = f.Dialog<DiskOperationForm>(() => f.Item("ButtonAdd").PerformClick());
            // Cancelling on the first page must leave the disk unmarked, which is why its location
            // text is still empty.
            f.Ui(() => wizard.CancelButton.PerformClick());
            ServiceFixture.WaitUntil(() => !f.Ui(() => wizard.Visible));
            Assert.Equal(string.Empty, f.LocationDisplayName(4));

            wizard = f.Dialog<DiskOperationForm>(() => f.Item("ButtonAdd").PerformClick());
            f.Ui(() => ((Button)wizard.Controls.Find("buttonNext", true)[0]).PerformClick());
            // Moving past the first page is what marks the disk for Add, both in its location text
            // and in its Operation.
            ServiceFixture.WaitUntil(() => f.LocationDisplayName(4) == "Add (Disk Management)");
            Assert.Equal(DiskOperation.Add, f.Disk(4).Operation);
            // Ticking the hide box before finishing writes ShowDiskOperationWizard as false to the
            // settings file, and finishing opens the storage view.
            f.Ui(() => ((CheckBox)wizard.Controls.Find("CheckboxHideWizard", true)[0]).Checked = true);
            f.Ui(() => ((Button)wizard.Controls.Find("buttonNext", true)[0]).PerformClick());
            ServiceFixture.WaitUntil(() => f.Called(StorageTab));
            Assert.Contains("<ShowDiskOperationWizard>false</ShowDiskOperationWizard>", File.ReadAllText(f.SettingsFile));

            // Once the mark is in place, Add is disabled and Cancel appears. Cancel clears both
            // the location text and the Operation.
            ServiceFixture.WaitUntil(() => f.Ui(() => f.Item("ButtonCancel").Visible && !f.Item("ButtonAdd").Enabled));
            f.Ui(() => f.Item("ButtonCancel").PerformClick());
            ServiceFixture.WaitUntil(() => f.LocationDisplayName(4) == string.Empty && f.Disk(4).Operation == DiskOperation.None);
        }

        [Fact]
        public void RemoveIsRefusedWhileABackupRunsAndRepairOrAddWithoutTheWizardMarksAtOnce()
        {
            // With the wizard turned off in settings, Remove, Repair and Add mark the disk as soon
            // as they are clicked.
            f.Reset(s => s.ShowDiskOperationWizard = false);
            f.Edit(0, "backupOrRestoreInProgress", "true", true);
            f.Select(2);
            // While a backup or restore is in progress, Remove opens a message form instead of
            // marking the disk. Disk 2 stays unmarked after the form is closed.
            Form message = f.Dialog<Form>(() => f.Item("ButtonRemove").PerformClick());
            f.Ui(() => message.Close());
            Assert.Equal(string.Empty, f.LocationDisplayName(2));

            f.Edit(0, "backupOrRestoreInProgress", "false", true);
            // Once the backup flag is cleared, the same click marks disk 2 for Remove straight
            // away.
            f.Ui(() => f.Item("ButtonRemove").PerformClick());
            ServiceFixture.WaitUntil(() => f.LocationDisplayName(2) == "Remove (Disk Management)" && f.Disk(2).Operation == DiskOperation.Remove);

            // Repair needs an error status; a missing disk has one and no backup guard applies.
            f.Edit(3, "status", "NOT_PRESENT");
            ServiceFixture.WaitUntil(() => f.Ui(() => f.Row(3).Group.Header) == Resources.AttentionRequired);
            f.Select(3);
            // Repair is enabled only because disk 3's status now reports an error.
            Assert.True(f.Ui(() => f.Item("ButtonRepair").Enabled));
            f.Ui(() => f.Item("ButtonRepair").PerformClick());
            ServiceFixture.WaitUntil(() => f.LocationDisplayName(3) == "Repair (Disk Management)" && f.Disk(3).Operation == DiskOperation.Repair);
            // Marking Repair also switches the tab to the storage view.
            Assert.True(f.Called(StorageTab));

            // A disk the server's disk information no longer lists still gets its operation.
            f.Edit(4, "systemId", Guid.NewGuid().ToString(), true);
            f.Select(4);
            f.Ui(() => f.Item("ButtonAdd").PerformClick());
            ServiceFixture.WaitUntil(() => f.Disk(4).Operation == DiskOperation.Add);
        }

        [Fact]
        public void ChangedDisplayNameIsStoredAndShownAndAnEmptyNameRestoresTheDisksOwn()
        {
            f.Reset();
            f.Select(4);
            // First a custom name is set, then the empty string, which must restore the disk's own
            // name "Disk 4".
            foreach (string name in new[] { "Backup USB", string.Empty })
            {
                ChangeDisplayNameForm dialog = f.Dialog<ChangeDisplayNameForm>(() => f.MenuItem("rightClickMenuChangeDisplayName").PerformClick());
                f.Ui(() =>
                {
                    // The dialog is expected to hold exactly one TextBox, since Single throws
                    // otherwise.
                    dialog.Controls.OfType<TextBox>().Single().Text = name;
                    dialog.AcceptButton.PerformClick();
                });
                ServiceFixture.WaitUntil(() => f.Cell(4, "DiskName") == (name == string.Empty ? "Disk 4" : name));
                // The list cell and the disk object's NameDisplay must agree after each change.
                Assert.Equal(f.Cell(4, "DiskName"), f.Disk(4).NameDisplay);
            }
        }

        [Fact]
        public void DetailsShowTheSelectedDiskAndChoosingADiskThereSelectsItsRow()
        {
            f.Reset();
            f.Select(2);
            SplitContainer rows = f.Control<SplitContainer>("SplitMainRows");
            // The disk chooser is the single ComboBox inside the advanced details control.
            ComboBox chooser = f.Ui(() => f.Control<StorageUsageAdvanced>("StorageDetails").Controls.OfType<ComboBox>().Single());
            f.Ui(() => f.Item("ButtonDetails").PerformClick());
            // Details collapses the upper panel and shows the lower one, with the chooser already
            // set to the selected disk.
            ServiceFixture.WaitUntil(() => f.Ui(() => rows.Panel1Collapsed && !rows.Panel2Collapsed));
            Assert.Equal("Disk 2", f.Ui(() => chooser.Text));

            // The index is set again on each poll until row 3 turns out to be selected.
            ServiceFixture.WaitUntil(() => f.Ui(() =>
            {
                chooser.SelectedIndex = chooser.Items.IndexOf("Disk 3");
                return f.Row(3).Selected;
            }));
            // Choosing index 0 is expected to leave no row selected in the list.
            f.Ui(() => chooser.SelectedIndex = 0);
            Assert.Equal(0, f.Ui(() => f.Tab.ListViewDisks.SelectedItems.Count));

            // Clicking the first header of the menu bar switches back from the details view to the
            // list view.
            f.Ui(() => f.Control<RoundedMenuBar>("Tabs").PerformHeaderClick(0));
            ServiceFixture.WaitUntil(() => f.Ui(() => !rows.Panel1Collapsed && rows.Panel2Collapsed));
        }

        [Fact]
        public void MonitoringRefreshSortingAndTheCollapserWork()
        {
            f.Reset();
            f.Ui(() => f.Item("ButtonMonitor").PerformClick());
            // The monitor button turns off both of the service's timers and relabels itself. A
            // second click turns them both back on.
            Assert.False(f.Remote.EnableTimerActivity || f.Remote.EnableTimerSmart);
            Assert.Equal(Resources.EnableMonitoring, f.Ui(() => f.Item("ButtonMonitor").Text));
            f.Ui(() => f.Item("ButtonMonitor").PerformClick());
            Assert.True(f.Remote.EnableTimerActivity && f.Remote.EnableTimerSmart);

            // A change only the service's timers would see shows at once after Refresh.
            f.Edit(1, "temperature", "45", true);
            f.Ui(() => f.Item("ButtonRefresh").PerformClick());
            f.WaitForRows(4);
            Assert.Equal("45 C", f.Cell(1, "Temperature"));

            ListViewColumnSorter sorter = (ListViewColumnSorter)f.Tab.ListViewDisks.ListViewItemSorter;
            foreach (SortOrder order in new[] { SortOrder.Ascending, SortOrder.Descending })
            {
                // The first click on the Capacity column sorts ascending and the second
                // descending. The top row then holds the smallest disk (298.1 Gb) or the largest
                // (931.5 Gb).
                f.Ui(() => f.Raise(f.Tab.ListViewDisks, "OnColumnClick", new ColumnClickEventArgs((int)ListViewColumn.Capacity)));
                Assert.Equal(order, sorter.Order);
                Assert.Equal(order == SortOrder.Ascending ? "298.1 Gb" : "931.5 Gb", f.Ui(() => f.Tab.ListViewDisks.Items[0].SubItems["Capacity"].Text));
            }

            SplitContainer columns = f.Control<SplitContainer>("SplitMainColumns");
            foreach (bool collapsed in new[] { true, false })
            {
                // Each click on the collapser flips the right panel. The second column's width is
                // checked against 60 when collapsed and 0 when expanded.
                f.Ui(() => f.Raise(f.Control<TransparentCollapser>("CollapserColumns"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
                ServiceFixture.WaitUntil(() => f.Ui(() => columns.Panel2Collapsed == collapsed && f.Tab.ListViewDisks.Columns[1].Width == (collapsed ? 60 : 0)));
            }
        }

        [Fact]
        public void ServerPictureSelectsByClickTogglesItsLockAndTurnsAndZoomsOnlyUnlocked()
        {
            f.Reset();
            PictureBox picture = f.Control<PictureBox>("pictureBoxServer");
            ServerWireframe wireframe = f.Field<ServerWireframe>("serverWireframe");
            // The wait lasts until the picture has built 4 bays, with bay 3 marked missing and bay
            // 1 present.
            ServiceFixture.WaitUntil(() => f.Ui(() => wireframe.DriveBays.Count == 4 && wireframe.DriveBays[3].IsMissing && !wireframe.DriveBays[1].IsMissing));

            // The handlers are called directly through Raise, so no real mouse input is needed.
            void Mouse(string method, MouseButtons button, int x, int y, int delta = 0) =>
                f.Ui(() => f.Raise(picture, method, new MouseEventArgs(button, 1, x, y, delta)));
            void Click(Point p)
            {
                Mouse("OnMouseDown", MouseButtons.Left, p.X, p.Y);
                Mouse("OnMouseUp", MouseButtons.Left, p.X, p.Y);
            }

            // The bay of disk 3 (the third from the bottom) selects its row.
            Point bay = f.Ui(() => Enumerable.Range(0, picture.Width * picture.Height / 16).Select(i => new Point(i * 4 % picture.Width, i * 4 / picture.Width * 4))
                .First(p => wireframe.GetDriveBayAtPoint(p) == wireframe.DriveBays[2]));
            Click(bay);
            ServiceFixture.WaitUntil(() => f.Ui(() => f.Row(3).Selected));

            float zoom = f.Ui(() => wireframe.Zoom);
            Mouse("OnMouseWheel", MouseButtons.None, 100, 100, 120);
            // While the picture is locked, the mouse wheel leaves the zoom unchanged.
            Assert.Equal(zoom, f.Ui(() => wireframe.Zoom));

            // This point sits near the top right corner of the picture. For a width of 300 it is
            // (287, 13), and clicking there toggles the lock.
            Point padlock = f.Ui(() => new Point(picture.Width - 21 + 8, 13));
            Click(padlock);
            Mouse("OnMouseWheel", MouseButtons.None, 100, 100, 120);
            // Once unlocked, a wheel delta of 120 raises the zoom by 24. A 40-pixel drag with the
            // right button raises the X rotation by 10.
            Assert.Equal(zoom + 24, f.Ui(() => wireframe.Zoom));
            float rotation = f.Ui(() => wireframe.RotationObject.X.Rotation);
            Mouse("OnMouseDown", MouseButtons.Right, 100, 100);
            Mouse("OnMouseMove", MouseButtons.Right, 100, 140);
            Mouse("OnMouseUp", MouseButtons.Right, 100, 140);
            Assert.Equal(rotation + 10, f.Ui(() => wireframe.RotationObject.X.Rotation));

            // Clicking the same point again locks the picture, so a further wheel turn leaves the
            // zoom where it was.
            Click(padlock);
            Mouse("OnMouseWheel", MouseButtons.None, 100, 100, 120);
            Assert.Equal(zoom + 24, f.Ui(() => wireframe.Zoom));
        }

        [Fact]
        public void SettingsHelpAndTheLicenceFormRefuseAnEnteredKey()
        {
            f.Reset();
            // The settings call text is built from the application GUID found in the resources.
            string settings = "OpenSettings " + new Guid(Resources.ApplicationGuid);
            f.Ui(() => f.Item("ButtonSettings").PerformClick());
            Assert.True(f.Called(settings));
            // Clearing the recorded calls, under the list's lock, makes the next Called check
            // prove that the label sent its own call rather than matching the button's earlier
            // one.
            lock (f.Calls)
            {
                f.Calls.Clear();
            }

            f.Ui(() => f.Raise(f.Control<Label>("labelClickHere"), "OnClick", EventArgs.Empty));
            Assert.True(f.Called(settings));

            // GetHelp is expected to return true once this variable is set.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "true");
            Assert.True(f.Ui(() => f.Extender.GetHelp()));

            LicenseForm form = f.Dialog<LicenseForm>(() => f.Item("ButtonAbout").PerformClick());
            f.Ui(() =>
            {
                // The entry fields are taken in top-to-bottom order: the email address first, then
                // the key.
                TextBox[] fields = form.Controls.Find("LicenseEntryControl", true)[0].Controls.OfType<TextBox>().OrderBy(t => t.Top).ToArray();
                fields[0].Text = "someone@example.com";
                fields[1].Text = "AAAA-BBBB-CCCC";
            });
            // Pressing OK with a key entered closes this form and opens a new LicenseForm. The new
            // form shows the expired text in red.
            LicenseForm again = f.Dialog<LicenseForm>(() => ((Button)form.Controls.Find("ButtonOK", true)[0]).PerformClick());
            Assert.NotSame(form, again);
            Assert.True(f.Ui(() => again.Controls.Find("LicenseEntryControl", true)[0].Controls.OfType<Label>().Any(l => l.Visible && l.ForeColor == Color.Red && l.Text == Resources.LicenseExpired)));
            f.Ui(() => ((Button)again.Controls.Find("ButtonOK", true)[0]).PerformClick());
            ServiceFixture.WaitUntil(() => f.Ui(() => !form.Visible && !again.Visible));
            // After both forms close, the licence button still shows the refused text, and the
            // entered email address is not in the settings file.
            Assert.Equal(f.RefusedLabel, f.Ui(() => f.Item("ButtonLicense").Text));
            Assert.DoesNotContain("someone@example.com", File.ReadAllText(f.SettingsFile));
        }

        [Fact]
        public void SavedSettingsReachTheTabThroughTheNotification()
        {
            f.Reset();
            f.SaveSettings(s =>
            {
                s.IsDegreesCelcius = false;
                s.DiskWarningThreshold = 20;
            });

            // 38 C shown in Fahrenheit is 38 * 9 / 5 + 32 = 100.4.
            Assert.Equal("100.4 F", f.Cell(1, "Temperature"));
            // The new warning threshold must reach both the Used bar in each row and the usage
            // panel.
            Assert.Equal(20, f.Ui(() => ((FilledBarSubItem)f.Row(2).SubItems["Used"]).WarningPercentage));
            Assert.Equal(20, f.Ui(() => f.Control<StorageUsageBasic>("StorageUsage").WarningThresholdPercentageDisk));
        }

        [Fact]
        public void ServiceCheckResubscribesALostObserverAndStartsAServiceThatIsDown()
        {
            f.Reset();
            string lockFile = Environment.GetEnvironmentVariable("DISKMGT_SERVICE_LOCK");
            // Calls the tab's private service check handler through reflection, with null sender
            // and arguments, instead of waiting for its timer to fire.
            void Tick() => typeof(MainTabUserControl).GetMethod("diskManagementServiceCheckTimerHandler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f.Tab, new object[] { null, null });

            // Running (the lock file names a live process, this one) but restarted without this observer.
            File.WriteAllText(lockFile, Process.GetCurrentProcess().Id.ToString());
            f.StopService();
            f.StartService();
            // The first calls after the restart may meet the old connection.
            ServiceFixture.WaitUntil(() => !f.Remote.ObserverSubscribed(f.Tab));
            Tick();
            ServiceFixture.WaitUntil(() => f.Remote.ObserverSubscribed(f.Tab));

            // Down: the check starts it under mono-service (ServiceController stand-in) and subscribes.
            f.WithServiceDown(() =>
            {
                Tick();
                // Starting the service from the check takes longer, which is why the time limit is
                // raised here.
                ServiceFixture.WaitUntil(() => f.Remote.ObserverSubscribed(f.Tab), 60);
                f.Edit(1, "temperature", "47");
                // A pushed temperature change that reaches the list proves the new subscription
                // works.
                ServiceFixture.WaitUntil(() => f.Cell(1, "Temperature") == "47 C", 30);
            });
        }

        [Fact]
        public void RefreshStartsAServiceThatIsDownAndLeavesATabThatNeverSubscribedEmpty()
        {
            f.Reset();
            // As a tab whose licence was refused: not subscribed, no rows.
            f.Ui(() => f.Tab.Unsubscribe());
            f.WithServiceDown(() =>
            {
                f.Ui(() => f.Item("ButtonRefresh").PerformClick());
                // Refresh starts the stopped service but must not subscribe the tab.
                Assert.True(ServiceClient.IsServiceRunning());
                Assert.False(f.Remote.ObserverSubscribed(f.Tab));
                f.Remote.ForceRefresh();
                // The test is waiting for something not to happen, so it sleeps for a fixed time
                // to give a forced refresh the chance to reach the tab before the empty list is
                // checked.
                System.Threading.Thread.Sleep(2000);
                Assert.Equal(0, f.Ui(() => f.Tab.ListViewDisks.Items.Count));
            });
        }

        [Fact]
        public void RemovingTheTabUnsubscribesItAndStopsTheServiceCheck()
        {
            f.Reset();
            System.Timers.Timer check = f.Field<System.Timers.Timer>("serviceCheckTimer");
            Control parent = f.Ui(() => f.Tab.Parent);
            // Detaching the tab from its parent unsubscribes it, clears its rows and stops the
            // check timer.
            f.Ui(() => parent.Controls.Remove(f.Tab));
            Assert.False(f.Remote.ObserverSubscribed(f.Tab));
            Assert.Equal(0, f.Ui(() => f.Tab.ListViewDisks.Items.Count));
            Assert.False(check.Enabled);

            f.Ui(() =>
            {
                // Adding the tab back is not enough on its own. Subscribe restores the 4 rows and
                // restarts the timer.
                parent.Controls.Add(f.Tab);
                f.Tab.Subscribe();
            });
            f.WaitForRows(4);
            Assert.True(check.Enabled);
        }
    }
}
