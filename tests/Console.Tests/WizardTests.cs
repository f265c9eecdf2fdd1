/*
 * Drives the wireframe wizard page by page. PathDisk supplies fake storage-pool disks whose path
 * names come from DrivePath. The helpers find the one parented page, press its next button by
 * reflection, and walk pages 0 to 4 to add bays before returning to page 0. The first test opens
 * the wizard modally from the settings tab, checks the placement of twelve bays and what Commit
 * saves, and shows that Cancel keeps the tab's wireframe. The second builds the wizard on its own
 * wireframe and covers edit, remove and advanced placement. The shared collection keeps it apart
 * from the other tests that set the application-folder root.
 */
namespace Console.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using JalraNo.DiskMgt.Common.Interface;
    using JalraNo.DiskMgt.Common.Io;
    using Microsoft.HomeServer.Controls.QSM;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using qsmif;
    using Xunit;

    /// <summary>
    /// A disk whose path reads as the service's paths do ("port:bus:target:lun (controller)").
    /// </summary>
    internal class PathDisk : FakeDisk, IDiskPath
    {
        /// <summary>
        /// Every instance is a connected storage-pool disk; only the SCSI port differs, which makes
        /// the path names differ.
        /// </summary>
        public PathDisk(int port) : base(DiskRole.StoragePool, QSM_OBJECT_STATUS.CONNECTED)
        {
            SCSIPort = port;
        }

        /// <summary>
        /// The name is built by DrivePath from this disk, so tests can compare the wizard's chosen
        /// paths by name.
        /// </summary>
        string IDiskPath.Name => new DrivePath(this).Name;
    }

    /// <summary>
    /// The wireframe wizard driven page by page through its buttons, lists and boxes.
    /// </summary>
    [Collection("SettingsTab")]
    public class WizardTests
    {
        /// <summary>
        /// Two disks on ports 1 and 2, shared by both tests and assigned to each wizard's
        /// DiskDriveList.
        /// </summary>
        private static readonly List<IDisk> Disks = new List<IDisk> { new PathDisk(1), new PathDisk(2) };

        /// <summary>
        /// Single throws unless exactly one basic or remove page is parented, which makes every
        /// step check which page is showing.
        /// </summary>
        private static UserControl Shown(WireframeWizardForm wizard) =>
            wizard.BasicControls.Concat(SettingsHost.Get<UserControl[]>(wizard, "removeControls")).Single(p => p.Parent != null);

        private static void Next(WireframeWizardForm wizard)
        {
            UserControl page = Shown(wizard);
            // Page 1 names its button buttonNext; every other page names it nextButton.
            SettingsHost.Click(page, page is WireframeAddDriveBayPage1 ? "buttonNext" : "nextButton");
        }

        private static T Get<T>(WireframeWizardForm wizard, int page, string field) => SettingsHost.Get<T>(wizard.BasicControls[page], field);

        /// <summary>
        /// Sets the selection and then calls page 0's handler directly, as a selection event would;
        /// with a bay selected, page 0 switches to editing it.
        /// </summary>
        private static void Select(WireframeWizardForm wizard, DriveBay bay)
        {
            wizard.ServerWireframe.ClearSelection();
            if (bay != null) bay.IsSelected = true;
            ((WireframeAddDriveBayPage0)wizard.BasicControls[0]).HandleDriveBaySelectedEvent(wizard, EventArgs.Empty);
        }

        /// <summary>
        /// Adds bays from page 0 back to page 0: type (0 3.5", 1 5.25", 2 multi), the bay they
        /// are placed against, the position, and per bay its contents (a disk, "empty" or
        /// "other") and name.
        /// </summary>
        private static void Add(WireframeWizardForm wizard, int type, DriveBay target, DRIVE_BAY_OPERATION position, params object[] bays)
        {
            // Clears the selection so page 0 is not on the edit choice it takes for a selected
            // bay.
            Select(wizard, null);
            Next(wizard);
            Get<ComboBox>(wizard, 1, "driveBayTypeComboBox").SelectedIndex = type;
            // Without a target, any position other than ADD_NEW makes the bay external; for
            // example, a null target with ADD_RIGHT creates the external "Ext".
            Get<CheckBox>(wizard, 1, "checkBoxIsExternal").Checked = target != null ? target.IsExternal : position != DRIVE_BAY_OPERATION.ADD_NEW;
            Next(wizard);
            // The target is selected only once page 2 shows, so the position chosen next is
            // relative to it.
            if (target != null) target.IsSelected = true;
            // The position list holds each operation's description, not the enum value.
            Get<ComboBox>(wizard, 2, "positionComboBox").SelectedItem = Enum<DRIVE_BAY_OPERATION>.GetDescription(position);
            if (type == 2)
            {
                // Zero drives disables Next. The real count is half the pair arguments, so six
                // arguments make three drives.
                Get<TextBox>(wizard, 2, "numberOfDrivesTextBox").Text = "0";
                Assert.False(Get<Control>(wizard, 2, "nextButton").Enabled);
                Get<TextBox>(wizard, 2, "numberOfDrivesTextBox").Text = (bays.Length / 2).ToString();
            }
            Next(wizard);
            // Even indexes hold each bay's contents, with one contents page per bay.
            for (int i = 0; i < bays.Length; i += 2)
            {
                if (bays[i] is IDisk) Get<ComboBox>(wizard, 3, "drivePathContentsComboBox").SelectedItem = ((IDisk)bays[i]).IDiskPath;
                else Get<CheckBox>(wizard, 3, (string)bays[i] == "empty" ? "checkBoxIsEmpty" : "checkBoxNonDisk").Checked = true;
                Next(wizard);
            }

            // Odd indexes hold the names, with one naming page per bay; after the last one the
            // wizard is back on page 0.
            for (int i = 1; i < bays.Length; i += 2)
            {
                Get<TextBox>(wizard, 4, "driveBayNameTextBox").Text = (string)bays[i];
                Next(wizard);
            }

            Assert.IsType<WireframeAddDriveBayPage0>(Shown(wizard));
        }

        /// <summary>
        /// Single throws if no bay or more than one bay has that name.
        /// </summary>
        private static DriveBay Bay(ServerWireframe wireframe, string name) => wireframe.DriveBays.Single(b => b.Text == name);

        [Fact]
        public void CreateAddsBaysAtEachPositionWithContentsAndNamesOkKeepsThemAndCancelReloads()
        {
            using (SettingsHost host = new SettingsHost())
            {
                // The wizard opens modally from the tab's create button, so every step runs inside
                // WhileModal.
                SettingsHost.WhileModal(() => SettingsHost.Click(host.Tab, "buttonCreateNewWireframe"), modal =>
                {
                    WireframeWizardForm wizard = (WireframeWizardForm)modal;
                    wizard.DiskDriveList = Disks; // the service's disks, as GetDisks returns them
                    ServerWireframe wireframe = wizard.ServerWireframe;
                    // The bays add up to 1 system, 1 top, 4 sides, 3 stacked, 1 external and 2
                    // above it, for 12 in all.
                    Add(wizard, 0, null, DRIVE_BAY_OPERATION.ADD_NEW, Disks[0], "System");
                    DriveBay system = Bay(wireframe, "System");
                    Add(wizard, 1, system, DRIVE_BAY_OPERATION.ADD_ABOVE, "empty", "Top");
                    foreach (DRIVE_BAY_OPERATION position in new[] { DRIVE_BAY_OPERATION.ADD_LEFT, DRIVE_BAY_OPERATION.ADD_RIGHT, DRIVE_BAY_OPERATION.ADD_FRONT, DRIVE_BAY_OPERATION.ADD_REAR })
                        Add(wizard, 0, system, position, "other", position.ToString());

                    // A multi-bay of three: a disk, an empty bay and a non-disk bay, sharing one
                    // stack.
                    Add(wizard, 2, system, DRIVE_BAY_OPERATION.ADD_BELOW, Disks[1], "S1", "empty", "S2", "other", "S3");
                    Add(wizard, 0, null, DRIVE_BAY_OPERATION.ADD_RIGHT, "other", "Ext");
                    Add(wizard, 2, Bay(wireframe, "Ext"), DRIVE_BAY_OPERATION.ADD_ABOVE, "empty", "E1", "empty", "E2");
                    // OK closes the wizard and hands the new wireframe to the tab.
                    SettingsHost.Click(wizard, "buttonOK");
                });

                ServerWireframe created = host.Tab.ServerWireframe;
                Assert.True(host.Tab.IsApplyPending);
                Assert.Equal(12, created.DriveBays.Count);
                DriveBay sys = Bay(created, "System");
                // Above means a smaller Y by the new bay's height; below means a larger Y by the
                // system bay's height.
                Assert.Equal(sys.Box.Translation.Y - Bay(created, "Top").Box.Height, Bay(created, "Top").Box.Translation.Y);
                Assert.Equal(sys.Box.Translation.Y + sys.Box.Height, Bay(created, "S1").Box.Translation.Y);
                // Left means a larger X and right a smaller X, by the width; front means a smaller
                // Z and rear a larger Z, by the depth.
                Assert.Equal(sys.Box.Translation.X + sys.Box.Width, Bay(created, "ADD_LEFT").Box.Translation.X);
                Assert.Equal(sys.Box.Translation.X - sys.Box.Width, Bay(created, "ADD_RIGHT").Box.Translation.X);
                Assert.Equal(sys.Box.Translation.Z - sys.Box.Depth, Bay(created, "ADD_FRONT").Box.Translation.Z);
                Assert.Equal(sys.Box.Translation.Z + sys.Box.Depth, Bay(created, "ADD_REAR").Box.Translation.Z);
                // Type index 1 is the 5.25-inch size.
                Assert.Equal(DRIVE_BAY_SIZE.SIZE_5_25, Bay(created, "Top").Size);
                Assert.Single(new[] { "S1", "S2", "S3" }.Select(n => Bay(created, n).Stack.GUID).Distinct());
                Assert.True(Bay(created, "S2").IsEmpty && Bay(created, "S3").IsNonDisk && Bay(created, "Top").IsEmpty);
                // Only the three bays added as external are external, and they appear in the order
                // they were added.
                Assert.Equal(new[] { "Ext", "E1", "E2" }, created.DriveBays.Where(b => b.IsExternal).Select(b => b.Text));
                Assert.True(Bay(created, "E1").Box.Translation.Y < Bay(created, "Ext").Box.Translation.Y);
                Assert.DoesNotContain(created.DriveBays, b => b.IsAdding || b.IsSelected);

                // What Commit saves is what the main tab reads: bays keyed to disks by drive path.
                host.Extender.Commit();
                // Only the two bays given disks keep a drive path, and their names match the
                // disks' paths in bay order.
                ServerWireframe saved = Serialize<ServerWireframe>.FromXml(host.WireframeFile);
                Assert.Equal(new[] { Disks[0].IDiskPath.Name, Disks[1].IDiskPath.Name }, saved.DriveBays.Where(b => b.DrivePath != null).Select(b => b.DrivePath.Name));

                // Cleared so the test can show that cancelling the edit does not mark Apply as
                // pending.
                host.Tab.IsApplyPending = false;
                SettingsHost.WhileModal(() => SettingsHost.Click(host.Tab, "buttonEditCurrentWireframe"), modal =>
                {
                    WireframeWizardForm wizard = (WireframeWizardForm)modal;
                    // Editing works on the very instance the tab holds.
                    Assert.Same(created, wizard.ServerWireframe);
                    wizard.ServerWireframe.DriveBays.Clear();
                    modal.DialogResult = DialogResult.Cancel;
                });
                // Although the wizard emptied that instance, the tab has its 12 bays after Cancel,
                // and Apply is not pending.
                Assert.Equal(12, host.Tab.ServerWireframe.DriveBays.Count);
                Assert.False(host.Tab.IsApplyPending);
            }
        }

        [Fact]
        public void WizardEditsRemovesBaysAndStacksAndPlacesBaysInAdvancedMode()
        {
            // Bays 0 and 1 form a stack; bay 2 sits below bay 0, bay 3 below bay 2, and bay 4 is
            // external.
            ServerWireframe wireframe = new ServerWireframe();
            wireframe.AddInternalStack(2, STACK_TYPE.STACKED_ROW);
            wireframe.AddInternalDriveBay(DRIVE_BAY_SIZE.SIZE_3_5, DRIVE_BAY_ORIENTATION.HORIZONTAL, DRIVE_BAY_OPERATION.ADD_BELOW, wireframe.DriveBays[0]);
            wireframe.AddInternalDriveBay(DRIVE_BAY_SIZE.SIZE_3_5, DRIVE_BAY_ORIENTATION.HORIZONTAL, DRIVE_BAY_OPERATION.ADD_BELOW, wireframe.DriveBays[2]);
            wireframe.AddExternalDriveBay(DRIVE_BAY_SIZE.SIZE_3_5, DRIVE_BAY_ORIENTATION.HORIZONTAL, DRIVE_BAY_OPERATION.ADD_RIGHT);
            DriveBay single = wireframe.DriveBays[2], other = wireframe.DriveBays[3], external = wireframe.DriveBays[4];
            // Built directly rather than through the settings tab, and shown non-modally, so the
            // steps run without WhileModal.
            using (WireframeWizardForm wizard = new WireframeWizardForm { ServerWireframe = wireframe, DiskDriveList = Disks })
            {
                wizard.Show();
                Application.DoEvents();

                // Edit: page 3 shows the selected bay, page 4 names it, then page 0 again.
                Select(wizard, single);
                // Selecting a bay sets page 0 to edit it.
                Assert.True(Get<RadioButton>(wizard, 0, "radioEditSelectedDriveBay").Checked);
                Next(wizard);
                Assert.IsType<WireframeAddDriveBayPage3>(Shown(wizard));
                Get<ComboBox>(wizard, 3, "drivePathContentsComboBox").SelectedItem = Disks[1].IDiskPath;
                Next(wizard);
                Get<TextBox>(wizard, 4, "driveBayNameTextBox").Text = "Data";
                Next(wizard);
                Assert.Equal("Data", single.Text);
                // The edit stores the chosen disk's path on the bay.
                Assert.Equal(Disks[1].IDiskPath.Name, single.DrivePath.Name);

                // Remove: Cancel keeps the bay; the stack option removes the whole stack.
                Select(wizard, wireframe.DriveBays[1]);
                Get<RadioButton>(wizard, 0, "radioRemoveSelectedDriveBay").Checked = true;
                Next(wizard);
                WireframeRemoveDriveBayPage0 remove = (WireframeRemoveDriveBayPage0)Shown(wizard);
                // For a stacked bay, removing the whole multi-bay is checked by default.
                Assert.True(SettingsHost.Get<CheckBox>(remove, "checkBoxEntireMultiBay").Checked);
                SettingsHost.Click(remove, "buttonCancel");
                // Cancel keeps all five bays.
                Assert.Equal(5, wireframe.DriveBays.Count);
                Get<RadioButton>(wizard, 0, "radioRemoveSelectedDriveBay").Checked = true;
                Next(wizard);
                SettingsHost.Click(remove, "buttonRemove");
                // Removal takes out both stacked bays and keeps the rest in order.
                Assert.Equal(new[] { single, other, external }, wireframe.DriveBays);
                Assert.IsType<WireframeAddDriveBayPage0>(Shown(wizard));
                Assert.True(wizard.buttonOK.Enabled);
                Select(wizard, other);
                Get<RadioButton>(wizard, 0, "radioRemoveSelectedDriveBay").Checked = true;
                Next(wizard);
                // A bay with no stack hides the whole-stack option.
                Assert.False(SettingsHost.Get<CheckBox>(remove, "checkBoxEntireMultiBay").Visible);
                SettingsHost.Click(remove, "buttonRemove");
                Assert.Equal(new[] { single, external }, wireframe.DriveBays);

                // The last internal bay stays while an external one exists; a message says why.
                Select(wizard, single);
                Get<RadioButton>(wizard, 0, "radioRemoveSelectedDriveBay").Checked = true;
                Next(wizard);
                string caption = null;
                // Removing the last internal bay while an external one exists opens a message box;
                // its caption is recorded and the box is closed.
                SettingsHost.WhileModal(() => SettingsHost.Click(remove, "buttonRemove"), box => { caption = box.Text; box.Close(); });
                Assert.Equal(Resources.RemoveDriveBay, caption);
                Assert.Equal(new[] { single, external }, wireframe.DriveBays);
                Assert.IsType<WireframeAddDriveBayPage0>(Shown(wizard));

                // Advanced mode: the size page presets and takes a width, the arrows move and
                // rotate the new bay, the numeric page shows and sets its position.
                wizard.checkBoxAdvancedMode.Checked = true;
                // With advanced mode on, adding goes through the size, arrows and numeric pages.
                Select(wizard, null);
                Next(wizard);
                Get<ComboBox>(wizard, 1, "driveBayTypeComboBox").SelectedIndex = 1;
                WireframeAdvancedSize size = (WireframeAdvancedSize)wizard.AdvancedControls[2];
                Assert.NotNull(size.Parent);
                // The 5.25-inch type presets the size to 100 by 50 by -150.
                Assert.Equal(new[] { 100d, 50d, -150d }, new[] { size.GetSize().X, size.GetSize().Y, size.GetSize().Z });
                SettingsHost.Get<TextBox>(size, "X").Text = "120";
                Next(wizard);
                single.IsSelected = true;
                // Choosing the position adds the bay at once, so it is the last in the list.
                Get<ComboBox>(wizard, 2, "positionComboBox").SelectedItem = Enum<DRIVE_BAY_OPERATION>.GetDescription(DRIVE_BAY_OPERATION.ADD_ABOVE);
                DriveBay added = wireframe.DriveBays.Last();
                Assert.Equal(120, added.Box.Width);
                WireframeAdvancedArrows arrows = (WireframeAdvancedArrows)wizard.AdvancedControls[1];
                Assert.NotNull(arrows.Parent);
                double x = added.Box.Translation.X;
                SettingsHost.Click(arrows, "x_plus");
                SettingsHost.Click(arrows, "x_plus");
                // Two clicks move the bay 10 along X, which is 5 per click.
                Assert.Equal(x + 10, added.Box.Translation.X);
                Point3d corner = added.Box.FrontTopRight;
                SettingsHost.Click(arrows, "rotate_y_plus");
                // Rotating about Y moves the bay's corners in Z.
                Assert.NotEqual(corner.Z, added.Box.FrontTopRight.Z);
                Assert.Equal(new Point3d(), added.Box.FrontTopLeft); // the moved bay turns about itself
                Next(wizard);

                // Page 3 offers only the disk no bay uses, unless all paths are shown.
                ComboBox paths = Get<ComboBox>(wizard, 3, "drivePathContentsComboBox");
                // Only Disks[0] is offered, because the edited bay already uses Disks[1].
                Assert.Equal(new[] { Disks[0].IDiskPath }, paths.Items.Cast<IDiskPath>());
                paths.SelectedIndex = 0;
                Get<CheckBox>(wizard, 3, "checkBoxShowAllDrivePaths").Checked = true;
                // Showing all paths lists both disks.
                Assert.Equal(2, paths.Items.Count);
                Assert.False(Get<Control>(wizard, 3, "nextButton").Enabled);
                // Marking the bay empty enables Next.
                Get<CheckBox>(wizard, 3, "checkBoxIsEmpty").Checked = true;
                Next(wizard);
                WireframeAdvancedNumeric numeric = (WireframeAdvancedNumeric)wizard.AdvancedControls[0];
                Assert.NotNull(numeric.Parent);
                NumericUpDown[] position = SettingsHost.Get<NumericUpDown[]>(numeric, "position");
                // The numeric page shows the X position that the arrows set.
                Assert.Equal((decimal)(x + 10), position[0].Value);
                position[1].Value = 7;
                // Changing a spin box moves the bay straight away.
                Assert.Equal(7, added.Box.Translation.Y);
                Get<TextBox>(wizard, 4, "driveBayNameTextBox").Text = "Custom";
                Next(wizard);
                // The external bay was never named, so its text is null.
                Assert.Equal(new[] { "Data", null, "Custom" }, wireframe.DriveBays.Select(b => b.Text));

                SettingsHost.Click(wizard, "buttonOK");
                // OK sets the wizard's DialogResult to OK.
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }
        }
    }
}
