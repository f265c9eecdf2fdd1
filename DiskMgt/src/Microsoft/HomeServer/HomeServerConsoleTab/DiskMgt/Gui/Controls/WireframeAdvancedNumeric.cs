using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// Advanced page shown with the confirmation page: the bay's position (its box translation) as
    /// editable numbers and its size. An edit moves the bay and redraws the wizard's wireframe.
    /// Built in code, so it needs no resource file.
    /// </summary>
    public class WireframeAdvancedNumeric : UserControl
    {
        private readonly PropertyPageSectionLabel labelPosition;
        private readonly Line line1;
        /// <summary>
        /// Indexes 0, 1 and 2 are X, Y and Z of the box translation.
        /// </summary>
        private readonly NumericUpDown[] position = new NumericUpDown[3];
        private readonly PropertyPageSectionLabel labelSize;
        private readonly WizardPageFieldLabel labelSizeValue;
        private DriveBay driveBay;
        private bool updating;

        public WireframeAdvancedNumeric()
        {
            labelPosition = new PropertyPageSectionLabel();
            line1 = new Line();
            labelSize = new PropertyPageSectionLabel();
            labelSizeValue = new WizardPageFieldLabel();
            SuspendLayout();

            labelPosition.AutoSize = true;
            labelPosition.ForeColor = Color.FromArgb(17, 42, 74);
            labelPosition.Location = new Point(0, 0);
            labelPosition.Text = Resources.Position;

            line1.BackColor = Color.FromArgb(190, 213, 232);
            line1.Color = Color.FromArgb(190, 213, 232);
            line1.Location = new Point(0, 20);
            line1.Size = new Size(330, 1);

            string[] axes = { "X", "Y", "Z" };
            for (int i = 0; i < position.Length; i++)
            {
                WizardPageFieldLabel label = new WizardPageFieldLabel();
                label.AutoSize = true;
                label.Location = new Point(i * 110, 33);
                label.Text = axes[i];
                Controls.Add(label);

                position[i] = new NumericUpDown();
                position[i].DecimalPlaces = 1;
                // Range ±10000 with one decimal place.
                position[i].Minimum = -10000;
                position[i].Maximum = 10000;
                position[i].Location = new Point((i * 110) + 18, 30);
                position[i].Size = new Size(80, 20);
                position[i].TabIndex = i;
                position[i].ValueChanged += PositionChangedHandler;
                Controls.Add(position[i]);
            }

            labelSize.AutoSize = true;
            labelSize.ForeColor = Color.FromArgb(17, 42, 74);
            labelSize.Location = new Point(0, 65);
            labelSize.Text = Resources.Size;

            labelSizeValue.AutoSize = true;
            labelSizeValue.Location = new Point(0, 85);

            Controls.Add(labelPosition);
            Controls.Add(line1);
            Controls.Add(labelSize);
            Controls.Add(labelSizeValue);
            BackColor = Color.White;
            Name = "WireframeAdvancedNumeric";
            Size = new Size(335, 110);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the bay; later edits move this bay.
        /// </summary>
        public void SetDriveBay(DriveBay bay)
        {
            driveBay = bay;
            // Stops each SetValue from writing back a half-loaded translation and redrawing three
            // times.
            updating = true;
            Point3d translation = bay.Box.Translation;
            SetValue(position[0], translation.X);
            SetValue(position[1], translation.Y);
            SetValue(position[2], translation.Z);
            updating = false;
            // For example, 101.6, 25.4 and 146 show as "101.6 x 25.4 x 146".
            labelSizeValue.Text = string.Format("{0:0.#} x {1:0.#} x {2:0.#}", bay.Box.Width, bay.Box.Height, bay.Box.Depth);
        }

        private static void SetValue(NumericUpDown box, double value)
        {
            // Assigning an out-of-range value to NumericUpDown throws, so the value is clamped. A
            // translation beyond ±10000 shows as the limit, and the next edit of any axis writes
            // the limited values back to the bay.
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }

        private void PositionChangedHandler(object sender, EventArgs e)
        {
            // Edits made before SetDriveBay change nothing.
            if (updating || driveBay == null)
            {
                return;
            }

            // All three boxes are read together, so one edit always writes a complete point.
            driveBay.Box.Translation = new Point3d((double)position[0].Value, (double)position[1].Value, (double)position[2].Value);
            // Outside a WireframeWizardForm the bay still moves but nothing is redrawn.
            if (ParentForm is WireframeWizardForm)
            {
                ((WireframeWizardForm)ParentForm).RenderWireframeImage();
            }
        }
    }
}
