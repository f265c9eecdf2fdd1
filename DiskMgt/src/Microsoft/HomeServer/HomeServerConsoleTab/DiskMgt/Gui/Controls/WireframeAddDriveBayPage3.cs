/*
 * Lets the user assign contents to each drive bay of the hosting WireframeWizardForm in turn: a
 * disk path from a drop-down list, an empty bay, or a non-disk drive. _driveBayCounter indexes the
 * form's WorkingDriveBays. The next and previous handlers first store the page's state into that
 * bay with CheckValues, then move the counter. At either end of the list they hand control to the
 * wizard's next or previous page; otherwise they redraw the page for the new bay with
 * InitializeForm, which selects that bay in the wireframe and re-renders it. Work starts when
 * ParentChanged fires with a non-null parent, and every handler casts ParentForm to
 * WireframeWizardForm, so the page must be hosted in that form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Interface;
using Component = JalraNo.DiskMgt.Common.Log.Component;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
	public class WireframeAddDriveBayPage3 : UserControl
	{
		/// <summary>
		/// Index into the wizard's WorkingDriveBays of the bay being edited. The handlers pull it
		/// back to 0 or to Count-1 when a step passes either end. Because it is not reset on
		/// leaving, the page reopens on the same bay.
		/// </summary>
		private int _driveBayCounter;

		/// <summary>
		/// Represents a list of drive paths and ability to select which drive to select from
		/// </summary>
		private NormalComboBox drivePathContentsComboBox;

		/// <summary>
		/// Drive Letter field 
		/// </summary>
		private WizardPageFieldLabel labelDrivePath;

		/// <summary>
		/// Text that describes the drive bay with its corresponding drive letter
		/// </summary>
		private PropertyPageSectionLabel labelDriveBayContents;

		/// <summary>
		/// Horizontal line
		/// </summary>
		private Line line2;

		private NormalText labelDesc;

		/// <summary>
		/// Button to view the next page in the wizard
		/// </summary>
		private QButton nextButton;

		/// <summary>
		/// The checkbox in the center of the UserControl that shows if a drive bay is empty or not.
		/// </summary>
		private PropertyPageCheckBox checkBoxIsEmpty;

		/// <summary>
		/// Disk Drive field
		/// </summary>
		private WizardPageFieldLabel labelDisk;

		/// <summary>
		/// Button to view the previous page in the wizard
		/// </summary>
		private QButton previousButton;

		/// <summary>
		/// Representa a text that displays the disk drive selected from the drivePathContentsComboBox
		/// </summary>
		private WizardPageTextBox diskNameTextLabel;

		/// <summary>
		/// When checked, ReInitializeComboBox lists every disk path, including those already
		/// assigned to a bay.
		/// </summary>
		private PropertyPageCheckBox checkBoxShowAllDrivePaths;

		/// <summary>
		/// Display the Non Disk checkbox
		/// </summary>
		private PropertyPageCheckBox checkBoxNonDisk;

		private IContainer components;

		public WireframeAddDriveBayPage3()
		{
			this.InitializeComponent();

			// These texts are assigned after InitializeComponent, so they replace any Text that
			// ApplyResources gave the controls.
			this.labelDesc.Text = Resources.WireframeAddPage3Desc;
			this.labelDisk.Text = Resources.DiskLabel;
			this.labelDriveBayContents.Text = Resources.DriveBayContents;
			this.labelDrivePath.Text = Resources.DrivePathLabel;
			this.checkBoxIsEmpty.Text = Resources.EmptyDriveBay;
			this.checkBoxNonDisk.Text = Resources.NonDiskDrive;
			this.checkBoxShowAllDrivePaths.Text = Resources.ShowAllPaths;
		}

		/// <summary>
		/// Goes back a step in the Drive Bay wizard
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void previousButton_Click(object sender, EventArgs e)
		{
			// In edit mode the previous button restarts the whole wizard rather than stepping back
			// through bays, and the current page values are not stored first.
			if (((WireframeWizardForm)ParentForm).Operation == WizardOperation.EDIT)
			{
				((WireframeWizardForm)ParentForm).RestartWizard();
			}
			else
			{
				// The bay is saved before the counter moves, because CheckValues writes to the bay
				// at the current index.
				this.CheckValues();

				this._driveBayCounter--;

				// Stepping back past the first bay leaves the page. For example, at bay 0 the
				// decrement gives -1, so the counter is put back to 0, the disk field is blanked,
				// and the wizard shows its previous page.
				if (this._driveBayCounter < 0)
				{
					this._driveBayCounter = 0;

					this.diskNameTextLabel.Text = "";
					((WireframeWizardForm)ParentForm).PreviousAddEditPage();
					return;
				}

				this.InitializeForm();
			}
		}

		/// <summary>
		/// Goes to the next step in the DriveBay wizard. Handles specifying drive paths/mount points to drive bays
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void nextButton_Click(object sender, EventArgs e)
		{
			this.CheckValues();

			this._driveBayCounter++;

			//if exceeding the last number of drive bays on the list
			if (this._driveBayCounter >= ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count)
			{
				// Past the last bay the counter is held on the last index and the highlight is
				// cleared before the wizard moves on. For example, with 4 bays a counter of 3
				// becomes 4, which is not below 4, so it is set back to 3.
				this._driveBayCounter = ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count - 1;

				((WireframeWizardForm)ParentForm).ServerWireframe.ClearSelection();
				((WireframeWizardForm)ParentForm).RenderWireframeImage();
				((WireframeWizardForm)ParentForm).NextAddEditPage();
			}
			else
			{
				this.InitializeForm();
			}
		}

		/// <summary>
		/// Draws the selector. Sets the state/values for the drive path, checkboxes, etc.
		/// </summary>
		private void InitializeForm()
		{
			((WireframeWizardForm)ParentForm).ServerWireframe.ClearSelection();

			((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsSelected = true;
			((WireframeWizardForm)ParentForm).RenderWireframeImage();

			// Refilling the list also clears the selection and the disk field, so the bay's saved
			// path has to be reselected below.
			this.ReInitializeComboBox();

			if (((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].DrivePath != null)
			{
				// The bay's saved path is added back by hand when the filter hid it, so it can be
				// reselected.
				IDiskPath drivePath = ((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].DrivePath;
				// A listed item with the same Name replaces the saved object, so the selection
				// points at an item in the list. If nothing matches, drivePath is still the saved
				// reference, and the following test adds it.
				foreach (IDiskPath listed in this.drivePathContentsComboBox.Items)
					if (listed.Name == drivePath.Name)
						drivePath = listed;
				if (drivePath == ((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].DrivePath)
					this.drivePathContentsComboBox.Items.Add(drivePath);
				this.drivePathContentsComboBox.SelectedItem = drivePath;
			}

			// Setting a checkbox raises its CheckedChanged handler only when the value changes.
			// That handler enables or disables the other inputs.
			if (((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsEmpty)
				this.checkBoxIsEmpty.Checked = true;
			else
				this.checkBoxIsEmpty.Checked = false;

			if (((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsNonDisk)
				this.checkBoxNonDisk.Checked = true;
			else
				this.checkBoxNonDisk.Checked = false;

			// These run last so the disk field and the Next button reflect both the selection and
			// the checkboxes.
			this.UpdateDiskName();
			this.UpdateCommandButtons();
		}

		/// <summary>
		/// Copies the page state into the bay at _driveBayCounter and does nothing if the counter
		/// is outside the list. A selected path is wrapped in a new DrivePath and both flags are
		/// cleared. Otherwise the path is set to null and one flag is set, with empty taking
		/// precedence when both boxes are checked.
		/// </summary>
		private void CheckValues()
		{
			if (this._driveBayCounter >= 0 &&
				this._driveBayCounter <= ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count - 1)
			{
				if (!this.checkBoxIsEmpty.Checked && !this.checkBoxNonDisk.Checked)
				{
					// A NullReferenceException raised here is logged and leaves the bay's previous
					// path unchanged; the flags below are still cleared.
					try
					{
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].DrivePath = new DrivePath((IDiskPath)this.drivePathContentsComboBox.SelectedItem);
					}
					catch (NullReferenceException ex)
					{
						Logger.Write(TraceLevel.Error, Component.frmchkserverpower, string.Format("Unable to SetDriveBayContent(). {0}", ex.Message));
					}

					((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsEmpty = false;
					((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsNonDisk = false;
				}
				else
				{
					if (this.checkBoxIsEmpty.Checked)
					{
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].DrivePath = null;
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsEmpty = true;
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsNonDisk = false;
					}
					else if (this.checkBoxNonDisk.Checked)
					{
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].DrivePath = null;
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsEmpty = false;
						((WireframeWizardForm)ParentForm).WorkingDriveBays[this._driveBayCounter].IsNonDisk = true;
					}
				}
			}
		}

		/// <summary>
		/// Raised both when the page is attached and when it is detached; only attaching, with a
		/// non-null Parent, prepares the page.
		/// </summary>
		private void WireframeAddDriveBayPage3_ParentChanged(object sender, EventArgs e)
		{
			if (this.Parent != null)
			{
				// Add mode passes -1 to SetAdvancedControl. Edit mode shows the arrow control and,
				// in advanced mode, rotates about the centre of the first bay's box.
				if (((WireframeWizardForm)ParentForm).Operation == WizardOperation.ADD)
				{
					((WireframeWizardForm)ParentForm).SetAdvancedControl(-1);
				}
				else if (((WireframeWizardForm)ParentForm).Operation == WizardOperation.EDIT) //always reset the rotation point off the center for bays
				{
					((WireframeWizardForm)ParentForm).SetAdvancedControl((int)WizardAdvControl.ADVARROWS);
					if (((WireframeWizardForm)ParentForm).checkBoxAdvancedMode.Checked)
						((WireframeAdvancedArrows)((WireframeWizardForm)ParentForm).AdvancedControls[(int)WizardAdvControl.ADVARROWS]).SetRotationPoint(((WireframeWizardForm)ParentForm).WorkingDriveBays[0].Box.Center);
				}

				((WireframeWizardForm)ParentForm).ServerWireframe.ClearSelection();

				// A counter left at a bay is kept, so the page reopens on that bay; it is reset
				// when the bay list shrank while this page was away.
				if (this._driveBayCounter >= ((WireframeWizardForm)ParentForm).WorkingDriveBays.Count) //either moving up or we initialized to the max
				{
					this._driveBayCounter = 0;
				}

				this.ReInitializeComboBox();
				this.UpdateCommandButtons();

				// Selects and renders the bay at the counter and loads its stored values,
				// rebuilding the list again in the process.
				this.InitializeForm();
			}
		}

		/// <summary>
		/// Represents an array that iterates thru the list of mount points. ADds it to the dropdown box
		/// </summary>
		private void ReInitializeComboBox()
		{
			// Clearing the items also drops the selection, and the disk field is blanked, so
			// callers refresh the Next button afterwards.
			this.drivePathContentsComboBox.Items.Clear();
			this.diskNameTextLabel.Text = "";

			bool foundMatch;

			foreach (IDisk cur in ((WireframeWizardForm)ParentForm).DiskDriveList)
			{
				foundMatch = false;

				// Unless all paths are shown, a disk is left out when its path Name equals the
				// path Name of any bay in the server wireframe's DriveBays. For example, a path
				// already given to some bay does not appear.
				if (!this.checkBoxShowAllDrivePaths.Checked)
				{
					foreach (DriveBay bay in ((WireframeWizardForm)ParentForm).ServerWireframe.DriveBays)
					{
						//override the match for the disk paths  if it is already in the drive bay list
						if (bay.DrivePath != null && cur.IDiskPath.Name == bay.DrivePath.Name)
							foundMatch = true;
					}
				}

				// Items are IDiskPath objects; the combo box shows them by Name and keeps them
				// sorted.
				if (!foundMatch)
					this.drivePathContentsComboBox.Items.Add(cur.IDiskPath);
			}
		}

		/// <summary>
		/// Updates the next page and previous page buttons
		/// </summary>
		private void UpdateCommandButtons()
		{
			//Next:
			//Combobox has a selected item
			//OR
			//Empty checkbox is Checked

			//OR 

			//DiskType checkbox is checked
			if (this.drivePathContentsComboBox.SelectedIndex >= 0 ||
				this.checkBoxIsEmpty.Checked ||
				this.checkBoxNonDisk.Checked)
			{
				this.nextButton.Enabled = true;
			}
			else
			{
				this.nextButton.Enabled = false;
			}
		}

		/// <summary>
		/// Updates the disk drive field
		/// </summary>
		private void UpdateDiskName()
		{
			// The selection takes precedence over the checkboxes. The Missing text appears when
			// the selected path's Name matches no disk in DiskDriveList, for example a saved path
			// that InitializeForm added back with no disk behind it.
			if (this.drivePathContentsComboBox.SelectedIndex >= 0 && this.GetSelectedDrive() != null)
			{
				this.diskNameTextLabel.Text = this.GetSelectedDrive().NameDisplay;
			}
			else if (this.drivePathContentsComboBox.SelectedIndex >= 0 && this.GetSelectedDrive() == null)
			{
				this.diskNameTextLabel.Text = Resources.Missing;
			}
			else if (this.checkBoxIsEmpty.Checked)
			{
				this.diskNameTextLabel.Text = Resources.Empty;
			}
			else if (this.checkBoxNonDisk.Checked)
			{
				this.diskNameTextLabel.Text = Resources.NonDiskDrive;
			}
			else
			{
				this.diskNameTextLabel.Text = string.Empty;
			}
		}

		/// <summary>
		/// Finds the drive based off the drive path selected in the drivePathContentsComboBox
		/// </summary>
		/// <returns></returns>
		private IDisk GetSelectedDrive()
		{
			// Matches by Name rather than by reference, since the selected item may be the bay's
			// own saved path object. The first match wins, and the result is null when nothing is
			// selected or nothing matches.
			if (this.drivePathContentsComboBox.SelectedIndex >= 0)
			{
				foreach (IDisk curDrive in ((WireframeWizardForm)ParentForm).DiskDriveList)
				{
					if (curDrive.IDiskPath.Name == ((IDiskPath)this.drivePathContentsComboBox.SelectedItem).Name)
					{
						return curDrive;
					}
				}
			}

			return null;
		}

		private void drivePathContentsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.UpdateCommandButtons();
			this.UpdateDiskName();
		}

		private void checkBoxIsEmpty_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxIsEmpty.Checked == true)
			{
				// Clearing the non-disk box raises its handler, which enables the path list, so
				// the list is disabled after it.
				this.checkBoxNonDisk.Checked = false;
				this.drivePathContentsComboBox.Enabled = false;
				this.checkBoxNonDisk.Enabled = false;
				this.checkBoxShowAllDrivePaths.Enabled = false;
				this.diskNameTextLabel.Text = Resources.Empty;
			}
			else
			{
				this.drivePathContentsComboBox.Enabled = true;

				this.checkBoxShowAllDrivePaths.Enabled = true;
				this.checkBoxNonDisk.Enabled = true;

				this.UpdateDiskName();
			}

			this.UpdateCommandButtons();
		}

		/// <summary>
		/// Checking this box clears and locks the empty box and the path filter. Unchecking it
		/// unlocks them and recomputes the disk field.
		/// </summary>
		private void checkBoxNonDisk_CheckedChanged(object sender, EventArgs e)
		{
			if (this.checkBoxNonDisk.Checked == true)
			{
				this.drivePathContentsComboBox.Enabled = false;

				this.checkBoxIsEmpty.Checked = false;
				this.checkBoxIsEmpty.Enabled = false;
				this.checkBoxShowAllDrivePaths.Enabled = false;
				// Assigned after the empty box is cleared, so this text replaces whatever that
				// box's handler wrote.
				this.diskNameTextLabel.Text = Resources.NonDiskDrive;
			}
			else
			{
				this.drivePathContentsComboBox.Enabled = true;

				this.checkBoxShowAllDrivePaths.Enabled = true;
				this.checkBoxIsEmpty.Enabled = true;

				this.UpdateDiskName();
			}

			this.UpdateCommandButtons();
		}

		/// <summary>
		/// Changing the filter clears the selection and disk field, so the next button is updated.
		/// </summary>
		private void checkBoxShowAllDrivePaths_CheckedChanged(object sender, EventArgs e)
		{
			this.ReInitializeComboBox();
			this.UpdateCommandButtons();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is disposed only on explicit disposal, when it is non-null.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates, styles and lays out the child controls and wires their handlers. This includes
		/// ParentChanged, which starts the page. The path list is a sorted drop-down-only list that
		/// shows each item's Name.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WireframeAddDriveBayPage3));

			this.drivePathContentsComboBox = new NormalComboBox();
			this.labelDrivePath = new WizardPageFieldLabel();
			this.labelDriveBayContents = new PropertyPageSectionLabel();
			this.line2 = new Line();
			this.labelDesc = new NormalText();
			this.nextButton = new QButton();
			this.previousButton = new QButton();
			this.checkBoxIsEmpty = new PropertyPageCheckBox();
			this.labelDisk = new WizardPageFieldLabel();
			this.diskNameTextLabel = new WizardPageTextBox();
			this.checkBoxShowAllDrivePaths = new PropertyPageCheckBox();
			this.checkBoxNonDisk = new PropertyPageCheckBox();
			this.SuspendLayout();
			// 
			// drivePathContentsComboBox
			// 
			this.drivePathContentsComboBox.AccessibleDescription = null;
			this.drivePathContentsComboBox.AccessibleName = null;
			resources.ApplyResources(this.drivePathContentsComboBox, "drivePathContentsComboBox");
			this.drivePathContentsComboBox.BackgroundImage = null;
			this.drivePathContentsComboBox.DisplayMember = "Name";
			this.drivePathContentsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.drivePathContentsComboBox.ForeColor = Color.FromArgb(((Byte)(38)), ((Byte)(38)), ((Byte)(38)));
			this.drivePathContentsComboBox.FormattingEnabled = true;
			this.drivePathContentsComboBox.Name = "drivePathContentsComboBox";
			this.drivePathContentsComboBox.Sorted = true;
			this.drivePathContentsComboBox.SelectedIndexChanged += new EventHandler(this.drivePathContentsComboBox_SelectedIndexChanged);
			// 
			// labelDrivePath
			// 
			this.labelDrivePath.AccessibleDescription = null;
			this.labelDrivePath.AccessibleName = null;
			resources.ApplyResources(this.labelDrivePath, "labelDrivePath");
			this.labelDrivePath.BackColor = Color.Transparent;
			this.labelDrivePath.ForeColor = Color.FromArgb(((Byte)(17)), ((Byte)(42)), ((Byte)(74)));
			this.labelDrivePath.Name = "labelDrivePath";
			this.labelDrivePath.UseMnemonic = false;
			// 
			// labelDriveBayContents
			// 
			this.labelDriveBayContents.AccessibleDescription = null;
			this.labelDriveBayContents.AccessibleName = null;
			resources.ApplyResources(this.labelDriveBayContents, "labelDriveBayContents");
			this.labelDriveBayContents.BackColor = Color.Transparent;
			this.labelDriveBayContents.ForeColor = Color.FromArgb(((Byte)(17)), ((Byte)(42)), ((Byte)(74)));
			this.labelDriveBayContents.Name = "labelDriveBayContents";
			// 
			// line2
			// 
			this.line2.AccessibleDescription = null;
			this.line2.AccessibleName = null;
			resources.ApplyResources(this.line2, "line2");
			this.line2.BackColor = Color.FromArgb(((Byte)(190)), ((Byte)(213)), ((Byte)(232)));
			this.line2.BackgroundImage = null;
			this.line2.Color = Color.FromArgb(((Byte)(190)), ((Byte)(213)), ((Byte)(232)));
			this.line2.Font = null;
			this.line2.Name = "line2";
			// 
			// labelDesc
			// 
			this.labelDesc.AccessibleDescription = null;
			this.labelDesc.AccessibleName = null;
			resources.ApplyResources(this.labelDesc, "labelDesc");
			this.labelDesc.BackColor = Color.Transparent;
			this.labelDesc.ForeColor = Color.FromArgb(((Byte)(34)), ((Byte)(84)), ((Byte)(148)));
			this.labelDesc.Name = "labelDesc";
			// 
			// nextButton
			// 
			this.nextButton.AccessibleDescription = null;
			this.nextButton.AccessibleName = null;
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.BackColor = Color.Transparent;
			this.nextButton.BackgroundImage = null;
			this.nextButton.DisabledForeColor = Color.FromArgb(((Byte)(153)), ((Byte)(153)), ((Byte)(153)));
			this.nextButton.FlatAppearance.BorderSize = 0;
			this.nextButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.nextButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.nextButton.ForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
			this.nextButton.IsHovered = false;
			this.nextButton.IsPressed = false;
			this.nextButton.Margins = 0;
			this.nextButton.MaximumSize = new Size(21, 21);
			this.nextButton.MinimumSize = new Size(21, 21);
			this.nextButton.Name = "nextButton";
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new EventHandler(this.nextButton_Click);
			// 
			// previousButton
			// 
			this.previousButton.AccessibleDescription = null;
			this.previousButton.AccessibleName = null;
			resources.ApplyResources(this.previousButton, "previousButton");
			this.previousButton.BackColor = Color.Transparent;
			this.previousButton.BackgroundImage = null;
			this.previousButton.DisabledForeColor = Color.FromArgb(((Byte)(153)), ((Byte)(153)), ((Byte)(153)));
			this.previousButton.FlatAppearance.BorderSize = 0;
			this.previousButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
			this.previousButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
			this.previousButton.ForeColor = Color.FromArgb(((Byte)(0)), ((Byte)(0)), ((Byte)(0)));
			this.previousButton.IsHovered = false;
			this.previousButton.IsPressed = false;
			this.previousButton.Margins = 0;
			this.previousButton.MaximumSize = new Size(21, 21);
			this.previousButton.MinimumSize = new Size(21, 21);
			this.previousButton.Name = "previousButton";
			this.previousButton.UseVisualStyleBackColor = true;
			this.previousButton.Click += new EventHandler(this.previousButton_Click);
			// 
			// checkBoxIsEmpty
			// 
			this.checkBoxIsEmpty.AccessibleDescription = null;
			this.checkBoxIsEmpty.AccessibleName = null;
			resources.ApplyResources(this.checkBoxIsEmpty, "checkBoxIsEmpty");
			this.checkBoxIsEmpty.BackColor = Color.Transparent;
			this.checkBoxIsEmpty.BackgroundImage = null;
			this.checkBoxIsEmpty.FlatAppearance.BorderSize = 0;
			this.checkBoxIsEmpty.ForeColor = Color.FromArgb(((Byte)(17)), ((Byte)(42)), ((Byte)(74)));
			this.checkBoxIsEmpty.Name = "checkBoxIsEmpty";
			this.checkBoxIsEmpty.UseVisualStyleBackColor = true;
			this.checkBoxIsEmpty.CheckedChanged += new EventHandler(this.checkBoxIsEmpty_CheckedChanged);
			// 
			// labelDisk
			// 
			this.labelDisk.AccessibleDescription = null;
			this.labelDisk.AccessibleName = null;
			resources.ApplyResources(this.labelDisk, "labelDisk");
			this.labelDisk.BackColor = Color.Transparent;
			this.labelDisk.ForeColor = Color.FromArgb(((Byte)(17)), ((Byte)(42)), ((Byte)(74)));
			this.labelDisk.Name = "labelDisk";
			this.labelDisk.UseMnemonic = false;
			// 
			// diskNameTextLabel
			// 
			this.diskNameTextLabel.AccessibleDescription = null;
			this.diskNameTextLabel.AccessibleName = null;
			resources.ApplyResources(this.diskNameTextLabel, "diskNameTextLabel");
			this.diskNameTextLabel.BackgroundImage = null;
			this.diskNameTextLabel.BorderStyle = BorderStyle.FixedSingle;
			this.diskNameTextLabel.ForeColor = Color.FromArgb(((Byte)(64)), ((Byte)(64)), ((Byte)(64)));
			this.diskNameTextLabel.Name = "diskNameTextLabel";
			this.diskNameTextLabel.ReadOnly = true;
			// 
			// checkBoxShowAllDrivePaths
			// 
			this.checkBoxShowAllDrivePaths.AccessibleDescription = null;
			this.checkBoxShowAllDrivePaths.AccessibleName = null;
			resources.ApplyResources(this.checkBoxShowAllDrivePaths, "checkBoxShowAllDrivePaths");
			this.checkBoxShowAllDrivePaths.BackColor = Color.Transparent;
			this.checkBoxShowAllDrivePaths.BackgroundImage = null;
			this.checkBoxShowAllDrivePaths.FlatAppearance.BorderSize = 0;
			this.checkBoxShowAllDrivePaths.ForeColor = Color.FromArgb(((Byte)(17)), ((Byte)(42)), ((Byte)(74)));
			this.checkBoxShowAllDrivePaths.Name = "checkBoxShowAllDrivePaths";
			this.checkBoxShowAllDrivePaths.UseVisualStyleBackColor = true;
			this.checkBoxShowAllDrivePaths.CheckedChanged += new EventHandler(this.checkBoxShowAllDrivePaths_CheckedChanged);
			// 
			// checkBoxNonDisk
			// 
			this.checkBoxNonDisk.AccessibleDescription = null;
			this.checkBoxNonDisk.AccessibleName = null;
			resources.ApplyResources(this.checkBoxNonDisk, "checkBoxNonDisk");
			this.checkBoxNonDisk.BackColor = Color.Transparent;
			this.checkBoxNonDisk.BackgroundImage = null;
			this.checkBoxNonDisk.FlatAppearance.BorderSize = 0;
			this.checkBoxNonDisk.ForeColor = Color.FromArgb(((Byte)(17)), ((Byte)(42)), ((Byte)(74)));
			this.checkBoxNonDisk.Name = "checkBoxNonDisk";
			this.checkBoxNonDisk.UseVisualStyleBackColor = true;
			this.checkBoxNonDisk.CheckedChanged += new EventHandler(this.checkBoxNonDisk_CheckedChanged);
			// 
			// WireframeAddDriveBayPage3
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.BackgroundImage = null;
			this.Controls.Add(this.checkBoxNonDisk);
			this.Controls.Add(this.checkBoxShowAllDrivePaths);
			this.Controls.Add(this.diskNameTextLabel);
			this.Controls.Add(this.labelDisk);
			this.Controls.Add(this.checkBoxIsEmpty);
			this.Controls.Add(this.drivePathContentsComboBox);
			this.Controls.Add(this.labelDrivePath);
			this.Controls.Add(this.labelDriveBayContents);
			this.Controls.Add(this.line2);
			this.Controls.Add(this.labelDesc);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.previousButton);
			this.Font = null;
			this.Name = "WireframeAddDriveBayPage3";
			this.ParentChanged += new EventHandler(this.WireframeAddDriveBayPage3_ParentChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
