/*
 * Builds the About dialog for the disk management console tab, showing product name, version,
 * credits and license details, and lets the user enter a license when none is shown or it is not
 * Full. Every constructor first runs InitializeComponent and fills in localized text; the
 * overloads then set ConsoleServices, and optionally Error, before assigning License. That order
 * matters because the License setter may call ShowLicenseControl, which reads both values when it
 * creates the entry control. The OK button then either just closes the dialog or raises
 * LicenseAcknowledged with the entered user name and key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.Extensibility;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Util;
using VelsaTra.Common.Licenses;
using VelsaTra.Common.Types;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms
{
    public class LicenseForm : Form
    {
        public LicenseForm()
        {
            InitializeComponent();

            // The form icon is made from a native icon handle created from the bitmap resource.
            Icon = Icon.FromHandle(new Bitmap(Resources.applications_16).GetHicon());
            Text = string.Format("{0} {1}", Resources.About, Resources.DiskManagement);

            // The version shown comes from the executing assembly, so it tracks the built assembly
            // version.
            labelProductNameAndVersion.Text = string.Format("{0} v{1}", Resources.DiskManagementForWindowsHomeServer, Assembly.GetExecutingAssembly().GetName().Version);
            linebox_about.Title = Resources.About;
            linebox_license.Title = Resources.License;
            labelCopyright.Text = Resources.Copyright;
            labelSomeImages.Text = Resources.SomeImagesCopyrightMicrosoftCorporation;
            labelIconsBy.Text = Resources.IconsByFamFamFam;
            linkHelp.Text = Resources.GetHelp;
            buttonOK.Text = Resources.OK;
        }

        public LicenseForm(VelsaTraFile license, IConsoleServices services)
            : this()
        {
            // Services are set before License so any entry control created by the setter receives
            // them.
            ConsoleServices = services;
            License = license;
        }

        public LicenseForm(VelsaTraFile license, IConsoleServices services, bool error)
            : this()
        {
            ConsoleServices = services;
            // Error must be set before License, since ShowLicenseControl passes it to the
            // LicenseEntryControl constructor.
            Error = error;
            License = license;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
            panelBackground = new QPanel();
            labelIconsBy = new WizardPageFieldLabel();
            labelSomeImages = new WizardPageFieldLabel();
            linebox_license = new DesignerLineBox();
            labelLicenseType = new WizardPageFieldLabel();
            labelLicensedTo = new WizardPageFieldLabel();
            linkHelp = new LinkLabel();
            labelCopyright = new WizardPageFieldLabel();
            labelProductNameAndVersion = new WizardPageFieldLabel();
            icon3 = new PictureBox();
            linebox_about = new DesignerLineBox();
            buttonOK = new QButton();
            panelBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icon3)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBackground
            // 
            resources.ApplyResources(this.panelBackground, "PanelBackground");
            this.panelBackground.BackColor = Color.White;
            this.panelBackground.BorderStyle = BorderStyle.FixedSingle;
            this.panelBackground.Controls.Add(this.labelIconsBy);
            this.panelBackground.Controls.Add(this.labelSomeImages);
            this.panelBackground.Controls.Add(this.linebox_license);
            this.panelBackground.Controls.Add(this.labelLicenseType);
            this.panelBackground.Controls.Add(this.labelLicensedTo);
            this.panelBackground.Controls.Add(this.linkHelp);
            this.panelBackground.Controls.Add(this.labelCopyright);
            this.panelBackground.Controls.Add(this.labelProductNameAndVersion);
            this.panelBackground.Controls.Add(this.icon3);
            this.panelBackground.Controls.Add(this.linebox_about);
            this.panelBackground.Controls.Add(this.buttonOK);
            this.panelBackground.Name = "PanelBackground";
            // 
            // labelIconsBy
            // 
            resources.ApplyResources(this.labelIconsBy, "LabelIconsBy");
            this.labelIconsBy.BackColor = Color.Transparent;
            this.labelIconsBy.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelIconsBy.Name = "LabelIconsBy";
            this.labelIconsBy.UseMnemonic = false;
            // 
            // labelSomeImages
            // 
            resources.ApplyResources(this.labelSomeImages, "LabelSomeImages");
            this.labelSomeImages.BackColor = Color.Transparent;
            this.labelSomeImages.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelSomeImages.Name = "LabelSomeImages";
            this.labelSomeImages.UseMnemonic = false;
            // 
            // linebox_license
            // 
            resources.ApplyResources(this.linebox_license, "LineBoxLicense");
            this.linebox_license.AutoEllipsis = true;
            this.linebox_license.LineMargin = ((int)(5));
            this.linebox_license.Name = "LineBoxLicense";
            this.linebox_license.TitleColor = Color.FromArgb(17, 42, 74);
            // 
            // labelLicenseType
            // 
            resources.ApplyResources(this.labelLicenseType, "LabelLicenseType");
            this.labelLicenseType.BackColor = Color.Transparent;
            this.labelLicenseType.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelLicenseType.Name = "LabelLicenseType";
            this.labelLicenseType.UseMnemonic = false;
            // 
            // labelLicensedTo
            // 
            resources.ApplyResources(this.labelLicensedTo, "LabelLicensedTo");
            this.labelLicensedTo.BackColor = Color.Transparent;
            this.labelLicensedTo.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelLicensedTo.Name = "LabelLicensedTo";
            this.labelLicensedTo.UseMnemonic = false;
            // 
            // linkHelp
            // 
            this.linkHelp.ActiveLinkColor = Color.FromArgb(0, 51, 204);
            resources.ApplyResources(this.linkHelp, "LinkHelp");
            this.linkHelp.Cursor = Cursors.Hand;
            this.linkHelp.DisabledLinkColor = Color.FromArgb(153, 153, 153);
            this.linkHelp.ForeColor = Color.FromArgb(27, 86, 204);
            this.linkHelp.LinkBehavior = LinkBehavior.HoverUnderline;
            this.linkHelp.LinkColor = Color.FromArgb(0, 51, 204);
            this.linkHelp.Name = "LinkHelp";
            this.linkHelp.TabStop = true;
            this.linkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "LabelCopyright");
            this.labelCopyright.BackColor = Color.Transparent;
            this.labelCopyright.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelCopyright.Name = "LabelCopyright";
            this.labelCopyright.UseMnemonic = false;
            // 
            // labelProductNameAndVersion
            // 
            resources.ApplyResources(this.labelProductNameAndVersion, "LabelProductNameAndVersion");
            this.labelProductNameAndVersion.BackColor = Color.Transparent;
            this.labelProductNameAndVersion.ForeColor = Color.FromArgb(17, 42, 74);
            this.labelProductNameAndVersion.Name = "LabelProductNameAndVersion";
            this.labelProductNameAndVersion.UseMnemonic = false;
            // 
            // icon3
            // 
            resources.ApplyResources(this.icon3, "icon3");
            this.icon3.Image = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.world_link;
            this.icon3.Name = "icon3";
            this.icon3.TabStop = false;
            // 
            // linebox_about
            // 
            resources.ApplyResources(this.linebox_about, "LineBoxAbout");
            this.linebox_about.AutoEllipsis = true;
            this.linebox_about.LineMargin = ((int)(5));
            this.linebox_about.Name = "LineBoxAbout";
            this.linebox_about.TitleColor = Color.FromArgb(17, 42, 74);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "ButtonOK");
            this.buttonOK.BackColor = Color.Transparent;
            this.buttonOK.DisabledForeColor = Color.FromArgb(153, 153, 153);
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.buttonOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.buttonOK.ForeColor = Color.FromArgb(0, 0, 0);
            this.buttonOK.IsHovered = false;
            this.buttonOK.IsPressed = false;
            this.buttonOK.Margins = 0;
            this.buttonOK.MaximumSize = new System.Drawing.Size(360, 21);
            this.buttonOK.MinimumSize = new System.Drawing.Size(72, 21);
            this.buttonOK.Name = "ButtonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // LicenseForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.panelBackground);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = null;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "LicenseForm";
            ShowInTaskbar = false;
            this.panelBackground.ResumeLayout(false);
            this.panelBackground.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.icon3)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private QPanel panelBackground;
        private QButton buttonOK;
        private DesignerLineBox linebox_about;
        private PictureBox icon3;
        private WizardPageFieldLabel labelProductNameAndVersion;
        private WizardPageFieldLabel labelCopyright;
        private LinkLabel linkHelp;
        private WizardPageFieldLabel labelLicensedTo;
        private WizardPageFieldLabel labelLicenseType;
        private DesignerLineBox linebox_license;
        private WizardPageFieldLabel labelSomeImages;
        private WizardPageFieldLabel labelIconsBy;

        internal event LicenseAcknowledgedEventHandler LicenseAcknowledged;

        /// <summary>
        /// Write-only: it fills the two license labels and decides whether the entry control is
        /// added.
        /// </summary>
        public VelsaTraFile License
        {
            set
            {
                if (value != null)
                {
                    labelLicensedTo.Text = string.Format("{0} {1}", Resources.LicensedTo, value.LicenseUserName);
                    labelLicenseType.Text = string.Format("{0} ({1} {2})", value.LicenseType, Resources.Expires, value.LicenseExpiryDate.ToShortDateString());

                    // A Full license returns here, so no entry control is added and the form keeps
                    // its designed size.
                    if (value.LicenseType == VelsaTraType.Full)
                    {
                        return;
                    }

                    ShowLicenseControl();
                }
                else
                {
                    // A null license is shown as expired, with an empty type label, and always
                    // gets the entry control.
                    labelLicensedTo.Text = Resources.LicenseExpired;
                    labelLicenseType.Text = string.Empty;
                    ShowLicenseControl();
                }
            }
        }

        internal IConsoleServices ConsoleServices { get; set; }

        private LicenseEntryControl LicenseControl { get; set; }

        private bool Error { get; set; }

        /// <summary>
        /// Grows the form to its MaximumSize so the control placed at (8, 172) fits inside the
        /// enlarged panel.
        /// </summary>
        private void ShowLicenseControl()
        {
            this.Size = this.MaximumSize;

            LicenseEntryControl control = new LicenseEntryControl(Error);
            control.Location = new Point(8, 172);
            control.ConsoleServices = ConsoleServices;
            LicenseControl = control;

            panelBackground.Controls.Add(LicenseControl);
        }

        /// <summary>
        /// Outcomes: with no entry control it closes. If both fields are filled, it raises the
        /// event and closes, but only when a handler is subscribed. If both are empty, it closes
        /// without raising anything. If just one is filled, the dialog stays open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (LicenseControl == null)
            {
                Close();
                return;
            }

            if (!string.IsNullOrEmpty(LicenseControl.UserName) && !string.IsNullOrEmpty(LicenseControl.LicenseKey))
            {
                if (LicenseAcknowledged != null)
                {
                    LicenseAcknowledged(this, new LicenseAcknowledgedEventArgs(LicenseControl.UserName, LicenseControl.LicenseKey));
                    Close();
                }
            }
            else if (string.IsNullOrEmpty(LicenseControl.UserName) && string.IsNullOrEmpty(LicenseControl.LicenseKey))
            {
                Close();
            }
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The help file is looked up next to the application executable. Any exception
                // from ShowHelp is caught and ignored, so the link simply does nothing.
                Help.ShowHelp(this, Path.Combine(Application.StartupPath, "JalraNo.DiskMgt.chm"));
            }
            catch (Exception)
            {
            }
        }
    }
}
