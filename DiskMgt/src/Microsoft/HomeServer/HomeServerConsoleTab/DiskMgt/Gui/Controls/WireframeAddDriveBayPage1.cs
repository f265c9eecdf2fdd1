/*
 * Shows one wizard page where the user picks a drive bay size from a combo box and, when the
 * server already has drive bays, whether the new bay is external. Every handler casts ParentForm
 * to WireframeWizardForm, so the page must be hosted by that form. ParentChanged tells the form to
 * use its advanced size control and sets up the external check box and the Next button. Load fills
 * the combo box. A pick enables Next and, in advanced mode, loads the size into the advanced
 * control. Next stores the choices on the form before moving on, and GetSize exposes the current
 * pick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    public class WireframeAddDriveBayPage1 : UserControl
    {
        private IContainer components;
        private QButton buttonPrevious;
        private QButton buttonNext;
        private NormalText labelDesc;
        private PropertyPageSectionLabel labelDriveBayType;
        private Line line2;
        private NormalComboBox driveBayTypeComboBox;
        private WizardPageFieldLabel labelType;
        private PropertyPageCheckBox checkBoxIsExternal;

        public WireframeAddDriveBayPage1()
        {
            InitializeComponent();

            // Set after InitializeComponent so ApplyResources there does not replace these texts.
            labelDesc.Text = Resources.WireframeAddPage1Desc;
            labelDriveBayType.Text = Resources.DriveBayType;
            labelType.Text = Resources.TypeLabel;
            checkBoxIsExternal.Text = Resources.ExternalDriveBay;
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            ((WireframeWizardForm)this.ParentForm).PreviousAddEditPage();
        }

        /// <summary>
        /// The values are stored before NextAddEditPage, so the following page can read them.
        /// NewDriveBaySizeAdv is written only in advanced mode; otherwise it keeps its earlier
        /// value.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            ((WireframeWizardForm)this.ParentForm).NewDriveBaySize = Enum<DRIVE_BAY_SIZE>.GetEnum(driveBayTypeComboBox.SelectedItem.ToString());
            if (((WireframeWizardForm)this.ParentForm).checkBoxAdvancedMode.Checked)
            {
                ((WireframeWizardForm)this.ParentForm).NewDriveBaySizeAdv = ((WireframeAdvancedSize)((WireframeWizardForm)this.ParentForm).AdvancedControls[(int)WizardAdvControl.ADVSIZE]).GetSize();
            }

            ((WireframeWizardForm)this.ParentForm).NewDriveBayIsExternal = checkBoxIsExternal.Checked;

            ((WireframeWizardForm)this.ParentForm).NextAddEditPage();
        }

        private void WireframeAddDriveBayPage1_ParentChanged(object sender, EventArgs e)
        {
            // ParentChanged also fires when the page is taken out of the wizard; ParentForm is
            // null then, so return before the casts below.
            if (this.Parent == null)
            {
                return;
            }

            ((WireframeWizardForm)this.ParentForm).SetAdvancedControl((int)WizardAdvControl.ADVSIZE);

            // No need to enable external if there are no other drive bays in the server.
            if (((WireframeWizardForm)this.ParentForm).ServerWireframe.DriveBays.Count > 0)
            {
                checkBoxIsExternal.Enabled = true;
                checkBoxIsExternal.Visible = true;
            }
            else
            {
                checkBoxIsExternal.Enabled = false;
                checkBoxIsExternal.Visible = false;
            }

            // Next stays disabled until a bay size is picked, so buttonNext_Click can read
            // SelectedItem without a null check.
            if (driveBayTypeComboBox.SelectedIndex < 0)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                buttonNext.Enabled = true;
            }
        }

        /// <summary>
        /// If ParentChanged runs before Load, the combo box is still empty, SelectedIndex is -1,
        /// and Next starts disabled.
        /// </summary>
        private void WireframeAddDriveBayPage1_Load(object sender, EventArgs e)
        {
            // The combo box is Sorted, so display order follows the description text, not the
            // order added; sizes are always mapped back by text through GetEnum, never by index.
            driveBayTypeComboBox.Items.Add(Enum<DRIVE_BAY_SIZE>.GetDescription(DRIVE_BAY_SIZE.SIZE_3_5));
            driveBayTypeComboBox.Items.Add(Enum<DRIVE_BAY_SIZE>.GetDescription(DRIVE_BAY_SIZE.SIZE_5_25));
            driveBayTypeComboBox.Items.Add(Enum<DRIVE_BAY_SIZE>.GetDescription(DRIVE_BAY_SIZE.SIZE_MULTI));
        }

        private void driveBayTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list is DropDownList style, so any selection is one of the three descriptions
            // and can be mapped back by GetEnum.
            this.buttonNext.Enabled = true;

            // In advanced mode, picking a type also loads that type's size into the advanced
            // control, which the user may then change.
            if (((WireframeWizardForm)this.ParentForm).checkBoxAdvancedMode.Checked)
            {
                ((WireframeAdvancedSize)((WireframeWizardForm)this.ParentForm).AdvancedControls[(int)WizardAdvControl.ADVSIZE]).SetSize(Enum<DRIVE_BAY_SIZE>.GetEnum(driveBayTypeComboBox.SelectedItem.ToString()));
            }
        }

        /// <summary>
        /// Returns SIZE_MULTI when no type has been picked yet.
        /// </summary>
        public DRIVE_BAY_SIZE GetSize()
        {
            if (driveBayTypeComboBox.SelectedIndex < 0)
                return DRIVE_BAY_SIZE.SIZE_MULTI;
            // If the user picks the description of SIZE_5_25, the text is mapped back through
            // GetEnum and SIZE_5_25 is returned.
            return Enum<DRIVE_BAY_SIZE>.GetEnum(driveBayTypeComboBox.SelectedItem.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; base.Dispose disposes the child
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ApplyResources loads each control's localized layout and text from the resource file,
        /// and the constructor then overrides some texts. The event handlers are attached as the
        /// last steps, and ResumeLayout(false) followed by PerformLayout lays out all children once
        /// after they have been added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WireframeAddDriveBayPage1));
            this.buttonPrevious = new QButton();
            this.buttonNext = new QButton();
            this.labelDesc = new NormalText();
            this.labelDriveBayType = new PropertyPageSectionLabel();
            this.line2 = new Line();
            this.driveBayTypeComboBox = new NormalComboBox();
            this.labelType = new WizardPageFieldLabel();
            this.checkBoxIsExternal = new PropertyPageCheckBox();
            this.SuspendLayout();
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.AccessibleDescription = null;
            this.buttonPrevious.AccessibleName = null;
            resources.ApplyResources(this.buttonPrevious, "previousButton");
            this.buttonPrevious.BackColor = Color.Transparent;
            this.buttonPrevious.BackgroundImage = null;
            this.buttonPrevious.DisabledForeColor = Color.FromArgb(153, 153, 153);
            this.buttonPrevious.FlatAppearance.BorderSize = 0;
            this.buttonPrevious.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.buttonPrevious.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.buttonPrevious.ForeColor = Color.FromArgb(0, 0, 0);
            this.buttonPrevious.IsHovered = false;
            this.buttonPrevious.IsPressed = false;
            this.buttonPrevious.Margins = 0;
            this.buttonPrevious.MaximumSize = new Size(21, 21);
            this.buttonPrevious.MinimumSize = new Size(21, 21);
            this.buttonPrevious.Name = "previousButton";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.AccessibleDescription = null;
            this.buttonNext.AccessibleName = null;
            resources.ApplyResources(this.buttonNext, "nextButton");
            this.buttonNext.BackColor = Color.Transparent;
            this.buttonNext.BackgroundImage = null;
            this.buttonNext.DisabledForeColor = Color.FromArgb(153, 153, 153);
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.buttonNext.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.buttonNext.ForeColor = Color.FromArgb(0, 0, 0);
            this.buttonNext.IsHovered = false;
            this.buttonNext.IsPressed = false;
            this.buttonNext.Margins = 0;
            this.buttonNext.MaximumSize = new Size(21, 21);
            this.buttonNext.MinimumSize = new Size(21, 21);
            this.buttonNext.Name = "nextButton";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // labelDesc
            // 
            this.labelDesc.AccessibleDescription = null;
            this.labelDesc.AccessibleName = null;
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.BackColor = Color.Transparent;
            this.labelDesc.ForeColor = Color.FromArgb(34, 84, 148);
            this.labelDesc.Name = "labelDesc";
            // 
            // labelDriveBayType
            // 
            this.labelDriveBayType.AccessibleDescription = null;
            this.labelDriveBayType.AccessibleName = null;
            resources.ApplyResources(this.labelDriveBayType, "labelDriveBayType");
            this.labelDriveBayType.BackColor = Color.Transparent;
            this.labelDriveBayType.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelDriveBayType.Name = "labelDriveBayType";
            // 
            // line2
            // 
            this.line2.AccessibleDescription = null;
            this.line2.AccessibleName = null;
            resources.ApplyResources(this.line2, "line2");
            this.line2.BackColor = Color.FromArgb(190, 213, 232);
            this.line2.BackgroundImage = null;
            this.line2.Color = Color.FromArgb(190, 213, 232);
            this.line2.Font = null;
            this.line2.Name = "line2";
            // 
            // driveBayTypeComboBox
            // 
            this.driveBayTypeComboBox.AccessibleDescription = null;
            this.driveBayTypeComboBox.AccessibleName = null;
            resources.ApplyResources(this.driveBayTypeComboBox, "driveBayTypeComboBox");
            this.driveBayTypeComboBox.BackgroundImage = null;
            this.driveBayTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.driveBayTypeComboBox.ForeColor = Color.FromArgb(38, 38, 38);
            this.driveBayTypeComboBox.FormattingEnabled = true;
            this.driveBayTypeComboBox.Name = "driveBayTypeComboBox";
            this.driveBayTypeComboBox.Sorted = true;
            this.driveBayTypeComboBox.SelectedIndexChanged += new EventHandler(this.driveBayTypeComboBox_SelectedIndexChanged);
            // 
            // labelType
            // 
            this.labelType.AccessibleDescription = null;
            this.labelType.AccessibleName = null;
            resources.ApplyResources(this.labelType, "labelType");
            this.labelType.BackColor = Color.Transparent;
            this.labelType.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelType.Name = "labelType";
            this.labelType.UseMnemonic = false;
            // 
            // checkBoxIsExternal
            // 
            this.checkBoxIsExternal.AccessibleDescription = null;
            this.checkBoxIsExternal.AccessibleName = null;
            resources.ApplyResources(this.checkBoxIsExternal, "checkBoxIsExternal");
            this.checkBoxIsExternal.BackColor = Color.Transparent;
            this.checkBoxIsExternal.BackgroundImage = null;
            this.checkBoxIsExternal.FlatAppearance.BorderSize = 0;
            this.checkBoxIsExternal.ForeColor = Color.FromArgb(17, 42, 74);
            this.checkBoxIsExternal.Name = "checkBoxIsExternal";
            this.checkBoxIsExternal.UseVisualStyleBackColor = true;
            // 
            // WireframeAddDriveBayPage1
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.checkBoxIsExternal);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.driveBayTypeComboBox);
            this.Controls.Add(this.labelDriveBayType);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonPrevious);
            this.Font = null;
            this.Name = "WireframeAddDriveBayPage1";
            this.Load += new EventHandler(this.WireframeAddDriveBayPage1_Load);
            this.ParentChanged += new EventHandler(this.WireframeAddDriveBayPage1_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
