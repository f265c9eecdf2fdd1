/*
 * Walks the hosting wizard form's WorkingDriveBays list one bay at a time. For each bay it shows
 * the name, drive path and matching disk, and lets the user edit the name. The driveBayIndex field
 * is the shared cursor. ParentChanged brings it back into range and shows that bay, and the
 * Previous and Next handlers save the typed name before moving it. Stepping before the first bay
 * returns to the previous wizard page, and stepping past the last clears the wireframe state and
 * restarts the wizard. Every method casts ParentForm to WireframeWizardForm, so the control only
 * works while hosted in that form.
 */
using System;
using System.Windows.Forms;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
	public partial class WireframeAddDriveBayPage4 : UserControl
	{
        public WireframeAddDriveBayPage4()
        {
            InitializeComponent();

            // Captions are set from Resources after InitializeComponent, so they replace whatever
            // text the designer resources applied.
            labelConfirmation.Text = Resources.Confirmation;
            labelCurrentDisk.Text = Resources.CurrentDiskLabel;
            labelDesc.Text = Resources.WireframeAddPage4Desc;
            labelDrivePath.Text = Resources.DrivePathLabel;
            labelName.Text = Resources.NameTextLabel;
        }

        /// <summary>
        /// Marks only the current bay as selected and rerenders the wireframe before filling the
        /// text boxes.
        /// </summary>
        private void ShowDriveBay()
		{
            ((WireframeWizardForm)ParentForm).ServerWireframe.ClearSelection();
            ((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].IsSelected = true;
            ((WireframeWizardForm)ParentForm).RenderWireframeImage();
            driveBayNameTextBox.Text = ((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].Text;
            // When DrivePath is null, the path and disk boxes keep their earlier text unless the
            // Empty or NonDisk branch below overwrites it.
            if (((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].DrivePath != null)
            {
                drivePathTextBox.Text = ((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].DrivePath.Name;

                // A disk whose path name matches supplies the display name; with no match the box
                // shows the Missing text.
                if (FindDisk(((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].DrivePath) != null)
                {
                    currentDiskTextBox.Text = FindDisk(((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].DrivePath).NameDisplay;
                }
                else
                {
                    currentDiskTextBox.Text = Resources.Missing;
                }
            }
            // These checks run after the path lookup, so Empty or NonDisk text overrides any path
            // or disk text set above.
            if (((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].IsEmpty)
            {
                drivePathTextBox.Text = Resources.Empty;
                currentDiskTextBox.Text = Resources.Empty;
            }
            else if (((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].IsNonDisk)
            {
                drivePathTextBox.Text = Resources.NonDiskDrive;
                currentDiskTextBox.Text = Resources.NonDiskDrive;
            }
            // In advanced mode, the numeric advanced control is pointed at the same bay object.
            if (((WireframeWizardForm)ParentForm).checkBoxAdvancedMode.Checked)
            {
                ((WireframeAdvancedNumeric)((WireframeWizardForm)ParentForm).AdvancedControls[(int)WizardAdvControl.ADVNUMERIC]).SetDriveBay(((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex]);
            }
        }

        private void SaveDriveBayName()
        {
            // The typed name is written back only when the path box holds text.
            if (drivePathTextBox.Text.Length > 0)
            {
				((WireframeWizardForm)ParentForm).WorkingDriveBays[driveBayIndex].Text = driveBayNameTextBox.Text;
            }
        }

        /// <summary>
        /// Linear search comparing path Name strings. It returns the first match, and returns null
        /// for a null diskPath or when nothing matches.
        /// </summary>
        private IDisk FindDisk(IDiskPath diskPath)
        {
            foreach (IDisk disk in ((WireframeWizardForm)ParentForm).DiskDriveList)
            {
                if (diskPath != null && disk.IDiskPath.Name == diskPath.Name)
                {
                    return disk;
                }
            }
            return null;
        }

        private void previousButton_Click(object sender, EventArgs e)
		{
            SaveDriveBayName();
            // Example: at index 0, Previous gives -1, which is clamped back to 0. The fields are
            // cleared and the wizard goes back a page, after bay 0's name was already saved.
            driveBayIndex--;
            if (driveBayIndex < 0)
            {
                driveBayIndex = 0;
                driveBayNameTextBox.Text = "";
                drivePathTextBox.Text = "";
                currentDiskTextBox.Text = "";
                ((WireframeWizardForm)ParentForm).PreviousAddEditPage();
            }
            else
            {
                ShowDriveBay();
            }
        }

        private void nextButton_Click(object sender, EventArgs e)
		{
            SaveDriveBayName();
            driveBayIndex++;
			// Example with 3 bays: Next from index 2 gives 3, which is reset to 2. The selection
			// and adding state are then cleared and the wizard restarts.
			if (driveBayIndex >= ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count)
			{
                driveBayNameTextBox.Text = "";
                drivePathTextBox.Text = "";
                currentDiskTextBox.Text = "";
                driveBayIndex = ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count - 1;
                ((WireframeWizardForm)ParentForm).ServerWireframe.ClearSelection();
                ((WireframeWizardForm)ParentForm).ServerWireframe.ClearAdding();
                ((WireframeWizardForm)ParentForm).RenderWireframeImage();
                ((WireframeWizardForm)ParentForm).RestartWizard();
            }
            else
            {
                ShowDriveBay();
            }
        }

        private void WireframeAddDriveBayPage4_ParentChanged(object sender, EventArgs e)
		{
            if (Parent != null)
            {
                ((WireframeWizardForm)ParentForm).SetAdvancedControl((int)WizardAdvControl.ADVNUMERIC);
                // The index resets to 0 only when it is out of range, for example if the list
                // shrank. Otherwise re-parenting resumes at the bay where the cursor was left.
                if (driveBayIndex >= ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count)
                {
                    driveBayIndex = 0;
                }
                ShowDriveBay();
            }
        }
	}
}
