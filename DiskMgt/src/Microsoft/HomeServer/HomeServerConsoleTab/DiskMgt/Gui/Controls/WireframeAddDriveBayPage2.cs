/*
 * Second page of a wizard that adds drive bays to a 3D server wireframe. The user picks where the
 * new bay or stack goes relative to a selected bay and, for a stack, how many drives it holds.
 * Each time the page is attached to the wizard form, it fills the position list based on whether
 * the new bay is external and whether the wireframe already has bays, and subscribes to the form's
 * bay-selection event. Every input change runs UpdateFormState, which validates and, when valid,
 * calls AddDriveBaysToServerWireframe to drop the previous preview and add fresh bays, kept in the
 * form's WorkingDriveBays list. Next keeps that preview and remembers the chosen position and bay;
 * Previous removes the preview.
 */
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    using Microsoft.HomeServer.Common.Client;
    using Microsoft.HomeServer.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Wireframe Wizard page 2.
    /// </summary>
    public class WireframeAddDriveBayPage2 : UserControl
    {
        #region Fields

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private WizardPageFieldLabel labelPositionRelative;
        private PropertyPageSectionLabel labelDriveBayPosition;
        private Line line2;
        private NormalText labelDesc;
        private QButton nextButton;
        private QButton previousButton;
        /// <summary>
        /// Holds the description strings of DRIVE_BAY_OPERATION values, which every reader converts
        /// back with Enum GetEnum; its DropDownList style means only listed items can be chosen.
        /// </summary>
        private NormalComboBox positionComboBox;
        private WizardPageFieldLabel labelNumberOfDrives;
        /// <summary>
        /// Stack size; its text is read only when the new bay size is SIZE_MULTI.
        /// </summary>
        private WizardPageTextBox numberOfDrivesTextBox;
        /// <summary>
        /// Result of the last UpdateFormState run; AddDriveBaysToServerWireframe adds bays only
        /// while it is true.
        /// </summary>
        private bool hasValidInput;
        /// <summary>
        /// True while the form's WorkingDriveBays holds bays this page added to the wireframe.
        /// CleanupPage removes them only then, and NextButton_Click leaves it set, so a cleanup on
        /// a later visit still removes the old preview.
        /// </summary>
        private bool hasNewWorkingDriveBays;

        /// <summary>
        /// Anchor bay recorded by NextButton_Click; ParentChanged marks it selected again when the
        /// page is shown anew.
        /// </summary>
        private DriveBay selectedDriveBay;
        /// <summary>
        /// Position recorded by NextButton_Click and restored into the combo box on a later visit,
        /// unless it is ADD_NEW.
        /// </summary>
        private DRIVE_BAY_OPERATION selectedDriveBayOperation;

        #endregion // Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="WireframeAddDriveBayPage2"/> class.
        /// </summary>
        public WireframeAddDriveBayPage2()
        {
            // Must run first, because the label fields set below are null until it creates them.
            this.InitializeComponent();

            // Texts come from Resources after InitializeComponent, replacing whatever
            // ApplyResources set on these labels.
            this.labelDesc.Text = Resources.WireframeAddPage2Desc;
            this.labelDriveBayPosition.Text = Resources.DriveBayPosition;
            this.labelNumberOfDrives.Text = Resources.NumberOfDriveBaysLabel;
            this.labelPositionRelative.Text = Resources.PositionRelativeLabel;
        }

        #region methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">whether or not to dispose of resources</param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, where disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Method for initializing component.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WireframeAddDriveBayPage2));
            this.labelPositionRelative = new WizardPageFieldLabel();
            this.labelDriveBayPosition = new PropertyPageSectionLabel();
            this.line2 = new Line();
            this.labelDesc = new NormalText();
            this.nextButton = new QButton();
            this.previousButton = new QButton();
            this.positionComboBox = new NormalComboBox();
            this.labelNumberOfDrives = new WizardPageFieldLabel();
            this.numberOfDrivesTextBox = new WizardPageTextBox();

            this.SuspendLayout();

            // labelPositionRelative
            this.labelPositionRelative.AccessibleDescription = null;
            this.labelPositionRelative.AccessibleName = null;
            resources.ApplyResources(this.labelPositionRelative, "labelPositionRelative");
            this.labelPositionRelative.BackColor = Color.Transparent;
            this.labelPositionRelative.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelPositionRelative.Name = "labelPositionRelative";
            this.labelPositionRelative.UseMnemonic = false;

            // labelDriveBayPosition
            this.labelDriveBayPosition.AccessibleDescription = null;
            this.labelDriveBayPosition.AccessibleName = null;
            resources.ApplyResources(this.labelDriveBayPosition, "labelDriveBayPosition");
            this.labelDriveBayPosition.BackColor = Color.Transparent;
            this.labelDriveBayPosition.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelDriveBayPosition.Name = "labelDriveBayPosition";

            // line2
            this.line2.AccessibleDescription = null;
            this.line2.AccessibleName = null;
            resources.ApplyResources(this.line2, "line2");
            this.line2.BackColor = Color.FromArgb(190, 213, 232);
            this.line2.BackgroundImage = null;
            this.line2.Color = Color.FromArgb(190, 213, 232);
            this.line2.Font = null;
            this.line2.Name = "line2";

            // labelDesc
            this.labelDesc.AccessibleDescription = null;
            this.labelDesc.AccessibleName = null;
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.BackColor = Color.Transparent;
            this.labelDesc.ForeColor = Color.FromArgb(34, 84, 148);
            this.labelDesc.Name = "labelDesc";

            // nextButton
            this.nextButton.AccessibleDescription = null;
            this.nextButton.AccessibleName = null;
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.BackColor = Color.Transparent;
            this.nextButton.BackgroundImage = null;
            this.nextButton.DisabledForeColor = Color.FromArgb(153, 153, 153);
            this.nextButton.FlatAppearance.BorderSize = 0;
            this.nextButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.nextButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.nextButton.ForeColor = Color.FromArgb(0, 0, 0);
            this.nextButton.IsHovered = false;
            this.nextButton.IsPressed = false;
            this.nextButton.Margins = 0;
            this.nextButton.MaximumSize = new Size(21, 21);
            this.nextButton.MinimumSize = new Size(21, 21);
            this.nextButton.Name = "nextButton";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new EventHandler(this.NextButton_Click);

            // previousButton
            this.previousButton.AccessibleDescription = null;
            this.previousButton.AccessibleName = null;
            resources.ApplyResources(this.previousButton, "previousButton");
            this.previousButton.BackColor = Color.Transparent;
            this.previousButton.BackgroundImage = null;
            this.previousButton.DisabledForeColor = Color.FromArgb(153, 153, 153);
            this.previousButton.FlatAppearance.BorderSize = 0;
            this.previousButton.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.previousButton.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.previousButton.ForeColor = Color.FromArgb(0, 0, 0);
            this.previousButton.IsHovered = false;
            this.previousButton.IsPressed = false;
            this.previousButton.Margins = 0;
            this.previousButton.MaximumSize = new Size(21, 21);
            this.previousButton.MinimumSize = new Size(21, 21);
            this.previousButton.Name = "previousButton";
            this.previousButton.UseVisualStyleBackColor = true;
            this.previousButton.Click += new EventHandler(this.PreviousButton_Click);

            // positionComboBox
            this.positionComboBox.AccessibleDescription = null;
            this.positionComboBox.AccessibleName = null;
            resources.ApplyResources(this.positionComboBox, "positionComboBox");
            this.positionComboBox.BackgroundImage = null;
            this.positionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.positionComboBox.ForeColor = Color.FromArgb(38, 38, 38);
            this.positionComboBox.FormattingEnabled = true;
            this.positionComboBox.Items.AddRange(new object[] {
            resources.GetString("positionComboBox.Items"),
            resources.GetString("positionComboBox.Items1"),
            resources.GetString("positionComboBox.Items2"),
            resources.GetString("positionComboBox.Items3"),
            resources.GetString("positionComboBox.Items4"),
            resources.GetString("positionComboBox.Items5")});
            this.positionComboBox.Name = "positionComboBox";
            this.positionComboBox.Sorted = true;
            this.positionComboBox.SelectedIndexChanged += new EventHandler(this.PositionComboBox_SelectedIndexChanged);

            // labelNumberOfDrives
            this.labelNumberOfDrives.AccessibleDescription = null;
            this.labelNumberOfDrives.AccessibleName = null;
            resources.ApplyResources(this.labelNumberOfDrives, "labelNumberOfDrives");
            this.labelNumberOfDrives.BackColor = Color.Transparent;
            this.labelNumberOfDrives.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelNumberOfDrives.Name = "labelNumberOfDrives";
            this.labelNumberOfDrives.UseMnemonic = false;

            // numberOfDrivesTextBox
            this.numberOfDrivesTextBox.AccessibleDescription = null;
            this.numberOfDrivesTextBox.AccessibleName = null;
            resources.ApplyResources(this.numberOfDrivesTextBox, "numberOfDrivesTextBox");
            this.numberOfDrivesTextBox.BackgroundImage = null;
            this.numberOfDrivesTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.numberOfDrivesTextBox.ForeColor = Color.FromArgb(64, 64, 64);
            this.numberOfDrivesTextBox.Name = "numberOfDrivesTextBox";
            this.numberOfDrivesTextBox.TextChanged += new EventHandler(this.NumberOfDrivesTextBox_TextChanged);

            // $this
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.numberOfDrivesTextBox);
            this.Controls.Add(this.labelNumberOfDrives);
            this.Controls.Add(this.positionComboBox);
            this.Controls.Add(this.labelPositionRelative);
            this.Controls.Add(this.labelDriveBayPosition);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.previousButton);
            this.Font = null;
            this.Name = "WireframeAddDriveBayPage2";
            this.ParentChanged += new EventHandler(this.WireframeAddDriveBayPage2_ParentChanged);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Handles the DriveBaySelectedEvent event.
        /// </summary>
        /// <param name="sender">Object signaling the event</param>
        /// <param name="e">Argument data</param>
        public void HandleDriveBaySelectedEvent(object sender, EventArgs e)
        {
            // Raised by the wizard form when a bay is selected in the wireframe; revalidating
            // rebuilds the preview relative to the newly selected bay.
            this.UpdateFormState();
        }

        #region methods to refresh form state

        /// <summary>
        /// Handles the Click event of the previousButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void PreviousButton_Click(object sender, System.EventArgs e)
        {
            // Removes this page's preview bays from the wireframe before going back, unlike Next,
            // which keeps them for the following page.
            this.CleanupPage();

            this.hasNewWorkingDriveBays = false;

            ((WireframeWizardForm)this.ParentForm).ServerWireframe.ClearSelection();
            ((WireframeWizardForm)this.ParentForm).RenderWireframeImage();

            ((WireframeWizardForm)this.ParentForm).DriveBaySelectedEvent -= this.HandleDriveBaySelectedEvent;
            ((WireframeWizardForm)this.ParentForm).PreviousAddEditPage();
        }

        /// <summary>
        /// Handles the Click event of the nextButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void NextButton_Click(object sender, System.EventArgs e)
        {
            // A chosen position is mapped from its displayed description back to the enum value
            // and stored with the selected bay, so a return to this page can restore both.
            if (this.positionComboBox.SelectedIndex >= 0)
            {
                this.selectedDriveBayOperation = Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString());

                // Read at click time, so it is whichever bay is selected when Next is pressed; it
                // may be null.
                this.selectedDriveBay = ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay();
            }
            else
            {
                // With no position chosen, the page records ADD_NEW and no anchor, which
                // ParentChanged treats as nothing to restore.
                this.selectedDriveBayOperation = Objects.DRIVE_BAY_OPERATION.ADD_NEW;
                this.selectedDriveBay = null;
            }

            ((WireframeWizardForm)this.ParentForm).DriveBaySelectedEvent -= this.HandleDriveBaySelectedEvent;
            ((WireframeWizardForm)this.ParentForm).NextAddEditPage();
        }

        /// <summary>
        /// Disables and hides the previousButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void PreviousButton_EnabledChanged(object sender, EventArgs e)
        {
            // Hides the button as well as disabling it.
            this.previousButton.Enabled = false;
            this.previousButton.Visible = false;
        }

        #region methods to handle input

        /// <summary>
        /// Update state of form.
        /// </summary>
        private void UpdateFormState()
        {
            // With no position chosen there is nothing to place, so Next stays off and no preview
            // is built. This is the state right after ParentChanged clears the list.
            if (this.positionComboBox.SelectedIndex < 0)
            {
                this.nextButton.Enabled = false;
                this.hasValidInput = false;
                return;
            }

            // A stack needs a positive whole-number count in the text box. Single bays hide the
            // box, so its text is ignored for them.
            if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
            {
                int driveCount;
                // Example: "3" passes, while "0", "-2", "abc" or an empty box fail and return
                // before any rebuild.
                if (!int.TryParse(this.numberOfDrivesTextBox.Text, out driveCount) || driveCount < 1)
                {
                    this.nextButton.Enabled = false;
                    this.hasValidInput = false;
                    return;
                }
            }

            // handle case of no selected drivebay in a non-empty server wireframe
            if (((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay() == null && ((WireframeWizardForm)this.ParentForm).ServerWireframe.DriveBays.Count > 0 &&
                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()) != DRIVE_BAY_OPERATION.ADD_NEW)
            {
                // Without a selected bay, an external bay can still be added through the
                // AddExternal overloads that take no anchor bay. An internal bay here has no
                // anchor, so Next is disabled.
                if (((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                {
                    this.nextButton.Enabled = true;
                    this.hasValidInput = true;
                    this.AddDriveBaysToServerWireframe();

                    return;
                }
                else
                {
                    this.nextButton.Enabled = false;
                    this.hasValidInput = false;
                    return;
                }
            }

            // Every path sets both values together, and this one sets hasValidInput before
            // AddDriveBaysToServerWireframe, which reads it.
            this.nextButton.Enabled = true;
            this.hasValidInput = true;
            this.AddDriveBaysToServerWireframe();
        }

        /// <summary>
        /// Adds the drive bays to server wireframe.
        /// </summary>
        private void AddDriveBaysToServerWireframe()
        {
            // The previous preview is removed first, so each call replaces it instead of adding
            // more bays: typing "1" then "12" leaves 12 preview bays, not 13.
            this.CleanupPage();

            // Normal mode passes the NewDriveBaySize value with horizontal orientation, while
            // advanced mode passes explicit X, Y and Z sizes from NewDriveBaySizeAdv. Both halves
            // repeat the same internal/external and stack/single choice.
            if (!((WireframeWizardForm)this.ParentForm).checkBoxAdvancedMode.Checked)
            {
                // ADD_NEW places a bay with no anchor. ParentChanged offers it only for an
                // internal bay when the wireframe has no bays besides the working ones.
                if (Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()) == DRIVE_BAY_OPERATION.ADD_NEW)
                {
                    if (this.hasValidInput && ((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                    {
                        // An external ADD_NEW request stops here with NotImplementedException,
                        // before anything is added.
                        throw new NotImplementedException("Can't ADD_NEW for external drive bays");
                    }

                    if (this.hasValidInput && !((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                    {
                        // For a stack, the count is parsed from the text box, which
                        // UpdateFormState has already checked with TryParse to be a whole number
                        // of at least 1. GetLastDriveBays with that count then takes the bays just
                        // appended as the working set, for example 4 bays for a four-drive stack.
                        if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                        {
                            // adding internal stack
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalStack(
                                int.Parse(this.numberOfDrivesTextBox.Text),
                                STACK_TYPE.STACKED_ROW);
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                    int.Parse(this.numberOfDrivesTextBox.Text));
                        }
                        else
                        {
                            // adding internal drivebay
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalDriveBay(
                                ((WireframeWizardForm)this.ParentForm).NewDriveBaySize,
                                DRIVE_BAY_ORIENTATION.HORIZONTAL);
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                        }

                        // Marks the working list as this page's, so CleanupPage removes it on the
                        // next rebuild or on Previous.
                        this.hasNewWorkingDriveBays = true;
                    }
                }
                else if (this.hasValidInput && ((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                {
                    // When a bay is selected it is passed as the anchor for the chosen position.
                    // Otherwise the overloads without an anchor are used, a case UpdateFormState
                    // lets through only for external bays.
                    if (((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay() != null)
                    {
                        if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                        {
                            // adding external stack
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalStack(
                                int.Parse(this.numberOfDrivesTextBox.Text),
                                STACK_TYPE.STACKED_ROW,
                                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                    int.Parse(this.numberOfDrivesTextBox.Text));
                        }
                        else
                        {
                            // adding external drivebay
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalDriveBay(
                                ((WireframeWizardForm)this.ParentForm).NewDriveBaySize,
                                DRIVE_BAY_ORIENTATION.HORIZONTAL,
                                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                        }
                    }
                    else
                    {
                        if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                        {
                            // adding external stack
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalStack(
                                int.Parse(this.numberOfDrivesTextBox.Text),
                                STACK_TYPE.STACKED_ROW,
                                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()));
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                    int.Parse(this.numberOfDrivesTextBox.Text));
                        }
                        else
                        {
                            // adding external drivebay
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalDriveBay(
                                ((WireframeWizardForm)this.ParentForm).NewDriveBaySize,
                                DRIVE_BAY_ORIENTATION.HORIZONTAL,
                                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()));
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                        }
                    }

                    this.hasNewWorkingDriveBays = true;
                }
                else if (this.hasValidInput && !((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                {
                    // Internal bays pass the selected bay as the anchor; UpdateFormState has
                    // already disabled this path when the wireframe has bays but none is selected.
                    if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                    {
                        // adding internal stack
                        ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalStack(
                            int.Parse(this.numberOfDrivesTextBox.Text),
                            STACK_TYPE.STACKED_ROW,
                            Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                        ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                int.Parse(this.numberOfDrivesTextBox.Text));
                    }
                    else
                    {
                        // adding internal drivebay
                        ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalDriveBay(
                            ((WireframeWizardForm)this.ParentForm).NewDriveBaySize,
                            DRIVE_BAY_ORIENTATION.HORIZONTAL,
                            Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                        ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                    }

                    this.hasNewWorkingDriveBays = true;
                }
            }
            else
            {
                // Same decision tree as normal mode, with every size taken from NewDriveBaySizeAdv
                // instead of the size value.
                if (Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()) == DRIVE_BAY_OPERATION.ADD_NEW)
                {
                    if (this.hasValidInput && ((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                    {
                        throw new NotImplementedException("Can't ADD_NEW for external drive bays");
                    }

                    if (this.hasValidInput && !((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                    {
                        if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                        {
                            // adding internal stack
                            Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalStack(
                                int.Parse(this.numberOfDrivesTextBox.Text),
                                STACK_TYPE.STACKED_ROW,
                                size.X,
                                size.Y,
                                size.Z);
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                    int.Parse(this.numberOfDrivesTextBox.Text));
                        }
                        else
                        {
                            // adding internal drivebay
                            Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalDriveBay(
                                size.X,
                                size.Y,
                                size.Z);
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                        }
                    }

                    this.hasNewWorkingDriveBays = true;
                }
                else
                {
                    if (this.hasValidInput && ((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                    {
                        // As in normal mode, the selected bay is the anchor when present;
                        // otherwise the anchorless overloads are used.
                        if (((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay() != null)
                        {
                            if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                            {
                                // adding external stack
                                Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalStack(
                                    int.Parse(this.numberOfDrivesTextBox.Text),
                                    STACK_TYPE.STACKED_ROW,
                                    Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay(),
                                    size.X, size.Y, size.Z);
                                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                        int.Parse(this.numberOfDrivesTextBox.Text));
                            }
                            else
                            {
                                // adding external drivebay
                                Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalDriveBay(
                                    size.X,
                                    size.Y,
                                    size.Z,
                                    Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                            }
                        }
                        else
                        {
                            if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                            {
                                // adding external stack
                                Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalStack(
                                    int.Parse(this.numberOfDrivesTextBox.Text),
                                    STACK_TYPE.STACKED_ROW,
                                    Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                    size.X, size.Y, size.Z);
                                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                        int.Parse(this.numberOfDrivesTextBox.Text));
                            }
                            else
                            {
                                // adding external drivebay
                                Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddExternalDriveBay(
                                    size.X,
                                    size.Y,
                                    size.Z,
                                    Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()));
                                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                            }
                        }
                    }
                    else if (this.hasValidInput && !((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal)
                    {
                        if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                        {
                            // adding internal stack
                            Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalStack(
                                int.Parse(this.numberOfDrivesTextBox.Text),
                                STACK_TYPE.STACKED_ROW,
                                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay(),
                                size.X, size.Y, size.Z);
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(
                                    int.Parse(this.numberOfDrivesTextBox.Text));
                        }
                        else
                        {
                            // adding internal drivebay
                            Point3d size = ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv;
                            ((WireframeWizardForm)this.ParentForm).ServerWireframe.AddInternalDriveBay(
                                size.X,
                                size.Y,
                                size.Z,
                                Enum<DRIVE_BAY_OPERATION>.GetEnum(this.positionComboBox.SelectedItem.ToString()),
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                            ((WireframeWizardForm)this.ParentForm).WorkingDriveBays =
                                ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetLastDriveBays(1);
                        }
                    }

                    this.hasNewWorkingDriveBays = true;
                }
            }

            // flag the working drivebays as being added
            foreach (DriveBay db in ((WireframeWizardForm)this.ParentForm).WorkingDriveBays)
            {
                // Each working bay is flagged IsAdding before RenderWireframeImage runs, so the
                // redraw already sees the flag.
                db.IsAdding = true;
            }

            ((WireframeWizardForm)this.ParentForm).RenderWireframeImage();

            // In advanced mode, the arrows control, taken from the form's AdvancedControls at the
            // ADVARROWS index, pivots on the box center of the first working bay.
            if (((WireframeWizardForm)this.ParentForm).checkBoxAdvancedMode.Checked)
            {
                ((WireframeAdvancedArrows)((WireframeWizardForm)this.ParentForm).AdvancedControls[(int)WizardAdvControl.ADVARROWS]).SetRotationPoint(((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Box.Center);
            }
        }

        /// <summary>
        /// Cleanups the page.
        /// </summary>
        private void CleanupPage()
        {
            // Only bays this page added are removed; a WorkingDriveBays list it did not build is
            // left alone. Each bay is removed from ServerWireframe, and the form then gets a new
            // empty list rather than a cleared one.
            if (this.hasNewWorkingDriveBays)
            {
                // remove working drivebays
                foreach (DriveBay db in ((WireframeWizardForm)this.ParentForm).WorkingDriveBays)
                {
                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.RemoveDriveBay(db);
                }

                // and clear them
                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays = new List<DriveBay>();
                this.hasNewWorkingDriveBays = false;
            }
        }

        /// <summary>
        /// Updates state when Parent is changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void WireframeAddDriveBayPage2_ParentChanged(object sender, System.EventArgs e)
        {
            // ParentChanged also fires when the page is removed from its parent; only the attach
            // case does any setup.
            if (this.Parent != null)
            {
                ((WireframeWizardForm)this.ParentForm).SetAdvancedControl((int)WizardAdvControl.ADVARROWS);

                WireframeWizardForm wizardForm = (WireframeWizardForm)this.ParentForm;

                // Both button handlers remove this handler before navigating, so each visit holds
                // one subscription.
                wizardForm.DriveBaySelectedEvent += this.HandleDriveBaySelectedEvent;

                // The designer's items are discarded and the list is rebuilt for the current bay
                // type. After Clear, SelectedIndex is -1, so the UpdateFormState call below
                // disables Next until a position is chosen.
                this.positionComboBox.Items.Clear();

                this.UpdateFormState();

                // Existing bays are counted without the working ones, because a preview left by
                // NextButton_Click is still in the wireframe when the page returns. Example: 5
                // bays with 2 preview bays gives 3, so positions relative to a bay are offered; 2
                // bays with 2 preview bays gives 0.
                if (((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal &&
                   ((WireframeWizardForm)this.ParentForm).ServerWireframe.DriveBays.Count -
                   ((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count > 0)
                {
                    // external
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_ABOVE));
                    // External bays get only above, left and right.
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_LEFT));
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_RIGHT));
                }
                else if (!((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal &&
                   ((WireframeWizardForm)this.ParentForm).ServerWireframe.DriveBays.Count -
                   ((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count > 0)
                {
                    // internal
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_ABOVE));
                    // Internal bays also get below, front and rear. The list is Sorted, so items
                    // show alphabetically, and every reader maps the text back through Enum
                    // GetEnum rather than by index.
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_LEFT));
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_RIGHT));
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_BELOW));
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_FRONT));
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_REAR));
                }
                else if (!((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal &&
                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.DriveBays.Count -
                    ((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count <= 0)
                {
                    // internal, no existing drive bays
                    this.positionComboBox.Items.Add(Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(Objects.DRIVE_BAY_OPERATION.ADD_NEW));

                    // ADD_NEW is the only choice, so it is selected at once. That raises
                    // SelectedIndexChanged and builds the preview without user input.
                    this.positionComboBox.SelectedIndex = 0;
                }
                else if (((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal &&
                   ((WireframeWizardForm)this.ParentForm).ServerWireframe.DriveBays.Count -
                   ((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count <= 0)
                {
                    // external, no existing drive bays
                    this.positionComboBox.Enabled = false;
                }

                // disable input textbox if adding a single drive bay
                if (((WireframeWizardForm)this.ParentForm).NewDriveBaySize == DRIVE_BAY_SIZE.SIZE_MULTI)
                {
                    // The count box and its label show only for SIZE_MULTI, matching
                    // UpdateFormState, which reads the text only for that size.
                    this.numberOfDrivesTextBox.Enabled = true;
                    this.numberOfDrivesTextBox.Visible = true;
                    this.labelNumberOfDrives.Visible = true;
                }
                else
                {
                    // For a single bay the box is hidden and disabled, and any text left in it is
                    // ignored.
                    this.numberOfDrivesTextBox.Enabled = false;
                    this.numberOfDrivesTextBox.Visible = false;
                    this.labelNumberOfDrives.Visible = false;
                }

                // Restores a choice remembered from NextButton_Click when the user returns from a
                // later page; ADD_NEW has no anchor to restore.
                if (this.selectedDriveBay != null && this.selectedDriveBayOperation != DRIVE_BAY_OPERATION.ADD_NEW)
                {
                    ((WireframeWizardForm)this.ParentForm).ServerWireframe.ClearSelection();
                    // The bay is marked selected after ClearSelection and before the position is
                    // set below. Setting SelectedItem raises SelectedIndexChanged, which rebuilds
                    // the preview from the current selection.
                    this.selectedDriveBay.IsSelected = true;

                    // Lookup is by description text, matching how the items were added.
                    this.positionComboBox.SelectedItem = Enum<Objects.DRIVE_BAY_OPERATION>.GetDescription(
                        this.selectedDriveBayOperation);

                    ((WireframeWizardForm)this.ParentForm).RenderWireframeImage();
                }
            }
        }

        #endregion // methods to handle input

        /// <summary>
        /// Handles the SelectedIndexChanged event of the positionComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void PositionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each position change revalidates and rebuilds the preview at the new position.
            this.UpdateFormState();
        }

        /// <summary>
        /// Handles the TextChanged event of the numberOfDrivesTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void NumberOfDrivesTextBox_TextChanged(object sender, EventArgs e)
        {
            // Each edit is checked again. Text that is not a positive count disables Next and
            // leaves the last preview in place.
            this.UpdateFormState();
        }

        #endregion // methods to refresh form state

        #endregion // methods
    }
}
