/*
 * Lets the user view and change the disk tool's settings and the drive-bay wireframe of the
 * server. On Load the control reads ConsoleTabSettings and ServerWireframe from XML files in the
 * application folder, draws the wireframe to a bitmap, and then copies both objects into the
 * controls. After that, every mouse gesture, text edit, wizard and import writes straight into
 * those two shared objects and calls EnableApply. RenderServerWireframe writes rotation and zoom
 * back into their text boxes, so the TextChanged handlers compare against the model before acting,
 * which stops them from re-rendering in a loop. Apart from Export, nothing here writes a file:
 * changes stay in memory and are flagged by IsApplyPending.
 */
namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Remoting;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using Microsoft.HomeServer.Common.Client;
    using Microsoft.HomeServer.Controls;
    using Microsoft.HomeServer.Extensibility;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
    using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
    using Microsoft.HomeServer.SDK.Interop.v1;
    using JalraNo.DiskMgt.Common;
    using JalraNo.DiskMgt.Common.Interface;
    using JalraNo.DiskMgt.Common.Io;
    /// <summary>
    /// Settings tab with two pages: a 3D wireframe of the server's drive bays (rotate, pan, zoom,
    /// create, edit, import, export) and configuration (temperature units, wizard display, fill
    /// thresholds). Any change calls EnableApply so the console enables its Apply button.
    /// </summary>
    public class SettingsTabUserControl : UserControl {
        /// <summary>
        /// The service is fetched once, when the control is constructed, and only GetDiskList reads
        /// it.
        /// </summary>
        private readonly IDiskManagementService diskManagementService = ServiceClient.GetService();
        /// <summary>
        /// Only the sized constructor assigns this readonly field, so it stays null when just the
        /// parameterless constructor runs.
        /// </summary>
        private readonly IConsoleServices consoleServices;
        /// <summary>
        /// No SynchronizingObject is set on this System.Timers.Timer, so Elapsed is raised on a
        /// thread-pool thread. That is why its handler renders only through
        /// ReloadServerWireframeThreaded.
        /// </summary>
        private readonly System.Timers.Timer refreshTimer = new System.Timers.Timer();
        /// <summary>
        /// Every file path here is built from ApplicationFolders.AppFolder(Interop), so this
        /// instance feeds the load, the wizard-cancel reloads and the wizards' AppFolder.
        /// </summary>
        public Microsoft.HomeServer.SDK.Interop.v1.WHSInfoClass Interop = new Microsoft.HomeServer.SDK.Interop.v1.WHSInfoClass();
        /// <summary>
        /// This stays null until SettingsTabUserControl_Load deserializes it. The configuration
        /// handlers write each accepted value into it.
        /// </summary>
        public Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects.ConsoleTabSettings AppSettings;
        /// <summary>
        /// This list is fetched again from the service each time a wireframe wizard opens, and is
        /// handed to that wizard as its drive list.
        /// </summary>
        public System.Collections.Generic.List<IDisk> DiskList;
        /// <summary>
        /// EnableApply sets this flag; no code in this class clears it.
        /// </summary>
        public bool IsApplyPending;
        /// <summary>
        /// Any mouse button press sets this flag and every release clears it. The drag branches of
        /// Pic3dMouseMove read it together with the button held in the move event.
        /// </summary>
        private bool mouseButtonDown;
        private bool shiftDown;
        private bool ctrlDown;
        /// <summary>
        /// These hold the rotation at the moment of the press. The rotate branch adds the drag
        /// offset to the X and Y values, so the result is measured from the press, not accumulated
        /// per event.
        /// </summary>
        private float xRotStart;
        private float yRotStart;
        private float zRotStart;
        /// <summary>
        /// Both positions are in screen coordinates. The start position is fixed for the drag; the
        /// move position is advanced after each pan or zoom step.
        /// </summary>
        private Point mouseMoveStartPos = new Point();
        private Point mouseMoveMovePos = new Point();
        /// <summary>
        /// This model is rendered in the picture box. Load, Import, Create and wizard Cancel
        /// replace the instance, while drags, the text boxes and the Edit wizard change it in
        /// place.
        /// </summary>
        public ServerWireframe ServerWireframe;
        /// <summary>
        /// The designer creates this container and passes it to toolTip1, so Dispose releases the
        /// tooltip through it.
        /// </summary>
        private IContainer components;
        private Line line1;
        private PropertyPageSectionLabel SettingsTabTitle;
        private PictureBox pictureBoxServer;
        private QRadioButton radioTempC;
        private QRadioButton radioTempF;
        private PictureBox icon6;
        private PropertyPageSectionLabel LabelTemperatureDisplay;
        private ToolTip toolTip1;
        private CustomTabControl settingsTabControl;
        private TabPage tabPageServerWireframe;
        private TabPage tabPageConfiguration;
        private InvisiblePanel invisiblePanel1;
        private QPanel panelTabBackground;
        private PictureBox icon3;
        private PropertyPageSectionLabel labelImportExportWireframe;
        private PropertyPageSectionLabel labelWireframeDiagram;
        private PictureBox icon9;
        private WizardPageTextBox textBoxDiskSpaceCritical;
        private WizardPageFieldLabel labelDiskCritical;
        private WizardPageFieldLabel labelDiskWarning;
        private WizardPageTextBox textBoxDiskSpaceWarning;
        private PropertyPageSectionLabel labelWireframeOrientation;
        private Line line6;
        private QButton buttonEditCurrentWireframe;
        private QButton buttonCreateNewWireframe;
        private PropertyPageSectionLabel propertyPageSectionLabel14;
        private Line line7;
        private Line line8;
        private QButton buttonExport;
        private QButton buttonImport;
        private NormalText labelWireframeDescription;
        private Line line9;
        private WizardPageFieldLabel labelZoom;
        private WizardPageFieldLabel labelRotation;
        private WizardPageTextBox textBoxXRotation;
        private WizardPageTextBox textBoxYRotation;
        private WizardPageTextBox textBoxZRotation;
        private WizardPageTextBox textBoxZoom;
        private NormalText TextTemperatureDisplay;
        private WizardPageTextBox textBoxStoragePoolCritical;
        private WizardPageFieldLabel labelPoolCritical;
        private WizardPageFieldLabel labelPoolWarning;
        private WizardPageTextBox textBoxStoragePoolWarning;
        private PictureBox pictureBox1;
        private PictureBox icon1;
        private PictureBox icon4;
        private PictureBox icon8;
        private WizardPageFieldLabel labelCurrentVersion;
        private SaveFileDialog settingsSaveFileDialog;
        private OpenFileDialog settingsOpenFileDialog;
        private NormalText TextAlertingThresholds;
        private DesignerLineBox LineBoxConfiguration;
        private DesignerLineBox LineBoxAlertingThresholds;
        private PictureBox icon2;
        private PropertyPageSectionLabel LabelShowWizards;
        private PropertyPageCheckBox CheckBoxShowWizards;
        private NormalText TextShowWizards;
        private PropertyPageSectionLabel labelDiskSpaceUsage;
        private PropertyPageSectionLabel labelStoragePoolUsage;
        private QPanel qPanel2;
        private LinkLabel linkDownloadServerWireframes;
        private LinkLabel linkDocumentation;
        /// <summary>
        /// The sized constructor chains here through this(), so InitializeComponent runs before any
        /// control is touched below.
        /// </summary>
        public SettingsTabUserControl() {
            InitializeComponent();
        }
        /// <summary>
        /// Sizes the control, keeps the console services, and replaces designer text and tooltips
        /// with localized resources.
        /// </summary>
        public SettingsTabUserControl(int width, int height, IConsoleServices consoleServices) : this() {
            // The designer fixes both MinimumSize and MaximumSize at 390x408, so WinForms clamps
            // these assignments; a width of 500 ends up as 390.
            Width = width;
            Height = height;
            // EnableApply and the download link both go through this reference.
            this.consoleServices = consoleServices;
            // Localize Strings
            SettingsTabTitle.Text = Resources.DiskManagementForWindowsHomeServer;
            LineBoxConfiguration.Title = Resources.Configuration;
            TextShowWizards.Text = Resources.SettingsTabTextShowWizards;
            LabelShowWizards.Text = Resources.ShowDiskWizardsLabel;
            CheckBoxShowWizards.Text = Resources.Show;
            TextTemperatureDisplay.Text = Resources.SettingsTabTextTemperature;
            TextAlertingThresholds.Text = Resources.SettingsTabTextAlertingThresholds;
            labelImportExportWireframe.Text = Resources.ImportExportWireframe;
            labelRotation.Text = Resources.Rotation;
            labelWireframeDescription.Text = Resources.SettingsTabWireframeDescription;
            labelWireframeDiagram.Text = Resources.WireframeDiagram;
            labelWireframeOrientation.Text = Resources.WireframeOrientation;
            labelZoom.Text = Resources.ZoomLabel;
            LineBoxAlertingThresholds.Title = Resources.AlertingThresholds;
            labelDiskCritical.Text = Resources.Critical;
            labelDiskSpaceUsage.Text = Resources.DiskSpaceUsageLabel;
            labelDiskWarning.Text = Resources.Warning;
            labelPoolCritical.Text = Resources.Critical;
            labelPoolWarning.Text = Resources.Warning;
            labelStoragePoolUsage.Text = Resources.StoragePoolUsageLabel;
            LabelTemperatureDisplay.Text = Resources.TemperatureDisplayLabel;
            linkDocumentation.Text = Resources.GetHelp;
            linkDownloadServerWireframes.Text = Resources.DownloadServerWireframes;
            buttonCreateNewWireframe.Text = Resources.CreateNewWireframe;
            buttonEditCurrentWireframe.Text = Resources.EditCurrentWireframe;
            buttonExport.Text = Resources.Export;
            buttonImport.Text = Resources.Import;
            radioTempC.Text = Resources.Celcius;
            radioTempF.Text = Resources.Fahrenheit;
            tabPageConfiguration.Text = Resources.Configuration;
            tabPageServerWireframe.Text = Resources.ServerWireframe;
            // These calls replace the tooltips that InitializeComponent loaded from the form's
            // resource file, one control at a time.
            toolTip1.SetToolTip(buttonCreateNewWireframe, Resources.CreateNewWireframeTooltip);
            toolTip1.SetToolTip(buttonEditCurrentWireframe, Resources.EditCurrentWireframeTooltip);
            toolTip1.SetToolTip(buttonExport, Resources.ExportTooltip);
            toolTip1.SetToolTip(buttonImport, Resources.ImportTooltip);
            toolTip1.SetToolTip(textBoxXRotation, Resources.XTooltip);
            toolTip1.SetToolTip(textBoxYRotation, Resources.YTooltip);
            toolTip1.SetToolTip(textBoxZRotation, Resources.ZTooltip);
            toolTip1.SetToolTip(textBoxZoom, Resources.ZoomTooltip);
            toolTip1.SetToolTip(radioTempF, Resources.FahrenheitTooltip);
            toolTip1.SetToolTip(radioTempC, Resources.CelciusTooltip);
            toolTip1.SetToolTip(textBoxDiskSpaceCritical, Resources.SettingsTabDiskSpaceUsageCriticalTooltip);
            toolTip1.SetToolTip(textBoxDiskSpaceWarning, Resources.SettingsTabDiskSpaceUsageWarningTooltip);
            toolTip1.SetToolTip(textBoxStoragePoolCritical, Resources.StoragePoolUsageCriticalTooltip);
            toolTip1.SetToolTip(textBoxStoragePoolWarning, Resources.StoragePoolUsageWarningTooltip);
            // Replaces the timer created in the field initializer. It is only started during a
            // right-button drag.
            refreshTimer = new System.Timers.Timer();
            // The Elapsed handler is attached only to this replacement timer. With AutoReset true,
            // it fires every 100 ms for as long as Enabled stays true.
            refreshTimer.Elapsed += SimpleTimerElapsed;
            refreshTimer.Interval = 100;
            refreshTimer.AutoReset = true;
            // Shows the executing assembly version with a "v" prefix.
            labelCurrentVersion.Text = "v" + Assembly.GetExecutingAssembly().GetName().Version;
            // MouseWheel is not set in the designer, so it is subscribed here.
            pictureBoxServer.MouseWheel += Pic3dMouseWheel;
            // While a critical value is typed, the warning is kept below it only once the box is
            // left, so the first digit of 95 does not lower the warning to 8.
            textBoxDiskSpaceCritical.Validated += (sender, e) => ValidateNumericInput(textBoxDiskSpaceWarning, textBoxDiskSpaceCritical);
            // The pool pair follows the same rule as the disk pair: the ordering check runs when
            // the critical box is left, not while it is being typed.
            textBoxStoragePoolCritical.Validated += (sender, e) => ValidateNumericInput(textBoxStoragePoolWarning, textBoxStoragePoolCritical);
        }
        /// <summary>
        /// Until this handler runs, AppSettings and ServerWireframe are null, so every handler that
        /// reads them depends on Load having come first. Both files are read before anything is
        /// rendered or copied, because both of the later steps read both fields.
        /// </summary>
        public void SettingsTabUserControl_Load(object sender, EventArgs e) {
            // Settings and wireframe both load from XML files in the application folder;
            // LoadControls then copies them into the controls.
            AppSettings = Serialize<ConsoleTabSettings>.FromXml(string.Format("{0}\\{1}", ApplicationFolders.AppFolder(Interop).Path, Resources.XMLFileAppSettings));
            ServerWireframe = Serialize<ServerWireframe>.FromXml(string.Format("{0}\\{1}", ApplicationFolders.AppFolder(Interop).Path, Resources.XMLServerWireframe));
            // The first render runs here: on a second thread its writes to the rotation and zoom
            // boxes raced LoadControls' writes (Mono joined them into "300300", a zoom change).
            RenderServerWireframe();
            // The log entry is written after the first render, so a failure while deserializing or
            // drawing throws before this line and nothing is logged here.
            Logger.Write(TraceLevel.Info, JalraNo.DiskMgt.Common.Log.Component.ConsoleTab, "SettingsTabUserControl loaded successfully.");
            // Load to controls.
            LoadControls();
        }
        /// <summary>
        /// On a RemotingException this logs and calls itself again while
        /// ServiceClient.EnsureServiceAvailable returns true; otherwise it returns an empty list, so
        /// callers never get null from this path.
        /// </summary>
        private List<IDisk> GetDiskList() {
            // Only RemotingException is caught. Any other exception from GetDisks propagates to
            // the wizard button handler that called this method.
            try {
                return diskManagementService.GetDisks();
            }
            catch (RemotingException ex) {
                Logger.Write(TraceLevel.Error, JalraNo.DiskMgt.Common.Log.Component.ConsoleTab, ex.Message);
                // Each retry is a recursive call, so retries continue until GetDisks succeeds or
                // EnsureServiceAvailable returns false; no counter limits them.
                if (ServiceClient.EnsureServiceAvailable())
                    return GetDiskList();
            }
            return new List<IDisk>();
        }
        #region Event Handlers
        private void NumericOnly(object sender, KeyPressEventArgs e) {
            // Allows digits and control keys such as Backspace only, so no minus sign or decimal
            // point can be typed in any box using this handler, including rotation and zoom.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }
        private void pictureBoxServer_MouseEnter(object sender, EventArgs e) {
            // Mouse wheel events go to the focused control, so the picture box takes focus on
            // hover to receive Pic3dMouseWheel.
            if (!pictureBoxServer.Focused) pictureBoxServer.Focus();
        }
        private void pictureBoxServer_MouseLeave(object sender, EventArgs e) {
            // Focus moves to the edit button on leave so wheel scrolling stops zooming the
            // diagram.
            if (pictureBoxServer.Focused) buttonEditCurrentWireframe.Focus();
        }
        /// <summary>
        /// The zoom changes even when the delta is below 5; a delta of 4 gives 4 / 5 = 0, yet Apply
        /// is still enabled and the diagram re-rendered.
        /// </summary>
        private void Pic3dMouseWheel(object sender, MouseEventArgs e) {
            var prevZoom = ServerWireframe.Zoom;
            // Integer division on the wheel delta; one standard notch of 120 adds 24 to zoom, and
            // a backward notch subtracts 24.
            ServerWireframe.Zoom = prevZoom + (e.Delta / 5);
            EnableApply();
            // The render writes the new zoom into textBoxZoom. Its handler then finds the
            // truncated value equal and does not render a second time.
            RenderServerWireframe();
        }
        /// <summary>
        /// State is captured for every button, but only right-button drags use it; a left press is
        /// used only by the hit test on release.
        /// </summary>
        private void Pic3dMouseDown(object sender, MouseEventArgs e) {
            mouseButtonDown = true;
            // e.Location is relative to the picture box but is converted with this control's
            // PointToScreen. Because only differences between converted points are used, that
            // fixed offset cancels out.
            mouseMoveStartPos = PointToScreen(e.Location);
            mouseMoveMovePos = PointToScreen(e.Location);
            xRotStart = ServerWireframe.RotationObject.X.Rotation;
            yRotStart = ServerWireframe.RotationObject.Y.Rotation;
            zRotStart = ServerWireframe.RotationObject.Z.Rotation;
        }
        private void Pic3dMouseUp(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                var clickLocation = e.Location;
                // The hit test uses doubled control coordinates; a click at (10, 20) tests (20,
                // 40).
                var coord = new PointF(clickLocation.X * 2, clickLocation.Y * 2);
                // GetDriveBayAtPoint returns null when no bay lies under the point, and that case
                // takes the clear-all branch below.
                var driveBay = ServerWireframe.GetDriveBayAtPoint(coord);
                // Clicking a selected bay deselects it. Clicking another bay clears the old
                // selection first, so at most one bay stays selected. Clicking empty space clears
                // all.
                if (driveBay != null)
                    if (driveBay.IsSelected) driveBay.IsSelected = !driveBay.IsSelected;
                    else {
                        ServerWireframe.ClearSelection();
                        driveBay.IsSelected = !driveBay.IsSelected;
                    }
                else
                    ServerWireframe.ClearSelection();
            }
            // Selecting a bay by itself does not call EnableApply. Only a release that ends a
            // timer-driven drag does.
            mouseButtonDown = false;
            // The timer runs only during a drag, which changed the wireframe that Commit saves.
            if (refreshTimer.Enabled) EnableApply();
            // The timer is switched off only after its state has been read, because that state is
            // the only sign that a drag happened.
            refreshTimer.Enabled = false;
            this.Cursor = Cursors.Default;
            // This final render draws the last drag position, since the most recent timer tick may
            // have come before the last move event.
            RenderServerWireframe();
        }
        private void Pic3dMouseMove(object sender, MouseEventArgs e) {
            // Compared with ==, so Ctrl+Shift together sets neither flag and the drag rotates,
            // like a plain right drag.
            if (Control.ModifierKeys == Keys.Control)
                ctrlDown = true;
            else
                ctrlDown = false;
            if (Control.ModifierKeys == Keys.Shift)
                shiftDown = true;
            else
                shiftDown = false;
            // mouseButtonDown is set by any button press, but every drag branch requires the right
            // button, so left drags do nothing until release.
            if (mouseButtonDown && e.Button == MouseButtons.Right && (!ctrlDown) && (!shiftDown)) {
                // The model changes in these branches are not drawn directly; the next timer tick
                // or the release draws them.
                this.Cursor = Cursors.NoMove2D;
                // While a drag is active the timer re-renders every 100 ms; Pic3dMouseUp turns it
                // off again.
                refreshTimer.Enabled = true;
                var mouseMoveCurr = PointToScreen(e.Location);
                // Rotation is measured from the press position, not the last move, so it is
                // absolute for the whole drag. 40 px down adds 10 to X; 30 px right subtracts 10
                // from Y.
                ServerWireframe.RotationObject.X.Rotation = xRotStart + ((mouseMoveCurr.Y - mouseMoveStartPos.Y) / 4f);
                ServerWireframe.RotationObject.Y.Rotation = yRotStart - ((mouseMoveCurr.X - mouseMoveStartPos.X) / 3f);
            }
            else if (mouseButtonDown && e.Button == MouseButtons.Right && ctrlDown && (!shiftDown)) {
                // Pan requires Ctrl alone, since the flags were set by exact equality.
                this.Cursor = Cursors.NoMove2D;
                refreshTimer.Enabled = true;
                var mouseMoveCurr = PointToScreen(e.Location);
                // Panning and zooming use the last move position, so each event applies only the
                // step since the previous one.
                var mouseDiffX = mouseMoveCurr.X - mouseMoveMovePos.X;
                var mouseDiffY = mouseMoveCurr.Y - mouseMoveMovePos.Y;
                // Horizontal motion is negated: dragging 5 px right moves the wireframe by -5 on
                // X.
                ServerWireframe.MoveWireframe(new Point3d(mouseDiffX * -1, mouseDiffY, 0));
                // mouseMoveMovePos is set at the press and then advanced only in the pan and zoom
                // branches. After a stretch of rotating in the same drag, the first pan or zoom
                // step therefore covers everything since the press.
                mouseMoveMovePos = mouseMoveCurr;
            }
            else if (mouseButtonDown && e.Button == MouseButtons.Right && (!ctrlDown) && shiftDown) {
                // The zoom branch uses only vertical motion; horizontal movement with Shift held
                // does nothing.
                this.Cursor = Cursors.NoMove2D;
                refreshTimer.Enabled = true;
                var mouseMoveCurr = PointToScreen(e.Location);
                var mouseDiffY = mouseMoveCurr.Y - mouseMoveMovePos.Y;
                // Dragging up raises zoom: 10 px up adds 10.
                ServerWireframe.Zoom -= mouseDiffY;
                mouseMoveMovePos = mouseMoveCurr;
            }
        }
        /// <summary>
        /// This runs on a timer thread, so it does not render directly but passes the render to
        /// ReloadServerWireframeThreaded.
        /// </summary>
        private void SimpleTimerElapsed(object sender, System.Timers.ElapsedEventArgs e) {
            ReloadServerWireframeThreaded();
        }
        private void buttonCreateNewWireframe_Click(object sender, EventArgs e) {
            // The disk list is fetched before the wizard opens, so a service failure here throws
            // before any dialog is shown.
            DiskList = GetDiskList();
            using (var wireframeWizardForm = new WireframeWizardForm()) {
                wireframeWizardForm.Text = Resources.CreateNewWireframe;
                wireframeWizardForm.AppFolder = ApplicationFolders.AppFolder(Interop);
                // The wizard gets a fresh wireframe, so the current one stays untouched while the
                // wizard is open.
                wireframeWizardForm.ServerWireframe = new ServerWireframe();
                wireframeWizardForm.DiskDriveList = DiskList;
                wireframeWizardForm.ShowDialog();
                // Create works on a fresh ServerWireframe, so OK must adopt the wizard's instance.
                if (wireframeWizardForm.DialogResult == DialogResult.OK) {
                    ServerWireframe = wireframeWizardForm.ServerWireframe;
                    RenderServerWireframe();
                    EnableApply();
                }
                else {
                    // load the old wireframe, as we've cancelled the wizard.
                    ServerWireframe = Serialize<ServerWireframe>.FromXml(ApplicationFolders.AppFolder(Interop).Path + "\\" + Resources.XMLServerWireframe);
                    RenderServerWireframe();
                }
            }
        }
        private void buttonEditCurrentWireframe_Click(object sender, EventArgs e) {
            DiskList = GetDiskList();
            using (var wireframeWizardForm = new WireframeWizardForm()) {
                wireframeWizardForm.Text = Resources.EditCurrentWireframe;
                wireframeWizardForm.AppFolder = ApplicationFolders.AppFolder(Interop);
                // Edit hands the wizard the same instance, so OK needs no reassignment; the wizard
                // edits it in place.
                wireframeWizardForm.ServerWireframe = ServerWireframe;
                wireframeWizardForm.DiskDriveList = DiskList;
                wireframeWizardForm.ShowDialog();
                if (wireframeWizardForm.DialogResult == DialogResult.OK) {
                    RenderServerWireframe();
                    EnableApply();
                }
                else {
                    // load the old wireframe, as we've cancelled the wizard.
                    ServerWireframe = Serialize<ServerWireframe>.FromXml(ApplicationFolders.AppFolder(Interop).Path + "\\" + Resources.XMLServerWireframe);
                    RenderServerWireframe();
                }
            }
        }
        private void textBoxXRotation_TextChanged(object sender, EventArgs e) {
            if (textBoxXRotation.Text.Length > 0) {
                // RenderServerWireframe writes the truncated value back into this box, which
                // raises TextChanged again. Comparing against the truncated current value stops
                // that loop: after a render the text equals (int)Rotation, so nothing is rendered
                // twice. Empty text sets 0 without rendering or enabling Apply.
                var currentVal = (int) ServerWireframe.RotationObject.X.Rotation;
                // The comparison keeps fractions set by a drag. With rotation 45.7 the box holds
                // "45", currentVal is 45, they are equal, so the 0.7 is not overwritten.
                if (currentVal != float.Parse(textBoxXRotation.Text)) {
                    ServerWireframe.RotationObject.X.Rotation = float.Parse(textBoxXRotation.Text);
                    RenderServerWireframe();
                    EnableApply();
                }
            }
            else
                ServerWireframe.RotationObject.X.Rotation = 0;
        }
        private void textBoxYRotation_TextChanged(object sender, EventArgs e) {
            if (textBoxYRotation.Text.Length > 0) {
                // Same re-entry guard as the X box: the text written back by RenderServerWireframe
                // matches the truncated value, so it is not applied again.
                var currentVal = (int) ServerWireframe.RotationObject.Y.Rotation;
                // After a drag, a render can write a negative value such as "-10" into this box.
                // float.Parse accepts it, although NumericOnly would not let a minus sign be
                // typed.
                if (currentVal != float.Parse(textBoxYRotation.Text)) {
                    ServerWireframe.RotationObject.Y.Rotation = float.Parse(textBoxYRotation.Text);
                    RenderServerWireframe();
                    EnableApply();
                }
            }
            else
                ServerWireframe.RotationObject.Y.Rotation = 0;
        }
        private void textBoxZRotation_TextChanged(object sender, EventArgs e) {
            if (textBoxZRotation.Text.Length > 0) {
                // Same re-entry guard as the X box.
                var currentVal = (int) ServerWireframe.RotationObject.Z.Rotation;
                // Z rotation can only come from this box, a wizard or a loaded file; no mouse drag
                // changes it.
                if (currentVal != float.Parse(textBoxZRotation.Text)) {
                    ServerWireframe.RotationObject.Z.Rotation = float.Parse(textBoxZRotation.Text);
                    RenderServerWireframe();
                    EnableApply();
                }
            }
            else
                ServerWireframe.RotationObject.Z.Rotation = 0;
        }
        private void textBoxZoom_TextChanged(object sender, EventArgs e) {
            if (textBoxZoom.Text.Length > 0) {
                // Same re-entry guard as the rotation boxes. Empty text resets zoom to 300 without
                // rendering or enabling Apply; the lone minus sign left when the digits of a
                // negative zoom are deleted changes nothing.
                var currentVal = (int) ServerWireframe.Zoom;
                // TryParse is used here instead of float.Parse, so text that does not parse leaves
                // the zoom unchanged instead of throwing.
                if (float.TryParse(textBoxZoom.Text, out float zoom) && currentVal != zoom) {
                    ServerWireframe.Zoom = zoom;
                    RenderServerWireframe();
                    EnableApply();
                }
            }
            else
                ServerWireframe.Zoom = 300;
        }
        private void textBoxDiskSpaceWarning_TextChanged(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(textBoxDiskSpaceWarning.Text)) {
                // Clamp to 0..100 first, then enforce warning < critical. Setting Text inside
                // these calls raises TextChanged again, so the stored value comes from the
                // corrected text.
                ValidateNumericInput(textBoxDiskSpaceWarning);
                ValidateNumericInput(textBoxDiskSpaceWarning, textBoxDiskSpaceCritical);
                // The clamping calls can set the text again, and that runs this handler once more
                // on the corrected text. Typing 85 while critical is 80 turns the box into 79. The
                // inner call stores 79 and enables Apply, so the outer call finds 79 equal and
                // does nothing.
                if (AppSettings.DiskWarningThreshold != int.Parse(textBoxDiskSpaceWarning.Text)) {
                    AppSettings.DiskWarningThreshold = int.Parse(textBoxDiskSpaceWarning.Text);
                    EnableApply();
                }
            }
        }
        private void textBoxDiskSpaceCritical_TextChanged(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(textBoxDiskSpaceCritical.Text)) {
                // Only the 0..100 clamp runs on every keystroke; 150 becomes 100, and the nested
                // TextChanged stores 100.
                ValidateNumericInput(textBoxDiskSpaceCritical);
                if (!textBoxDiskSpaceCritical.Focused)
                    ValidateNumericInput(textBoxDiskSpaceWarning, textBoxDiskSpaceCritical);
                // When the pair check lowers the warning box, the warning handler stores that
                // value and enables Apply itself; this block stores only the critical value.
                if (AppSettings.DiskCriticalThreshold != int.Parse(textBoxDiskSpaceCritical.Text)) {
                    AppSettings.DiskCriticalThreshold = int.Parse(textBoxDiskSpaceCritical.Text);
                    EnableApply();
                }
            }
        }
        private void textBoxStoragePoolWarning_TextChanged(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(textBoxStoragePoolWarning.Text)) {
                ValidateNumericInput(textBoxStoragePoolWarning);
                // The storage pool pair follows the same two-step rule as the disk pair: clamp to
                // 0..100, then keep warning below critical.
                ValidateNumericInput(textBoxStoragePoolWarning, textBoxStoragePoolCritical);
                if (AppSettings.StoragePoolWarningThreshold != int.Parse(textBoxStoragePoolWarning.Text)) {
                    AppSettings.StoragePoolWarningThreshold = int.Parse(textBoxStoragePoolWarning.Text);
                    EnableApply();
                }
            }
        }
        private void textBoxStoragePoolCritical_TextChanged(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(textBoxStoragePoolCritical.Text)) {
                ValidateNumericInput(textBoxStoragePoolCritical);
                // As with the disk critical box, the warning is adjusted here only when the change
                // did not come from typing, for example from LoadControls.
                if (!textBoxStoragePoolCritical.Focused)
                    ValidateNumericInput(textBoxStoragePoolWarning, textBoxStoragePoolCritical);
                if (AppSettings.StoragePoolCriticalThreshold != int.Parse(textBoxStoragePoolCritical.Text)) {
                    AppSettings.StoragePoolCriticalThreshold = int.Parse(textBoxStoragePoolCritical.Text);
                    EnableApply();
                }
            }
        }
        private void chkWizards_CheckedChanged(object sender, EventArgs e) {
            // The comparison stops LoadControls from enabling Apply when it checks the box to the
            // value just loaded.
            var current = AppSettings.ShowDiskOperationWizard;
            if (current != CheckBoxShowWizards.Checked) {
                AppSettings.ShowDiskOperationWizard = CheckBoxShowWizards.Checked;
                EnableApply();
            }
        }
        private void radioTemp_CheckedChanged(object sender, EventArgs e) {
            // Both radio buttons raise CheckedChanged during a switch. Requiring one checked and
            // the other unchecked skips the in-between state, and Apply is enabled only when the
            // stored unit actually changes.
            if (!radioTempF.Checked && radioTempC.Checked) {
                // The stored unit is written in both branches, but Apply is enabled only when the
                // unit actually changes, so loading Celsius into the controls enables nothing.
                if (!AppSettings.IsDegreesCelcius)
                    EnableApply();
                AppSettings.IsDegreesCelcius = true;
            }
            else if (!radioTempC.Checked && radioTempF.Checked) {
                if (AppSettings.IsDegreesCelcius)
                    EnableApply();
                AppSettings.IsDegreesCelcius = false;
            }
        }
        private void buttonImport_Click(object sender, EventArgs e) {
            // The open dialog starts at the local machine's network shares.
            settingsOpenFileDialog.InitialDirectory = @"\\localhost";
            // The dialog's own default extension, xml, comes from the designer.
            var result = settingsOpenFileDialog.ShowDialog();
            // Cancel or an empty file name leaves the current wireframe and the Apply state as
            // they are.
            if (result == DialogResult.OK && (!string.IsNullOrEmpty(settingsOpenFileDialog.FileName))) {
                // An imported wireframe replaces the current one in memory only; it is saved
                // through Apply.
                ServerWireframe = Serialize<ServerWireframe>.FromXml(settingsOpenFileDialog.FileName);
                // The render is queued through BeginInvoke because the handle exists by the time a
                // button is clicked, so it runs after this handler returns.
                ReloadServerWireframeThreaded();
                EnableApply();
            }
        }
        /// <summary>
        /// Export writes the in-memory wireframe, including any drag, zoom or import not yet
        /// applied. Since no setting changes, Apply is not enabled.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e) {
            settingsSaveFileDialog.InitialDirectory = @"\\localhost";
            var result = settingsSaveFileDialog.ShowDialog();
            if (result == DialogResult.OK && (!string.IsNullOrEmpty(settingsSaveFileDialog.FileName)))
                Serialize<ServerWireframe>.ToXml(ServerWireframe, settingsSaveFileDialog.FileName);
        }
        /// <summary>
        /// Keeps a threshold within 0..100; 150 becomes 100.
        /// </summary>
        private void ValidateNumericInput(TextBox textBox) {
            // The value is parsed again after the first clamp, so the second check sees the
            // corrected text.
            if (int.Parse(textBox.Text) > 100)
                textBox.Text = 100.ToString();
            // NumericOnly blocks a typed minus sign, but a negative stored value such as -5 can
            // arrive through LoadControls and becomes 0 here.
            if (int.Parse(textBox.Text) < 0)
                textBox.Text = 0.ToString();
        }
        /// <summary>
        /// The upper box is raised to at least 1 before the lower is compared, so lower can always
        /// drop to upper - 1 without going below 0. Example: warning 90, critical 80 gives warning
        /// 79; critical 0 becomes 1 and warning becomes 0. Nothing happens while either box is
        /// empty.
        /// </summary>
        private void ValidateNumericInput(TextBox lower, TextBox upper) {
            if (upper.Text.Length > 0 && lower.Text.Length > 0) {
                // Raising the upper box to 1 runs its own TextChanged, which stores the new
                // critical value before the lower box is compared.
                if (int.Parse(upper.Text) < 1)
                    upper.Text = 1.ToString();
                if (int.Parse(lower.Text) >= int.Parse(upper.Text))
                    lower.Text = (int.Parse(upper.Text) - 1).ToString();
            }
        }
        #endregion
        #region Functional
        public void RenderServerWireframe() {
            // A new bitmap is built on every render and the one it replaces is freed; the rotation
            // and zoom boxes are then rewritten from the model as truncated integers.
            var previousImage = pictureBoxServer.Image;
            // The new bitmap is installed before the old one is disposed, so the picture box never
            // holds a disposed image.
            pictureBoxServer.Image = CreateImage();
            if (previousImage != null) previousImage.Dispose();
            // Each of these four assignments raises the matching TextChanged handler, which the
            // truncated-value guards turn into a no-op.
            textBoxXRotation.Text = ((int) ServerWireframe.RotationObject.X.Rotation).ToString();
            textBoxYRotation.Text = ((int) ServerWireframe.RotationObject.Y.Rotation).ToString();
            textBoxZRotation.Text = ((int) ServerWireframe.RotationObject.Z.Rotation).ToString();
            textBoxZoom.Text = ((int) ServerWireframe.Zoom).ToString();
        }
        /// <summary>
        /// The bitmap matches the picture box size, and the caller takes ownership of it;
        /// RenderServerWireframe disposes it on the next render.
        /// </summary>
        private Image CreateImage() {
            var width = pictureBoxServer.Width;
            var height = pictureBoxServer.Height;
            var image = new Bitmap(width, height);
            using (var g = Graphics.FromImage(image)) {
                // The interpolation mode is set only in this branch, because the empty case draws
                // no scaled image.
                if (!ServerWireframe.IsEmpty) {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    // The wireframe is drawn at a fixed 250x410 and scaled with bilinear filtering
                    // to fill the picture box.
                    using (var wireframeImage = WireframeRenderer.Render(ServerWireframe, new Size(250, 410)))
                        g.DrawImage(wireframeImage, 0, 0, image.Width, image.Height);
                }
                else {
                    // An empty wireframe draws a filled placeholder instead of calling the
                    // renderer.
                    using (var brush = new SolidBrush(Constants.ColorBlankWireframe))
                        g.FillRectangle(brush, 0, 0, image.Width, image.Height);
                    // The dashed border is inset by 1 pixel; in a 250-pixel-wide box the rectangle
                    // starts at x = 1 with width 248, so its right edge falls on x = 249, the last
                    // column.
                    using (var pen = new Pen(Color.Gray) {
                        DashStyle = System.Drawing.Drawing2D.DashStyle.Dash
                    })
                        g.DrawRectangle(pen, 1, 1, image.Width - 2, image.Height - 2);
                }
            }
            return image;
        }
        /// <summary>
        /// Sets both the console's Apply button and IsApplyPending; nothing here clears the flag.
        /// </summary>
        public void EnableApply() {
            // The console's Apply button is enabled before the local flag is set.
            consoleServices.EnableSettingsApply();
            IsApplyPending = true;
        }
        /// <summary>
        /// Setting these texts raises the TextChanged handlers, which run the same clamping and
        /// ordering rules on the loaded values.
        /// </summary>
        private void LoadControls() {
            // C is cleared before F is set, so the handler first sees both unchecked and ignores
            // that state. Only the second assignment, with F checked, reaches the compare.
            if (!AppSettings.IsDegreesCelcius) {
                radioTempC.Checked = false;
                radioTempF.Checked = true;
            }
            else {
                radioTempC.Checked = true;
                radioTempF.Checked = false;
            }
            CheckBoxShowWizards.Checked = AppSettings.ShowDiskOperationWizard;
            // On the first load the critical box is still empty, so the pair check in the warning
            // handler is skipped; it runs once the critical box is filled. Loaded warning 90 with
            // critical 80 ends with warning 79.
            textBoxDiskSpaceWarning.Text = AppSettings.DiskWarningThreshold.ToString();
            textBoxDiskSpaceCritical.Text = AppSettings.DiskCriticalThreshold.ToString();
            textBoxStoragePoolWarning.Text = AppSettings.StoragePoolWarningThreshold.ToString();
            textBoxStoragePoolCritical.Text = AppSettings.StoragePoolCriticalThreshold.ToString();
            // These are the same values the preceding render wrote, so no rotation or zoom handler
            // re-renders or enables Apply.
            textBoxXRotation.Text = ((int) ServerWireframe.RotationObject.X.Rotation).ToString();
            textBoxYRotation.Text = ((int) ServerWireframe.RotationObject.Y.Rotation).ToString();
            textBoxZRotation.Text = ((int) ServerWireframe.RotationObject.Z.Rotation).ToString();
            textBoxZoom.Text = ((int) ServerWireframe.Zoom).ToString();
        }
        /// <summary>
        /// The drag timer and Import call this; the picture and boxes change on the tab's thread.
        /// </summary>
        private void ReloadServerWireframeThreaded() {
            // BeginInvoke returns at once and runs the render on the control's thread. Without a
            // handle the render runs on the calling thread instead.
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(RenderServerWireframe));
            else RenderServerWireframe();
        }
        private void linkDocumentation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // The help file is expected next to the application executable. Any failure to
                // open it is ignored.
                Help.ShowHelp(this, Path.Combine(Application.StartupPath, "JalraNo.DiskMgt.chm"));
            }
            catch (Exception) {
            }
        }
        private void linkDownloadServerWireframes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // consoleServices is null when the parameterless constructor is used, so the link then
            // does nothing.
            if (consoleServices != null)
                consoleServices.OpenUrl(Resources.URLDownloadWireframes);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// components holds the tooltip. Child controls in Controls are disposed by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// This method builds the two-page tab control and its panels, loads layout and text from
        /// the form's resource file with ApplyResources, and wires every event handler of this
        /// class except MouseWheel and the Validated lambdas. Two controls use names that differ
        /// from their fields: tabPageConfiguration is named and resourced as
        /// "tabPageDataCollection", and labelCurrentVersion as "currentVersionTextBox". The
        /// control's size is fixed at 390x408.
        /// </summary>
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SettingsTabUserControl));
            this.line1 = new global::Microsoft.HomeServer.Controls.Line();
            this.SettingsTabTitle = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.pictureBoxServer = new System.Windows.Forms.PictureBox();
            this.radioTempC = new global::Microsoft.HomeServer.Controls.QRadioButton();
            this.radioTempF = new global::Microsoft.HomeServer.Controls.QRadioButton();
            this.icon6 = new System.Windows.Forms.PictureBox();
            this.LabelTemperatureDisplay = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxDiskSpaceCritical = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxDiskSpaceWarning = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxXRotation = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxYRotation = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxZRotation = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxZoom = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxStoragePoolCritical = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.textBoxStoragePoolWarning = new global::Microsoft.HomeServer.Controls.WizardPageTextBox();
            this.buttonEditCurrentWireframe = new global::Microsoft.HomeServer.Controls.QButton();
            this.buttonCreateNewWireframe = new global::Microsoft.HomeServer.Controls.QButton();
            this.buttonExport = new global::Microsoft.HomeServer.Controls.QButton();
            this.buttonImport = new global::Microsoft.HomeServer.Controls.QButton();
            this.settingsTabControl = new global::Microsoft.HomeServer.Controls.CustomTabControl();
            this.tabPageServerWireframe = new global::System.Windows.Forms.TabPage();
            this.panelTabBackground = new global::Microsoft.HomeServer.Controls.QPanel();
            this.linkDownloadServerWireframes = new System.Windows.Forms.LinkLabel();
            this.icon3 = new System.Windows.Forms.PictureBox();
            this.icon2 = new System.Windows.Forms.PictureBox();
            this.icon1 = new System.Windows.Forms.PictureBox();
            this.labelWireframeDescription = new global::Microsoft.HomeServer.Common.Client.NormalText();
            this.labelWireframeOrientation = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.line9 = new global::Microsoft.HomeServer.Controls.Line();
            this.labelZoom = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelRotation = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelImportExportWireframe = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.line8 = new global::Microsoft.HomeServer.Controls.Line();
            this.labelWireframeDiagram = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.line6 = new global::Microsoft.HomeServer.Controls.Line();
            this.propertyPageSectionLabel14 = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.line7 = new global::Microsoft.HomeServer.Controls.Line();
            this.tabPageConfiguration = new global::System.Windows.Forms.TabPage();
            this.qPanel2 = new global::Microsoft.HomeServer.Controls.QPanel();
            this.TextShowWizards = new global::Microsoft.HomeServer.Common.Client.NormalText();
            this.TextTemperatureDisplay = new global::Microsoft.HomeServer.Common.Client.NormalText();
            this.LabelShowWizards = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.CheckBoxShowWizards = new global::Microsoft.HomeServer.Controls.PropertyPageCheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.LineBoxConfiguration = new global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls.DesignerLineBox();
            this.TextAlertingThresholds = new global::Microsoft.HomeServer.Common.Client.NormalText();
            this.LineBoxAlertingThresholds = new global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls.DesignerLineBox();
            this.labelPoolCritical = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelPoolWarning = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelStoragePoolUsage = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.icon9 = new System.Windows.Forms.PictureBox();
            this.labelDiskCritical = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelDiskWarning = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.labelDiskSpaceUsage = new global::Microsoft.HomeServer.Controls.PropertyPageSectionLabel();
            this.icon8 = new System.Windows.Forms.PictureBox();
            this.invisiblePanel1 = new global::Microsoft.HomeServer.Common.Client.InvisiblePanel();
            this.linkDocumentation = new System.Windows.Forms.LinkLabel();
            this.labelCurrentVersion = new global::Microsoft.HomeServer.Controls.WizardPageFieldLabel();
            this.icon4 = new System.Windows.Forms.PictureBox();
            this.settingsSaveFileDialog = new global::System.Windows.Forms.SaveFileDialog();
            this.settingsOpenFileDialog = new global::System.Windows.Forms.OpenFileDialog();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBoxServer)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon6)).BeginInit();
            this.settingsTabControl.SuspendLayout();
            this.tabPageServerWireframe.SuspendLayout();
            this.panelTabBackground.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon3)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon1)).BeginInit();
            this.line6.SuspendLayout();
            this.tabPageConfiguration.SuspendLayout();
            this.qPanel2.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon9)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon8)).BeginInit();
            this.invisiblePanel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon4)).BeginInit();
            this.SuspendLayout();
            // 
            // line1
            // 
            resources.ApplyResources(this.line1, "line1");
            this.line1.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line1.BackgroundImage = null;
            this.line1.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line1.Font = null;
            this.line1.Name = "line1";
            this.toolTip1.SetToolTip(this.line1, resources.GetString("line1.ToolTip"));
            // 
            // SettingsTabTitle
            // 
            resources.ApplyResources(this.SettingsTabTitle, "SettingsTabTitle");
            this.SettingsTabTitle.BackColor = global::System.Drawing.Color.Transparent;
            this.SettingsTabTitle.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.SettingsTabTitle.Name = "SettingsTabTitle";
            this.toolTip1.SetToolTip(this.SettingsTabTitle, resources.GetString("SettingsTabTitle.ToolTip"));
            // 
            // pictureBoxServer
            // 
            resources.ApplyResources(this.pictureBoxServer, "pictureBoxServer");
            this.pictureBoxServer.BackColor = global::System.Drawing.Color.White;
            this.pictureBoxServer.BackgroundImage = null;
            this.pictureBoxServer.Font = null;
            this.pictureBoxServer.ImageLocation = null;
            this.pictureBoxServer.Name = "pictureBoxServer";
            this.pictureBoxServer.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxServer, resources.GetString("pictureBoxServer.ToolTip"));
            this.pictureBoxServer.MouseLeave += new EventHandler(this.pictureBoxServer_MouseLeave);
            this.pictureBoxServer.MouseMove += new MouseEventHandler(this.Pic3dMouseMove);
            this.pictureBoxServer.MouseDown += new MouseEventHandler(this.Pic3dMouseDown);
            this.pictureBoxServer.MouseUp += new MouseEventHandler(this.Pic3dMouseUp);
            this.pictureBoxServer.MouseEnter += new EventHandler(this.pictureBoxServer_MouseEnter);
            // 
            // radioTempC
            // 
            resources.ApplyResources(this.radioTempC, "radioTempC");
            this.radioTempC.BackColor = global::System.Drawing.Color.Transparent;
            this.radioTempC.BackgroundImage = null;
            this.radioTempC.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.radioTempC.Name = "radioTempC";
            this.toolTip1.SetToolTip(this.radioTempC, resources.GetString("radioTempC.ToolTip"));
            this.radioTempC.UseVisualStyleBackColor = true;
            this.radioTempC.CheckedChanged += new EventHandler(this.radioTemp_CheckedChanged);
            // 
            // radioTempF
            // 
            resources.ApplyResources(this.radioTempF, "radioTempF");
            this.radioTempF.BackColor = global::System.Drawing.Color.Transparent;
            this.radioTempF.BackgroundImage = null;
            this.radioTempF.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.radioTempF.Name = "radioTempF";
            this.toolTip1.SetToolTip(this.radioTempF, resources.GetString("radioTempF.ToolTip"));
            this.radioTempF.UseVisualStyleBackColor = true;
            this.radioTempF.CheckedChanged += new EventHandler(this.radioTemp_CheckedChanged);
            // 
            // icon6
            // 
            resources.ApplyResources(this.icon6, "icon6");
            this.icon6.BackgroundImage = null;
            this.icon6.Font = null;
            this.icon6.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.chart_curve;
            this.icon6.ImageLocation = null;
            this.icon6.Name = "icon6";
            this.icon6.TabStop = false;
            this.toolTip1.SetToolTip(this.icon6, resources.GetString("icon6.ToolTip"));
            // 
            // LabelTemperatureDisplay
            // 
            resources.ApplyResources(this.LabelTemperatureDisplay, "LabelTemperatureDisplay");
            this.LabelTemperatureDisplay.BackColor = global::System.Drawing.Color.Transparent;
            this.LabelTemperatureDisplay.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.LabelTemperatureDisplay.Name = "LabelTemperatureDisplay";
            this.toolTip1.SetToolTip(this.LabelTemperatureDisplay, resources.GetString("LabelTemperatureDisplay.ToolTip"));
            // 
            // textBoxDiskSpaceCritical
            // 
            resources.ApplyResources(this.textBoxDiskSpaceCritical, "textBoxDiskSpaceCritical");
            this.textBoxDiskSpaceCritical.BackgroundImage = null;
            this.textBoxDiskSpaceCritical.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDiskSpaceCritical.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxDiskSpaceCritical.Name = "textBoxDiskSpaceCritical";
            this.toolTip1.SetToolTip(this.textBoxDiskSpaceCritical, resources.GetString("textBoxDiskSpaceCritical.ToolTip"));
            this.textBoxDiskSpaceCritical.TextChanged += new EventHandler(this.textBoxDiskSpaceCritical_TextChanged);
            this.textBoxDiskSpaceCritical.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxDiskSpaceWarning
            // 
            resources.ApplyResources(this.textBoxDiskSpaceWarning, "textBoxDiskSpaceWarning");
            this.textBoxDiskSpaceWarning.BackgroundImage = null;
            this.textBoxDiskSpaceWarning.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDiskSpaceWarning.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxDiskSpaceWarning.Name = "textBoxDiskSpaceWarning";
            this.toolTip1.SetToolTip(this.textBoxDiskSpaceWarning, resources.GetString("textBoxDiskSpaceWarning.ToolTip"));
            this.textBoxDiskSpaceWarning.TextChanged += new EventHandler(this.textBoxDiskSpaceWarning_TextChanged);
            this.textBoxDiskSpaceWarning.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxXRotation
            // 
            resources.ApplyResources(this.textBoxXRotation, "textBoxXRotation");
            this.textBoxXRotation.BackgroundImage = null;
            this.textBoxXRotation.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxXRotation.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxXRotation.Name = "textBoxXRotation";
            this.toolTip1.SetToolTip(this.textBoxXRotation, resources.GetString("textBoxXRotation.ToolTip"));
            this.textBoxXRotation.TextChanged += new EventHandler(this.textBoxXRotation_TextChanged);
            this.textBoxXRotation.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxYRotation
            // 
            resources.ApplyResources(this.textBoxYRotation, "textBoxYRotation");
            this.textBoxYRotation.BackgroundImage = null;
            this.textBoxYRotation.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxYRotation.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxYRotation.Name = "textBoxYRotation";
            this.toolTip1.SetToolTip(this.textBoxYRotation, resources.GetString("textBoxYRotation.ToolTip"));
            this.textBoxYRotation.TextChanged += new EventHandler(this.textBoxYRotation_TextChanged);
            this.textBoxYRotation.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxZRotation
            // 
            resources.ApplyResources(this.textBoxZRotation, "textBoxZRotation");
            this.textBoxZRotation.BackgroundImage = null;
            this.textBoxZRotation.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxZRotation.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxZRotation.Name = "textBoxZRotation";
            this.toolTip1.SetToolTip(this.textBoxZRotation, resources.GetString("textBoxZRotation.ToolTip"));
            this.textBoxZRotation.TextChanged += new EventHandler(this.textBoxZRotation_TextChanged);
            this.textBoxZRotation.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxZoom
            // 
            resources.ApplyResources(this.textBoxZoom, "textBoxZoom");
            this.textBoxZoom.BackgroundImage = null;
            this.textBoxZoom.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxZoom.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxZoom.Name = "textBoxZoom";
            this.toolTip1.SetToolTip(this.textBoxZoom, resources.GetString("textBoxZoom.ToolTip"));
            this.textBoxZoom.TextChanged += new EventHandler(this.textBoxZoom_TextChanged);
            this.textBoxZoom.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxStoragePoolCritical
            // 
            resources.ApplyResources(this.textBoxStoragePoolCritical, "textBoxStoragePoolCritical");
            this.textBoxStoragePoolCritical.BackgroundImage = null;
            this.textBoxStoragePoolCritical.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxStoragePoolCritical.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxStoragePoolCritical.Name = "textBoxStoragePoolCritical";
            this.toolTip1.SetToolTip(this.textBoxStoragePoolCritical, resources.GetString("textBoxStoragePoolCritical.ToolTip"));
            this.textBoxStoragePoolCritical.TextChanged += new EventHandler(this.textBoxStoragePoolCritical_TextChanged);
            this.textBoxStoragePoolCritical.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // textBoxStoragePoolWarning
            // 
            resources.ApplyResources(this.textBoxStoragePoolWarning, "textBoxStoragePoolWarning");
            this.textBoxStoragePoolWarning.BackgroundImage = null;
            this.textBoxStoragePoolWarning.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxStoragePoolWarning.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxStoragePoolWarning.Name = "textBoxStoragePoolWarning";
            this.toolTip1.SetToolTip(this.textBoxStoragePoolWarning, resources.GetString("textBoxStoragePoolWarning.ToolTip"));
            this.textBoxStoragePoolWarning.TextChanged += new EventHandler(this.textBoxStoragePoolWarning_TextChanged);
            this.textBoxStoragePoolWarning.KeyPress += new KeyPressEventHandler(this.NumericOnly);
            // 
            // buttonEditCurrentWireframe
            // 
            resources.ApplyResources(this.buttonEditCurrentWireframe, "buttonEditCurrentWireframe");
            this.buttonEditCurrentWireframe.BackColor = global::System.Drawing.Color.Transparent;
            this.buttonEditCurrentWireframe.BackgroundImage = null;
            this.buttonEditCurrentWireframe.DisabledForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.buttonEditCurrentWireframe.FlatAppearance.BorderSize = 0;
            this.buttonEditCurrentWireframe.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.buttonEditCurrentWireframe.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            this.buttonEditCurrentWireframe.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonEditCurrentWireframe.IsHovered = false;
            this.buttonEditCurrentWireframe.IsPressed = false;
            this.buttonEditCurrentWireframe.Margins = 0;
            this.buttonEditCurrentWireframe.MaximumSize = new global::System.Drawing.Size(360, 21);
            this.buttonEditCurrentWireframe.MinimumSize = new global::System.Drawing.Size(72, 21);
            this.buttonEditCurrentWireframe.Name = "buttonEditCurrentWireframe";
            this.toolTip1.SetToolTip(this.buttonEditCurrentWireframe, resources.GetString("buttonEditCurrentWireframe.ToolTip"));
            this.buttonEditCurrentWireframe.UseVisualStyleBackColor = true;
            this.buttonEditCurrentWireframe.Click += new EventHandler(this.buttonEditCurrentWireframe_Click);
            // 
            // buttonCreateNewWireframe
            // 
            resources.ApplyResources(this.buttonCreateNewWireframe, "buttonCreateNewWireframe");
            this.buttonCreateNewWireframe.BackColor = global::System.Drawing.Color.Transparent;
            this.buttonCreateNewWireframe.BackgroundImage = null;
            this.buttonCreateNewWireframe.DisabledForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.buttonCreateNewWireframe.FlatAppearance.BorderSize = 0;
            this.buttonCreateNewWireframe.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.buttonCreateNewWireframe.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            this.buttonCreateNewWireframe.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonCreateNewWireframe.IsHovered = false;
            this.buttonCreateNewWireframe.IsPressed = false;
            this.buttonCreateNewWireframe.Margins = 0;
            this.buttonCreateNewWireframe.MaximumSize = new global::System.Drawing.Size(360, 21);
            this.buttonCreateNewWireframe.MinimumSize = new global::System.Drawing.Size(72, 21);
            this.buttonCreateNewWireframe.Name = "buttonCreateNewWireframe";
            this.toolTip1.SetToolTip(this.buttonCreateNewWireframe, resources.GetString("buttonCreateNewWireframe.ToolTip"));
            this.buttonCreateNewWireframe.UseVisualStyleBackColor = true;
            this.buttonCreateNewWireframe.Click += new EventHandler(this.buttonCreateNewWireframe_Click);
            // 
            // buttonExport
            // 
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.BackColor = global::System.Drawing.Color.Transparent;
            this.buttonExport.BackgroundImage = null;
            this.buttonExport.DisabledForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.buttonExport.FlatAppearance.BorderSize = 0;
            this.buttonExport.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.buttonExport.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            this.buttonExport.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonExport.IsHovered = false;
            this.buttonExport.IsPressed = false;
            this.buttonExport.Margins = 0;
            this.buttonExport.MaximumSize = new global::System.Drawing.Size(360, 21);
            this.buttonExport.MinimumSize = new global::System.Drawing.Size(72, 21);
            this.buttonExport.Name = "buttonExport";
            this.toolTip1.SetToolTip(this.buttonExport, resources.GetString("buttonExport.ToolTip"));
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.BackColor = global::System.Drawing.Color.Transparent;
            this.buttonImport.BackgroundImage = null;
            this.buttonImport.DisabledForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.buttonImport.FlatAppearance.BorderSize = 0;
            this.buttonImport.FlatAppearance.MouseDownBackColor = global::System.Drawing.Color.Transparent;
            this.buttonImport.FlatAppearance.MouseOverBackColor = global::System.Drawing.Color.Transparent;
            this.buttonImport.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonImport.IsHovered = false;
            this.buttonImport.IsPressed = false;
            this.buttonImport.Margins = 0;
            this.buttonImport.MaximumSize = new global::System.Drawing.Size(360, 21);
            this.buttonImport.MinimumSize = new global::System.Drawing.Size(72, 21);
            this.buttonImport.Name = "buttonImport";
            this.toolTip1.SetToolTip(this.buttonImport, resources.GetString("buttonImport.ToolTip"));
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new EventHandler(this.buttonImport_Click);
            // 
            // settingsTabControl
            // 
            resources.ApplyResources(this.settingsTabControl, "settingsTabControl");
            this.settingsTabControl.BackgroundImage = null;
            this.settingsTabControl.Controls.Add(this.tabPageServerWireframe);
            this.settingsTabControl.Controls.Add(this.tabPageConfiguration);
            this.settingsTabControl.DrawMode = global::System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.settingsTabControl.Font = null;
            this.settingsTabControl.HeaderColor = global::System.Drawing.Color.White;
            this.settingsTabControl.HeaderFont = new global::System.Drawing.Font("Tahoma", 8F);
            this.settingsTabControl.HeaderForeColor = global::System.Drawing.Color.Black;
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.SelectedIndex = 0;
            this.settingsTabControl.TabHeaderColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.toolTip1.SetToolTip(this.settingsTabControl, resources.GetString("settingsTabControl.ToolTip"));
            // 
            // tabPageServerWireframe
            // 
            resources.ApplyResources(this.tabPageServerWireframe, "tabPageServerWireframe");
            this.tabPageServerWireframe.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.tabPageServerWireframe.BackgroundImage = null;
            this.tabPageServerWireframe.Controls.Add(this.panelTabBackground);
            this.tabPageServerWireframe.Font = null;
            this.tabPageServerWireframe.Name = "tabPageServerWireframe";
            this.toolTip1.SetToolTip(this.tabPageServerWireframe, resources.GetString("tabPageServerWireframe.ToolTip"));
            this.tabPageServerWireframe.UseVisualStyleBackColor = true;
            // 
            // panelTabBackground
            // 
            resources.ApplyResources(this.panelTabBackground, "panelTabBackground");
            this.panelTabBackground.BackColor = global::System.Drawing.Color.White;
            this.panelTabBackground.BackgroundImage = null;
            this.panelTabBackground.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTabBackground.Controls.Add(this.linkDownloadServerWireframes);
            this.panelTabBackground.Controls.Add(this.icon3);
            this.panelTabBackground.Controls.Add(this.icon2);
            this.panelTabBackground.Controls.Add(this.icon1);
            this.panelTabBackground.Controls.Add(this.labelWireframeDescription);
            this.panelTabBackground.Controls.Add(this.textBoxZoom);
            this.panelTabBackground.Controls.Add(this.textBoxZRotation);
            this.panelTabBackground.Controls.Add(this.textBoxYRotation);
            this.panelTabBackground.Controls.Add(this.labelWireframeOrientation);
            this.panelTabBackground.Controls.Add(this.line9);
            this.panelTabBackground.Controls.Add(this.labelZoom);
            this.panelTabBackground.Controls.Add(this.labelRotation);
            this.panelTabBackground.Controls.Add(this.textBoxXRotation);
            this.panelTabBackground.Controls.Add(this.buttonEditCurrentWireframe);
            this.panelTabBackground.Controls.Add(this.buttonCreateNewWireframe);
            this.panelTabBackground.Controls.Add(this.labelImportExportWireframe);
            this.panelTabBackground.Controls.Add(this.line8);
            this.panelTabBackground.Controls.Add(this.buttonExport);
            this.panelTabBackground.Controls.Add(this.buttonImport);
            this.panelTabBackground.Controls.Add(this.labelWireframeDiagram);
            this.panelTabBackground.Controls.Add(this.line6);
            this.panelTabBackground.Controls.Add(this.pictureBoxServer);
            this.panelTabBackground.Font = null;
            this.panelTabBackground.Name = "panelTabBackground";
            this.toolTip1.SetToolTip(this.panelTabBackground, resources.GetString("panelTabBackground.ToolTip"));
            // 
            // linkDownloadServerWireframes
            // 
            resources.ApplyResources(this.linkDownloadServerWireframes, "linkDownloadServerWireframes");
            this.linkDownloadServerWireframes.ActiveLinkColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(204)))));
            this.linkDownloadServerWireframes.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.linkDownloadServerWireframes.DisabledLinkColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.linkDownloadServerWireframes.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(86)))), ((int)(((byte)(204)))));
            this.linkDownloadServerWireframes.LinkBehavior = global::System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkDownloadServerWireframes.LinkColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(204)))));
            this.linkDownloadServerWireframes.Name = "linkDownloadServerWireframes";
            this.linkDownloadServerWireframes.TabStop = true;
            this.toolTip1.SetToolTip(this.linkDownloadServerWireframes, resources.GetString("linkDownloadServerWireframes.ToolTip"));
            this.linkDownloadServerWireframes.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDownloadServerWireframes_LinkClicked);
            // 
            // icon3
            // 
            resources.ApplyResources(this.icon3, "icon3");
            this.icon3.BackgroundImage = null;
            this.icon3.Font = null;
            this.icon3.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.world_link;
            this.icon3.ImageLocation = null;
            this.icon3.Name = "icon3";
            this.icon3.TabStop = false;
            this.toolTip1.SetToolTip(this.icon3, resources.GetString("icon3.ToolTip"));
            // 
            // icon2
            // 
            resources.ApplyResources(this.icon2, "icon2");
            this.icon2.BackgroundImage = null;
            this.icon2.Font = null;
            this.icon2.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.magnifier;
            this.icon2.ImageLocation = null;
            this.icon2.Name = "icon2";
            this.icon2.TabStop = false;
            this.toolTip1.SetToolTip(this.icon2, resources.GetString("icon2.ToolTip"));
            // 
            // icon1
            // 
            resources.ApplyResources(this.icon1, "icon1");
            this.icon1.BackgroundImage = null;
            this.icon1.Font = null;
            this.icon1.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.shape_3d;
            this.icon1.ImageLocation = null;
            this.icon1.Name = "icon1";
            this.icon1.TabStop = false;
            this.toolTip1.SetToolTip(this.icon1, resources.GetString("icon1.ToolTip"));
            // 
            // labelWireframeDescription
            // 
            resources.ApplyResources(this.labelWireframeDescription, "labelWireframeDescription");
            this.labelWireframeDescription.BackColor = global::System.Drawing.Color.Transparent;
            this.labelWireframeDescription.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(84)))), ((int)(((byte)(148)))));
            this.labelWireframeDescription.Name = "labelWireframeDescription";
            this.toolTip1.SetToolTip(this.labelWireframeDescription, resources.GetString("labelWireframeDescription.ToolTip"));
            // 
            // labelWireframeOrientation
            // 
            resources.ApplyResources(this.labelWireframeOrientation, "labelWireframeOrientation");
            this.labelWireframeOrientation.BackColor = global::System.Drawing.Color.Transparent;
            this.labelWireframeOrientation.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelWireframeOrientation.Name = "labelWireframeOrientation";
            this.toolTip1.SetToolTip(this.labelWireframeOrientation, resources.GetString("labelWireframeOrientation.ToolTip"));
            // 
            // line9
            // 
            resources.ApplyResources(this.line9, "line9");
            this.line9.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line9.BackgroundImage = null;
            this.line9.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line9.Font = null;
            this.line9.Name = "line9";
            this.toolTip1.SetToolTip(this.line9, resources.GetString("line9.ToolTip"));
            // 
            // labelZoom
            // 
            resources.ApplyResources(this.labelZoom, "labelZoom");
            this.labelZoom.BackColor = global::System.Drawing.Color.Transparent;
            this.labelZoom.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelZoom.Name = "labelZoom";
            this.toolTip1.SetToolTip(this.labelZoom, resources.GetString("labelZoom.ToolTip"));
            this.labelZoom.UseMnemonic = false;
            // 
            // labelRotation
            // 
            resources.ApplyResources(this.labelRotation, "labelRotation");
            this.labelRotation.BackColor = global::System.Drawing.Color.Transparent;
            this.labelRotation.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelRotation.Name = "labelRotation";
            this.toolTip1.SetToolTip(this.labelRotation, resources.GetString("labelRotation.ToolTip"));
            this.labelRotation.UseMnemonic = false;
            // 
            // labelImportExportWireframe
            // 
            resources.ApplyResources(this.labelImportExportWireframe, "labelImportExportWireframe");
            this.labelImportExportWireframe.BackColor = global::System.Drawing.Color.Transparent;
            this.labelImportExportWireframe.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelImportExportWireframe.Name = "labelImportExportWireframe";
            this.toolTip1.SetToolTip(this.labelImportExportWireframe, resources.GetString("labelImportExportWireframe.ToolTip"));
            // 
            // line8
            // 
            resources.ApplyResources(this.line8, "line8");
            this.line8.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line8.BackgroundImage = null;
            this.line8.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line8.Font = null;
            this.line8.Name = "line8";
            this.toolTip1.SetToolTip(this.line8, resources.GetString("line8.ToolTip"));
            // 
            // labelWireframeDiagram
            // 
            resources.ApplyResources(this.labelWireframeDiagram, "labelWireframeDiagram");
            this.labelWireframeDiagram.BackColor = global::System.Drawing.Color.Transparent;
            this.labelWireframeDiagram.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelWireframeDiagram.Name = "labelWireframeDiagram";
            this.toolTip1.SetToolTip(this.labelWireframeDiagram, resources.GetString("labelWireframeDiagram.ToolTip"));
            // 
            // line6
            // 
            resources.ApplyResources(this.line6, "line6");
            this.line6.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line6.BackgroundImage = null;
            this.line6.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line6.Controls.Add(this.propertyPageSectionLabel14);
            this.line6.Controls.Add(this.line7);
            this.line6.Font = null;
            this.line6.Name = "line6";
            this.toolTip1.SetToolTip(this.line6, resources.GetString("line6.ToolTip"));
            // 
            // propertyPageSectionLabel14
            // 
            resources.ApplyResources(this.propertyPageSectionLabel14, "propertyPageSectionLabel14");
            this.propertyPageSectionLabel14.BackColor = global::System.Drawing.Color.Transparent;
            this.propertyPageSectionLabel14.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.propertyPageSectionLabel14.Name = "propertyPageSectionLabel14";
            this.toolTip1.SetToolTip(this.propertyPageSectionLabel14, resources.GetString("propertyPageSectionLabel14.ToolTip"));
            // 
            // line7
            // 
            resources.ApplyResources(this.line7, "line7");
            this.line7.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line7.BackgroundImage = null;
            this.line7.Color = global::System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(213)))), ((int)(((byte)(232)))));
            this.line7.Font = null;
            this.line7.Name = "line7";
            this.toolTip1.SetToolTip(this.line7, resources.GetString("line7.ToolTip"));
            // 
            // tabPageConfiguration
            // 
            resources.ApplyResources(this.tabPageConfiguration, "tabPageDataCollection");
            this.tabPageConfiguration.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.tabPageConfiguration.BackgroundImage = null;
            this.tabPageConfiguration.Controls.Add(this.qPanel2);
            this.tabPageConfiguration.Font = null;
            this.tabPageConfiguration.Name = "tabPageDataCollection";
            this.toolTip1.SetToolTip(this.tabPageConfiguration, resources.GetString("tabPageDataCollection.ToolTip"));
            this.tabPageConfiguration.UseVisualStyleBackColor = true;
            // 
            // qPanel2
            // 
            resources.ApplyResources(this.qPanel2, "qPanel2");
            this.qPanel2.BackColor = global::System.Drawing.Color.White;
            this.qPanel2.BackgroundImage = null;
            this.qPanel2.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.qPanel2.Controls.Add(this.TextShowWizards);
            this.qPanel2.Controls.Add(this.TextTemperatureDisplay);
            this.qPanel2.Controls.Add(this.LabelShowWizards);
            this.qPanel2.Controls.Add(this.CheckBoxShowWizards);
            this.qPanel2.Controls.Add(this.pictureBox1);
            this.qPanel2.Controls.Add(this.LineBoxConfiguration);
            this.qPanel2.Controls.Add(this.TextAlertingThresholds);
            this.qPanel2.Controls.Add(this.LineBoxAlertingThresholds);
            this.qPanel2.Controls.Add(this.textBoxStoragePoolCritical);
            this.qPanel2.Controls.Add(this.labelPoolCritical);
            this.qPanel2.Controls.Add(this.labelPoolWarning);
            this.qPanel2.Controls.Add(this.textBoxStoragePoolWarning);
            this.qPanel2.Controls.Add(this.labelStoragePoolUsage);
            this.qPanel2.Controls.Add(this.icon9);
            this.qPanel2.Controls.Add(this.textBoxDiskSpaceCritical);
            this.qPanel2.Controls.Add(this.labelDiskCritical);
            this.qPanel2.Controls.Add(this.labelDiskWarning);
            this.qPanel2.Controls.Add(this.textBoxDiskSpaceWarning);
            this.qPanel2.Controls.Add(this.labelDiskSpaceUsage);
            this.qPanel2.Controls.Add(this.icon8);
            this.qPanel2.Controls.Add(this.icon6);
            this.qPanel2.Controls.Add(this.LabelTemperatureDisplay);
            this.qPanel2.Controls.Add(this.radioTempF);
            this.qPanel2.Controls.Add(this.radioTempC);
            this.qPanel2.Font = null;
            this.qPanel2.Name = "qPanel2";
            this.toolTip1.SetToolTip(this.qPanel2, resources.GetString("qPanel2.ToolTip"));
            // 
            // TextShowWizards
            // 
            resources.ApplyResources(this.TextShowWizards, "TextShowWizards");
            this.TextShowWizards.BackColor = global::System.Drawing.Color.Transparent;
            this.TextShowWizards.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(84)))), ((int)(((byte)(148)))));
            this.TextShowWizards.Name = "TextShowWizards";
            this.toolTip1.SetToolTip(this.TextShowWizards, resources.GetString("TextShowWizards.ToolTip"));
            // 
            // TextTemperatureDisplay
            // 
            resources.ApplyResources(this.TextTemperatureDisplay, "TextTemperatureDisplay");
            this.TextTemperatureDisplay.BackColor = global::System.Drawing.Color.Transparent;
            this.TextTemperatureDisplay.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(84)))), ((int)(((byte)(148)))));
            this.TextTemperatureDisplay.Name = "TextTemperatureDisplay";
            this.toolTip1.SetToolTip(this.TextTemperatureDisplay, resources.GetString("TextTemperatureDisplay.ToolTip"));
            // 
            // LabelShowWizards
            // 
            resources.ApplyResources(this.LabelShowWizards, "LabelShowWizards");
            this.LabelShowWizards.BackColor = global::System.Drawing.Color.Transparent;
            this.LabelShowWizards.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.LabelShowWizards.Name = "LabelShowWizards";
            this.toolTip1.SetToolTip(this.LabelShowWizards, resources.GetString("LabelShowWizards.ToolTip"));
            // 
            // CheckBoxShowWizards
            // 
            resources.ApplyResources(this.CheckBoxShowWizards, "CheckBoxShowWizards");
            this.CheckBoxShowWizards.BackColor = global::System.Drawing.Color.Transparent;
            this.CheckBoxShowWizards.BackgroundImage = null;
            this.CheckBoxShowWizards.FlatAppearance.BorderSize = 0;
            this.CheckBoxShowWizards.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.CheckBoxShowWizards.Name = "CheckBoxShowWizards";
            this.toolTip1.SetToolTip(this.CheckBoxShowWizards, resources.GetString("CheckBoxShowWizards.ToolTip"));
            this.CheckBoxShowWizards.UseVisualStyleBackColor = true;
            this.CheckBoxShowWizards.CheckedChanged += new EventHandler(this.chkWizards_CheckedChanged);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.application_form_add;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // LineBoxConfiguration
            // 
            resources.ApplyResources(this.LineBoxConfiguration, "LineBoxConfiguration");
            this.LineBoxConfiguration.AutoEllipsis = true;
            this.LineBoxConfiguration.BackgroundImage = null;
            this.LineBoxConfiguration.Font = null;
            this.LineBoxConfiguration.LineMargin = 5;
            this.LineBoxConfiguration.Name = "LineBoxConfiguration";
            this.LineBoxConfiguration.TitleColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.toolTip1.SetToolTip(this.LineBoxConfiguration, resources.GetString("LineBoxConfiguration.ToolTip"));
            // 
            // TextAlertingThresholds
            // 
            resources.ApplyResources(this.TextAlertingThresholds, "TextAlertingThresholds");
            this.TextAlertingThresholds.BackColor = global::System.Drawing.Color.Transparent;
            this.TextAlertingThresholds.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(84)))), ((int)(((byte)(148)))));
            this.TextAlertingThresholds.Name = "TextAlertingThresholds";
            this.toolTip1.SetToolTip(this.TextAlertingThresholds, resources.GetString("TextAlertingThresholds.ToolTip"));
            // 
            // LineBoxAlertingThresholds
            // 
            resources.ApplyResources(this.LineBoxAlertingThresholds, "LineBoxAlertingThresholds");
            this.LineBoxAlertingThresholds.AutoEllipsis = true;
            this.LineBoxAlertingThresholds.BackgroundImage = null;
            this.LineBoxAlertingThresholds.Font = null;
            this.LineBoxAlertingThresholds.LineMargin = 5;
            this.LineBoxAlertingThresholds.Name = "LineBoxAlertingThresholds";
            this.LineBoxAlertingThresholds.TitleColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.toolTip1.SetToolTip(this.LineBoxAlertingThresholds, resources.GetString("LineBoxAlertingThresholds.ToolTip"));
            // 
            // labelPoolCritical
            // 
            resources.ApplyResources(this.labelPoolCritical, "labelPoolCritical");
            this.labelPoolCritical.BackColor = global::System.Drawing.Color.Transparent;
            this.labelPoolCritical.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelPoolCritical.Name = "labelPoolCritical";
            this.toolTip1.SetToolTip(this.labelPoolCritical, resources.GetString("labelPoolCritical.ToolTip"));
            this.labelPoolCritical.UseMnemonic = false;
            // 
            // labelPoolWarning
            // 
            resources.ApplyResources(this.labelPoolWarning, "labelPoolWarning");
            this.labelPoolWarning.BackColor = global::System.Drawing.Color.Transparent;
            this.labelPoolWarning.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelPoolWarning.Name = "labelPoolWarning";
            this.toolTip1.SetToolTip(this.labelPoolWarning, resources.GetString("labelPoolWarning.ToolTip"));
            this.labelPoolWarning.UseMnemonic = false;
            // 
            // labelStoragePoolUsage
            // 
            resources.ApplyResources(this.labelStoragePoolUsage, "labelStoragePoolUsage");
            this.labelStoragePoolUsage.AutoEllipsis = true;
            this.labelStoragePoolUsage.BackColor = global::System.Drawing.Color.Transparent;
            this.labelStoragePoolUsage.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelStoragePoolUsage.Name = "labelStoragePoolUsage";
            this.toolTip1.SetToolTip(this.labelStoragePoolUsage, resources.GetString("labelStoragePoolUsage.ToolTip"));
            // 
            // icon9
            // 
            resources.ApplyResources(this.icon9, "icon9");
            this.icon9.BackgroundImage = null;
            this.icon9.Font = null;
            this.icon9.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database_gear;
            this.icon9.ImageLocation = null;
            this.icon9.Name = "icon9";
            this.icon9.TabStop = false;
            this.toolTip1.SetToolTip(this.icon9, resources.GetString("icon9.ToolTip"));
            // 
            // labelDiskCritical
            // 
            resources.ApplyResources(this.labelDiskCritical, "labelDiskCritical");
            this.labelDiskCritical.BackColor = global::System.Drawing.Color.Transparent;
            this.labelDiskCritical.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelDiskCritical.Name = "labelDiskCritical";
            this.toolTip1.SetToolTip(this.labelDiskCritical, resources.GetString("labelDiskCritical.ToolTip"));
            this.labelDiskCritical.UseMnemonic = false;
            // 
            // labelDiskWarning
            // 
            resources.ApplyResources(this.labelDiskWarning, "labelDiskWarning");
            this.labelDiskWarning.BackColor = global::System.Drawing.Color.Transparent;
            this.labelDiskWarning.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelDiskWarning.Name = "labelDiskWarning";
            this.toolTip1.SetToolTip(this.labelDiskWarning, resources.GetString("labelDiskWarning.ToolTip"));
            this.labelDiskWarning.UseMnemonic = false;
            // 
            // labelDiskSpaceUsage
            // 
            resources.ApplyResources(this.labelDiskSpaceUsage, "labelDiskSpaceUsage");
            this.labelDiskSpaceUsage.AutoEllipsis = true;
            this.labelDiskSpaceUsage.BackColor = global::System.Drawing.Color.Transparent;
            this.labelDiskSpaceUsage.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelDiskSpaceUsage.Name = "labelDiskSpaceUsage";
            this.toolTip1.SetToolTip(this.labelDiskSpaceUsage, resources.GetString("labelDiskSpaceUsage.ToolTip"));
            // 
            // icon8
            // 
            resources.ApplyResources(this.icon8, "icon8");
            this.icon8.BackgroundImage = null;
            this.icon8.Font = null;
            this.icon8.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.database;
            this.icon8.ImageLocation = null;
            this.icon8.Name = "icon8";
            this.icon8.TabStop = false;
            this.toolTip1.SetToolTip(this.icon8, resources.GetString("icon8.ToolTip"));
            // 
            // invisiblePanel1
            // 
            resources.ApplyResources(this.invisiblePanel1, "invisiblePanel1");
            this.invisiblePanel1.BackColor = global::System.Drawing.Color.White;
            this.invisiblePanel1.BackgroundImage = null;
            this.invisiblePanel1.Controls.Add(this.linkDocumentation);
            this.invisiblePanel1.Controls.Add(this.labelCurrentVersion);
            this.invisiblePanel1.Controls.Add(this.icon4);
            this.invisiblePanel1.Font = null;
            this.invisiblePanel1.Name = "invisiblePanel1";
            this.toolTip1.SetToolTip(this.invisiblePanel1, resources.GetString("invisiblePanel1.ToolTip"));
            // 
            // linkDocumentation
            // 
            resources.ApplyResources(this.linkDocumentation, "linkDocumentation");
            this.linkDocumentation.ActiveLinkColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(204)))));
            this.linkDocumentation.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.linkDocumentation.DisabledLinkColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
            this.linkDocumentation.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(86)))), ((int)(((byte)(204)))));
            this.linkDocumentation.LinkBehavior = global::System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkDocumentation.LinkColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(204)))));
            this.linkDocumentation.Name = "linkDocumentation";
            this.linkDocumentation.TabStop = true;
            this.toolTip1.SetToolTip(this.linkDocumentation, resources.GetString("linkDocumentation.ToolTip"));
            this.linkDocumentation.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDocumentation_LinkClicked);
            // 
            // labelCurrentVersion
            // 
            resources.ApplyResources(this.labelCurrentVersion, "currentVersionTextBox");
            this.labelCurrentVersion.BackColor = global::System.Drawing.Color.Transparent;
            this.labelCurrentVersion.ForeColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(42)))), ((int)(((byte)(74)))));
            this.labelCurrentVersion.Name = "currentVersionTextBox";
            this.toolTip1.SetToolTip(this.labelCurrentVersion, resources.GetString("currentVersionTextBox.ToolTip"));
            this.labelCurrentVersion.UseMnemonic = false;
            // 
            // icon4
            // 
            resources.ApplyResources(this.icon4, "icon4");
            this.icon4.BackgroundImage = null;
            this.icon4.Font = null;
            this.icon4.Image = global::Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties.Resources.world_link;
            this.icon4.ImageLocation = null;
            this.icon4.Name = "icon4";
            this.icon4.TabStop = false;
            this.toolTip1.SetToolTip(this.icon4, resources.GetString("icon4.ToolTip"));
            // 
            // settingsSaveFileDialog
            // 
            this.settingsSaveFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.settingsSaveFileDialog, "settingsSaveFileDialog");
            // 
            // settingsOpenFileDialog
            // 
            this.settingsOpenFileDialog.DefaultExt = "xml";
            resources.ApplyResources(this.settingsOpenFileDialog, "settingsOpenFileDialog");
            this.settingsOpenFileDialog.InitialDirectory = "\\\\localhost";
            // 
            // SettingsTabUserControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = global::System.Drawing.Color.White;
            this.BackgroundImage = null;
            this.Controls.Add(this.invisiblePanel1);
            this.Controls.Add(this.settingsTabControl);
            this.Controls.Add(this.SettingsTabTitle);
            this.Controls.Add(this.line1);
            this.Font = null;
            this.ForeColor = global::System.Drawing.Color.Black;
            this.MaximumSize = new global::System.Drawing.Size(390, 408);
            this.MinimumSize = new global::System.Drawing.Size(390, 408);
            this.Name = "SettingsTabUserControl";
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new EventHandler(this.SettingsTabUserControl_Load);
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBoxServer)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon6)).EndInit();
            this.settingsTabControl.ResumeLayout(false);
            this.tabPageServerWireframe.ResumeLayout(false);
            this.panelTabBackground.ResumeLayout(false);
            this.panelTabBackground.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon3)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon1)).EndInit();
            this.line6.ResumeLayout(false);
            this.tabPageConfiguration.ResumeLayout(false);
            this.qPanel2.ResumeLayout(false);
            this.qPanel2.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon9)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.icon8)).EndInit();
            this.invisiblePanel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.icon4)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
