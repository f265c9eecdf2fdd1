/*
 * The first page of a drive bay wizard hosted in a WireframeWizardForm, where the user chooses to
 * add a new bay or to edit or remove the selected one. Attaching the page to a parent resets the
 * form's working bay list, allows selection changes, subscribes to the form's
 * DriveBaySelectedEvent, enables OK and advanced mode, and sets the choices from the current
 * selection. Next undoes the subscription and those enables, records the operation on the form and
 * asks it to change page. Every handler casts ParentForm, so the page works only inside that form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    public class WireframeAddDriveBayPage0 : UserControl {

        private IContainer components;
        private PropertyPageSectionLabel labelTitle;
        private Line line2;
        private NormalText labelDesc;
        private QButton nextButton;
        private QButton previousButton;
        private QRadioButton radioEditSelectedDriveBay;
        private QRadioButton radioAddNewDriveBay;
        private QRadioButton radioRemoveSelectedDriveBay;

        public WireframeAddDriveBayPage0() {
            this.InitializeComponent();

            this.labelDesc.Text = Resources.WireframeAddPage0Desc;
            this.labelTitle.Text = Resources.WireframeAddPage0Title;
            this.radioAddNewDriveBay.Text = Resources.AddNewDriveBay;
            this.radioEditSelectedDriveBay.Text = Resources.EditSelectedDriveBay;
            this.radioRemoveSelectedDriveBay.Text = Resources.RemoveSelectedDriveBay;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WireframeAddDriveBayPage0));
            this.labelTitle = new PropertyPageSectionLabel();
            this.line2 = new Line();
            this.labelDesc = new NormalText();
            this.nextButton = new QButton();
            this.previousButton = new QButton();
            this.radioEditSelectedDriveBay = new QRadioButton();
            this.radioAddNewDriveBay = new QRadioButton();
            this.radioRemoveSelectedDriveBay = new QRadioButton();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AccessibleDescription = null;
            this.labelTitle.AccessibleName = null;
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.BackColor = Color.Transparent;
            this.labelTitle.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelTitle.Name = "labelTitle";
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
            // labelDesc
            // 
            this.labelDesc.AccessibleDescription = null;
            this.labelDesc.AccessibleName = null;
            resources.ApplyResources(this.labelDesc, "labelDesc");
            this.labelDesc.BackColor = Color.Transparent;
            this.labelDesc.ForeColor = Color.FromArgb(34, 84, 148);
            this.labelDesc.Name = "labelDesc";
            // 
            // nextButton
            // 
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
            this.nextButton.Click += new EventHandler(this.nextButton_Click);
            // 
            // previousButton
            // 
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
            this.previousButton.Click += new EventHandler(this.previousButton_Click);
            // 
            // radioEditSelectedDriveBay
            // 
            this.radioEditSelectedDriveBay.AccessibleDescription = null;
            this.radioEditSelectedDriveBay.AccessibleName = null;
            resources.ApplyResources(this.radioEditSelectedDriveBay, "radioEditSelectedDriveBay");
            this.radioEditSelectedDriveBay.BackColor = Color.Transparent;
            this.radioEditSelectedDriveBay.BackgroundImage = null;
            this.radioEditSelectedDriveBay.ForeColor = Color.FromArgb(17, 42, 74);
            this.radioEditSelectedDriveBay.Name = "radioEditSelectedDriveBay";
            this.radioEditSelectedDriveBay.UseVisualStyleBackColor = true;
            // 
            // radioAddNewDriveBay
            // 
            this.radioAddNewDriveBay.AccessibleDescription = null;
            this.radioAddNewDriveBay.AccessibleName = null;
            resources.ApplyResources(this.radioAddNewDriveBay, "radioAddNewDriveBay");
            this.radioAddNewDriveBay.BackColor = Color.Transparent;
            this.radioAddNewDriveBay.BackgroundImage = null;
            this.radioAddNewDriveBay.Checked = true;
            this.radioAddNewDriveBay.ForeColor = Color.FromArgb(17, 42, 74);
            this.radioAddNewDriveBay.Name = "radioAddNewDriveBay";
            this.radioAddNewDriveBay.TabStop = true;
            this.radioAddNewDriveBay.UseVisualStyleBackColor = true;
            // 
            // radioRemoveSelectedDriveBay
            // 
            this.radioRemoveSelectedDriveBay.AccessibleDescription = null;
            this.radioRemoveSelectedDriveBay.AccessibleName = null;
            resources.ApplyResources(this.radioRemoveSelectedDriveBay, "radioRemoveSelectedDriveBay");
            this.radioRemoveSelectedDriveBay.BackColor = Color.Transparent;
            this.radioRemoveSelectedDriveBay.BackgroundImage = null;
            this.radioRemoveSelectedDriveBay.ForeColor = Color.FromArgb(17, 42, 74);
            this.radioRemoveSelectedDriveBay.Name = "radioRemoveSelectedDriveBay";
            this.radioRemoveSelectedDriveBay.UseVisualStyleBackColor = true;
            // 
            // WireframeAddDriveBayPage0
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.radioRemoveSelectedDriveBay);
            this.Controls.Add(this.radioAddNewDriveBay);
            this.Controls.Add(this.radioEditSelectedDriveBay);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.line2);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.previousButton);
            this.Font = null;
            this.Name = "WireframeAddDriveBayPage0";
            this.Load += new EventHandler(this.WireframeAddDriveBayPage0_Load);
            this.ParentChanged += new EventHandler(this.WireframeAddDriveBayPage0_ParentChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Public so the form's event can call it; it runs from attach until Next unsubscribes, so
        /// selection changes keep the choices in line with the wireframe.
        /// </summary>
        public void HandleDriveBaySelectedEvent(object sender, EventArgs e) {
            this.SetRadioButtonStates();
        }

        private void previousButton_Click(object sender, EventArgs e) {
            ((WireframeWizardForm)this.ParentForm).PreviousAddEditPage();
        }

        /// <summary>
        /// Unsubscribe first, so selection changes made on later pages no longer reset this page's
        /// radio buttons.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e) {
            ((WireframeWizardForm)this.ParentForm).DriveBaySelectedEvent -= this.HandleDriveBaySelectedEvent;
            ((WireframeWizardForm)this.ParentForm).buttonOK.Enabled = false;
            ((WireframeWizardForm)this.ParentForm).checkBoxAdvancedMode.Enabled = false;

            // Remove and edit lock the bay selection so the chosen bay stays fixed on the next
            // page; add leaves it open. For edit, the selected bay goes into WorkingDriveBays,
            // which attach reset to an empty list, so it holds just that bay.
            if (this.radioRemoveSelectedDriveBay.Checked) {
                ((WireframeWizardForm)this.ParentForm).Operation = WizardOperation.REMOVE;
                ((WireframeWizardForm)this.ParentForm).DriveBaySelectionChangePermitted = false;
                ((WireframeWizardForm)this.ParentForm).ChangeToRemovePage();
            }
            else if (this.radioAddNewDriveBay.Checked) {
                ((WireframeWizardForm)this.ParentForm).Operation = WizardOperation.ADD;
                ((WireframeWizardForm)this.ParentForm).DriveBaySelectionChangePermitted = true;
                ((WireframeWizardForm)this.ParentForm).NextAddEditPage();
            }
            else if (this.radioEditSelectedDriveBay.Checked) {
                ((WireframeWizardForm)this.ParentForm).Operation = WizardOperation.EDIT;
                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Add(((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay());
                ((WireframeWizardForm)this.ParentForm).DriveBaySelectionChangePermitted = false;
                ((WireframeWizardForm)this.ParentForm).ChangeToEditPage();
            }
        }

        /// <summary>
        /// This is the first page, so there is nowhere to go back to.
        /// </summary>
        private void WireframeAddDriveBayPage0_Load(object sender, EventArgs e) {
            this.previousButton.Enabled = false;
            this.previousButton.Visible = false;
        }

        /// <summary>
        /// With no bay selected, only add is enabled and checked. With a bay selected, add is
        /// disabled, edit is checked and remove is enabled but unchecked.
        /// </summary>
        private void SetRadioButtonStates() {
            if (((WireframeWizardForm)this.ParentForm).ServerWireframe.GetSelectedDriveBay() == null) {
                this.radioAddNewDriveBay.Enabled = true;
                this.radioAddNewDriveBay.Checked = true;
                this.radioEditSelectedDriveBay.Enabled = false;
                this.radioEditSelectedDriveBay.Checked = false;
                this.radioRemoveSelectedDriveBay.Enabled = false;
                this.radioRemoveSelectedDriveBay.Checked = false;
            }
            else {
                this.radioAddNewDriveBay.Enabled = false;
                this.radioAddNewDriveBay.Checked = false;
                this.radioEditSelectedDriveBay.Enabled = true;
                this.radioEditSelectedDriveBay.Checked = true;
                this.radioRemoveSelectedDriveBay.Enabled = true;
                this.radioRemoveSelectedDriveBay.Checked = false;
            }
        }

        /// <summary>
        /// ParentChanged also fires when the page is removed from its parent; the null check limits
        /// the setup to attaching.
        /// </summary>
        private void WireframeAddDriveBayPage0_ParentChanged(object sender, EventArgs e) {
            if (this.Parent != null) {
                ((WireframeWizardForm)this.ParentForm).SetAdvancedControl(-1);
                ((WireframeWizardForm)this.ParentForm).WorkingDriveBays = new List<DriveBay>();
                ((WireframeWizardForm)this.ParentForm).DriveBaySelectionChangePermitted = true;
                ((WireframeWizardForm)this.ParentForm).DriveBaySelectedEvent += this.HandleDriveBaySelectedEvent;
                ((WireframeWizardForm)this.ParentForm).buttonOK.Enabled = true;
                ((WireframeWizardForm)this.ParentForm).checkBoxAdvancedMode.Enabled = true;

                // Runs after the subscription so the first state matches the selection current at
                // attach.
                this.SetRadioButtonStates();
            }
        }
    }
}
