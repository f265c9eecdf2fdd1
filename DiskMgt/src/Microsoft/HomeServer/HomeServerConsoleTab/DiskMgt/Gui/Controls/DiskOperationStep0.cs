/*
 * A wizard page that shows the chosen disk's name, location, capacity and status, with a
 * description and footer that depend on the operation. The constructor first builds the child
 * controls, then fills them from the two disk objects and localized resources. Hooking
 * ParentChanged lets the page call its owning form's EnableNext once it is placed in a container.
 * Two public helpers pass a QSM id straight to DiskHelper.
 */
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.HomeServer.Common.Client;
    using Microsoft.HomeServer.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using JalraNo.DiskMgt.Common.Helper;
    using JalraNo.DiskMgt.Common.Interface;

    /// <summary>
    /// First wizard page; it shows the selected disk and enables the wizard's Next button once it
    /// is attached.
    /// </summary>
    public class DiskOperationStep0 : UserControl {
        private IContainer components;
        private NormalText labelFooter;
        private WizardPageGrayedFieldLabel labelName;
        private WizardPageGrayedFieldLabel labelLocation;
        private WizardPageGrayedFieldLabel labelCapacity;
        private WizardPageGrayedFieldLabel labelStatus;
        private WizardPageGrayedFieldLabel labelDiskStatus;
        private WizardPageGrayedFieldLabel labelDiskCapacity;
        private WizardPageGrayedFieldLabel labelDiskLocation;
        private WizardPageGrayedFieldLabel labelDiskName;
        private WizardPageBoldLabel labelSelectedHardDisk;
        private PictureBox pictureBoxWarning;
        private NormalText LabelDesc;
        private RoundedPanel RoundedPanelHeader;
        /// <summary>
        /// Owning wizard form. The ParentChanged handler calls EnableNext on it, so it is set in
        /// the constructor before the page can be added to a container.
        /// </summary>
        private readonly DiskOperationForm _Parent;
        /// <summary>
        /// Holds the constructor's operation argument; the switch in the constructor reads the
        /// parameter, not this field.
        /// </summary>
        private readonly DISK_WIZARD_OPERATION _Operation;

        /// <summary>
        /// Both disk arguments are dereferenced right away, so neither may be null. The drive
        /// supplies name, capacity and location, and the QSM disk supplies only the status text.
        /// </summary>
        public DiskOperationStep0(DiskOperationForm parent, IDisk selectedDiskDrive, Microsoft.HomeServer.Controls.QSM.Disk selectedDiskQsm, DISK_WIZARD_OPERATION operation) {
            // This must run first: every label assigned below is created inside
            // InitializeComponent and is null until then.
            this.InitializeComponent();
            this._Parent = parent;
            this._Operation = operation;
            // These captions from the assembly's Resources replace any caption text that
            // InitializeComponent applied from the control's own resource file.
            this.labelSelectedHardDisk.Text = Resources.SelectedHardDisk;
            this.labelName.Text = Resources.NameLabel;
            this.labelLocation.Text = Resources.LocationLabel;
            this.labelCapacity.Text = Resources.CapacityLabel;
            this.labelStatus.Text = Resources.StatusLabel;
            this.labelDiskName.Text = selectedDiskDrive.NameDisplay;
            this.labelDiskStatus.Text = selectedDiskQsm.StatusText;
            // Capacity is converted to float before formatting, so very large byte counts lose
            // precision in the displayed text.
            this.labelDiskCapacity.Text = ByteFormatter.GetFormattedString(selectedDiskDrive.Capacity);

            // The location combines a localized Internal or External word with the drive's
            // interface. For an internal drive whose Interface is X, the text reads "<Internal
            // text> (X)".
            if (!selectedDiskDrive.IsExternal) {
                this.labelDiskLocation.Text = string.Format("{0} ({1})", Resources.Internal, selectedDiskDrive.Interface);
            }
            else {
                this.labelDiskLocation.Text = string.Format("{0} ({1})", Resources.External, selectedDiskDrive.Interface);
            }

            // Any operation other than ADD or REMOVE keeps the description and footer text applied
            // from the form resources in InitializeComponent.
            switch (operation) {
                case DISK_WIZARD_OPERATION.ADD:
                    this.LabelDesc.Text = Resources.DiskOperationStep0AddDesc;
                    this.labelFooter.Text = Resources.DiskRemove0Footer;
                    break;
                case DISK_WIZARD_OPERATION.REMOVE:
                    this.LabelDesc.Text = Resources.DiskOperationStep0RemoveDesc;
                    this.labelFooter.Text = Resources.DiskRemove0Footer;
                    break;
            }
        }

        /// <summary>
        /// Performs the operation on the disk: the location marker and the service's operation.
        /// </summary>
        public void ChangeDiskOperation(Guid qsmId, DISK_OPERATION operation) {
            // Passes the id and operation to DiskHelper unchanged; this page adds no checks, so
            // errors surface from the helper.
            DiskHelper.ChangeDiskOperation(qsmId, operation);
        }

        /// <summary>
        /// Returns whatever DiskHelper.GetComputerName yields for the QSM id, with no further
        /// formatting.
        /// </summary>
        public string GetDiskLocationText(Guid qsmId) {
            return DiskHelper.GetComputerName(qsmId);
        }

        /// <summary>
        /// The designer container is disposed only on an explicit dispose, when disposing is true,
        /// and not during finalization. The base call then lets UserControl release the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every child control and applies layout and text from the control's own resources
        /// through ComponentResourceManager. It nests LabelDesc and the picture box inside the
        /// rounded header panel. Layout stays suspended on the panel and the page until all
        /// controls are added, so they are laid out once at the end. BeginInit and EndInit bracket
        /// the picture box setup, and the method also subscribes the ParentChanged handler.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(DiskOperationStep0));
            this.labelFooter = new NormalText();
            this.labelName = new WizardPageGrayedFieldLabel();
            this.labelLocation = new WizardPageGrayedFieldLabel();
            this.labelCapacity = new WizardPageGrayedFieldLabel();
            this.labelStatus = new WizardPageGrayedFieldLabel();
            this.labelDiskStatus = new WizardPageGrayedFieldLabel();
            this.labelDiskCapacity = new WizardPageGrayedFieldLabel();
            this.labelDiskLocation = new WizardPageGrayedFieldLabel();
            this.labelDiskName = new WizardPageGrayedFieldLabel();
            this.labelSelectedHardDisk = new WizardPageBoldLabel();
            this.RoundedPanelHeader = new RoundedPanel();
            this.LabelDesc = new NormalText();
            this.pictureBoxWarning = new PictureBox();
            this.RoundedPanelHeader.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxWarning).BeginInit();
            base.SuspendLayout();

            this.labelFooter.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelFooter, "labelFooter");
            this.labelFooter.ForeColor = Color.Black;
            this.labelFooter.Name = "labelFooter";

            this.labelName.AutoEllipsis = true;
            this.labelName.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelName, "labelName");
            this.labelName.ForeColor = Color.Black;
            this.labelName.Name = "labelName";

            this.labelLocation.AutoEllipsis = true;
            this.labelLocation.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.ForeColor = Color.Black;
            this.labelLocation.Name = "labelLocation";

            this.labelCapacity.AutoEllipsis = true;
            this.labelCapacity.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelCapacity, "labelCapacity");
            this.labelCapacity.ForeColor = Color.Black;
            this.labelCapacity.Name = "labelCapacity";

            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.ForeColor = Color.Black;
            this.labelStatus.Name = "labelStatus";

            this.labelDiskStatus.AutoEllipsis = true;
            this.labelDiskStatus.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelDiskStatus, "labelDiskStatus");
            this.labelDiskStatus.ForeColor = Color.FromArgb(0x22, 0x54, 0x94);
            this.labelDiskStatus.Name = "labelDiskStatus";

            this.labelDiskCapacity.AutoEllipsis = true;
            this.labelDiskCapacity.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelDiskCapacity, "labelDiskCapacity");
            this.labelDiskCapacity.ForeColor = Color.FromArgb(0x22, 0x54, 0x94);
            this.labelDiskCapacity.Name = "labelDiskCapacity";

            this.labelDiskLocation.AutoEllipsis = true;
            this.labelDiskLocation.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelDiskLocation, "labelDiskLocation");
            this.labelDiskLocation.ForeColor = Color.FromArgb(0x22, 0x54, 0x94);
            this.labelDiskLocation.Name = "labelDiskLocation";

            this.labelDiskName.AutoEllipsis = true;
            this.labelDiskName.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelDiskName, "labelDiskName");
            this.labelDiskName.ForeColor = Color.FromArgb(0x22, 0x54, 0x94);
            this.labelDiskName.Name = "labelDiskName";

            this.labelSelectedHardDisk.BackColor = Color.Transparent;
            manager.ApplyResources(this.labelSelectedHardDisk, "labelSelectedHardDisk");
            this.labelSelectedHardDisk.ForeColor = Color.FromArgb(0x11, 0x2a, 0x4a);
            this.labelSelectedHardDisk.Name = "labelSelectedHardDisk";


            this.RoundedPanelHeader.BackColor = Color.FromArgb(0xe7, 0xeb, 0xf7);
            this.RoundedPanelHeader.BorderRadius = 20;
            this.RoundedPanelHeader.ColorBorder = Color.FromArgb(20, 70, 130);
            this.RoundedPanelHeader.ColorFill = Color.FromArgb(30, 100, 180);
            this.RoundedPanelHeader.Controls.Add(this.LabelDesc);
            this.RoundedPanelHeader.Controls.Add(this.pictureBoxWarning);
            manager.ApplyResources(this.RoundedPanelHeader, "RoundedPanelHeader");
            this.RoundedPanelHeader.Name = "RoundedPanelHeader";

            manager.ApplyResources(this.LabelDesc, "LabelDesc");
            this.LabelDesc.BackColor = Color.Transparent;
            this.LabelDesc.ForeColor = Color.White;
            this.LabelDesc.Name = "LabelDesc";

            this.pictureBoxWarning.BackColor = Color.FromArgb(0x1e, 100, 180);
            this.pictureBoxWarning.Image = Resources.applications_32;
            manager.ApplyResources(this.pictureBoxWarning, "pictureBoxWarning");
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.TabStop = false;



            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xe7, 0xeb, 0xf7);
            base.Controls.Add(this.RoundedPanelHeader);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.labelLocation);
            base.Controls.Add(this.labelCapacity);
            base.Controls.Add(this.labelStatus);
            base.Controls.Add(this.labelDiskStatus);
            base.Controls.Add(this.labelDiskCapacity);
            base.Controls.Add(this.labelDiskLocation);
            base.Controls.Add(this.labelDiskName);
            base.Controls.Add(this.labelSelectedHardDisk);
            base.Controls.Add(this.labelFooter);
            base.Name = "DiskOperationStep0";
            base.ParentChanged += new EventHandler(this.DiskOperationStep0_ParentChanged);
            this.RoundedPanelHeader.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxWarning).EndInit();
            base.ResumeLayout(false);


        }

        /// <summary>
        /// ParentChanged fires both when the page is placed in the wizard and when it is taken out,
        /// so Next is enabled only while there is a parent.
        /// </summary>
        private void DiskOperationStep0_ParentChanged(object sender, EventArgs e) {
            // When the page is removed, Parent is null and the Next button is left as it is rather
            // than disabled.
            if (base.Parent != null) {
                this._Parent.EnableNext();
            }
        }
    }
}
