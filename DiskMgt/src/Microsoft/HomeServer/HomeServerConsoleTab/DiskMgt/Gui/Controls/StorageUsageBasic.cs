/*
 * A user control that shows a disk or storage pool's usage as an icon, a title, a stacked usage
 * bar and capacity and free-space labels. The Disks setter does all the work: it totals capacity,
 * used and Vss figures from the given disks, picks the disk or pool thresholds, and copies the
 * totals into the bar and labels. The four threshold properties only store values, so they must be
 * set before Disks is assigned to affect the bar. Icon and Title can be set directly, but a later
 * Disks assignment with one or more disks replaces them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Helper;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// StorageUsageBasic is the basic version of StorageUsage,
    /// it is meant to be a more simplified version for a less
    /// technical home server environment.
    /// </summary>
    public class StorageUsageBasic : UserControl, IStorageUsage
    {
        private IContainer components;
        private DesignerLineBox DiskTitle;
        private PictureBox DiskIcon;
        private RoundedStackedBar StorageUsageBar;
        private Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel LabelCapacity;
        private Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel LabelCapacityDesc;
        private Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel LabelFree;
        private Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel LabelFreeDesc;



        /// <summary>
        /// These percentages are read only inside the Disks setter, so changing one afterwards does
        /// not update the bar until Disks is assigned again.
        /// </summary>
        private int warningThresholdPercentagePool;
        private int criticalThresholdPercentagePool;
        private int warningThresholdPercentageDisk;
        private int criticalThresholdPercentageDisk;


        /// <summary>
        /// Defaults put warning at 75 and critical at 90 percent for both a single disk and the
        /// pool; these match the bar's designer values until Disks is set.
        /// </summary>
        public StorageUsageBasic()
        {
            // These run before InitializeComponent, which is fine because the threshold setters
            // touch only fields and no child controls.
            this.WarningThresholdPercentagePool = Constants.StoragePoolWarningThreshold;
            this.CriticalThresholdPercentagePool = Constants.StoragePoolCriticalThreshold;

            this.WarningThresholdPercentageDisk = Constants.DiskWarningThreshold;
            this.CriticalThresholdPercentageDisk = Constants.DiskCriticalThreshold;

            // Builds every child control; DiskIcon, DiskTitle, the bar and the labels are null
            // until this returns.
            this.InitializeComponent();

            // Description texts are set after InitializeComponent because the labels do not exist
            // before it runs.
            this.LabelCapacityDesc.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.CapacityLabel;
            this.LabelFreeDesc.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.FreeLabel;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageUsageBasic));
            this.DiskIcon = new System.Windows.Forms.PictureBox();
            this.LabelCapacity = new Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel();
            this.LabelCapacityDesc = new Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel();
            this.LabelFree = new Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel();
            this.LabelFreeDesc = new Microsoft.HomeServer.Controls.WizardPageGrayedFieldLabel();
            this.StorageUsageBar = new Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls.RoundedStackedBar();
            this.DiskTitle = new Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls.DesignerLineBox();
            ((System.ComponentModel.ISupportInitialize)(this.DiskIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // DiskIcon
            // 
            this.DiskIcon.AccessibleDescription = null;
            this.DiskIcon.AccessibleName = null;
            resources.ApplyResources(this.DiskIcon, "DiskIcon");
            this.DiskIcon.BackgroundImage = null;
            this.DiskIcon.Font = null;
            this.DiskIcon.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database_gear;
            this.DiskIcon.ImageLocation = null;
            this.DiskIcon.InitialImage = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database;
            this.DiskIcon.Name = "DiskIcon";
            this.DiskIcon.TabStop = false;
            // 
            // LabelCapacity
            // 
            this.LabelCapacity.AccessibleDescription = null;
            this.LabelCapacity.AccessibleName = null;
            resources.ApplyResources(this.LabelCapacity, "LabelCapacity");
            this.LabelCapacity.BackColor = System.Drawing.Color.Transparent;
            this.LabelCapacity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.LabelCapacity.Name = "LabelCapacity";
            // 
            // LabelCapacityDesc
            // 
            this.LabelCapacityDesc.AccessibleDescription = null;
            this.LabelCapacityDesc.AccessibleName = null;
            resources.ApplyResources(this.LabelCapacityDesc, "LabelCapacityDesc");
            this.LabelCapacityDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelCapacityDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.LabelCapacityDesc.Name = "LabelCapacityDesc";
            // 
            // LabelFree
            // 
            this.LabelFree.AccessibleDescription = null;
            this.LabelFree.AccessibleName = null;
            resources.ApplyResources(this.LabelFree, "LabelFree");
            this.LabelFree.BackColor = System.Drawing.Color.Transparent;
            this.LabelFree.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.LabelFree.Name = "LabelFree";
            // 
            // LabelFreeDesc
            // 
            this.LabelFreeDesc.AccessibleDescription = null;
            this.LabelFreeDesc.AccessibleName = null;
            resources.ApplyResources(this.LabelFreeDesc, "LabelFreeDesc");
            this.LabelFreeDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelFreeDesc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.LabelFreeDesc.Name = "LabelFreeDesc";
            // 
            // StorageUsageBar
            // 
            this.StorageUsageBar.AccessibleDescription = null;
            this.StorageUsageBar.AccessibleName = null;
            resources.ApplyResources(this.StorageUsageBar, "StorageUsageBar");
            this.StorageUsageBar.BackColor = System.Drawing.Color.White;
            this.StorageUsageBar.BackgroundImage = null;
            this.StorageUsageBar.BorderRadius = 15;
            this.StorageUsageBar.Capacity = 0F;
            this.StorageUsageBar.ColorBorder = System.Drawing.Color.Gray;
            this.StorageUsageBar.ColorCritical = System.Drawing.Color.Red;
            this.StorageUsageBar.ColorCriticalHighlight = System.Drawing.Color.LightSalmon;
            this.StorageUsageBar.ColorFill = System.Drawing.Color.White;
            this.StorageUsageBar.ColorNormal = System.Drawing.Color.Green;
            this.StorageUsageBar.ColorNormalHighlight = System.Drawing.Color.LightGreen;
            this.StorageUsageBar.ColorWarning = System.Drawing.Color.Orange;
            this.StorageUsageBar.ColorWarningHighlight = System.Drawing.Color.LightGoldenrodYellow;
            this.StorageUsageBar.CriticalThreshold = 90;
            this.StorageUsageBar.Font = null;
            this.StorageUsageBar.Name = "StorageUsageBar";
            this.StorageUsageBar.Used = 0F;
            this.StorageUsageBar.Vss = 0F;
            this.StorageUsageBar.WarningThreshold = 75;
            // 
            // DiskTitle
            // 
            this.DiskTitle.AccessibleDescription = null;
            this.DiskTitle.AccessibleName = null;
            resources.ApplyResources(this.DiskTitle, "DiskTitle");
            this.DiskTitle.AutoEllipsis = true;
            this.DiskTitle.BackgroundImage = null;
            this.DiskTitle.Font = null;
            this.DiskTitle.LineMargin = 2;
            this.DiskTitle.Name = "DiskTitle";
            this.DiskTitle.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            // 
            // StorageUsageBasic
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.LabelCapacity);
            this.Controls.Add(this.LabelCapacityDesc);
            this.Controls.Add(this.LabelFree);
            this.Controls.Add(this.LabelFreeDesc);
            this.Controls.Add(this.StorageUsageBar);
            this.Controls.Add(this.DiskIcon);
            this.Controls.Add(this.DiskTitle);
            this.Font = null;
            this.Name = "StorageUsageBasic";
            ((System.ComponentModel.ISupportInitialize)(this.DiskIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Public Properties

        [Category("Appearance")]
        [Browsable(true)]
        public Image Icon
        {
            // Reads straight from the picture box, so it reflects whatever Disks last assigned.
            get { return this.DiskIcon.Image; }
            set 
            { 
                DiskIcon.Image = value;

                // Invalidate asks for a repaint of this control so the new image shows.
                Invalidate(); 
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        public string Title
        {
            get { return this.DiskTitle.Title; }
            set 
            { 
                // A non-empty Disks assignment overwrites this title with the disk name or the
                // pool text.
                DiskTitle.Title = value;

                Invalidate(); 
            }
        }

        /// <summary>
        /// No range check is made; any int is stored and passed to the bar on the next Disks
        /// assignment.
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        public int WarningThresholdPercentagePool
        {
            get { return this.warningThresholdPercentagePool; }
            set
            {
                this.warningThresholdPercentagePool = value;
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public int CriticalThresholdPercentagePool
        {
            get { return this.criticalThresholdPercentagePool; }
            set
            {
                this.criticalThresholdPercentagePool = value;
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        public int WarningThresholdPercentageDisk
        {
            get { return this.warningThresholdPercentageDisk; }
            set
            {
                this.warningThresholdPercentageDisk = value;
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public int CriticalThresholdPercentageDisk
        {
            get { return this.criticalThresholdPercentageDisk; }
            set
            {
                this.criticalThresholdPercentageDisk = value;
            }
        }

        /// <summary>
        /// Write-only. One disk shows that disk's own figures, icon and trimmed name with the disk
        /// thresholds. Several disks show the pool sum with the pool thresholds.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<IDisk> Disks
        {
            // A null list throws on value.Count, since the setter reads it without a null check.
            set
            {
                // An empty list leaves all totals at zero and does not change icon, title or
                // thresholds, so the bar and labels show zero capacity and zero free.
                long capacity = 0;
                long used = 0;
                long vss = 0;

                //we're asked to show a single disk
                if (value.Count == 1)
                {
                    // A single disk's capacity is assigned rather than summed, so its figures are
                    // used as reported.
                    capacity = value[0].Capacity;
                    // Used is taken to include Vss here; it is split out further down.
                    used += value[0].Used;
                    vss += value[0].Vss;

                    // The icon comes from DiskHelper for this one disk, unlike the fixed pool
                    // image used for several disks.
                    DiskIcon.Image = DiskHelper.GetImage(value[0]);
                    // Trim drops leading and trailing spaces from the display name before it is
                    // shown.
                    DiskTitle.Title = value[0].NameDisplay.Trim();

                    this.StorageUsageBar.WarningThreshold = this.WarningThresholdPercentageDisk;
                    this.StorageUsageBar.CriticalThreshold = this.CriticalThresholdPercentageDisk;
                }
                //we're asked to show a storage pool
                else if (value.Count > 1)
                {
                    // Example: three disks of 500, 500 and 200 capacity, where the 200 one has
                    // another role, give a pool capacity of 1000. If no disk has a matching role,
                    // the totals stay zero but the pool icon and title are still set.
                    foreach (IDisk disk in value)
                    {
                        // Only pool and secondary disks are summed, so other roles in the list add
                        // nothing to the pool figures.
                        if (disk.Role == Microsoft.HomeServer.Controls.QSM.DiskRole.StoragePool || 
                            disk.Role == Microsoft.HomeServer.Controls.QSM.DiskRole.Secondary)
                        {
                            capacity += disk.Capacity;
                            used += disk.Used;
                            vss += disk.Vss;
                        }
                    }

                    // The pool always gets the fixed gear image and pool title, whatever disks are
                    // in the list.
                    DiskIcon.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database_gear;
                    DiskTitle.Title = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.StoragePool;

                    this.StorageUsageBar.WarningThreshold = this.WarningThresholdPercentagePool;
                    this.StorageUsageBar.CriticalThreshold = this.CriticalThresholdPercentagePool;
                }



                // Splits Vss out of used so the bar draws them as separate segments. Example: used
                // 600 and Vss 100 become used 500 and Vss 100.
                used = used - vss;

                // The bar is given the capacity, the used figure with Vss removed, and Vss as its
                // own segment, which together make up the stacked bar.
                this.StorageUsageBar.Capacity = capacity;
                this.StorageUsageBar.Used = used;
                this.StorageUsageBar.Vss = vss;

                // Capacity is shown as text from ByteFormatter, using the same byte total that the
                // bar receives.
                this.LabelCapacity.Text = ByteFormatter.GetFormattedString(capacity);
                // Free adds Vss back onto used, so it equals capacity minus the original used.
                // Example: capacity 1000, used 500, Vss 100 gives free 400.
                this.LabelFree.Text = ByteFormatter.GetFormattedString(capacity - (used + vss));



            }
        }

        #endregion

    }
}
