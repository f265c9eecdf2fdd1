/*
 * Builds the wizard's result page in code and, the first time the page is parented, runs the disk
 * operation through the owning DiskOperationForm. The form's Next and close are locked while the
 * call runs. Afterwards the page shows either an information icon with an operation-specific
 * message and the disk's new location, or a cross with the failure text and the exception message.
 * On both paths Next is renamed to Finish and enabled again, but Cancel is disabled only after
 * success.
 */
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.HomeServer.Common.Client;
    using Microsoft.HomeServer.Controls;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using JalraNo.DiskMgt.Common.Interface;
    using Component = JalraNo.DiskMgt.Common.Log.Component;

    /// <summary>
    /// Second wizard page. It is the one place where the wizard performs the add, remove or repair:
    /// when the page is shown it marks the disk through the form's ChangeDiskOperation, then shows
    /// the result and turns Next into Finish. Built in code, so it needs no resource file.
    /// </summary>
    public class DiskOperationStep1 : UserControl {
        /// <summary>
        /// The wizard form that owns the Next, Cancel and close controls this page switches, and
        /// that receives the ChangeDiskOperation call.
        /// </summary>
        private readonly DiskOperationForm _Parent;
        private readonly IDisk _Disk;
        private readonly DISK_WIZARD_OPERATION _Operation;
        private readonly PictureBox pictureBoxResult;
        private readonly WizardPageBoldLabel labelResult;
        private readonly NormalText labelResultDesc;
        /// <summary>
        /// Set on the first parenting, so the operation is never sent twice, even if the page is
        /// removed and added again.
        /// </summary>
        private bool performed;

        public DiskOperationStep1(DiskOperationForm parent, IDisk disk, DISK_WIZARD_OPERATION operation) {
            this._Parent = parent;
            this._Disk = disk;
            this._Operation = operation;

            this.pictureBoxResult = new PictureBox();
            this.labelResult = new WizardPageBoldLabel();
            this.labelResultDesc = new NormalText();
            base.SuspendLayout();

            this.pictureBoxResult.Location = new Point(20, 20);
            this.pictureBoxResult.Size = new Size(16, 16);
            this.pictureBoxResult.SizeMode = PictureBoxSizeMode.CenterImage;

            this.labelResult.AutoEllipsis = true;
            this.labelResult.BackColor = Color.Transparent;
            this.labelResult.Font = new Font(this.Font, FontStyle.Bold);
            this.labelResult.Location = new Point(45, 20);
            this.labelResult.Size = new Size(400, 30);

            this.labelResultDesc.BackColor = Color.Transparent;
            this.labelResultDesc.Location = new Point(45, 55);
            this.labelResultDesc.Size = new Size(400, 100);

            this.BackColor = Color.FromArgb(0xe7, 0xeb, 0xf7);
            base.Controls.Add(this.pictureBoxResult);
            base.Controls.Add(this.labelResult);
            base.Controls.Add(this.labelResultDesc);
            base.Name = "DiskOperationStep1";
            base.Size = new Size(470, 170);
            base.ParentChanged += new EventHandler(this.DiskOperationStep1_ParentChanged);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// The operation runs once, the first time the page is placed in the wizard; the
        /// constructor does nothing, because the form builds both pages at once.
        /// </summary>
        private void DiskOperationStep1_ParentChanged(object sender, EventArgs e) {
            // Removing the page from the wizard also raises ParentChanged, with a null parent.
            // That case, and any later re-parenting, returns here.
            if (base.Parent == null || this.performed) {
                return;
            }

            // Set before the call, so a failed attempt is not retried when the page is parented
            // again.
            this.performed = true;
            // Fits the page to the wizard's client area. The labels start 45 pixels from the left
            // and leave 20 on the right, hence Width - 65.
            this.Width = base.Parent.ClientSize.Width;
            this.labelResult.Width = this.Width - 65;
            this.labelResultDesc.Width = this.Width - 65;

            // Next is disabled and closing is blocked while the operation runs. Both paths below
            // allow closing again.
            this._Parent.DisableNext();
            this._Parent.PreventClose();
            try {
                // Any exception, whether from this call or from building the success text, goes to
                // the catch and shows the failure result.
                this._Parent.ChangeDiskOperation(this._Disk.QsmId, GetDiskOperation(this._Operation));

                this.pictureBoxResult.Image = Resources.information;
                switch (this._Operation) {
                    case DISK_WIZARD_OPERATION.ADD:
                        this.labelResult.Text = Resources.DiskOperationStep1AddSuccess;
                        break;
                    case DISK_WIZARD_OPERATION.REMOVE:
                        this.labelResult.Text = Resources.DiskOperationStep1RemoveSuccess;
                        break;
                    default:
                        this.labelResult.Text = Resources.DiskOperationStep1Success;
                        break;
                }

                // The disk's location now carries the operation marker, e.g. "Add (Disk Management)".
                this.labelResultDesc.Text = string.Format("{0}{1}{2}", this._Disk.NameDisplay, Environment.NewLine, this._Parent.GetDiskLocationText(this._Disk.QsmId));
                this._Parent.AllowClose();
                // The operation is done, so there is nothing left to cancel.
                this._Parent.DisableCancel();
            }
            catch (Exception ex) {
                Logger.Write(TraceLevel.Error, Component.DiskOperation, string.Format("Unable to change the disk operation. {0}", ex.Message));
                this.pictureBoxResult.Image = Resources.cross;
                this.labelResult.Text = Resources.DiskOperationStep1Failure;
                // The user sees the resource failure description followed by the exception
                // message. Unlike the success path, this path leaves Cancel as it was.
                this.labelResultDesc.Text = string.Format("{0}{1}{2}", Resources.DiskOperationStep1FailureDesc, Environment.NewLine, ex.Message);
                this._Parent.AllowClose();
            }

            // Reached after both success and failure, so the wizard always ends on a Finish
            // button.
            this._Parent.SetNextButtonName(Resources.Finish);
            this._Parent.EnableNext();
        }

        /// <summary>
        /// Maps the wizard choice onto the operation marker. ADD and REMOVE map directly, and every
        /// other value becomes REPAIR.
        /// </summary>
        private static DISK_OPERATION GetDiskOperation(DISK_WIZARD_OPERATION operation) {
            switch (operation) {
                case DISK_WIZARD_OPERATION.ADD:
                    return DISK_OPERATION.ADD;
                case DISK_WIZARD_OPERATION.REMOVE:
                    return DISK_OPERATION.REMOVE;
                default:
                    return DISK_OPERATION.REPAIR;
            }
        }
    }
}
