/*
 * Provides a panel of twelve buttons that nudge the drive bays chosen in the parent wizard form:
 * six move them along X, Y or Z and six turn them about those axes. Each click handler passes a
 * fixed step as a Point3d to MoveDriveBays or RotateDriveBays. Those methods pick the boxes to
 * change from the form's WorkingDriveBays, edit them in place and then ask the form to redraw. The
 * only state kept here is the pivot given through SetRotationPoint, which only a multi-bay
 * rotation reads. Every click needs the control to sit on a WireframeWizardForm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// Arrow panel that moves and turns the drive bays chosen in the parent WireframeWizardForm,
    /// one fixed step per click.
    /// </summary>
    public class WireframeAdvancedArrows : UserControl
    {
        /// <summary>
        /// Holds the pivot last passed to SetRotationPoint; until that call it keeps its initial
        /// value, and a multi-bay rotation turns about that.
        /// </summary>
        private Point3d myRotationPoint;

        /// <summary>
        /// InitializeComponent creates every child control and hooks each button's Click to its
        /// handler, so it must run before any field below is touched.
        /// </summary>
        public WireframeAdvancedArrows()
        {
            InitializeComponent();

            // These run after InitializeComponent so the strings from Resources replace whatever
            // ApplyResources set on the labels.
            this.labelMovement.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.Movement;
            this.labelPosition.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.Position;
            this.labelRotation.Text = Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.WireframeAdvancedRotation;
        }

        /// <summary>
        /// The container owns the ToolTip created in InitializeComponent, so disposing it releases
        /// the tooltips; the base call disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WireframeAdvancedArrows));
            this.labelMovement = new Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.line1 = new Microsoft.HomeServer.Controls.Line();
            this.x_minus = new System.Windows.Forms.Button();
            this.z_plus = new System.Windows.Forms.Button();
            this.y_minus = new System.Windows.Forms.Button();
            this.y_plus = new System.Windows.Forms.Button();
            this.x_plus = new System.Windows.Forms.Button();
            this.z_minus = new System.Windows.Forms.Button();
            this.labelPosition = new Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelRotation = new Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.rotate_z_minus = new System.Windows.Forms.Button();
            this.rotate_y_minus = new System.Windows.Forms.Button();
            this.rotate_x_minus = new System.Windows.Forms.Button();
            this.rotate_x_plus = new System.Windows.Forms.Button();
            this.rotate_z_plus = new System.Windows.Forms.Button();
            this.rotate_y_plus = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // labelMovement
            // 
            this.labelMovement.AccessibleDescription = null;
            this.labelMovement.AccessibleName = null;
            resources.ApplyResources(this.labelMovement, "labelMovement");
            this.labelMovement.BackColor = System.Drawing.Color.Transparent;
            this.labelMovement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelMovement.Name = "labelMovement";
            this.toolTip.SetToolTip(this.labelMovement, resources.GetString("labelMovement.ToolTip"));
            // 
            // line1
            // 
            this.line1.AccessibleDescription = null;
            this.line1.AccessibleName = null;
            resources.ApplyResources(this.line1, "line1");
            this.line1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line1.BackgroundImage = null;
            this.line1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line1.Font = null;
            this.line1.Name = "line1";
            this.toolTip.SetToolTip(this.line1, resources.GetString("line1.ToolTip"));
            // 
            // x_minus
            // 
            this.x_minus.AccessibleDescription = null;
            this.x_minus.AccessibleName = null;
            resources.ApplyResources(this.x_minus, "x_minus");
            this.x_minus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.x_minus.BackgroundImage = null;
            this.x_minus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.x_minus.Font = null;
            this.x_minus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_right;
            this.x_minus.Name = "x_minus";
            this.toolTip.SetToolTip(this.x_minus, resources.GetString("x_minus.ToolTip"));
            this.x_minus.UseVisualStyleBackColor = false;
            this.x_minus.Click += new System.EventHandler(this.control_movement_x_minus_Click);
            // 
            // z_plus
            // 
            this.z_plus.AccessibleDescription = null;
            this.z_plus.AccessibleName = null;
            resources.ApplyResources(this.z_plus, "z_plus");
            this.z_plus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.z_plus.BackgroundImage = null;
            this.z_plus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.z_plus.Font = null;
            this.z_plus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_sw;
            this.z_plus.Name = "z_plus";
            this.toolTip.SetToolTip(this.z_plus, resources.GetString("z_plus.ToolTip"));
            this.z_plus.UseVisualStyleBackColor = false;
            this.z_plus.Click += new System.EventHandler(this.control_movement_z_plus_Click);
            // 
            // y_minus
            // 
            this.y_minus.AccessibleDescription = null;
            this.y_minus.AccessibleName = null;
            resources.ApplyResources(this.y_minus, "y_minus");
            this.y_minus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.y_minus.BackgroundImage = null;
            this.y_minus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.y_minus.Font = null;
            this.y_minus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_up;
            this.y_minus.Name = "y_minus";
            this.toolTip.SetToolTip(this.y_minus, resources.GetString("y_minus.ToolTip"));
            this.y_minus.UseVisualStyleBackColor = false;
            this.y_minus.Click += new System.EventHandler(this.control_movement_y_minus_Click);
            // 
            // y_plus
            // 
            this.y_plus.AccessibleDescription = null;
            this.y_plus.AccessibleName = null;
            resources.ApplyResources(this.y_plus, "y_plus");
            this.y_plus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.y_plus.BackgroundImage = null;
            this.y_plus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.y_plus.Font = null;
            this.y_plus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_down;
            this.y_plus.Name = "y_plus";
            this.toolTip.SetToolTip(this.y_plus, resources.GetString("y_plus.ToolTip"));
            this.y_plus.UseVisualStyleBackColor = false;
            this.y_plus.Click += new System.EventHandler(this.control_movement_y_plus_Click);
            // 
            // x_plus
            // 
            this.x_plus.AccessibleDescription = null;
            this.x_plus.AccessibleName = null;
            resources.ApplyResources(this.x_plus, "x_plus");
            this.x_plus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.x_plus.BackgroundImage = null;
            this.x_plus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.x_plus.Font = null;
            this.x_plus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_left;
            this.x_plus.Name = "x_plus";
            this.toolTip.SetToolTip(this.x_plus, resources.GetString("x_plus.ToolTip"));
            this.x_plus.UseVisualStyleBackColor = false;
            this.x_plus.Click += new System.EventHandler(this.control_movement_x_plus_Click);
            // 
            // z_minus
            // 
            this.z_minus.AccessibleDescription = null;
            this.z_minus.AccessibleName = null;
            resources.ApplyResources(this.z_minus, "z_minus");
            this.z_minus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.z_minus.BackgroundImage = null;
            this.z_minus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.z_minus.Font = null;
            this.z_minus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_ne;
            this.z_minus.Name = "z_minus";
            this.toolTip.SetToolTip(this.z_minus, resources.GetString("z_minus.ToolTip"));
            this.z_minus.UseVisualStyleBackColor = false;
            this.z_minus.Click += new System.EventHandler(this.control_movement_z_minus_Click);
            // 
            // labelPosition
            // 
            this.labelPosition.AccessibleDescription = null;
            this.labelPosition.AccessibleName = null;
            resources.ApplyResources(this.labelPosition, "labelPosition");
            this.labelPosition.BackColor = System.Drawing.Color.Transparent;
            this.labelPosition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelPosition.Name = "labelPosition";
            this.toolTip.SetToolTip(this.labelPosition, resources.GetString("labelPosition.ToolTip"));
            this.labelPosition.UseMnemonic = false;
            // 
            // labelRotation
            // 
            this.labelRotation.AccessibleDescription = null;
            this.labelRotation.AccessibleName = null;
            resources.ApplyResources(this.labelRotation, "labelRotation");
            this.labelRotation.BackColor = System.Drawing.Color.Transparent;
            this.labelRotation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelRotation.Name = "labelRotation";
            this.toolTip.SetToolTip(this.labelRotation, resources.GetString("labelRotation.ToolTip"));
            this.labelRotation.UseMnemonic = false;
            // 
            // rotate_z_minus
            // 
            this.rotate_z_minus.AccessibleDescription = null;
            this.rotate_z_minus.AccessibleName = null;
            resources.ApplyResources(this.rotate_z_minus, "rotate_z_minus");
            this.rotate_z_minus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rotate_z_minus.BackgroundImage = null;
            this.rotate_z_minus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.rotate_z_minus.Font = null;
            this.rotate_z_minus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_nw;
            this.rotate_z_minus.Name = "rotate_z_minus";
            this.toolTip.SetToolTip(this.rotate_z_minus, resources.GetString("rotate_z_minus.ToolTip"));
            this.rotate_z_minus.UseVisualStyleBackColor = false;
            this.rotate_z_minus.Click += new System.EventHandler(this.control_rotation_z_minus_Click);
            // 
            // rotate_y_minus
            // 
            this.rotate_y_minus.AccessibleDescription = null;
            this.rotate_y_minus.AccessibleName = null;
            resources.ApplyResources(this.rotate_y_minus, "rotate_y_minus");
            this.rotate_y_minus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rotate_y_minus.BackgroundImage = null;
            this.rotate_y_minus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.rotate_y_minus.Font = null;
            this.rotate_y_minus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_left;
            this.rotate_y_minus.Name = "rotate_y_minus";
            this.toolTip.SetToolTip(this.rotate_y_minus, resources.GetString("rotate_y_minus.ToolTip"));
            this.rotate_y_minus.UseVisualStyleBackColor = false;
            this.rotate_y_minus.Click += new System.EventHandler(this.control_rotation_y_minus_Click);
            // 
            // rotate_x_minus
            // 
            this.rotate_x_minus.AccessibleDescription = null;
            this.rotate_x_minus.AccessibleName = null;
            resources.ApplyResources(this.rotate_x_minus, "rotate_x_minus");
            this.rotate_x_minus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rotate_x_minus.BackgroundImage = null;
            this.rotate_x_minus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.rotate_x_minus.Font = null;
            this.rotate_x_minus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_down;
            this.rotate_x_minus.Name = "rotate_x_minus";
            this.toolTip.SetToolTip(this.rotate_x_minus, resources.GetString("rotate_x_minus.ToolTip"));
            this.rotate_x_minus.UseVisualStyleBackColor = false;
            this.rotate_x_minus.Click += new System.EventHandler(this.control_rotation_x_minus_Click);
            // 
            // rotate_x_plus
            // 
            this.rotate_x_plus.AccessibleDescription = null;
            this.rotate_x_plus.AccessibleName = null;
            resources.ApplyResources(this.rotate_x_plus, "rotate_x_plus");
            this.rotate_x_plus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rotate_x_plus.BackgroundImage = null;
            this.rotate_x_plus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.rotate_x_plus.Font = null;
            this.rotate_x_plus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_up;
            this.rotate_x_plus.Name = "rotate_x_plus";
            this.toolTip.SetToolTip(this.rotate_x_plus, resources.GetString("rotate_x_plus.ToolTip"));
            this.rotate_x_plus.UseVisualStyleBackColor = false;
            this.rotate_x_plus.Click += new System.EventHandler(this.control_rotation_x_plus_Click);
            // 
            // rotate_z_plus
            // 
            this.rotate_z_plus.AccessibleDescription = null;
            this.rotate_z_plus.AccessibleName = null;
            resources.ApplyResources(this.rotate_z_plus, "rotate_z_plus");
            this.rotate_z_plus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rotate_z_plus.BackgroundImage = null;
            this.rotate_z_plus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.rotate_z_plus.Font = null;
            this.rotate_z_plus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_se;
            this.rotate_z_plus.Name = "rotate_z_plus";
            this.toolTip.SetToolTip(this.rotate_z_plus, resources.GetString("rotate_z_plus.ToolTip"));
            this.rotate_z_plus.UseVisualStyleBackColor = false;
            this.rotate_z_plus.Click += new System.EventHandler(this.control_rotation_z_plus_Click);
            // 
            // rotate_y_plus
            // 
            this.rotate_y_plus.AccessibleDescription = null;
            this.rotate_y_plus.AccessibleName = null;
            resources.ApplyResources(this.rotate_y_plus, "rotate_y_plus");
            this.rotate_y_plus.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rotate_y_plus.BackgroundImage = null;
            this.rotate_y_plus.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.rotate_y_plus.Font = null;
            this.rotate_y_plus.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.arrow_right;
            this.rotate_y_plus.Name = "rotate_y_plus";
            this.toolTip.SetToolTip(this.rotate_y_plus, resources.GetString("rotate_y_plus.ToolTip"));
            this.rotate_y_plus.UseVisualStyleBackColor = false;
            this.rotate_y_plus.Click += new System.EventHandler(this.control_rotation_y_plus_Click);
            // 
            // WireframeAdvancedArrows
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.rotate_z_minus);
            this.Controls.Add(this.rotate_y_minus);
            this.Controls.Add(this.rotate_x_minus);
            this.Controls.Add(this.rotate_x_plus);
            this.Controls.Add(this.rotate_z_plus);
            this.Controls.Add(this.rotate_y_plus);
            this.Controls.Add(this.labelRotation);
            this.Controls.Add(this.labelPosition);
            this.Controls.Add(this.z_minus);
            this.Controls.Add(this.x_plus);
            this.Controls.Add(this.y_plus);
            this.Controls.Add(this.y_minus);
            this.Controls.Add(this.z_plus);
            this.Controls.Add(this.x_minus);
            this.Controls.Add(this.labelMovement);
            this.Controls.Add(this.line1);
            this.Font = null;
            this.Name = "WireframeAdvancedArrows";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);

        }

        #endregion

        #region Variables and Declarations

        /// <summary>
        /// Created in InitializeComponent and passed to the ToolTip; it is null only if
        /// InitializeComponent never ran, which Dispose checks for.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Microsoft.HomeServer.Controls.Line line1;
        /// <summary>
        /// The arrow images do not follow the axis signs: x_minus shows a right arrow and x_plus a
        /// left one, y_minus up and y_plus down, z_plus south-west and z_minus north-east.
        /// </summary>
        private System.Windows.Forms.Button x_minus;
        private System.Windows.Forms.Button z_plus;
        private System.Windows.Forms.Button y_minus;
        private System.Windows.Forms.Button y_plus;
        private System.Windows.Forms.Button x_plus;
        private System.Windows.Forms.Button z_minus;
        private Microsoft.HomeServer.Controls.WizardPageFieldLabel labelPosition;
        private Microsoft.HomeServer.Controls.WizardPageFieldLabel labelRotation;
        private Microsoft.HomeServer.Controls.PropertyPageSectionLabel labelMovement;
        /// <summary>
        /// The rotation buttons show rotate_x_minus as down and rotate_x_plus as up, rotate_y_minus
        /// left and rotate_y_plus right, rotate_z_minus north-west and rotate_z_plus south-east.
        /// </summary>
        private Button rotate_z_minus;
        private Button rotate_y_minus;
        private Button rotate_x_minus;
        private Button rotate_x_plus;
        private Button rotate_z_plus;
        private Button rotate_y_plus;
        private ToolTip toolTip;

        #endregion

        /// <summary>
        /// Pivot used when several bays turn together. It is not used for a single bay or a lone
        /// stack.
        /// </summary>
        public void SetRotationPoint(Point3d point)
        {
            // Only stored here; nothing moves or redraws until the next rotation click with more
            // than one working bay.
            myRotationPoint = point;
        }

        /// <summary>
        /// Turns the working bays by the given per-axis amounts and redraws. The parent form must
        /// be a WireframeWizardForm; any other form fails the cast, and a missing parent fails on
        /// first member access.
        /// </summary>
        private void RotateDriveBays(Point3d rotation)
        {
            // Each Point3d component is narrowed to float for Rotation3d; the steps used here of
            // plus or minus 10 convert exactly.
            Rotation3d bayRotation = new Rotation3d();
            bayRotation.X.Rotation = (float)rotation.X;
            bayRotation.Y.Rotation = (float)rotation.Y;
            bayRotation.Z.Rotation = (float)rotation.Z;

            // The model's own rotation is saved and zeroed while the bays turn, then put back
            // before the redraw; the restore must stay ahead of RenderWireframeImage.
            float savedXRotation = ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.X.Rotation;
            float savedYRotation = ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.Y.Rotation;
            float savedZRotation = ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.Z.Rotation;
            ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.X.Rotation = 0;
            ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.Y.Rotation = 0;
            ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.Z.Rotation = 0;

            // Several selected bays each turn about the shared rotation point. An empty selection
            // changes nothing but still redraws.
            if (((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count > 1)
            {
                foreach (DriveBay bay in ((WireframeWizardForm)this.ParentForm).WorkingDriveBays)
                {
                    // Every box gets the same rotation about the same pivot, so the group turns as
                    // one instead of each bay spinning in place.
                    bay.Box.Rotate(bayRotation, myRotationPoint);
                }
            }
            else if (((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count == 1)
            {
                // A bay outside any stack spins about its own box center, so its place in the
                // model stays where it was.
                if (((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Stack.Type == STACK_TYPE.NONE)
                {
                    ((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Box.Rotate(bayRotation, ((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Box.Center);
                }
                else
                {
                    // A single bay that belongs to a stack turns the whole stack about the center
                    // of its bay at position 0, not about myRotationPoint.
                    List<DriveBay> bays = ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetDriveBaysInStack(((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Stack.GUID);
                    // If no bay in the stack has StackPosition 0, the stack turns about a default
                    // Point3d. If several do, the last one found sets the center.
                    Point3d center = new Point3d();
                    foreach (DriveBay bay in bays)
                    {
                        if (bay.Stack.StackPosition == 0)
                        {
                            center = bay.Box.Center;
                        }
                    }
                    // All bays in the stack share one pivot and one rotation, so the stack keeps
                    // its shape while it turns.
                    foreach (DriveBay bay in bays)
                    {
                        bay.Box.Rotate(bayRotation, center);
                    }
                }
            }

            ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.X.Rotation = savedXRotation;
            ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.Y.Rotation = savedYRotation;
            ((WireframeWizardForm)this.ParentForm).ServerWireframe.RotationObject.Z.Rotation = savedZRotation;
            ((WireframeWizardForm)this.ParentForm).RenderWireframeImage();
        }

        /// <summary>
        /// Shifts the working bays by the given offset and redraws. Several selected bays move
        /// together; a single stacked bay drags its whole stack. An empty selection only redraws.
        /// </summary>
        private void MoveDriveBays(Point3d point)
        {
            // Unlike rotation, a move needs no pivot, and the model's view rotation is left as it
            // is.
            if (((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count > 1)
            {
                foreach (DriveBay bay in ((WireframeWizardForm)this.ParentForm).WorkingDriveBays)
                {
                    // The same offset goes to each selected box, so bays keep their spacing. For
                    // example, y_plus shifts each box by (0, 5, 0).
                    bay.Box.Move(point);
                }
            }
            else if (((WireframeWizardForm)this.ParentForm).WorkingDriveBays.Count == 1)
            {
                // A bay outside any stack moves alone, just like a multi-bay selection of one.
                if (((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Stack.Type == STACK_TYPE.NONE)
                {
                    ((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Box.Move(point);
                }
                else
                {
                    // The stack is looked up by the selected bay's stack GUID, and each bay in
                    // that list gets the same offset; the selected bay moves only if the list
                    // contains it.
                    List<DriveBay> bays = ((WireframeWizardForm)this.ParentForm).ServerWireframe.GetDriveBaysInStack(((WireframeWizardForm)this.ParentForm).WorkingDriveBays[0].Stack.GUID);
                    foreach (DriveBay bay in bays)
                    {
                        bay.Box.Move(point);
                    }
                }
            }
            ((WireframeWizardForm)this.ParentForm).RenderWireframeImage();
        }

        private void control_movement_y_minus_Click(object sender, EventArgs e)
        {
            // Integer division makes each movement step 5 units, so -10 / 2 is -5.
            MoveDriveBays(new Point3d(0, -10 / 2, 0));
        }

        /// <summary>
        /// The step is 10 / 2, which is 5, so two clicks shift the bays by (0, 10, 0).
        /// </summary>
        private void control_movement_y_plus_Click(object sender, EventArgs e)
        {
            MoveDriveBays(new Point3d(0, 10 / 2, 0));
        }

        /// <summary>
        /// Steps along X are negative for this button even though its image is a right arrow.
        /// </summary>
        private void control_movement_x_minus_Click(object sender, EventArgs e)
        {
            MoveDriveBays(new Point3d(-10 / 2, 0, 0));
        }

        /// <summary>
        /// Steps along X are positive for this button even though its image is a left arrow.
        /// </summary>
        private void control_movement_x_plus_Click(object sender, EventArgs e)
        {
            MoveDriveBays(new Point3d(10 / 2, 0, 0));
        }

        /// <summary>
        /// Steps along Z by -5; its image points north-east.
        /// </summary>
        private void control_movement_z_minus_Click(object sender, EventArgs e)
        {
            MoveDriveBays(new Point3d(0, 0, -10 / 2));
        }

        /// <summary>
        /// Steps along Z by +5; its image points south-west.
        /// </summary>
        private void control_movement_z_plus_Click(object sender, EventArgs e)
        {
            MoveDriveBays(new Point3d(0, 0, 10 / 2));
        }

        private void control_rotation_y_minus_Click(object sender, EventArgs e)
        {
            // Each rotation step is 10, twice the size of a movement step.
            RotateDriveBays(new Point3d(0, -10, 0));
        }

        /// <summary>
        /// The value 10 goes straight into Rotation3d on Y, so each click adds the same fixed turn
        /// and there is no limit on how many clicks pile up.
        /// </summary>
        private void control_rotation_y_plus_Click(object sender, EventArgs e)
        {
            RotateDriveBays(new Point3d(0, 10, 0));
        }

        /// <summary>
        /// Turns about X by -10, the button with the down arrow.
        /// </summary>
        private void control_rotation_x_minus_Click(object sender, EventArgs e)
        {
            RotateDriveBays(new Point3d(-10, 0, 0));
        }

        /// <summary>
        /// Turns about X by +10, the button with the up arrow.
        /// </summary>
        private void control_rotation_x_plus_Click(object sender, EventArgs e)
        {
            RotateDriveBays(new Point3d(10, 0, 0));
        }

        /// <summary>
        /// Turns about Z by -10, the button with the north-west arrow.
        /// </summary>
        private void control_rotation_z_minus_Click(object sender, EventArgs e)
        {
            RotateDriveBays(new Point3d(0, 0, -10));
        }

        /// <summary>
        /// Turns about Z by +10, the button with the south-east arrow.
        /// </summary>
        private void control_rotation_z_plus_Click(object sender, EventArgs e)
        {
            RotateDriveBays(new Point3d(0, 0, 10));
        }
    }
}
