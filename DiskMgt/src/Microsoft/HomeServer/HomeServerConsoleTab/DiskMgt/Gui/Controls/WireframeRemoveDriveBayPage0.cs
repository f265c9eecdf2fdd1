using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Common.Client;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// Remove page of the wireframe wizard. It removes the selected bay, or with the option ticked
    /// the whole multi-bay stack it belongs to, redraws the wireframe and goes back to page 0.
    /// Cancel goes back to page 0 without removing. Built in code, so it needs no resource file.
    /// </summary>
    public class WireframeRemoveDriveBayPage0 : UserControl
    {
        private readonly PropertyPageSectionLabel labelTitle;
        private readonly Line line2;
        private readonly NormalText labelDesc;
        private readonly PropertyPageCheckBox checkBoxEntireMultiBay;
        private readonly QButton buttonRemove;
        private readonly QButton buttonCancel;

        public WireframeRemoveDriveBayPage0()
        {
            labelTitle = new PropertyPageSectionLabel();
            line2 = new Line();
            labelDesc = new NormalText();
            checkBoxEntireMultiBay = new PropertyPageCheckBox();
            buttonRemove = new QButton();
            buttonCancel = new QButton();
            SuspendLayout();

            labelTitle.AutoSize = true;
            labelTitle.ForeColor = Color.FromArgb(17, 42, 74);
            labelTitle.Location = new Point(0, 0);
            labelTitle.Text = Resources.RemoveDriveBay;

            line2.BackColor = Color.FromArgb(190, 213, 232);
            line2.Color = Color.FromArgb(190, 213, 232);
            line2.Location = new Point(0, 20);
            line2.Size = new Size(330, 1);

            labelDesc.Location = new Point(0, 30);
            labelDesc.Size = new Size(330, 55);
            labelDesc.Text = Resources.WireframeRemovePage0Desc;

            checkBoxEntireMultiBay.AutoSize = true;
            checkBoxEntireMultiBay.Location = new Point(0, 90);
            checkBoxEntireMultiBay.TabIndex = 0;
            checkBoxEntireMultiBay.Text = Resources.RemoveEntireMultiBay;

            buttonRemove.Location = new Point(174, 120);
            buttonRemove.Size = new Size(75, 23);
            buttonRemove.TabIndex = 1;
            buttonRemove.Text = Resources.Remove;
            buttonRemove.Click += RemoveClickHandler;

            buttonCancel.Location = new Point(255, 120);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = Resources.Cancel;
            buttonCancel.Click += CancelClickHandler;

            Controls.Add(labelTitle);
            Controls.Add(line2);
            Controls.Add(labelDesc);
            Controls.Add(checkBoxEntireMultiBay);
            Controls.Add(buttonRemove);
            Controls.Add(buttonCancel);
            BackColor = Color.White;
            Name = "WireframeRemoveDriveBayPage0";
            Size = new Size(335, 150);
            ParentChanged += WireframeRemoveDriveBayPage0_ParentChanged;
            ResumeLayout(false);
            PerformLayout();
        }

        private WireframeWizardForm Wizard
        {
            get { return (WireframeWizardForm)ParentForm; }
        }

        private void WireframeRemoveDriveBayPage0_ParentChanged(object sender, EventArgs e)
        {
            // ParentChanged also fires on detach; only attaching prepares the page.
            if (Parent != null)
            {
                DriveBay bay = Wizard.ServerWireframe.GetSelectedDriveBay();
                bool stacked = bay != null && bay.Stack.Type != STACK_TYPE.NONE;
                checkBoxEntireMultiBay.Visible = stacked;
                checkBoxEntireMultiBay.Checked = stacked;
                buttonRemove.Enabled = bay != null;
            }
        }

        private void RemoveClickHandler(object sender, EventArgs e)
        {
            DriveBay bay = Wizard.ServerWireframe.GetSelectedDriveBay();
            if (bay != null)
            {
                try
                {
                    if (checkBoxEntireMultiBay.Visible && checkBoxEntireMultiBay.Checked)
                    {
                        Wizard.ServerWireframe.RemoveStack(bay.Stack.GUID);
                    }
                    else
                    {
                        Wizard.ServerWireframe.RemoveDriveBay(bay);
                    }
                }
                catch (InvalidOperationException ex)
                {
                    // The last internal bay cannot go while external bays exist.
                    MessageBox.Show(ex.Message, Resources.RemoveDriveBay, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                Wizard.RenderWireframeImage();
            }

            Wizard.ChangeToAddPage();
        }

        private void CancelClickHandler(object sender, EventArgs e)
        {
            Wizard.ChangeToAddPage();
        }
    }
}
