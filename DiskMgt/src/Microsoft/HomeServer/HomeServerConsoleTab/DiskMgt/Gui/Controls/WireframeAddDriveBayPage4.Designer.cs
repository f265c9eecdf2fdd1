using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
	public partial class WireframeAddDriveBayPage4 : UserControl
	{
		private int driveBayIndex;

		private IContainer components;

		private WizardPageFieldLabel labelName;

		private PropertyPageSectionLabel labelConfirmation;

		private Line line2;

		private NormalText labelDesc;

		private QButton nextButton;

		private QButton previousButton;

		private WizardPageTextBox driveBayNameTextBox;

		private WizardPageTextBox currentDiskTextBox;

		private WizardPageFieldLabel labelCurrentDisk;

		private WizardPageTextBox drivePathTextBox;

		private WizardPageFieldLabel labelDrivePath;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WireframeAddDriveBayPage4));
			labelName = new WizardPageFieldLabel();
			this.labelConfirmation = new PropertyPageSectionLabel();
			this.line2 = new Line();
			this.labelDesc = new NormalText();
			this.nextButton = new QButton();
			this.previousButton = new QButton();
			this.driveBayNameTextBox = new WizardPageTextBox();
			this.currentDiskTextBox = new WizardPageTextBox();
			this.labelCurrentDisk = new WizardPageFieldLabel();
			this.drivePathTextBox = new WizardPageTextBox();
			labelDrivePath = new WizardPageFieldLabel();
			SuspendLayout();

			labelName.AccessibleDescription = null;
			labelName.AccessibleName = null;
			resources.ApplyResources(labelName, "labelName");
			labelName.BackColor = Color.Transparent;
			labelName.ForeColor = Color.FromArgb(17, 42, 74);
			labelName.Name = "labelName";
			labelName.UseMnemonic = false;

			this.labelConfirmation.AccessibleDescription = null;
			this.labelConfirmation.AccessibleName = null;
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			this.labelConfirmation.BackColor = Color.Transparent;
			this.labelConfirmation.ForeColor = Color.FromArgb(17, 42, 74);
			this.labelConfirmation.Name = "labelConfirmation";

			this.line2.AccessibleDescription = null;
			this.line2.AccessibleName = null;
			resources.ApplyResources(this.line2, "line2");
			this.line2.BackColor = Color.FromArgb(190, 213, 232);
			this.line2.BackgroundImage = null;
			this.line2.Color = Color.FromArgb(190, 213, 232);
			this.line2.Font = null;
			this.line2.Name = "line2";

			this.labelDesc.AccessibleDescription = null;
			this.labelDesc.AccessibleName = null;
			resources.ApplyResources(this.labelDesc, "labelDesc");
			this.labelDesc.BackColor = Color.Transparent;
			this.labelDesc.ForeColor = Color.FromArgb(34, 84, 148);
			this.labelDesc.Name = "labelDesc";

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

			this.driveBayNameTextBox.AccessibleDescription = null;
			this.driveBayNameTextBox.AccessibleName = null;
			resources.ApplyResources(this.driveBayNameTextBox, "driveBayNameTextBox");
			this.driveBayNameTextBox.BackgroundImage = null;
			this.driveBayNameTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.driveBayNameTextBox.ForeColor = Color.FromArgb(64, 64, 64);
			this.driveBayNameTextBox.Name = "driveBayNameTextBox";

			this.currentDiskTextBox.AccessibleDescription = null;
			this.currentDiskTextBox.AccessibleName = null;
			resources.ApplyResources(this.currentDiskTextBox, "currentDiskTextBox");
			this.currentDiskTextBox.BackgroundImage = null;
			this.currentDiskTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.currentDiskTextBox.ForeColor = Color.FromArgb(64, 64, 64);
			this.currentDiskTextBox.Name = "currentDiskTextBox";
			this.currentDiskTextBox.ReadOnly = true;

			this.labelCurrentDisk.AccessibleDescription = null;
			this.labelCurrentDisk.AccessibleName = null;
			resources.ApplyResources(this.labelCurrentDisk, "labelCurrentDisk");
			this.labelCurrentDisk.BackColor = Color.Transparent;
			this.labelCurrentDisk.ForeColor = Color.FromArgb(17, 42, 74);
			this.labelCurrentDisk.Name = "labelCurrentDisk";
			this.labelCurrentDisk.UseMnemonic = false;

			this.drivePathTextBox.AccessibleDescription = null;
			this.drivePathTextBox.AccessibleName = null;
			resources.ApplyResources(this.drivePathTextBox, "drivePathTextBox");
			this.drivePathTextBox.BackgroundImage = null;
			this.drivePathTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.drivePathTextBox.ForeColor = Color.FromArgb(64, 64, 64);
			this.drivePathTextBox.Name = "drivePathTextBox";
			this.drivePathTextBox.ReadOnly = true;

			labelDrivePath.AccessibleDescription = null;
			labelDrivePath.AccessibleName = null;
			resources.ApplyResources(labelDrivePath, "labelDrivePath");
			labelDrivePath.BackColor = Color.Transparent;
			labelDrivePath.ForeColor = Color.FromArgb(17, 42, 74);
			labelDrivePath.Name = "labelDrivePath";
			labelDrivePath.UseMnemonic = false;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.BackgroundImage = null;
			base.Controls.Add(this.drivePathTextBox);
			base.Controls.Add(labelDrivePath);
			base.Controls.Add(this.currentDiskTextBox);
			base.Controls.Add(this.labelCurrentDisk);
			base.Controls.Add(this.driveBayNameTextBox);
			base.Controls.Add(labelName);
			base.Controls.Add(this.labelConfirmation);
			base.Controls.Add(this.line2);
			base.Controls.Add(this.labelDesc);
			base.Controls.Add(this.nextButton);
			base.Controls.Add(this.previousButton);
			this.Font = null;
			this.Name = "WireframeAddDriveBayPage4";
			this.ParentChanged += new EventHandler(this.WireframeAddDriveBayPage4_ParentChanged);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
