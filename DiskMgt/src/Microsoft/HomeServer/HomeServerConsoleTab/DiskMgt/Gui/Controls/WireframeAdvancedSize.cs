using JalraNo.DiskMgt.Common;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    public class WireframeAdvancedSize : UserControl
    {
        private IContainer components = null;

        public WireframeAdvancedSize()
        {
            this.InitializeComponent();

            this.labelSize.Text = Resources.Size;

            /* Wizard description */
            labelDesc.Text = Resources.WireframeWizardAdvancedDesc
                + Environment.NewLine
                + Environment.NewLine
                + " • " + Enum<DRIVE_BAY_SIZE>.GetDescription(DRIVE_BAY_SIZE.SIZE_3_5) + " (" + Constants.ThreeInchWidth + ", " + Constants.ThreeInchHeight + ", " + Constants.ThreeInchDepth + ")"
                + Environment.NewLine
                + " • " + Enum<DRIVE_BAY_SIZE>.GetDescription(DRIVE_BAY_SIZE.SIZE_5_25) + " (" + Constants.FiveInchWidth + ", " + Constants.FiveInchHeight + ", " + Constants.FiveInchDepth + ")"
                + Environment.NewLine
                + " • " + Enum<DRIVE_BAY_SIZE>.GetDescription(DRIVE_BAY_SIZE.SIZE_MULTI) + " (" + Constants.FiveInchWidth + ", " + Constants.ThreeInchWidth + ", " + Constants.ThreeInchDepth + ")";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WireframeAdvancedSize));
            labelSize = new Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            line1 = new Microsoft.HomeServer.Controls.Line();
            labelX = new Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            X = new Microsoft.HomeServer.Controls.WizardPageTextBox();
            labelY = new Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            Y = new Microsoft.HomeServer.Controls.WizardPageTextBox();
            labelZ = new Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            Z = new Microsoft.HomeServer.Controls.WizardPageTextBox();
            labelDesc = new Microsoft.HomeServer.Common.Client.NormalText();
            SuspendLayout();
            // 
            // labelSize
            // 
            labelSize.AccessibleDescription = null;
            labelSize.AccessibleName = null;
            resources.ApplyResources(labelSize, "labelSize");
            labelSize.BackColor = Color.Transparent;
            labelSize.ForeColor = Color.FromArgb(17, 42, 74);
            labelSize.Name = "labelSize";
            // 
            // line1
            // 
            line1.AccessibleDescription = null;
            line1.AccessibleName = null;
            resources.ApplyResources(line1, "line1");
            line1.BackColor = Color.FromArgb(190, 213, 232);
            line1.BackgroundImage = null;
            line1.Color = Color.FromArgb(190, 213, 232);
            line1.Font = null;
            line1.Name = "line1";
            // 
            // labelX
            // 
            labelX.AccessibleDescription = null;
            labelX.AccessibleName = null;
            resources.ApplyResources(labelX, "wizardPageFieldLabel6");
            labelX.BackColor = Color.Transparent;
            labelX.ForeColor = Color.FromArgb(17, 42, 74);
            labelX.Name = "wizardPageFieldLabel6";
            labelX.UseMnemonic = false;
            // 
            // X
            // 
            X.AccessibleDescription = null;
            X.AccessibleName = null;
            resources.ApplyResources(X, "X");
            X.BackgroundImage = null;
            X.BorderStyle = BorderStyle.FixedSingle;
            X.ForeColor = Color.FromArgb(64, 64, 64);
            X.Name = "X";
            X.TextChanged += new EventHandler(Sizes_Changed);
            X.KeyPress += new KeyPressEventHandler(OnlyNumbersKeyPressed);
            // 
            // labelY
            // 
            labelY.AccessibleDescription = null;
            labelY.AccessibleName = null;
            resources.ApplyResources(labelY, "wizardPageFieldLabel7");
            labelY.BackColor = Color.Transparent;
            labelY.ForeColor = Color.FromArgb(17, 42, 74);
            labelY.Name = "wizardPageFieldLabel7";
            labelY.UseMnemonic = false;
            // 
            // Y
            // 
            Y.AccessibleDescription = null;
            Y.AccessibleName = null;
            resources.ApplyResources(Y, "Y");
            Y.BackgroundImage = null;
            Y.BorderStyle = BorderStyle.FixedSingle;
            Y.ForeColor = Color.FromArgb(64, 64, 64);
            Y.Name = "Y";
            Y.TextChanged += new EventHandler(Sizes_Changed);
            Y.KeyPress += new KeyPressEventHandler(OnlyNumbersKeyPressed);
            // 
            // labelZ
            // 
            labelZ.AccessibleDescription = null;
            labelZ.AccessibleName = null;
            resources.ApplyResources(labelZ, "wizardPageFieldLabel8");
            labelZ.BackColor = Color.Transparent;
            labelZ.ForeColor = Color.FromArgb(17, 42, 74);
            labelZ.Name = "wizardPageFieldLabel8";
            labelZ.UseMnemonic = false;
            // 
            // Z
            // 
            Z.AccessibleDescription = null;
            Z.AccessibleName = null;
            resources.ApplyResources(Z, "Z");
            Z.BackgroundImage = null;
            Z.BorderStyle = BorderStyle.FixedSingle;
            Z.ForeColor = Color.FromArgb(64, 64, 64);
            Z.Name = "Z";
            Z.TextChanged += new EventHandler(Sizes_Changed);
            Z.KeyPress += new KeyPressEventHandler(OnlyNumbersKeyPressed);
            // 
            // labelDesc
            // 
            labelDesc.AccessibleDescription = null;
            labelDesc.AccessibleName = null;
            resources.ApplyResources(labelDesc, "labelDesc");
            labelDesc.BackColor = Color.Transparent;
            labelDesc.ForeColor = Color.FromArgb(34, 84, 148);
            labelDesc.Name = "labelDesc";
            // 
            // WireframeAdvancedSize
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            BackgroundImage = null;
            Controls.Add(labelDesc);
            Controls.Add(labelZ);
            Controls.Add(Z);
            Controls.Add(labelY);
            Controls.Add(Y);
            Controls.Add(labelX);
            Controls.Add(X);
            Controls.Add(labelSize);
            Controls.Add(line1);
            Font = null;
            Name = "WireframeAdvancedSize";
            ParentChanged += new EventHandler(WireframeAdvancedSize_ParentChanged);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private PropertyPageSectionLabel labelSize;
        private Line line1;
        private WizardPageFieldLabel labelX;
        private WizardPageFieldLabel labelY;
        private WizardPageFieldLabel labelZ;
        private WizardPageTextBox X;
        private WizardPageTextBox Y;
        private WizardPageTextBox Z;
        private Microsoft.HomeServer.Common.Client.NormalText labelDesc;

        /// <summary>
        /// Get the user defined size
        /// </summary>
        /// <returns>Point3d</returns>
        public Point3d GetSize()
        {
            double x, y, z;
            if (X.Text != "" && X.Text != "-" && Y.Text != "" && Y.Text != "-" && Z.Text != "" && Z.Text != "-"
                && Double.TryParse(X.Text, out x) && Double.TryParse(Y.Text, out y) && Double.TryParse(Z.Text, out z))
                return new Point3d(x, y, z);

            return new Point3d();
        }

        /// <summary>
        /// Set the sizes.
        /// </summary>
        /// <param name="size">Size from drop-down list</param>
        public void SetSize(DRIVE_BAY_SIZE size)
        {
            this.X.Enabled = true;
            this.Y.Enabled = true;
            this.Z.Enabled = true;

            switch (size)
            {
                case DRIVE_BAY_SIZE.SIZE_3_5:
                    X.Text = Constants.ThreeInchWidth.ToString();
                    Y.Text = Constants.ThreeInchHeight.ToString();
                    Z.Text = Constants.ThreeInchDepth.ToString();
                    break;

                case DRIVE_BAY_SIZE.SIZE_5_25:
                    X.Text = Constants.FiveInchWidth.ToString();
                    Y.Text = Constants.FiveInchHeight.ToString();
                    Z.Text = Constants.FiveInchDepth.ToString();
                    break;

                case DRIVE_BAY_SIZE.SIZE_MULTI:
                    X.Text = Constants.FiveInchWidth.ToString();
                    Y.Text = Constants.ThreeInchWidth.ToString();
                    Z.Text = Constants.ThreeInchDepth.ToString();
                    break;
            }
        }

        private void OnlyNumbersKeyPressed(object sender, KeyPressEventArgs e)
        {
            char key = e.KeyChar;
            e.Handled = (!char.IsDigit(key) && !char.IsControl(key) && (key != char.Parse("-")));
        }

        private void Sizes_Changed(object sender, EventArgs e)
        {
            /* Check, if values changed */
            double x, y, z;
            if (X.Text != "" && X.Text != "-" && Y.Text != "" && Y.Text != "-" && Z.Text != "" && Z.Text != "-"
                && Double.TryParse(X.Text, out x) && Double.TryParse(Y.Text, out y) && Double.TryParse(Z.Text, out z))
                ((WireframeWizardForm)ParentForm).NewDriveBaySizeAdv = new Point3d(x, y, z);
        }

        private void WireframeAdvancedSize_ParentChanged(object sender, EventArgs e)
        {
            /* On visibility state changed */
            if ((this.Parent != null) && (this.Parent.Controls.Contains(((WireframeWizardForm)ParentForm).BasicControls[1])))
            {
                /* Disable the size fields, if user defined size is empty */
                if (X.Text == "" || X.Text == "-" || Y.Text == "" || Y.Text == "-" || Z.Text == "" || Z.Text == "-")
                {
                    X.Enabled = false;
                    Y.Enabled = false;
                    Z.Enabled = false;
                }
                else
                {
                    X.Enabled = true;
                    Y.Enabled = true;
                    Z.Enabled = true;
                }
            }            
        }
    }
}
