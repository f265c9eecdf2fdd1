/*
 * A two-page wizard dialog for a disk operation, whose title and icon depend on whether the
 * operation is ADD, REMOVE or REPAIR. The constructor builds both step pages and shows page 0. The
 * pages receive the form and call back into its public methods to set the title, toggle the
 * buttons and block closing. Next moves from page 0 to page 1, then closes the form with OK. The
 * closing handler honours the close block and can show an error dialog first, and Dispose frees
 * the page that is not currently shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls.QSM;
using Microsoft.HomeServer.SDK.Interop.v1;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms
{
    public class DiskOperationForm : Form
    {
        /// <summary>
        /// Raised only when Next is clicked on page 1 with the hide checkbox ticked, just before
        /// the form closes.
        /// </summary>
        public event HideDiskOperationWizard HideDiskOperationWizard;

        #region Private members
        private IContainer components;

        private InvisiblePanel PanelHeader;

        private Microsoft.HomeServer.Controls.WizardPageTitle labelWizardTitle;

        private QButton buttonNext;

        private QButton buttonPrevious;

        private QPanel PanelFooter;

        private WHSInfoClass whsInfo;

        private Microsoft.HomeServer.Controls.QSM.Disk diskQsm;

        private JalraNo.DiskMgt.Common.Interface.IDisk diskDrive;

        private readonly DISK_WIZARD_OPERATION wizardOperation;

        /// <summary>
        /// Both pages are created in the constructor, but only the one at numberStep is in Controls
        /// at any time.
        /// </summary>
        private readonly UserControl[] stepControls;

        /// <summary>
        /// Current page index, 0 or 1; Dispose finds the hidden page as 1 - numberStep, so other
        /// values would break it.
        /// </summary>
        private int numberStep;

        /// <summary>
        /// While true, FormClosing cancels every close, including the Cancel button and the Close
        /// call in Next_Click.
        /// </summary>
        private bool preventClose;

        private PropertyPageCheckBox CheckboxHideWizard;
        #endregion

        #region Public
        public string AddName = string.Empty;

		public Microsoft.HomeServer.Controls.QSM.PreviewDiskResult RemoveResult;

		/// <summary>
		/// When true at closing and closing is not blocked, ErrorDialog is shown modally, so it
		/// must be set beforehand.
		/// </summary>
		public bool RemoveErrorShowDetails;

		public Microsoft.HomeServer.Controls.QSMErrorDetailsDlg ErrorDialog;

		public bool RetryEnabled;

        public DiskOperationForm(DISK_WIZARD_OPERATION operation, IDisk diskDrive, Disk diskQsm)
        {
            InitializeComponent();


            buttonNext.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.Next;
            // This button acts as Cancel: InitializeComponent gives it DialogResult.Cancel and
            // makes it the form's CancelButton.
            buttonPrevious.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.Cancel;

            wizardOperation = operation;

            this.diskDrive = diskDrive;

            this.diskQsm = diskQsm;

            this.whsInfo = new WHSInfoClass();

            // The title comes from the operation's enum description; pages can replace it later
            // through SetTitleText.
            labelWizardTitle.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects.Enum<DISK_WIZARD_OPERATION>.GetDescription(operation);

            PanelHeader.BackgroundImage = CommonImages.WizardTopBannerImage;

            // Any other operation keeps the null icon set in InitializeComponent; ShowIcon is
            // false in either case.
            switch (this.wizardOperation)
            {
                case DISK_WIZARD_OPERATION.ADD:
                    this.Icon = Icon.FromHandle(new Bitmap(Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database_add).GetHicon());
                    break;
                case DISK_WIZARD_OPERATION.REMOVE:
                    this.Icon = Icon.FromHandle(new Bitmap(Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database_delete).GetHicon());
                    break;
                case DISK_WIZARD_OPERATION.REPAIR:
                    this.Icon = Icon.FromHandle(new Bitmap(Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database_error).GetHicon());
                    break;
            }

            stepControls = new UserControl[2];

            stepControls[0] = new DiskOperationStep0(this, diskDrive, diskQsm, wizardOperation);
            stepControls[1] = new DiskOperationStep1(this, diskDrive, wizardOperation);

            // Both pages sit at y = 85, below the header panel.
            stepControls[0].Location = new Point(0, 85);
            stepControls[1].Location = new Point(0, 85);

            numberStep = 0;

            // Only page 0 is added here; page 1 joins Controls through ChangeToPage.
            this.Controls.Add(stepControls[0]);
        }

        /// <summary>
        /// Changes the operations done on a disk
        /// </summary>
        public void ChangeDiskOperation(Guid qsmID, DISK_OPERATION operation)
        {
            ((DiskOperationStep0)stepControls[0]).ChangeDiskOperation(qsmID, operation);
        }

        /// <summary>
        /// Retrieves the name of the disks location on the servers hardware
        /// </summary>
        public string GetDiskLocationText(Guid qsmID)
        {
            // Both forwarding methods cast stepControls[0], which the constructor always makes a
            // DiskOperationStep0.
            return ((DiskOperationStep0)stepControls[0]).GetDiskLocationText(qsmID);
        }

        public void SetTitleText(string title)
        {
            labelWizardTitle.Text = title;
        }

        /// <summary>
        /// Enables the Next button
        /// </summary>
        public void EnableNext()
        {
            buttonNext.Enabled = true;
        }

        /// <summary>
        /// Disables the Next button
        /// </summary>
        public void DisableNext()
        {
            buttonNext.Enabled = false;
        }

        /// <summary>
        /// Enables and shows the Cancel button
        /// </summary>
        public void EnableCancel()
        {
            buttonPrevious.Enabled = true;
            buttonPrevious.Visible = true;
        }

        /// <summary>
        /// Disables and hides the Cancel button
        /// </summary>
        public void DisableCancel()
        {
            buttonPrevious.Enabled = false;
            buttonPrevious.Visible = false;
        }

        public void PreventClose()
        {
            // PreventClose leaves the Cancel button visible but disabled. AllowClose re-enables it
            // even if DisableCancel had disabled it.
            preventClose = true;
            buttonPrevious.Enabled = false;
        }
        public void AllowClose()
        {
            preventClose = false;
            buttonPrevious.Enabled = true;
        }

        public void SetNextButtonName(string name)
        {
            buttonNext.Text = name;
        }

        private void Next_Click(object sender, EventArgs e)
        {
            // Any step other than 0 or 1 makes Next do nothing.
            switch (numberStep)
            {
                /* Page 0 -> Next -> Page 1 */
                case 0:
                    {
                        ChangeToPage(1);

                        return;
                    }
                /* Page 1 -> Next -> Close */
                case 1:
                    {
                        if (CheckboxHideWizard.Checked && HideDiskOperationWizard != null)
                        {
                            HideDiskOperationWizard(this, new EventArgs());
                        }

                        // Setting DialogResult on a modal form already ends it; the explicit Close
                        // still runs through FormClosing.
                        DialogResult = DialogResult.OK;

                        Close();

                        break;
                    }
            }
        }

        public void ChangeToPage(int page)
        {
            // The page must be 0 or 1. ChangeToPage(numberStep) simply removes and re-adds the
            // same page.
            Controls.Remove(stepControls[numberStep]);

            numberStep = page;

            Controls.Add(stepControls[numberStep]);
        }

        private void DiskOperationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (preventClose)
            {
                e.Cancel = true;
            }
            else if (RemoveErrorShowDetails)
            {
                // This runs only when closing is allowed, so the error details appear right before
                // the wizard goes away.
                ErrorDialog.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Only the page in Controls is disposed by base.Dispose through the control tree.
            if (disposing)
            {
                // The page not shown is not among Controls, so base.Dispose would miss it.
                stepControls[1 - numberStep].Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Windows form code
        /// <summary>
        /// Layout is suspended while sizes, positions and texts are loaded from the form's
        /// resources, then resumed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskOperationForm));

            this.PanelHeader = new Microsoft.HomeServer.Common.Client.InvisiblePanel();
            this.labelWizardTitle = new Microsoft.HomeServer.Controls.WizardPageTitle();
            this.buttonNext = new Microsoft.HomeServer.Controls.QButton();
            this.buttonPrevious = new Microsoft.HomeServer.Controls.QButton();
            this.PanelFooter = new Microsoft.HomeServer.Controls.QPanel();
            this.CheckboxHideWizard = new Microsoft.HomeServer.Controls.PropertyPageCheckBox();

            this.PanelHeader.SuspendLayout();
            this.PanelFooter.SuspendLayout();
            this.SuspendLayout();

            // 
            // PanelHeader
            // 
            this.PanelHeader.AccessibleDescription = null;
            this.PanelHeader.AccessibleName = null;
            resources.ApplyResources(this.PanelHeader, "PanelHeader");
            this.PanelHeader.BackColor = System.Drawing.Color.Transparent;
            this.PanelHeader.BackgroundImage = null;
            this.PanelHeader.Controls.Add(this.labelWizardTitle);
            this.PanelHeader.Font = null;
            this.PanelHeader.Name = "PanelHeader";

            // 
            // labelWizardTitle
            // 
            this.labelWizardTitle.AccessibleDescription = null;
            this.labelWizardTitle.AccessibleName = null;
            resources.ApplyResources(this.labelWizardTitle, "labelWizardTitle");
            this.labelWizardTitle.AutoEllipsis = true;
            this.labelWizardTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelWizardTitle.ForeColor = System.Drawing.Color.White;
            this.labelWizardTitle.Name = "labelWizardTitle";

            // 
            // buttonNext
            // 
            this.buttonNext.AccessibleDescription = null;
            this.buttonNext.AccessibleName = null;
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.BackColor = System.Drawing.Color.Transparent;
            this.buttonNext.BackgroundImage = null;
            this.buttonNext.DisabledForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.buttonNext.FlatAppearance.BorderSize = 0;
            this.buttonNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonNext.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.buttonNext.IsHovered = false;
            this.buttonNext.IsPressed = false;
            this.buttonNext.Margins = 0;
            this.buttonNext.MaximumSize = new System.Drawing.Size(360, 21);
            this.buttonNext.MinimumSize = new System.Drawing.Size(72, 21);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.Next_Click);

            // 
            // buttonPrevious
            // 
            this.buttonPrevious.AccessibleDescription = null;
            this.buttonPrevious.AccessibleName = null;
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.BackColor = System.Drawing.Color.Transparent;
            this.buttonPrevious.BackgroundImage = null;
            this.buttonPrevious.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonPrevious.DisabledForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.buttonPrevious.FlatAppearance.BorderSize = 0;
            this.buttonPrevious.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonPrevious.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.buttonPrevious.IsHovered = false;
            this.buttonPrevious.IsPressed = false;
            this.buttonPrevious.Margins = 0;
            this.buttonPrevious.MaximumSize = new System.Drawing.Size(360, 21);
            this.buttonPrevious.MinimumSize = new System.Drawing.Size(72, 21);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.UseVisualStyleBackColor = true;

            // 
            // PanelFooter
            // 
            this.PanelFooter.AccessibleDescription = null;
            this.PanelFooter.AccessibleName = null;
            resources.ApplyResources(this.PanelFooter, "PanelFooter");
            this.PanelFooter.BackColor = System.Drawing.Color.WhiteSmoke;
            this.PanelFooter.BackgroundImage = null;
            this.PanelFooter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelFooter.Controls.Add(this.CheckboxHideWizard);
            this.PanelFooter.Controls.Add(this.buttonNext);
            this.PanelFooter.Controls.Add(this.buttonPrevious);
            this.PanelFooter.Font = null;
            this.PanelFooter.Name = "PanelFooter";

            // 
            // CheckboxHideWizard
            // 
            this.CheckboxHideWizard.AccessibleDescription = null;
            this.CheckboxHideWizard.AccessibleName = null;
            resources.ApplyResources(this.CheckboxHideWizard, "CheckboxHideWizard");
            this.CheckboxHideWizard.BackColor = System.Drawing.Color.Transparent;
            this.CheckboxHideWizard.BackgroundImage = null;
            this.CheckboxHideWizard.FlatAppearance.BorderSize = 0;
            this.CheckboxHideWizard.ForeColor = System.Drawing.Color.FromArgb(17, 42, 74);
            this.CheckboxHideWizard.Name = "CheckboxHideWizard";
            this.CheckboxHideWizard.UseVisualStyleBackColor = true;

            // 
            // DiskOperationForm
            // 
            this.AcceptButton = this.buttonNext;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(231, 235, 247);
            this.BackgroundImage = null;
            this.CancelButton = this.buttonPrevious;
            this.ControlBox = false;
            this.Controls.Add(this.PanelHeader);
            this.Controls.Add(this.PanelFooter);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiskOperationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiskOperationForm_FormClosing);

            this.PanelHeader.ResumeLayout(false);
            this.PanelFooter.ResumeLayout(false);
            this.PanelFooter.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
