/*
 * Shows a rendered 3D wireframe of a server in a picture box, beside a rounded panel that holds
 * one wizard page at a time. InitializeWizardPages builds five basic pages, one remove page and
 * three advanced controls. The public navigation methods then swap these in and out of the panel,
 * tracking what is shown in currentBasicControl and CurrentAdvancedControl. Mouse handlers on the
 * picture box rotate, pan or zoom ServerWireframe, or select drive bays and raise
 * DriveBaySelectedEvent. During a right-button drag, a 100 ms timer re-renders through
 * RenderWireframeImage. The page arrays are first filled in Load.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.SDK.Interop.v1;
using Microsoft.Win32;
using qsmif;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms
{
	public class WireframeWizardForm : Form
	{
		/// <summary>
		/// Signature of DriveBaySelectedEvent, raised through EventPublisher whenever a click
		/// changes or clears the bay selection.
		/// </summary>
		public delegate void DriveBaySelectedEventPublisher(object sender, EventArgs e);

		private IContainer components;

		private PictureBox pictureBoxServer;

		private Line lineFooter;

		public QButton buttonOK;

		private QButton buttonCancel;

		public PropertyPageCheckBox checkBoxAdvancedMode;

		private RoundedPanel wizardPanel;

		private DesignerLineBox lineBoxHeader;

		public IApplicationFolder AppFolder;

		/// <summary>
		/// Set by MouseDown for any button and cleared by MouseUp; MouseMove only drags while this
		/// is true and the right button is held.
		/// </summary>
		private bool isMouseMoving;

		private bool isShiftDown;

		private bool isCtrlDown;

		/// <summary>
		/// Rotations captured at mouse-down; a rotate drag sets rotation from these plus the total
		/// offset from mouseDownScreenPoint, rather than accumulating per move.
		/// </summary>
		private float startXRotation;

		private float startYRotation;

		private float startZRotation;

		private Point mouseDownScreenPoint;

		/// <summary>
		/// Pan and Shift-zoom use per-move deltas from this point, which is updated after each
		/// step.
		/// </summary>
		private Point lastMouseScreenPoint;

		/// <summary>
		/// Load replaces this instance with a new timer, and only that replacement gets the Elapsed
		/// handler.
		/// </summary>
		private System.Timers.Timer wireframeMouseMovementTimer = new System.Timers.Timer();

		public UserControl[] BasicControls;

		public UserControl[] AdvancedControls;

		/// <summary>
		/// -1 means no advanced control is chosen; SetAdvancedControl adds a control only for
		/// indices 0 to 2.
		/// </summary>
		public int CurrentAdvancedControl = -1;

		private UserControl[] removeControls;

		/// <summary>
		/// Index into BasicControls of the page in the panel; navigation clamps it to 0..Length-1.
		/// </summary>
		private int currentBasicControl;

		public WizardOperation Operation;

		public ServerWireframe ServerWireframe = new ServerWireframe();

		public DRIVE_BAY_SIZE NewDriveBaySize;

		public Point3d NewDriveBaySizeAdv;

		public bool NewDriveBayIsExternal;

		public List<IDisk> DiskDriveList;

		public bool DriveBaySelectionChangePermitted = true;

		/// <summary>
		/// Clicking a bay in this list never changes its selection or raises the event.
		/// </summary>
		public List<DriveBay> WorkingDriveBays = new List<DriveBay>();

		public event DriveBaySelectedEventPublisher DriveBaySelectedEvent;

		public WireframeWizardForm()
		{
			InitializeComponent();
			base.Icon = Icon.FromHandle(new Bitmap(Resources.applications_16).GetHicon());
			checkBoxAdvancedMode.Text = Resources.AdvancedMode;
			lineBoxHeader.Title = Resources.ServerWireframe;
			buttonCancel.Text = Resources.Cancel;
			buttonOK.Text = Resources.OK;
		}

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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(WireframeWizardForm));
			pictureBoxServer = new PictureBox();
			buttonOK = new QButton();
			buttonCancel = new QButton();
			wizardPanel = new RoundedPanel();
			lineBoxHeader = new DesignerLineBox();
			lineFooter = new Line();
			checkBoxAdvancedMode = new PropertyPageCheckBox();
			((ISupportInitialize)pictureBoxServer).BeginInit();
			wizardPanel.SuspendLayout();
			SuspendLayout();
			pictureBoxServer.AccessibleDescription = null;
			pictureBoxServer.AccessibleName = null;
			componentResourceManager.ApplyResources(pictureBoxServer, "pictureBoxServer");
			pictureBoxServer.BackColor = Color.White;
			pictureBoxServer.BackgroundImage = null;
			pictureBoxServer.Font = null;
			pictureBoxServer.ImageLocation = null;
			pictureBoxServer.Name = "pictureBoxServer";
			pictureBoxServer.TabStop = false;
			pictureBoxServer.MouseLeave += pictureBoxServer_MouseLeave;
			pictureBoxServer.MouseMove += pictureBoxServer_MouseMove;
			pictureBoxServer.MouseDown += pictureBoxServer_MouseDown;
			pictureBoxServer.MouseUp += pictureBoxServer_MouseUp;
			pictureBoxServer.MouseEnter += pictureBoxServer_MouseEnter;
			buttonOK.AccessibleDescription = null;
			buttonOK.AccessibleName = null;
			componentResourceManager.ApplyResources(buttonOK, "buttonOK");
			buttonOK.BackColor = Color.Transparent;
			buttonOK.BackgroundImage = null;
			buttonOK.DisabledForeColor = Color.FromArgb(153, 153, 153);
			buttonOK.FlatAppearance.BorderSize = 0;
			buttonOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
			buttonOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
			buttonOK.ForeColor = Color.FromArgb(0, 0, 0);
			buttonOK.IsHovered = false;
			buttonOK.IsPressed = false;
			buttonOK.Margins = 0;
			buttonOK.MaximumSize = new Size(360, 21);
			buttonOK.MinimumSize = new Size(72, 21);
			buttonOK.Name = "buttonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += buttonOK_Click;
			buttonCancel.AccessibleDescription = null;
			buttonCancel.AccessibleName = null;
			componentResourceManager.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.BackColor = Color.Transparent;
			buttonCancel.BackgroundImage = null;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.DisabledForeColor = Color.FromArgb(153, 153, 153);
			buttonCancel.FlatAppearance.BorderSize = 0;
			buttonCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
			buttonCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
			buttonCancel.ForeColor = Color.FromArgb(0, 0, 0);
			buttonCancel.IsHovered = false;
			buttonCancel.IsPressed = false;
			buttonCancel.Margins = 0;
			buttonCancel.MaximumSize = new Size(360, 21);
			buttonCancel.MinimumSize = new Size(72, 21);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			wizardPanel.AccessibleDescription = null;
			wizardPanel.AccessibleName = null;
			componentResourceManager.ApplyResources(wizardPanel, "wizardPanel");
			wizardPanel.BackColor = Color.White;
			wizardPanel.BackgroundImage = null;
			wizardPanel.BorderRadius = 10;
			wizardPanel.ColorBorder = Color.FromArgb(100, 150, 180);
			wizardPanel.ColorFill = Color.White;
			wizardPanel.Controls.Add(lineBoxHeader);
			wizardPanel.Controls.Add(lineFooter);
			wizardPanel.Controls.Add(checkBoxAdvancedMode);
			wizardPanel.Controls.Add(buttonCancel);
			wizardPanel.Controls.Add(buttonOK);
			wizardPanel.Font = null;
			wizardPanel.Name = "wizardPanel";
			lineBoxHeader.AccessibleDescription = null;
			lineBoxHeader.AccessibleName = null;
			componentResourceManager.ApplyResources(lineBoxHeader, "lineBoxHeader");
			lineBoxHeader.AutoEllipsis = true;
			lineBoxHeader.BackgroundImage = null;
			lineBoxHeader.Font = null;
			lineBoxHeader.LineMargin = 5;
			lineBoxHeader.Name = "lineBoxHeader";
			lineBoxHeader.TitleColor = Color.FromArgb(17, 42, 74);
			lineFooter.AccessibleDescription = null;
			lineFooter.AccessibleName = null;
			componentResourceManager.ApplyResources(lineFooter, "lineFooter");
			lineFooter.BackColor = Color.FromArgb(190, 213, 232);
			lineFooter.BackgroundImage = null;
			lineFooter.Color = Color.FromArgb(190, 213, 232);
			lineFooter.Font = null;
			lineFooter.Name = "lineFooter";
			checkBoxAdvancedMode.AccessibleDescription = null;
			checkBoxAdvancedMode.AccessibleName = null;
			componentResourceManager.ApplyResources(checkBoxAdvancedMode, "checkBoxAdvancedMode");
			checkBoxAdvancedMode.BackColor = Color.Transparent;
			checkBoxAdvancedMode.BackgroundImage = null;
			checkBoxAdvancedMode.FlatAppearance.BorderSize = 0;
			checkBoxAdvancedMode.ForeColor = Color.FromArgb(17, 42, 74);
			checkBoxAdvancedMode.Name = "checkBoxAdvancedMode";
			checkBoxAdvancedMode.UseVisualStyleBackColor = true;
			checkBoxAdvancedMode.CheckedChanged += checkBoxAdvancedMode_CheckedChanged;
			base.AcceptButton = buttonOK;
			AccessibleDescription = null;
			AccessibleName = null;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			BackgroundImage = null;
			base.CancelButton = buttonCancel;
			base.Controls.Add(wizardPanel);
			base.Controls.Add(pictureBoxServer);
			Font = null;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Icon = null;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "WireframeWizardForm";
			base.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.Load += WireframeWizardForm_Load;
			((ISupportInitialize)pictureBoxServer).EndInit();
			wizardPanel.ResumeLayout(false);
			wizardPanel.PerformLayout();
			ResumeLayout(false);
		}

		/// <summary>
		/// Raises the event only when there are subscribers.
		/// </summary>
		private void EventPublisher()
		{
			if (DriveBaySelectedEvent != null)
			{
				DriveBaySelectedEvent(this, new EventArgs());
			}
		}

		/// <summary>
		/// Swaps the current basic page for the remove page; currentBasicControl is left unchanged.
		/// </summary>
		public void ChangeToRemovePage()
		{
			wizardPanel.Controls.Remove(BasicControls[currentBasicControl]);
			wizardPanel.Controls.Add(removeControls[0]);
		}

		/// <summary>
		/// Always restores page 0, whatever currentBasicControl holds.
		/// </summary>
		public void ChangeToAddPage()
		{
			wizardPanel.Controls.Remove(removeControls[0]);
			wizardPanel.Controls.Add(BasicControls[0]);
		}

		/// <summary>
		/// The edit page is BasicControls[3]; this expects page 0 to be the one shown.
		/// </summary>
		public void ChangeToEditPage()
		{
			wizardPanel.Controls.Remove(BasicControls[0]);
			wizardPanel.Controls.Add(BasicControls[3]);
		}

		public void RestartWizard()
		{
			// In EDIT mode, an index below 3 is raised to 3 so that the Remove below targets the
			// edit page that ChangeToEditPage added.
			if (Operation == WizardOperation.EDIT && currentBasicControl < 3)
			{
				currentBasicControl = 3;
			}
			if (checkBoxAdvancedMode.Checked)
			{
				wizardPanel.Controls.Remove(AdvancedControls[CurrentAdvancedControl]);
			}
			wizardPanel.Controls.Remove(BasicControls[currentBasicControl]);
			// Creates fresh page instances, which discards their state, resets both indices and
			// shows page 0.
			InitializeWizardPages();
		}

		public void NextAddEditPage()
		{
			// Raising the index to 3 means that a Next from the edit page lands on page 4.
			if (Operation == WizardOperation.EDIT && currentBasicControl < 3)
			{
				currentBasicControl = 3;
			}
			wizardPanel.Controls.Remove(BasicControls[currentBasicControl]);
			currentBasicControl++;
			if (currentBasicControl < 0)
			{
				currentBasicControl = 0;
			}
			else if (currentBasicControl > BasicControls.Length - 1)
			{
				// At the last page, for example index 4 becoming 5, the index clamps back to 4 and
				// the same page is re-added.
				currentBasicControl = BasicControls.Length - 1;
			}
			wizardPanel.Controls.Add(BasicControls[currentBasicControl]);
		}

		public void PreviousAddEditPage()
		{
			wizardPanel.Controls.Remove(BasicControls[currentBasicControl]);
			currentBasicControl--;
			// At page 0 the index becomes -1, clamps to 0, and page 0 is re-added.
			if (currentBasicControl < 0)
			{
				currentBasicControl = 0;
			}
			else if (currentBasicControl > BasicControls.Length - 1)
			{
				currentBasicControl = BasicControls.Length - 1;
			}
			wizardPanel.Controls.Add(BasicControls[currentBasicControl]);
		}

		private void WireframeWizardForm_Load(object sender, EventArgs e)
		{
			// The timer fires every 100 ms while enabled, and only the drag branches of MouseMove
			// enable it.
			wireframeMouseMovementTimer = new System.Timers.Timer();
			wireframeMouseMovementTimer.Elapsed += wireframeMouseMovementTimer_Elapsed;
			wireframeMouseMovementTimer.Interval = 100.0;
			wireframeMouseMovementTimer.AutoReset = true;
			// Wheel input reaches the picture box only while it has focus, which MouseEnter gives
			// it.
			pictureBoxServer.MouseWheel += pictureBoxServer_MouseScroll;
			InitializeWizardPages();
			RenderWireframeImage();
		}

		private void InitializeWizardPages()
		{
			currentBasicControl = 0;
			CurrentAdvancedControl = -1;
			AdvancedControls = new UserControl[3];
			AdvancedControls[0] = new WireframeAdvancedNumeric();
			AdvancedControls[1] = new WireframeAdvancedArrows();
			AdvancedControls[2] = new WireframeAdvancedSize();
			// Advanced controls sit at y 222, below the basic pages at y 30, in the same panel.
			AdvancedControls[0].Location = new Point(15, 222);
			AdvancedControls[1].Location = new Point(15, 222);
			AdvancedControls[2].Location = new Point(15, 222);
			BasicControls = new UserControl[5];
			BasicControls[0] = new WireframeAddDriveBayPage0();
			BasicControls[1] = new WireframeAddDriveBayPage1();
			BasicControls[2] = new WireframeAddDriveBayPage2();
			BasicControls[3] = new WireframeAddDriveBayPage3();
			BasicControls[4] = new WireframeAddDriveBayPage4();
			BasicControls[0].Location = new Point(15, 30);
			BasicControls[1].Location = new Point(15, 30);
			BasicControls[2].Location = new Point(15, 30);
			BasicControls[3].Location = new Point(15, 30);
			BasicControls[4].Location = new Point(15, 30);
			removeControls = new UserControl[1];
			removeControls[0] = new WireframeRemoveDriveBayPage0();
			removeControls[0].Location = new Point(15, 30);
			// Only page 0 is added here; advanced controls appear only through SetAdvancedControl.
			wizardPanel.Controls.Add(BasicControls[0]);
		}

		public void SetAdvancedControl(int control)
		{
			// The index is stored even when advanced mode is off or the index is out of range, so
			// checking the box later shows the chosen control.
			CurrentAdvancedControl = control;
			for (int i = 0; i < AdvancedControls.Length; i++)
			{
				if (wizardPanel.Controls.Contains(AdvancedControls[i]))
				{
					wizardPanel.Controls.Remove(AdvancedControls[i]);
					// Stops after the first removal, since this method adds at most one advanced
					// control.
					break;
				}
			}
			if (control >= 0 && control < AdvancedControls.Length && checkBoxAdvancedMode.Checked)
			{
				wizardPanel.Controls.Add(AdvancedControls[control]);
			}
		}

		private void checkBoxAdvancedMode_CheckedChanged(object sender, EventArgs e)
		{
			// When checked, re-adds the stored control; when unchecked, only removes it.
			SetAdvancedControl(CurrentAdvancedControl);
		}

		public void RenderWireframeImage()
		{
			// Frees the image it replaces, which nothing else shows.
			Image previousImage = pictureBoxServer.Image;
			pictureBoxServer.Image = GetWireframeImage();
			if (previousImage != null) previousImage.Dispose();
		}

		private Image GetWireframeImage()
		{
			// Renders at the picture box's current size, so the image fills it.
			return WireframeRenderer.Render(ServerWireframe.GetBoxesToRender(), ServerWireframe.Camera, ServerWireframe.Zoom, pictureBoxServer.Size);
		}

		private void pictureBoxServer_MouseEnter(object sender, EventArgs e)
		{
			if (!pictureBoxServer.Focused)
			{
				pictureBoxServer.Focus();
			}
		}

		private void pictureBoxServer_MouseLeave(object sender, EventArgs e)
		{
			if (pictureBoxServer.Focused)
			{
				// Moves focus to OK only when the picture box holds it.
				buttonOK.Focus();
			}
		}

		private void pictureBoxServer_MouseScroll(object sender, MouseEventArgs e)
		{
			float zoom = ServerWireframe.Zoom;
			// e.Delta / 5 is integer division: one notch of 120 adds 24 to the zoom, and -120
			// subtracts 24.
			ServerWireframe.Zoom = zoom + e.Delta / 5;
			RenderWireframeImage();
		}

		private void pictureBoxServer_MouseDown(object sender, MouseEventArgs e)
		{
			isMouseMoving = true;
			// Both points start equal, so the first pan or zoom delta is measured from the press.
			mouseDownScreenPoint = PointToScreen(e.Location);
			lastMouseScreenPoint = PointToScreen(e.Location);
			startXRotation = ServerWireframe.RotationObject.X.Rotation;
			startYRotation = ServerWireframe.RotationObject.Y.Rotation;
			startZRotation = ServerWireframe.RotationObject.Z.Rotation;
		}

		private void pictureBoxServer_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && DriveBaySelectionChangePermitted)
			{
				DriveBay driveBayAtPoint = ServerWireframe.GetDriveBayAtPoint(e.Location);
				if (driveBayAtPoint != null)
				{
					if (!WorkingDriveBays.Contains(driveBayAtPoint))
					{
						// A selected bay toggles off on its own; an unselected one first clears
						// the selection and is then selected.
						if (driveBayAtPoint.IsSelected)
						{
							driveBayAtPoint.IsSelected = !driveBayAtPoint.IsSelected;
							EventPublisher();
						}
						else
						{
							ServerWireframe.ClearSelection();
							driveBayAtPoint.IsSelected = !driveBayAtPoint.IsSelected;
							EventPublisher();
						}
					}
				}
				else
				{
					// A click on empty space clears the selection.
					ServerWireframe.ClearSelection();
					EventPublisher();
				}
			}
			// Ends the drag and stops timed rendering, then draws the final image once.
			isMouseMoving = false;
			wireframeMouseMovementTimer.Enabled = false;
			base.Cursor = Cursors.Default;
			RenderWireframeImage();
		}

		private void pictureBoxServer_MouseMove(object sender, MouseEventArgs e)
		{
			Keys modifierKeys = ModifierKeys;
			// The checks use exact equality, so Ctrl+Shift leaves both flags false and falls into
			// the rotate branch.
			if (modifierKeys == Keys.Control)
			{
				isCtrlDown = true;
			}
			else
			{
				isCtrlDown = false;
			}
			if (modifierKeys == Keys.Shift)
			{
				isShiftDown = true;
			}
			else
			{
				isShiftDown = false;
			}
			if (isMouseMoving && e.Button == MouseButtons.Right && !isCtrlDown && !isShiftDown)
			{
				base.Cursor = Cursors.NoMove2D;
				wireframeMouseMovementTimer.Enabled = true;
				Point mouseScreenPoint = PointToScreen(e.Location);
				// Rotates from the start values, for example 40 px down gives X +10 and 30 px
				// right gives Y -10. The timer performs the rendering.
				ServerWireframe.RotationObject.X.Rotation = startXRotation + (mouseScreenPoint.Y - mouseDownScreenPoint.Y) / 4f;
				ServerWireframe.RotationObject.Y.Rotation = startYRotation - (mouseScreenPoint.X - mouseDownScreenPoint.X) / 3f;
				return;
			}
			if (isMouseMoving && e.Button == MouseButtons.Right && isCtrlDown && !isShiftDown)
			{
				base.Cursor = Cursors.NoMove2D;
				wireframeMouseMovementTimer.Enabled = true;
				Point mouseScreenPoint = PointToScreen(e.Location);
				double x = mouseScreenPoint.X - lastMouseScreenPoint.X;
				double y = mouseScreenPoint.Y - lastMouseScreenPoint.Y;
				// X is negated; moving 5 px right and 2 px down passes (-5, 2, 0).
				ServerWireframe.MoveWireframe(new Point3d(-x, y, 0.0));
				lastMouseScreenPoint = mouseScreenPoint;
				return;
			}
			if (isMouseMoving && e.Button == MouseButtons.Right && !isCtrlDown && isShiftDown)
			{
				base.Cursor = Cursors.NoMove2D;
				wireframeMouseMovementTimer.Enabled = true;
				Point mouseScreenPoint = PointToScreen(e.Location);
				float deltaY = mouseScreenPoint.Y - lastMouseScreenPoint.Y;
				// Dragging up zooms in, for example 10 px up adds 10 to the zoom.
				ServerWireframe.Zoom -= deltaY;
				lastMouseScreenPoint = mouseScreenPoint;
			}
		}

		public void wireframeMouseMovementTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// The timer runs on a worker thread; the picture is set on the form's thread.
			if (IsHandleCreated)
			{
				// BeginInvoke does not wait, and the handle check avoids posting to a form that
				// has no window.
				BeginInvoke(new MethodInvoker(RenderWireframeImage));
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the modal form; Cancel does the same through its own
			// DialogResult.
			DialogResult = DialogResult.OK;
		}
	}
}
