/*
 * Shows the server's disks in an owner-drawn list, a rotatable wireframe of its drive bays and two
 * storage-usage panels, and starts add, repair, remove or cancel operations on the selected disk.
 * It registers as an observer of a remote disk service, whose Notify calls are queued and drained
 * on worker threads that hand row changes to the list view's thread. Settings and the wireframe
 * come from XML files in the application folder, and ConnectToService subscribes only once the
 * licence is accepted. Detaching or closing unsubscribes and empties the list, remembering the
 * selected disk for reselection. Failed remote calls reconnect and retry once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls;
using Microsoft.HomeServer.Controls.FancyListView;
using Microsoft.HomeServer.Extensibility;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.ThreeD;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using Microsoft.HomeServer.SDK.Interop.v1;
using VelsaTra.Common.Interfaces;
using VelsaTra.Common.Licenses;
using VelsaTra.Common.Types;
using VelsaTra.Licenses;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Interface;
using JalraNo.DiskMgt.Common.Io;
using JalraNo.DiskMgt.Common.Ipc;
using JalraNo.DiskMgt.Common.Log;
using Component = JalraNo.DiskMgt.Common.Log.Component;
using Timer = System.Timers.Timer;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
	/// <summary>
	/// The control is both the tab's user interface and the IDiskObserver the disk service calls
	/// back. Each instance has its own ObserverId, and the service is asked whether this object is
	/// registered before it is added or removed.
	/// </summary>
	[LicenseProvider(typeof(VelsaTraProvider<MainTabUserControl>))]
	[Guid("E44D748B-DD5E-4a50-A1C1-A5C5F30B2FAE")]
	public class MainTabUserControl : UserControl, IVelsaTradControl, IDiskObserver
	{
		/// <summary>
		/// Created only by the sized constructor. It is also the lock object for itself and for
		/// processingNotifications, so every read or write of either happens under lock
		/// (notifications).
		/// </summary>
		private readonly Queue<Notification> notifications;
		/// <summary>
		/// True while a worker thread owns the draining of the queue; Notify starts no second
		/// worker while it is set.
		/// </summary>
		private bool processingNotifications;
		/// <summary>
		/// Set by Unsubscribe and cleared by Subscribe. While it is set, DiskHelper.Disks has been
		/// emptied, so CreateServerImage keeps each bay's missing flag as it was instead of marking
		/// every bay missing, and UpdateListViewStatistics does nothing.
		/// </summary>
		private bool dataLoading;
		// Set by Subscribe, cleared by Unsubscribe: a reconnect subscribes only a tab that had
		// subscribed, so a refused licence never lists the disks.
		private bool subscribed;
		// Set on a thread while it retries a remote call after a reconnect: a retry that fails
		// again does not reconnect and retry once more.
		[ThreadStatic] private static bool retrying;
		/// <summary>
		/// Used to open other console tabs and the settings page, and passed on to the licence
		/// form.
		/// </summary>
		private readonly IConsoleServices consoleServices;
		/// <summary>
		/// Replaced as a whole each time LoadSettings reads the XML file.
		/// GotoSettingsDiskOperationWizard and AddLicense change it and write it back through
		/// SaveSettings.
		/// </summary>
		public ConsoleTabSettings ConsoleTabSettings;
		/// <summary>
		/// Nothing in this class assigns it, yet TaskpageLoaded, LoadSettings, SaveSettings and
		/// InitializeWireFrame all read it to find the application folder.
		/// </summary>
		public WHSInfoClass Interop;
		/// <summary>
		/// Kept in a field, so the callback given to RegisterForNotifications stays reachable for
		/// as long as the control is.
		/// </summary>
		private NotificationCallback invalidateCallback;
		/// <summary>
		/// A new Guid per instance, exposed by ObserverId and written to the log on each
		/// registration and removal.
		/// </summary>
		private readonly Guid observerId;
		/// <summary>
		/// Set on any mouse-down over the wireframe and cleared on mouse-up; the drag branches in
		/// pictureBoxServer_MouseMove act only while it is set.
		/// </summary>
		private bool mouseDown;
		/// <summary>
		/// The two modifier flags are recomputed on each mouse move. Each is true only when that
		/// key is the only modifier held, so holding Ctrl and Shift together sets neither.
		/// </summary>
		private bool shiftPressed;
		private bool controlPressed;
		/// <summary>
		/// Rotation captured at mouse-down. Drag rotation is computed from these values plus the
		/// total distance from the mouse-down point, so it is not accumulated move by move.
		/// </summary>
		private float rotationX;
		private float rotationY;
		private float rotationZ;
		/// <summary>
		/// Owns the designer's context menu, image list and tooltip; Dispose releases it.
		/// </summary>
		private IContainer components;
		private ColumnHeader columnPhysicalDisk;
		private ColumnHeader columnInterface;
		private ColumnHeader columnDiskController;
		private ColumnHeader columnLocation;
		private ColumnHeader columnDiskName;
		private ColumnHeader columnCapacity;
		private ColumnHeader columnStatus;
		private ConsoleToolBar consoleToolBar;
		private ConsoleToolBarButton buttonRefresh;
		private ColumnHeader columnUsed;
		private ConsoleToolBarButton buttonAdd;
		private ConsoleToolBarButton buttonRepair;
		private ConsoleToolBarButton buttonRemove;
		private ImageList imageListDiskIcons;
		/// <summary>
		/// Each row's Name holds the disk's QsmId as a Guid string. Selection code compares it with
		/// QsmId.ToString(), passes it to DiskHelper.GetDisk and parses it back with new Guid.
		/// </summary>
		public FancyListView ListViewDisks;
		private PictureBox pictureBoxServer;
		private ConsoleToolBarButton buttonSettings;
		private ContextMenuStrip tsmStrip;
		private RightClickMenuItem tsmAdd;
		private RightClickMenuItem tsmRepair;
		private RightClickMenuItem tsmRemove;
		private RightClickMenuItem tsmDetails;
		private RightClickMenuItem tsmRefresh;
		private RightClickMenuItem tsmSettings;
		private ToolStripSeparator tsmSep1;
		private ToolStripSeparator tsmSep2;
		private ConsoleToolBarButton buttonDetails;
		private ColumnHeader columnTemperature;
		private ColumnHeader columnActivity;
		private ToolStripButton buttonMonitor;
		private ToolTip toolTip;
		private WizardPageFieldLabel labelClickHere;
		private SplitContainer spContainerColumns;
		private RightClickMenuItem tsmCancel;
		private SplitContainer spContainerRows;
		private TransparentCollapser caDisks;
		private RoundedPanel pnlBackground;
		private RoundedMenuBar tbTabs;
		private StorageUsageBasic suStorageUsage;
		private StorageUsageAdvanced suStorageDetails;
		private ToolStripLabel labelLicense;
		private ConsoleToolBarButton buttonCancel;
		private RightClickMenuItem tsmChangeDisplayName;
		private ToolStripButton buttonAbout;
		/// <summary>
		/// Field initializers run in textual order, so this client channel is created before the
		/// service proxy on the next line is obtained.
		/// </summary>
		private IpcChannel channel = ServiceClient.CreateClientChannel();
		/// <summary>
		/// Readonly, so a reconnect through ServiceClient keeps using this same proxy object. The
		/// calls made through it are wrapped in RemotingException handlers that reconnect and
		/// retry.
		/// </summary>
		private readonly IDiskManagementService diskManagementService = ServiceClient.GetService();
		/// <summary>
		/// Subscribe starts this timer, while Unsubscribe and a failed reconnect stop it. A
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the tab's thread.
		/// </summary>
		private readonly Timer serviceCheckTimer = new Timer();
		/// <summary>
		/// Filled in by Unsubscribe; Guid.Empty means no row was selected. ActionOnDiskAdded
		/// reselects the row when a disk with this id is added.
		/// </summary>
		private Guid previouslySelectedDisk = Guid.Empty;
		/// <summary>
		/// Holds a default instance until InitializeWireFrame replaces it with the layout loaded
		/// from XML.
		/// </summary>
		private ServerWireframe serverWireframe = new ServerWireframe();
		/// <summary>
		/// Starts locked. While locked, the wheel and right-button drags leave the view alone;
		/// clicking the lock icon toggles it.
		/// </summary>
		private bool wireframeLocked = true;
		/// <summary>
		/// Set in the constructor to 21 pixels left of the picture box's right edge and 5 from its
		/// top. Clicks and hovers test a 16 by 16 square with exclusive bounds: for a 300 pixel
		/// wide box the icon sits at (279, 5), so only 279 &lt; x &lt; 295 and 5 &lt; y &lt; 21
		/// count.
		/// </summary>
		private Point lockIconLocation = new Point();
		/// <summary>
		/// Screen coordinates of the mouse-down point, used as the fixed origin for rotation.
		/// </summary>
		private Point mouseDownLocation = new Point();
		/// <summary>
		/// Updated after each pan or zoom step, so those two modes move by the distance since the
		/// previous mouse move.
		/// </summary>
		private Point lastMouseLocation = new Point();
		/// <summary>
		/// Runs only during a right-button drag, re-rendering the wireframe on each tick;
		/// pictureBoxServer_MouseUp stops it.
		/// </summary>
		private readonly Timer redrawTimer = new Timer();

		/// <summary>
		/// Builds only the designer controls. The queue, observer id and console services the
		/// service path needs are set by the sized constructor.
		/// </summary>
		public MainTabUserControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sizes the control, applies localised texts, adds the list groups and sorter, and
		/// prepares both timers without starting them. Settings, the wireframe and the service
		/// subscription come later, from TaskpageLoaded and ConnectToService.
		/// </summary>
		public MainTabUserControl(int width, int height, IConsoleServices consoleServices) : this()
		{
			Width = width;
			Height = height;
			this.consoleServices = consoleServices;
			observerId = Guid.NewGuid();
			notifications = new Queue<Notification>();

			buttonAdd.Text = Resources.MainTabAdd;
			buttonAdd.ToolTipText = Resources.MainTabAddTooltip;
			tsmAdd.Text = Resources.MainTabAdd;
			tsmAdd.ToolTipText = Resources.MainTabAddTooltip;
			buttonRemove.Text = Resources.Remove;
			buttonRemove.ToolTipText = Resources.RemoveTooltip;
			tsmRemove.Text = Resources.Remove;
			tsmRemove.ToolTipText = Resources.RemoveTooltip;
			buttonRepair.Text = Resources.Repair;
			buttonRepair.ToolTipText = Resources.RepairTooltip;
			tsmRepair.Text = Resources.Repair;
			tsmRepair.ToolTipText = Resources.RepairTooltip;
			buttonRefresh.Text = Resources.Refresh;
			buttonRefresh.ToolTipText = Resources.RefreshAll;
			tsmRefresh.Text = Resources.Refresh;
			tsmRefresh.ToolTipText = Resources.RefreshAll;
			buttonDetails.Text = Resources.Details;
			buttonDetails.ToolTipText = Resources.OpenDetailsWindow;
			tsmDetails.Text = Resources.Details;
			tsmDetails.ToolTipText = Resources.OpenDetailsWindow;
			buttonSettings.Text = Resources.Settings;
			buttonSettings.ToolTipText = Resources.SettingsTooltip;
			tsmSettings.Text = Resources.Settings;
			tsmSettings.ToolTipText = Resources.SettingsTooltip;
			labelClickHere.Text = Resources.ClickHereToBegin;
			columnActivity.Text = Resources.Activity;
			columnCapacity.Text = Resources.Capacity;
			columnDiskController.Text = Resources.DiskController;
			columnDiskName.Text = Resources.DiskName;
			columnInterface.Text = Resources.Interface;
			columnLocation.Text = Resources.Location;
			columnPhysicalDisk.Text = Resources.PhysicalDisk;
			columnStatus.Text = Resources.Status;
			columnTemperature.Text = Resources.Temp;
			columnUsed.Text = Resources.Used;
			ListViewDisks.Groups.Add(DiskHelper.Storage);
			ListViewDisks.Groups.Add(DiskHelper.AttentionRequired);
			ListViewDisks.Groups.Add(DiskHelper.Archive);
			ListViewDisks.Groups.Add(DiskHelper.Unmanaged);
			// ListViewHeaderClickHandler casts ListViewItemSorter to ListViewColumnSorter, so a
			// sorter of any other type would make those casts yield null.
			ListViewDisks.ListViewItemSorter = new ListViewColumnSorter();

			redrawTimer = new Timer();
			redrawTimer.Elapsed += RedrawTimerElapsedHandler;
			// 100 ms gives about ten wireframe redraws a second while a drag lasts.
			redrawTimer.Interval = 100;
			redrawTimer.AutoReset = true;

			// MouseWheel is not hooked by the designer code. Wheel messages reach only the focused
			// control, which is why pictureBoxServer_MouseEnter gives the picture box focus.
			pictureBoxServer.MouseWheel += new MouseEventHandler(pictureBoxServer_MouseWheel);
			// Computed once from the picture box's width at construction.
			lockIconLocation = new Point(pictureBoxServer.Width - 21, 5);

			serviceCheckTimer = new Timer();
			serviceCheckTimer.Elapsed += diskManagementServiceCheckTimerHandler;
			// ServiceCheckInterval is 180000 ms, three minutes between service checks.
			serviceCheckTimer.Interval = Constants.ServiceCheckInterval;
			serviceCheckTimer.AutoReset = true;

			// Clearing first drops whatever the resource file loaded into the list, so each of the
			// five keys is present exactly once.
			imageListDiskIcons.Images.Clear();
			imageListDiskIcons.Images.Add("noalpha_computer", Resources.noalpha_computer);
			imageListDiskIcons.Images.Add("noalpha_database", Resources.noalpha_database);
			imageListDiskIcons.Images.Add("noalpha_database_error", Resources.noalpha_database_error);
			imageListDiskIcons.Images.Add("noalpha_server_database", Resources.noalpha_server_database);
			imageListDiskIcons.Images.Add("noalpha_database_copy", Resources.noalpha_database_copy);

			// Puts the collapser in step with whether the right-hand column is collapsed when the
			// control starts.
			caDisks.Collapsed = spContainerColumns.Panel2Collapsed;
			suStorageDetails.DiskSelected += new StatisticDataEventHandler(StorageDetailsDiskSelectedHandler);
			// The two headers are the ones InitializeComponent adds: index 0 stands for the disk
			// list and index 1 for storage details, the same indices TabsHeaderClickHandler and
			// DetailsButtonClickHandler use.
			tbTabs.Headers[0].Title = Resources.ServerHardDisks;
			tbTabs.Headers[1].Title = Resources.StorageDetails;
			suStorageDetails.Title = Resources.StorageDetails;
		}

		/// <summary>
		/// A disk picked in the storage details panel selects the matching row, and Guid.Empty
		/// clears the selection. The list's SelectedIndexChanged handler then brings the wireframe,
		/// buttons and statistics in line.
		/// </summary>
		private void StorageDetailsDiskSelectedHandler(object obj, StatisticDataEventArgs e)
		{
			if (e.DiskId == Guid.Empty)
			{
				ListViewDisks.SelectedItems.Clear();
			}
			else
			{
				SelectListViewItem(e.DiskId);
			}
		}
		/// <summary>
		/// Load handler. Settings are applied first because DiskHelper and the usage thresholds
		/// depend on them. The wireframe and monitoring button follow, then registration for
		/// console notifications so that RefreshSettings runs again. The licence is only checked
		/// and logged here; unlike CheckLicense it neither changes the licence label nor
		/// subscribes.
		/// </summary>
		private void TaskpageLoaded(object sender, EventArgs e)
		{
			ApplySettings();
			// Rows the subscription in Prepare added before now were drawn without the settings.
			DiskHelper.RefreshDisks(ListViewDisks);
			InitializeWireFrame();
			// Starts a worker thread, so the remote read of the monitoring timers does not hold up
			// loading.
			InvokeUpdateMonitoringButton();
			InvokeUpdateWireFrameImage();
			// RefreshSettings is wrapped in RefreshSettingsDelegate before it is handed to
			// NotificationCallback.
			invalidateCallback = new NotificationCallback(new RefreshSettingsDelegate(RefreshSettings));
			Interop.RegisterForNotifications(invalidateCallback);
			
			Logger.Write(TraceLevel.Info, Component.IpcChannel, String.Format("Registered channel(s) {0}",
			                                                         IpcChannelHelper.RegisteredIpcChannels()));
			VelsaTraFile tblf = LicenseHelper.ValidateLicense(GetType(), this);

			if (tblf != null)
			{
				Logger.Write(TraceLevel.Info, Component.DiskMgt, string.Format("{0} license granted to {1}",
				                                                 tblf.LicenseType, tblf.LicenseUserName));
				// Only licences other than Full carry an expiry date worth logging.
				if (tblf.LicenseType != VelsaTraType.Full)
				{
					Logger.Write(TraceLevel.Info, Component.DiskMgt, string.Format("Expires {0}",
					                                                 tblf.LicenseExpiryDate));
				}

				Logger.Write(TraceLevel.Info, Component.MainTab, "MainTabUserControl loaded successfully.");
			}
			else
			{
				Logger.Write(TraceLevel.Error, Component.MainTab, "MainTabUserControl has no valid license.");
			}
		}
		/// <summary>
		/// ParentChanged handler. Once the new parent actually holds this control, it hooks the
		/// parent's ControlRemoved and the top-level form's Closing, so either event ends the
		/// subscription. A null parent does nothing.
		/// </summary>
		private void DeferredLoad(object sender, EventArgs e)
		{
			if (Parent != null)
			{
				if (Parent.Controls.Contains(this))
				{
					Parent.ControlRemoved += ControlRemovedHandler;

					if (Parent.TopLevelControl != null)
					{
						if (Parent.TopLevelControl is Form)
						{
							(Parent.TopLevelControl as Form).Closing += FormClosingHandler;
						}
					}
				}
			}
		}
		private void ParentControlAddedHandler(object sender, ControlEventArgs e)
		{
			Control control = e.Control;
			if (control == this && sender is Control)
			{
				Control parent = sender as Control;
				parent.ControlAdded -= ParentControlAddedHandler;
				if (parent.TopLevelControl != null)
				{
					if (parent.TopLevelControl is Form)
					{
						(parent.TopLevelControl as Form).Closing -= FormClosingHandler;
					}
				}

				Unsubscribe();
			}
		}
		/// <summary>
		/// Acts only when the removed control is this one. It unhooks itself and the form's Closing
		/// handler before unsubscribing, so neither event reaches a detached control.
		/// </summary>
		private void ControlRemovedHandler(object sender, ControlEventArgs e)
		{
			Control control = e.Control;
			if (control == this && sender is Control)
			{
				Control parent = sender as Control;
				parent.ControlRemoved -= ControlRemovedHandler;
				if (parent.TopLevelControl != null)
				{
					if (parent.TopLevelControl is Form)
					{
						(parent.TopLevelControl as Form).Closing -= FormClosingHandler;
					}
				}

				Unsubscribe();
			}
		}
		/// <summary>
		/// Unhooks both handlers first, so the control's removal while the form is torn down does
		/// not run Unsubscribe a second time.
		/// </summary>
		private void FormClosingHandler(object sender, CancelEventArgs e)
		{
			if (sender is Form)
			{
				((Form) sender).Closing -= FormClosingHandler;
			}

			if (Parent != null)
			{
				Parent.ControlRemoved -= ControlRemovedHandler;
			}

			Unsubscribe();
		}

		/// <summary>
		/// Unless data is loading, marks each bay missing when it has no drive path or DiskHelper
		/// knows no disk at that path. It then renders at the picture box size, draws the locked or
		/// open lock icon and shows the "click here" label only when the wireframe has no bays. The
		/// caller owns the returned bitmap.
		/// </summary>
		private Image CreateServerImage()
		{
			if (!dataLoading)
			{
				foreach (DriveBay driveBay in serverWireframe.DriveBays)
				{
					if (driveBay.DrivePath != null)
					{
						IDisk disk = DiskHelper.GetDisk(driveBay.DrivePath);
						driveBay.IsMissing = disk == null;
					}
					else
					{
						driveBay.IsMissing = true;
					}
				}
			}

			Image bitmap = WireframeRenderer.Render(serverWireframe, pictureBoxServer.Size);
			Graphics g = Graphics.FromImage(bitmap);

			if (wireframeLocked)
			{
				g.DrawImage(Resources.lock_alpha_70, lockIconLocation);
			}
			else if (!wireframeLocked)
			{
				g.DrawImage(Resources.lock_open_alpha_70, lockIconLocation);
			}
			// Only the drawing surface is released; the bitmap it drew on stays valid for the
			// caller.
			g.Dispose();

			if (serverWireframe.DriveBays.Count == 0)
			{
				labelClickHere.Visible = true;
			}
			else
			{
				labelClickHere.Visible = false;
			}

			return bitmap;
		}
		/// <summary>
		/// Replaces the whole wireframe with the one read from XML, so any selection, zoom,
		/// rotation or lock-independent view state made in the control gives way to the loaded
		/// object's.
		/// </summary>
		private void InitializeWireFrame()
		{
			string path = String.Format("{0}\\{1}",
			                             ApplicationFolders.AppFolder(Interop).Path,
			                             Resources.XMLServerWireframe);
			serverWireframe = Serialize<ServerWireframe>.FromXml(path);
		}

		/// <summary>
		/// Rereads the settings file each time, so values saved from elsewhere take effect. The
		/// same four thresholds go to both storage panels.
		/// </summary>
		private void ApplySettings()
		{
			LoadSettings();
			Logger.SetTraceLevel(ConsoleTabSettings.TraceLevel);
			DiskHelper.SetSettings(ConsoleTabSettings);

			suStorageUsage.WarningThresholdPercentageDisk = ConsoleTabSettings.DiskWarningThreshold;
			suStorageUsage.CriticalThresholdPercentageDisk = ConsoleTabSettings.DiskCriticalThreshold;
			suStorageUsage.WarningThresholdPercentagePool = ConsoleTabSettings.StoragePoolWarningThreshold;
			suStorageUsage.CriticalThresholdPercentagePool = ConsoleTabSettings.StoragePoolCriticalThreshold;

			suStorageDetails.WarningThresholdPercentageDisk = ConsoleTabSettings.DiskWarningThreshold;
			suStorageDetails.CriticalThresholdPercentageDisk = ConsoleTabSettings.DiskCriticalThreshold;
			suStorageDetails.WarningThresholdPercentagePool = ConsoleTabSettings.StoragePoolWarningThreshold;
			suStorageDetails.CriticalThresholdPercentagePool = ConsoleTabSettings.StoragePoolCriticalThreshold;
		}
		/// <summary>
		/// Disables every disk operation, leaving Details, Refresh and Settings as they are.
		/// </summary>
		private void ClearStatistics()
		{
			EnableAddButtonState(false);
			EnableRemovalButtonState(false);
			EnableRepairButtonState(false);
			EnableCancelButtonState(false);
			EnableChangeDisplayNameState(false);
		}

		#region Statistic Data

		/// <summary>
		/// Rules kept by the switch: Add for unmanaged, errored unmanaged and unknown disks; Remove
		/// for archive and storage disks in either state; Repair only for error states; Cancel only
		/// while an operation is in progress; a healthy system disk allows none. For example
		/// ErrorArchiveDisk enables Remove and Repair only. Renaming is always enabled here.
		/// </summary>
		private void PopulateDataStatistics(IDisk disk)
		{
			EnableChangeDisplayNameState(true);

			switch (DiskHelper.GetLogicalStatus(disk))
			{
				case LogicalStatus.SystemDisk:
					EnableAddButtonState(false);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(false);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.ErrorSystemDisk:
					EnableAddButtonState(false);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(true);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.UnmanagedDisk:
					EnableAddButtonState(true);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(false);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.ErrorUnmanagedDisk:
					EnableAddButtonState(true);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(true);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.ArchiveDisk:
					EnableAddButtonState(false);

					EnableRemovalButtonState(true);
					EnableRepairButtonState(false);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.ErrorArchiveDisk:
					EnableAddButtonState(false);

					EnableRemovalButtonState(true);
					EnableRepairButtonState(true);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.StorageDisk:
					EnableAddButtonState(false);

					EnableRemovalButtonState(true);
					EnableRepairButtonState(false);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.ErrorStorageDisk:
					EnableAddButtonState(false);

					EnableRemovalButtonState(true);
					EnableRepairButtonState(true);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.Unknown:
					EnableAddButtonState(true);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(false);

					EnableCancelButtonState(false);
					break;

				case LogicalStatus.OperationInProgress:
					EnableAddButtonState(false);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(false);

					EnableCancelButtonState(true);
					break;

				default:
					EnableAddButtonState(false);

					EnableRemovalButtonState(false);
					EnableRepairButtonState(false);

					EnableCancelButtonState(false);
					break;
			}
		}

		#endregion

		#region HomeServer Console Tab Methods

		/// <summary>
		/// Normally runs on a worker thread from InvokeUpdateMonitoringButton. When
		/// EnableButtonClickHandler calls it on the tab's thread, the remote read happens there and
		/// InvokeOnTab queues the button change rather than running it at once.
		/// </summary>
		private void UpdateMonitoringButton()
		{
			try
			{
				// Monitoring counts as on when either the activity timer or the SMART timer runs.
				// The service is asked on this thread; the button is set on the tab's.
				bool monitoring = diskManagementService.EnableTimerActivity || diskManagementService.EnableTimerSmart;
				InvokeOnTab(delegate
				{
					buttonMonitor.Enabled = true;
					if (monitoring)
					{
						buttonMonitor.Image = Resources.cog_stop;
						buttonMonitor.Text = Resources.DisableMonitoring;
						buttonMonitor.ToolTipText = Resources.DisableMonitoringTooltip;
					}
					else
					{
						buttonMonitor.Image = Resources.cog_start;
						buttonMonitor.Text = Resources.EnableMonitoring;
						buttonMonitor.ToolTipText = Resources.EnableMonitoringTooltip;
					}
				});
			}
			catch (RemotingException e)
			{
				Logger.Write(TraceLevel.Error, Component.ServiceConnection, e.Message);
				// After a successful reconnect a subscribed tab resubscribes, and this calls itself
				// once more.
				if (!retrying && ServiceClient.EnsureServiceAvailable())
				{
					if (subscribed)
					{
						Subscribe();
					}
					retrying = true;
					UpdateMonitoringButton();
					retrying = false;
				}
				else
				{
					// The button is disabled when no reconnect was possible or the retry failed.
					InvokeOnTab(delegate { buttonMonitor.Enabled = false; });
				}
			}
		}
		/// <summary>
		/// Each Enable helper keeps the toolbar button and its context-menu item in step.
		/// </summary>
		private void EnableAddButtonState(bool enabled)
		{
			buttonAdd.Enabled = enabled;
			tsmAdd.Enabled = enabled;
		}
		private void EnableRemovalButtonState(bool enabled)
		{
			buttonRemove.Enabled = enabled;
			tsmRemove.Enabled = enabled;
		}
		private void EnableRepairButtonState(bool enabled)
		{
			buttonRepair.Enabled = enabled;
			tsmRepair.Enabled = enabled;
		}
		/// <summary>
		/// Cancel is shown or hidden on the toolbar rather than disabled, while its menu item is
		/// disabled.
		/// </summary>
		private void EnableCancelButtonState(bool enabled)
		{
			tsmCancel.Enabled = enabled;
			buttonCancel.Visible = enabled;
		}
		/// <summary>
		/// Renaming has only a context-menu entry.
		/// </summary>
		private void EnableChangeDisplayNameState(bool enabled)
		{
			tsmChangeDisplayName.Enabled = enabled;
		}

		/// <summary>
		/// Looks up the row's disk, selects its bays in the wireframe and sets the buttons from its
		/// state. If no disk is found, the null access is caught and logged, and the buttons keep
		/// their previous states.
		/// </summary>
		private void GetSelectedDisk(ListViewItem item)
		{
			try
			{
				IDisk disk = DiskHelper.GetDisk(item.Name);

				SelectDriveBayWithDrivePath(disk.IDiskPath);

				PopulateDataStatistics(disk);
			}
			catch (InvalidOperationException e)
			{
				Logger.Write(TraceLevel.Error, Component.MainTab, 
					String.Format("Error setting Selecting ListViewItem. {0}", e));
			}
			catch (NullReferenceException e)
			{
				Logger.Write(TraceLevel.Error, Component.MainTab,
					String.Format("Error setting Selecting ListViewItem. {0}", e));
			}
		}
		/// <summary>
		/// The image is not redrawn here; ListViewDisksSelectedIndexChangedHandler queues the
		/// redraw after UpdateSelection returns.
		/// </summary>
		private void DeselectDrives()
		{
			serverWireframe.ClearSelection();

			ClearStatistics();
		}
		/// <summary>
		/// Selects the row whose disk sits at the given path. Setting Selected raises
		/// SelectedIndexChanged, which updates the buttons, image and statistics; with MultiSelect
		/// off, the previous row is deselected.
		/// </summary>
		private void SelectListViewItem(DrivePath drivePath)
		{
			foreach (ListViewItem item in ListViewDisks.Items)
			{
				if (item.Name == DiskHelper.GetDisk(drivePath).QsmId.ToString())
				{
					item.Selected = true;
					break;
				}
			}
		}
		/// <summary>
		/// When no row carries the id, nothing changes.
		/// </summary>
		private void SelectListViewItem(Guid diskId)
		{
			foreach (ListViewItem item in ListViewDisks.Items)
			{
				if (item.Name == diskId.ToString())
				{
					item.Selected = true;
					break;
				}
			}
		}
		/// <summary>
		/// Clears the selection first, so only the bays holding this disk stay selected, then
		/// queues a redraw.
		/// </summary>
		private void SelectDriveBayWithDrivePath(IDiskPath diskPath)
		{
			serverWireframe.ClearSelection();
			serverWireframe.SelectDriveBay(serverWireframe.GetDriveBaysWithPath(diskPath));
			InvokeUpdateWireFrameImage();
		}

		/// <summary>
		/// SelectableDisks always gets the full list. The shown disks are either the single
		/// selected disk or all disks. Skipped while data is loading, and any error is logged and
		/// dropped.
		/// </summary>
		private void UpdateListViewStatistics()
		{
			if (!dataLoading)
			{
				try
				{
					suStorageDetails.SelectableDisks = DiskHelper.Disks;

					if (ListViewDisks.SelectedItems.Count > 0)
					{
						IDisk disk = DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name);
						suStorageUsage.Disks = new List<IDisk> { disk };
						suStorageDetails.Disks = new List<IDisk> { disk };
					}
					else
					{
						suStorageUsage.Disks = DiskHelper.Disks;
						suStorageDetails.Disks = DiskHelper.Disks;
					}
				}
				catch (Exception error)
				{
					Logger.Write(TraceLevel.Error, Component.MainTab, error.ToString());
				}
			}
		}

		/// <summary>
		/// When rendering throws, the picture box keeps its old image and that image is not
		/// disposed.
		/// </summary>
		private void UpdateWireFrameImage()
		{
			try
			{
				// The picture box shows only the new image, so the one it showed before is released.
				Image previous = pictureBoxServer.Image;
				pictureBoxServer.Image = CreateServerImage();
				if (previous != null)
					previous.Dispose();
			}
			catch (Exception error)
			{
				Logger.Write(TraceLevel.Error, Component.MainTab, error.ToString());
			}
		}
		/// <summary>
		/// Re-derives the buttons for the selected row after that disk changes, without touching
		/// the wireframe.
		/// </summary>
		private void UpdateSelectedDiskState()
		{
			try
			{
				if (ListViewDisks.SelectedItems.Count > 0)
				{
					PopulateDataStatistics(DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name));
				}
			}
			catch (Exception error)
			{
				Logger.Write(TraceLevel.Error, Component.MainTab, error.ToString());
			}
		}
		/// <summary>
		/// Selected row: its disk drives the wireframe and buttons. No selection: the wireframe
		/// selection is cleared and every disk operation is disabled.
		/// </summary>
		private void UpdateSelection()
		{
			if (ListViewDisks.SelectedItems.Count > 0)
			{
				GetSelectedDisk(ListViewDisks.SelectedItems[0]);
			}
			else
			{
				DeselectDrives();
			}
		}

		/// <summary>
		/// Runs on the caller's thread. Both timers are written only when either one differs from
		/// the requested value: with activity on, SMART off and action false, both end up off.
		/// Unlike UpdateMonitoringButton, a failed retry disables nothing.
		/// </summary>
		private void InvokeEnableService(bool action)
		{
			try
			{
				if (action != diskManagementService.EnableTimerActivity || action != diskManagementService.EnableTimerSmart)
				{
					diskManagementService.EnableTimerActivity = action;
					diskManagementService.EnableTimerSmart = action;
				}
			}
			catch (RemotingException e)
			{
				Logger.Write(TraceLevel.Error, Component.ServiceConnection, e.Message);
				if (!retrying && ServiceClient.EnsureServiceAvailable())
				{
					if (subscribed)
					{
						Subscribe();
					}
					retrying = true;
					InvokeEnableService(action);
					retrying = false;
				}
			}
		}
		/// <summary>
		/// The three Invoke helpers queue their update onto the tab's thread through InvokeOnTab.
		/// </summary>
		private void InvokeUpdateSelectedDiskState()
		{
			InvokeOnTab(UpdateSelectedDiskState);
		}
		private void InvokeUpdateWireFrameImage()
		{
			InvokeOnTab(UpdateWireFrameImage);
		}
		private void InvokeUpdateListViewStatistics()
		{
			InvokeOnTab(UpdateListViewStatistics);
		}
		/// <summary>
		/// Controls change on the tab's thread; under Mono a control written from another thread
		/// can end the console. Before the tab has a handle the method runs on the caller's thread.
		/// </summary>
		private void InvokeOnTab(MethodInvoker method)
		{
			// BeginInvoke returns at once, and the queued method runs later, in order with other
			// calls posted to the tab.
			if (IsHandleCreated)
			{
				BeginInvoke(method);
			}
			else
			{
				method();
			}
		}
		/// <summary>
		/// A new thread per call, so the remote read stays off the tab's thread.
		/// </summary>
		private void InvokeUpdateMonitoringButton()
		{
			Thread thread = new Thread(UpdateMonitoringButton);
			thread.Start();
		}
		/// <summary>
		/// The thread runs Subscribe(), which sets subscribed again and restarts the check timer.
		/// The check timer and the reconnect path in Subscribe(publisher) use it.
		/// </summary>
		private void InvokeSubscription()
		{
			Thread thread = new Thread(new ThreadStart(Subscribe));
			thread.Start();
		}

		#endregion
		#region ListView Events

		/// <summary>
		/// A new column sorts ascending, and clicking the same column again flips the order:
		/// clicking column 5 twice gives ascending, then descending. Sorting between BeginUpdate
		/// and EndUpdate repaints the list once.
		/// </summary>
		private void ListViewHeaderClickHandler(object sender, ColumnClickEventArgs e)
		{
			if (e.Column != (ListViewDisks.ListViewItemSorter as ListViewColumnSorter).SortColumn)
			{
				(ListViewDisks.ListViewItemSorter as ListViewColumnSorter).SortColumn = e.Column;
				(ListViewDisks.ListViewItemSorter as ListViewColumnSorter).Order = SortOrder.Ascending;
			}
			else
			{
				if ((ListViewDisks.ListViewItemSorter as ListViewColumnSorter).Order == SortOrder.Ascending)
				{
					(ListViewDisks.ListViewItemSorter as ListViewColumnSorter).Order = SortOrder.Descending;
				}
				else
				{
					(ListViewDisks.ListViewItemSorter as ListViewColumnSorter).Order = SortOrder.Ascending;
				}
			}

			ListViewDisks.BeginUpdate();
			ListViewDisks.Sort();
			ListViewDisks.EndUpdate();
		}
		/// <summary>
		/// The selection is applied at once; the image and statistics are queued onto the tab's
		/// thread.
		/// </summary>
		private void ListViewDisksSelectedIndexChangedHandler(object sender, EventArgs e)
		{
			UpdateSelection();
			InvokeUpdateWireFrameImage();
			InvokeUpdateListViewStatistics();
		}
		/// <summary>
		/// A double-click does the same as the Details button.
		/// </summary>
		private void ListViewDisksDoubleClickHandler(object sender, EventArgs e)
		{
			DetailsButtonClickHandler(sender, e);
		}

		#endregion
		#region Tool Strip Button Events

		/// <summary>
		/// Hover colours for toolbar buttons. The Refresh button also resets its colour on
		/// EnabledChanged, through the leave handler.
		/// </summary>
		private void ButtonMouseEnterHandler(object sender, EventArgs e)
		{
			ConsoleToolBarButton button = sender as ConsoleToolBarButton;
			if (button != null)
			{
				button.ForeColor = Color.Black;
			}
		}
		private void ButtonMouseLeaveHandler(object sender, EventArgs e)
		{
			ConsoleToolBarButton button = sender as ConsoleToolBarButton;
			if (button != null)
			{
				button.ForeColor = Color.White;
			}
		}

		/// <summary>
		/// Asks the service to refresh. A RemotingException leads to one reconnect, a
		/// resubscription if the tab was subscribed, and one retry of this handler.
		/// </summary>
		private void RefreshButtonClickHandler(object sender, EventArgs e)
		{
			try
			{
				diskManagementService.ForceRefresh();
			}
			catch (RemotingException remotingException)
			{
				Logger.Write(TraceLevel.Error, Component.ServiceConnection, remotingException.Message);
				if (!retrying && ServiceClient.EnsureServiceAvailable())
				{
					if (subscribed)
					{
						Subscribe();
					}
					retrying = true;
					RefreshButtonClickHandler(sender, e);
					retrying = false;
				}
			}
		}

		/// <summary>
		/// With the wizard on, OK opens another console tab by its id and any other result
		/// recomputes the buttons for the still-selected row; with the wizard off, the operation is
		/// set directly and that tab opens. A missing disk ends the handler quietly.
		/// </summary>
		private void AddButtonClickHandler(object sender, EventArgs e)
		{
			if (ListViewDisks.SelectedItems.Count > 0)
			{
				IDisk disk = DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name);
				if (disk == null)
				{
					return;
				}

				if (ConsoleTabSettings.ShowDiskOperationWizard)
				{
					using (DiskOperationForm doForm = new DiskOperationForm(DISK_WIZARD_OPERATION.ADD, disk, DiskHelper.GetAddInDisk(disk.QsmId)))
					{
						// The hide event is hooked only while the dialog is open, so the wizard
						// can turn itself off through GotoSettingsDiskOperationWizard.
						doForm.HideDiskOperationWizard += GotoSettingsDiskOperationWizard;
						DialogResult result = doForm.ShowDialog();
						doForm.HideDiskOperationWizard -= GotoSettingsDiskOperationWizard;

						if (result == DialogResult.OK)
						{
							consoleServices.OpenTab("a3989af6-6d33-4c12-b965-59399d05f283");
						}
						else
						{
							UpdateSelection();
						}
					}
				}
				else
				{
					DiskHelper.ChangeDiskOperation(disk.QsmId, DISK_OPERATION.ADD);
					consoleServices.OpenTab("a3989af6-6d33-4c12-b965-59399d05f283");
				}
			}
		}
		private void RepairButtonClickHandler(object sender, EventArgs e)
		{
			// As removal, but without the backup/restore guard.
			if (ListViewDisks.SelectedItems.Count > 0)
			{
				IDisk disk = DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name);
				if (disk != null)
				{
					// The add-in's disk record, looked up by QsmId, goes to the wizard along with
					// the disk.
					Microsoft.HomeServer.Controls.QSM.Disk qsmdisk = DiskHelper.GetAddInDisk(disk.QsmId);

					if (ConsoleTabSettings.ShowDiskOperationWizard)
					{
						using (DiskOperationForm doForm = new DiskOperationForm(DISK_WIZARD_OPERATION.REPAIR, disk, qsmdisk))
						{
							doForm.HideDiskOperationWizard += GotoSettingsDiskOperationWizard;
							DialogResult result = doForm.ShowDialog();
							doForm.HideDiskOperationWizard -= GotoSettingsDiskOperationWizard;
							if (result == DialogResult.OK)
							{
								consoleServices.OpenTab("a3989af6-6d33-4c12-b965-59399d05f283");
							}
							else
							{
								UpdateSelection();
							}
						}
					}
					else
					{
						DiskHelper.ChangeDiskOperation(disk.QsmId, DISK_OPERATION.REPAIR);
						consoleServices.OpenTab("a3989af6-6d33-4c12-b965-59399d05f283");
					}
				}
			}
		}
		/// <summary>
		/// Refused with an error box while a server backup or restore runs; this is checked before
		/// the selection is looked at.
		/// </summary>
		private void RemoveButtonClickHandler(object sender, EventArgs e)
		{
			if (CommonState.ServerBackupOrRestoreInProgress)
			{
				QMessageBox.Show(Resources.MainTabBackupInProgress,
				                 Resources.UnableToRemoveDisk,
				                 MessageBoxButtons.OK,
				                 MessageBoxIcon.Error);
				return;
			}

			if (ListViewDisks.SelectedItems.Count > 0)
			{
				IDisk disk = DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name);
				if (disk != null)
				{
					Microsoft.HomeServer.Controls.QSM.Disk qsmdisk = DiskHelper.GetAddInDisk(disk.QsmId);

					if (ConsoleTabSettings.ShowDiskOperationWizard)
					{
						using (DiskOperationForm doForm = new DiskOperationForm(DISK_WIZARD_OPERATION.REMOVE, disk, qsmdisk))
						{
							doForm.HideDiskOperationWizard += GotoSettingsDiskOperationWizard;
							DialogResult result = doForm.ShowDialog();
							doForm.HideDiskOperationWizard -= GotoSettingsDiskOperationWizard;
							if (result == DialogResult.OK)
							{
								consoleServices.OpenTab("a3989af6-6d33-4c12-b965-59399d05f283");
							}
							else
							{
								UpdateSelection();
							}
						}
					}
					else
					{
						DiskHelper.ChangeDiskOperation(disk.QsmId, DISK_OPERATION.REMOVE);
						consoleServices.OpenTab("a3989af6-6d33-4c12-b965-59399d05f283");
					}
				}
			}
		}
		
		/// <summary>
		/// Saved at once, so the next ApplySettings, which rereads the file, keeps the wizard off.
		/// </summary>
		private void GotoSettingsDiskOperationWizard(object sender, EventArgs e)
		{
			ConsoleTabSettings.ShowDiskOperationWizard = false;
			SaveSettings();
		}

		/// <summary>
		/// Sets the disk's operation back to NONE, closes the context menu in case the action came
		/// from there, and recomputes the buttons for the selected row.
		/// </summary>
		private void CancelButtonClickHandler(object sender, EventArgs e)
		{
			if (ListViewDisks.SelectedItems.Count > 0)
			{
				Logger.Write(TraceLevel.Info, Component.DiskOperation, 
					String.Format("Canceling Disk Operation for {0}",
					DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name).QsmId));
				DiskHelper.ChangeDiskOperation
					(DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name).QsmId,
					 DISK_OPERATION.NONE);
				tsmStrip.Close();

				UpdateSelection();
			}
		}
		/// <summary>
		/// Parses the row's Name back into the disk's Guid.
		/// </summary>
		private void ChangeDisplayNameHandler(object sender, EventArgs e)
		{
			if (ListViewDisks.SelectedItems.Count > 0)
			{
				DiskHelper.ChangeDisplayName(new Guid(ListViewDisks.SelectedItems[0].Name));
			}
		}
		/// <summary>
		/// Opens the settings page under the application's Guid; failures are only logged.
		/// </summary>
		private void SettingsButtonClickHandler(object sender, EventArgs e)
		{
			try
			{
				consoleServices.OpenSettings(new Guid(Resources.ApplicationGuid));
			}
			catch (Exception error)
			{
				Logger.Write(TraceLevel.Error, Component.ServiceSettings, String.Format("Error opening Settings tab {0}", error));
			}
		}
		/// <summary>
		/// Fills the details panel with the selected disk, or with all disks when none is selected,
		/// then clicks header 1, which shows that panel when it is collapsed.
		/// </summary>
		private void DetailsButtonClickHandler(object sender, EventArgs e)
		{
			if (ListViewDisks.SelectedItems.Count > 0)
			{
				suStorageDetails.Disks = new List<IDisk>
				{
					DiskHelper.GetDisk(ListViewDisks.SelectedItems[0].Name)
				};
			}
			else
			{
				suStorageDetails.Disks = DiskHelper.Disks;
			}

			tbTabs.PerformHeaderClick(1);
		}

		/// <summary>
		/// When either timer is on, both are turned off; otherwise both are turned on.
		/// InvokeEnableService has its own handler, so this catch sees only failures of the two
		/// reads here. The button is then updated on this thread.
		/// </summary>
		private void EnableButtonClickHandler(object sender, EventArgs e)
		{
			try
			{
				if (diskManagementService.EnableTimerActivity || diskManagementService.EnableTimerSmart)
				{
					InvokeEnableService(false);
				}
				else
				{
					InvokeEnableService(true);
				}
			}
			catch (RemotingException remotingException)
			{
				Logger.Write(TraceLevel.Error, Component.ServiceConnection, remotingException.Message);
				if (!retrying && ServiceClient.EnsureServiceAvailable())
				{
					if (subscribed)
					{
						Subscribe();
					}
					retrying = true;
					EnableButtonClickHandler(sender, e);
					retrying = false;
				}
			}

			UpdateMonitoringButton();
		}
		/// <summary>
		/// The "click here" label, shown when the wireframe has no bays, opens settings.
		/// </summary>
		private void labelClickHere_Click(object sender, EventArgs e)
		{
			SettingsButtonClickHandler(sender, e);
		}

		#endregion
		#region Image Click Events

		/// <summary>
		/// Records the screen point twice, as the fixed rotation origin and as the starting point
		/// for incremental pan and zoom, along with the current rotations.
		/// </summary>
		private void pictureBoxServer_MouseDown(object sender, MouseEventArgs e)
		{
			mouseDown = true;
			mouseDownLocation = PointToScreen(e.Location);
			lastMouseLocation = PointToScreen(e.Location);
			rotationX = serverWireframe.RotationObject.X.Rotation;
			rotationY = serverWireframe.RotationObject.Y.Rotation;
			rotationZ = serverWireframe.RotationObject.Z.Rotation;
		}
		/// <summary>
		/// Focus is what lets the picture box receive wheel events.
		/// </summary>
		private void pictureBoxServer_MouseEnter(object sender, EventArgs e)
		{
			if (!((PictureBox) sender).Focused)
			{
				((PictureBox) sender).Focus();
			}
		}
		/// <summary>
		/// Focus returns to the disk list once the mouse leaves.
		/// </summary>
		private void pictureBoxServer_MouseLeave(object sender, EventArgs e)
		{
			if (((PictureBox) sender).Focused)
			{
				ListViewDisks.Focus();
			}
		}
		/// <summary>
		/// Delta is divided as an integer: one notch of 120 adds 24 to the zoom and -120 subtracts
		/// 24. The redraw runs directly, since this handler is on the tab's thread.
		/// </summary>
		private void pictureBoxServer_MouseWheel(object sender, MouseEventArgs e)
		{
			if (!wireframeLocked)
			{
				float zoom = serverWireframe.Zoom;
				serverWireframe.Zoom = zoom + (e.Delta / 5);
				UpdateWireFrameImage();
			}
		}
		/// <summary>
		/// Left click on a bay: a selected bay deselects everything; an empty or non-disk bay
		/// clears the selection; a missing bay is selected alone with no row, since its disk is not
		/// listed; any other bay is selected with its row. A click on no bay clears all. Any button
		/// then ends the drag.
		/// </summary>
		private void pictureBoxServer_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				DriveBay driveBay = serverWireframe.GetDriveBayAtPoint(e.Location);
				if (driveBay != null)
				{
					if (driveBay.IsSelected)
					{
						serverWireframe.ClearSelection();
						ListViewDisks.SelectedItems.Clear();
					}
					else if (driveBay.IsEmpty || driveBay.IsNonDisk)
					{
						serverWireframe.ClearSelection();
						ListViewDisks.SelectedItems.Clear();
					}
					else if (driveBay.IsMissing)
					{
						serverWireframe.ClearSelection();
						ListViewDisks.SelectedItems.Clear();
						driveBay.IsSelected = !driveBay.IsSelected;
					}
					else
					{
						serverWireframe.ClearSelection();
						driveBay.IsSelected = !driveBay.IsSelected;
						SelectListViewItem(serverWireframe.GetSelectedDriveBay().DrivePath);
					}
				}
				else
				{
					serverWireframe.ClearSelection();
					ListViewDisks.SelectedItems.Clear();
				}

				// Independent of the bay test above: the click toggles the lock when it falls
				// strictly inside the 16 by 16 icon square.
				if (e.Location.X > lockIconLocation.X)
				{
					if (e.Location.X < lockIconLocation.X + 16)
					{
						if (e.Location.Y > lockIconLocation.Y)
						{
							if (e.Location.Y < lockIconLocation.Y + 16)
							{
								wireframeLocked = !wireframeLocked;
							}
						}
					}
				}
			}

			mouseDown = false;
			redrawTimer.Enabled = false;
			Cursor = Cursors.Default;

			InvokeUpdateWireFrameImage();
		}
		/// <summary>
		/// The cursor becomes a hand over the lock icon. When unlocked, a right-button drag rotates
		/// with no modifier, pans with Ctrl alone and zooms with Shift alone. Redraws come from the
		/// timer it enables, not from here.
		/// </summary>
		private void pictureBoxServer_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Location.X > lockIconLocation.X && e.Location.X < lockIconLocation.X + 16 &&
			    e.Location.Y > lockIconLocation.Y && e.Location.Y < lockIconLocation.Y + 16)
			{
				Cursor = Cursors.Hand;
			}
			else
			{
				Cursor = Cursors.Default;
			}

			if (!wireframeLocked)
			{
				Keys modifierKeys = Control.ModifierKeys;
				if (modifierKeys == Keys.Control)
				{
					controlPressed = true;
				}
				else
				{
					controlPressed = false;
				}

				if (modifierKeys == Keys.Shift)
				{
					shiftPressed = true;
				}
				else
				{
					shiftPressed = false;
				}

				if (mouseDown && (e.Button == MouseButtons.Right) && !controlPressed && !shiftPressed)
				{
					Cursor = Cursors.NoMove2D;
					redrawTimer.Enabled = true;

					Point newPoint = PointToScreen(e.Location);
					// Rotation follows the distance from the mouse-down point: moving 40 pixels
					// down and 30 right adds 10 to X and takes 10 from Y.
					serverWireframe.RotationObject.X.Rotation = rotationX + (newPoint.Y - mouseDownLocation.Y)/4f;
					serverWireframe.RotationObject.Y.Rotation = rotationY - (newPoint.X - mouseDownLocation.X)/3f;
				}
				else if (mouseDown && (e.Button == MouseButtons.Right) && controlPressed && !shiftPressed)
				{
					Cursor = Cursors.NoMove2D;
					redrawTimer.Enabled = true;

					Point newPoint = PointToScreen(e.Location);
					double xDistanceToMove = newPoint.X - lastMouseLocation.X;
					double yDistanceToMove = newPoint.Y - lastMouseLocation.Y;

					// The horizontal move is negated before it is passed; both values come from
					// the previous mouse point.
					serverWireframe.MoveWireframe(new Point3d(-xDistanceToMove, yDistanceToMove, 0.0));
					lastMouseLocation = newPoint;
				}
				else if (mouseDown && (e.Button == MouseButtons.Right) && !controlPressed && shiftPressed)
				{
					Cursor = Cursors.NoMove2D;
					redrawTimer.Enabled = true;

					Point newPoint = PointToScreen(e.Location);
					float yOffset = newPoint.Y - lastMouseLocation.Y;

					// Moving the mouse up by 10 pixels raises the zoom by 10.
					serverWireframe.Zoom = serverWireframe.Zoom - yOffset;
					lastMouseLocation = newPoint;
				}
			}
		}

		#endregion
		#region Timers

		/// <summary>
		/// Elapsed runs on a thread-pool thread, so the redraw is queued onto the tab.
		/// </summary>
		private void RedrawTimerElapsedHandler(Object sender, ElapsedEventArgs e)
		{
			InvokeUpdateWireFrameImage();
		}
		/// <summary>
		/// Service running: if this tab should be subscribed but the service no longer lists it, it
		/// subscribes again on a new thread. Once a reconnect fails the timer is stopped, and only
		/// a later Subscribe starts it again.
		/// </summary>
		private void diskManagementServiceCheckTimerHandler(Object sender, ElapsedEventArgs e)
		{
			if (ServiceClient.IsServiceRunning())
			{
				if (subscribed && !diskManagementService.ObserverSubscribed(this))
				{
					Logger.Write(TraceLevel.Error, Component.DiskManagementService, 
						"Not subscribed to service. Attempting subscription.");
					InvokeSubscription();
				}
			}
			else
			{
				Logger.Write(TraceLevel.Error, Component.DiskManagementService, 
					"Service has failed. Attempting restart.");
				using (new WaitCursor(this))
				{
					// The service is not running. One reconnect is tried on each tick; only a
					// subscribed tab subscribes again.
					if (ServiceClient.EnsureServiceAvailable())
					{
						if (subscribed)
						{
							InvokeSubscription();
						}
					}
					else
					{
						Logger.Write(TraceLevel.Error, Component.DiskManagementService, 
							"Stopping serviceCheckTimer.");
						serviceCheckTimer.Enabled = false;
					}
				}
			}
		}
		#endregion

		#region IDiskObserver Members

		/// <summary>
		/// Console notification handler: reloads settings and the wireframe, rebuilds the rows, and
		/// queues a refresh of the monitoring button, statistics and image.
		/// </summary>
		private void RefreshSettings()
		{
			ApplySettings();
			InitializeWireFrame();
			DiskHelper.RefreshDisks(ListViewDisks);
			InvokeUpdateMonitoringButton();
			InvokeUpdateListViewStatistics();
			InvokeUpdateWireFrameImage();
		}
		/// <summary>
		/// Invoke blocks the worker until the row is added, so queued notifications are applied in
		/// order. When the added disk is the one selected before the last Unsubscribe, its row is
		/// selected again and the buttons follow it.
		/// </summary>
		private void ActionOnDiskAdded(IDisk disk)
		{
			// Rows change on the list view's thread; Mono's owner-drawn list fails to paint rows
			// that another thread is changing.
			if (ListViewDisks.InvokeRequired)
			{
				ListViewDisks.Invoke(new Action<IDisk>(ActionOnDiskAdded), disk);
				return;
			}

			Logger.Write(TraceLevel.Info, Component.StorageHardeware,
				string.Format("Adding: {0} {1} {2}", disk.QsmId, disk.IDiskPath.Name, disk.IDiskPath.Path));
			DiskHelper.AddToView(disk, ListViewDisks);
			if (disk.QsmId == previouslySelectedDisk)
			{
				SelectListViewItem(previouslySelectedDisk);
				UpdateSelection();
			}
		}
		/// <summary>
		/// Same marshalling as ActionOnDiskAdded; only the row goes, while the saved selection is
		/// untouched.
		/// </summary>
		private void ActionOnDiskRemoved(IDisk disk)
		{
			if (ListViewDisks.InvokeRequired)
			{
				ListViewDisks.Invoke(new Action<IDisk>(ActionOnDiskRemoved), disk);
				return;
			}

			Logger.Write(TraceLevel.Info, Component.StorageHardeware,
				string.Format("Removing: {0} {1} {2}", disk.QsmId, disk.IDiskPath.Name, disk.IDiskPath.Path));
			DiskHelper.RemoveFromView(disk, ListViewDisks);
		}
		/// <summary>
		/// Same marshalling; DiskHelper updates the existing row in place.
		/// </summary>
		private void ActionOnDiskChanged(IDisk disk)
		{
			if (ListViewDisks.InvokeRequired)
			{
				ListViewDisks.Invoke(new Action<IDisk>(ActionOnDiskChanged), disk);
				return;
			}

			DiskHelper.ChangeDisk(disk, ListViewDisks);
		}

		/// <summary>
		/// Returns the per-instance id created in the sized constructor.
		/// </summary>
		public Guid ObserverId { get { return observerId; } }
		/// <summary>
		/// Called by the disk service for each disk event, on remoting threads. The notification is
		/// queued, and a worker thread is started only when none is marked as running; the queue
		/// and the mark are used under the queue's lock.
		/// </summary>
		public void Notify(Notification notification)
		{
			lock (notifications)
			{
				notifications.Enqueue(notification);
				if (processingNotifications)
				{
					return;
				}

				// Set before the lock is released, so a concurrent Notify sees it and only
				// enqueues.
				processingNotifications = true;
			}

			// The thread is started outside the lock, so the worker's first lock does not wait on
			// this caller.
			new Thread(NotifyWithNotificationsQueue).Start();
		}

		/// <summary>
		/// Marshalled with BeginInvoke, so the BeginUpdate is queued ahead of the row changes the
		/// worker then posts. True and false calls must pair up, which the finally in
		/// NotifyWithNotificationsQueue does.
		/// </summary>
		private void LockListView(bool action)
		{
			if (ListViewDisks.InvokeRequired)
			{
				ListViewDisks.BeginInvoke(new Action<bool>(LockListView), action);
			}
			else
			{
				if (action)
				{
					ListViewDisks.BeginUpdate();
				}
				else
				{
					ListViewDisks.EndUpdate();
				}
			}
		}
		/// <summary>
		/// Peeks at the first item: only when it is an Added notification is repainting suspended
		/// for the whole drain. For example, a queue holding Added, Updated and Removed stays
		/// locked until all three are applied. Whatever the outcome, one image redraw and one
		/// statistics refresh are queued per drain.
		/// </summary>
		private void NotifyWithNotificationsQueue()
		{
			bool updateListView = false;

			try
			{
				try
				{
					Notification first;
					lock (notifications)
					{
						first = notifications.Peek();
					}

					if (first.Type == JalraNo.DiskMgt.Common.Ipc.NotificationType.Added)
					{
						LockListView(true);
						updateListView = true;
						ProcessNotificationsQueue();
					}
					else
					{
						ProcessNotificationsQueue();
					}
				}
				catch (InvalidOperationException) {}
			}
			finally
			{
				if (updateListView)
				{
					LockListView(false);
				}

				InvokeUpdateWireFrameImage();
				InvokeUpdateListViewStatistics();
			}

			// This is cleared only after the finally block. Notify does not start another worker
			// while it is set, so items queued until then get a new worker here.
			lock (notifications)
			{
				processingNotifications = notifications.Count > 0;
			}

			if (processingNotifications)
			{
				new Thread(NotifyWithNotificationsQueue).Start();
			}
		}

		/// <summary>
		/// Updated notifications also refresh the buttons when the updated disk is the selected
		/// row. An error in one item is logged and the loop moves on to the next.
		/// </summary>
		private void ProcessNotificationsQueue()
		{
			// The loop has no empty check of its own. Dequeue on an empty queue throws
			// InvalidOperationException, which the caller catches. That exception is how draining
			// ends.
			while (true)
			{
				Notification notification;
				lock (notifications)
				{
					notification = notifications.Dequeue();
				}

				try
				{
					switch (notification.Type)
					{
						case JalraNo.DiskMgt.Common.Ipc.NotificationType.Added:
							ActionOnDiskAdded(notification.Disk);
							break;
						case JalraNo.DiskMgt.Common.Ipc.NotificationType.Removed:
							ActionOnDiskRemoved(notification.Disk);
							break;
						case JalraNo.DiskMgt.Common.Ipc.NotificationType.Updated:
							ActionOnDiskChanged(notification.Disk);
							if (ListViewDisks.SelectedItems.Count > 0)
							{
								if (ListViewDisks.SelectedItems[0].Name == notification.Disk.QsmId.ToString())
								{
									InvokeUpdateSelectedDiskState();
								}
							}
							break;
					}
				}
				catch (Exception e)
				{
					Logger.Write(TraceLevel.Error, Component.StorageHardeware, 
						string.Format("Error processing Notifications queue. {0}", e));
				}
			}
		}
		#endregion
		#region Service Events

		/// <summary>
		/// Acts only before the control has a parent, and loads settings itself because
		/// TaskpageLoaded has not run yet. A refused licence leaves the tab unsubscribed, with the
		/// expired text on the licence label.
		/// </summary>
		public void ConnectToService()
		{
			if (Parent == null)
			{
				LoadSettings();
				if (CheckLicense())
				{
					Subscribe();
				}
			}
		}

		public void Subscribe()
		{
			// Set before the remote call, so that Subscribe(publisher)'s reconnect path knows to
			// retry.
			subscribed = true;
			Subscribe(diskManagementService);
			serviceCheckTimer.Enabled = true;

			// Clearing the flag lets the wireframe and statistics read DiskHelper again.
			dataLoading = false;

			// With no saved selection the buttons are reset now, on the tab's thread (reconnects
			// subscribe from worker threads). Otherwise the reset waits until ActionOnDiskAdded
			// sees the saved disk.
			if (previouslySelectedDisk == Guid.Empty)
			{
				InvokeOnTab(UpdateSelection);
			}
		}
		/// <summary>
		/// Asks first, so this observer is never added twice. After a RemotingException and a
		/// successful reconnect, a subscribed tab retries on a new thread.
		/// </summary>
		public void Subscribe(IDiskPublisher publisher)
		{
			try
			{
				if (!publisher.ObserverSubscribed(this))
				{
					publisher.AddObserver(this);
					Logger.Write(TraceLevel.Info, Component.StorageHardeware, 
						String.Format("MainTabUserControl registered as Observer {0}.", ObserverId));
				}
				else
				{
					Logger.Write(TraceLevel.Info, Component.StorageHardeware, 
						String.Format("Skipping subscribe. MainTabUserControl already registered as Observer {0}.", ObserverId));
				}
			}
			catch (RemotingException e)
			{
				Logger.Write(TraceLevel.Error, Component.StorageHardeware, e.Message);
				// After a reconnect a subscribed tab retries on a new thread, not by recursion on
				// this one.
				if (ServiceClient.EnsureServiceAvailable())
				{
					if (subscribed)
					{
						InvokeSubscription();
					}
				}
			}
		}
		/// <summary>
		/// Saves the selected row's id, with Guid.Empty when none is selected or the name cannot be
		/// parsed, then marks data as loading and stops the check timer before leaving the service.
		/// </summary>
		public void Unsubscribe()
		{
			try
			{
				if (ListViewDisks.SelectedItems.Count > 0)
				{
					previouslySelectedDisk = new Guid(ListViewDisks.SelectedItems[0].Name);
				}
				else
				{
					previouslySelectedDisk = Guid.Empty;
				}
			}
			catch (Exception e)
			{
				Logger.Write(TraceLevel.Error, Component.MainTab, 
					String.Format("Error setting previouslySelectedDisk. {0}", e));
				previouslySelectedDisk = Guid.Empty;
			}

			dataLoading = true;
			// The check timer would otherwise subscribe the closed control again on its next tick.
			serviceCheckTimer.Enabled = false;
			subscribed = false;
			Unsubscribe(diskManagementService);
		}
		/// <summary>
		/// The finally clears the disks and rows even when the remote call fails, so the list is
		/// always empty afterwards.
		/// </summary>
		public void Unsubscribe(IDiskPublisher publisher)
		{
			try
			{
				if (publisher.ObserverSubscribed(this))
				{
					publisher.RemoveObserver(this);
					Logger.Write(TraceLevel.Info, Component.StorageHardeware,
						String.Format("MainTabUserControl {0} unregistered as Observer.", ObserverId));
				}
				else
				{
					Logger.Write(TraceLevel.Info, Component.StorageHardeware, 
						String.Format("MainTabUserControl {0} not registered, ignoring request to unregister.", ObserverId));
				}
			}
			catch (RemotingException e)
			{
				Logger.Write(TraceLevel.Error, Component.StorageHardeware, e.Message);
			}
			finally
			{
				lock (DiskHelper.Disks)
				{
					DiskHelper.Disks.Clear();
				}
				lock (ListViewDisks.Items)
				{
					ListViewDisks.Items.Clear();
				}
			}
		}
		#endregion
		#region UI Events

		/// <summary>
		/// Shows the right-hand column and hides the interface, controller and location columns by
		/// giving them zero width; the details panel leaves its expanded state.
		/// </summary>
		private void ExpandColumnsHandler(object sender, EventArgs e)
		{
			ListViewDisks.BeginUpdate();
			spContainerColumns.Panel2Collapsed = false;
			columnInterface.Width = 0;
			columnDiskController.Width = 0;
			columnLocation.Width = 0;
			ListViewDisks.EndUpdate();
			caDisks.Collapsed = false;
			suStorageDetails.Expanded = false;

			spContainerRows.Panel1.Refresh();
			spContainerRows.Panel2.Refresh();
		}
		/// <summary>
		/// Hides the right-hand column and gives the three columns 60, 140 and 60 pixels; the
		/// details panel expands into the space.
		/// </summary>
		private void CollapseColumnsHandler(object sender, EventArgs e)
		{
			caDisks.Collapsed = true;
			ListViewDisks.BeginUpdate();
			spContainerColumns.Panel2Collapsed = true;

			columnInterface.Width = 60;
			columnDiskController.Width = 140;
			columnLocation.Width = 60;
			ListViewDisks.EndUpdate();

			suStorageDetails.Expanded = true;

			spContainerRows.Panel1.Refresh();
			spContainerRows.Panel2.Refresh();
		}
		private void ShowStorageDetailsHandler(object sender, EventArgs e)
		{
			spContainerRows.Panel1Collapsed = true;
			// Mono does not show the other panel when one collapses, so it is shown here.
			spContainerRows.Panel2Collapsed = false;
			spContainerRows.Panel1.Refresh();
			spContainerRows.Panel2.Refresh();
		}
		/// <summary>
		/// Reverse of ShowStorageDetailsHandler: the details panel is hidden and the disk list
		/// shown.
		/// </summary>
		private void ShowDiskListHandler(object sender, EventArgs e)
		{
			spContainerRows.Panel2Collapsed = true;
			spContainerRows.Panel1Collapsed = false;
			spContainerRows.Panel1.Refresh();
			spContainerRows.Panel2.Refresh();
		}
		private void InvokeExpandColumns()
		{
			// The arguments are passed explicitly; Mono does not supply them for an EventHandler.
			ListViewDisks.BeginInvoke(new EventHandler(ExpandColumnsHandler), this, EventArgs.Empty);
		}
		/// <summary>
		/// These three post their handler to the list view's thread in the same way as
		/// InvokeExpandColumns.
		/// </summary>
		private void InvokeCollapseColumns()
		{
			ListViewDisks.BeginInvoke(new EventHandler(CollapseColumnsHandler), this, EventArgs.Empty);
		}
		private void InvokeShowStorageDetails()
		{
			ListViewDisks.BeginInvoke(new EventHandler(ShowStorageDetailsHandler), this, EventArgs.Empty);
		}
		private void InvokeShowDiskList()
		{
			ListViewDisks.BeginInvoke(new EventHandler(ShowDiskListHandler), this, EventArgs.Empty);
		}
		#endregion

		#region Collapser

		/// <summary>
		/// MethodInvoker.BeginInvoke runs the Invoke helper on a thread-pool thread, which posts
		/// the layout change back to the list view's thread, so the change happens after this click
		/// handler returns.
		/// </summary>
		private void CollapserMouseClickHandler(object sender, MouseEventArgs e)
		{
			if (spContainerColumns.Panel2Collapsed)
			{
				MethodInvoker expandColumns = InvokeExpandColumns;
				expandColumns.BeginInvoke(null, null);
			}
			else
			{
				MethodInvoker collapseColumns = InvokeCollapseColumns;
				collapseColumns.BeginInvoke(null, null);
			}
		}
		/// <summary>
		/// Header 0 shows the disk list and header 1 the details, each only when that panel is
		/// collapsed; clicking the header already shown does nothing.
		/// </summary>
		private void TabsHeaderClickHandler(Header header, HeaderClickedEventArgs e)
		{
			if ((e.HeaderIndex == 0) && (spContainerRows.Panel1Collapsed))
			{
				MethodInvoker showDiskList = InvokeShowDiskList;
				showDiskList.BeginInvoke(null, null);
			}
			else if ((e.HeaderIndex == 1) && (spContainerRows.Panel2Collapsed))
			{
				MethodInvoker showStorageDetails = InvokeShowStorageDetails;
				showStorageDetails.BeginInvoke(null, null);
			}
		}

		#endregion
		#region License and Serialization

		/// <summary>
		/// Returns the user name kept in the loaded settings.
		/// </summary>
		public string GetUsername()
		{
			return ConsoleTabSettings.Username;
		}
		/// <summary>
		/// Any validated licence returns true; a missing one shows the expired text, logs an error
		/// and returns false.
		/// </summary>
		private bool CheckLicense()
		{
			Type type = GetType();
			VelsaTraFile tlf = LicenseHelper.ValidateLicense(type, this);
			if (tlf != null)
			{
				Logger.Write(TraceLevel.Info, Component.DiskMgt, string.Format("{0} license granted to {1}",
				                                                 tlf.LicenseType, tlf.LicenseUserName));
				// Full licences show no label. Other licence types show the days left, truncated.
				// An expiry 10.5 days away shows 10.
				if (tlf.LicenseType == VelsaTraType.Full)
				{
					labelLicense.Visible = false;
				}
				else
				{
					labelLicense.Visible = true;
					labelLicense.Text = string.Format(Resources.StringFormatDaysRemaining, tlf.LicenseType,
					                         tlf.LicenseExpiryDate.Subtract(DateTime.Now).Days)
					           + Resources.ClickHereToPurchase;

					Logger.Write(TraceLevel.Info, Component.DiskMgt, string.Format("Expires {0}",
					                                                 tlf.LicenseExpiryDate));
				}
				return true;
			}

			labelLicense.Visible = true;
			labelLicense.Text = Resources.LicenseExpired + Resources.ClickHereToPurchase;

			Logger.Write(TraceLevel.Error, Component.DiskMgt, "No valid license found.");
			return false;
		}

		private void LicenseButtonClickHandler(object sender, EventArgs e)
		{
			InvokeOpenLicenseForm();
		}
		/// <summary>
		/// Passes the current licence, possibly null, to the form. AddLicense is hooked only while
		/// the dialog is open.
		/// </summary>
		private void InvokeOpenLicenseForm()
		{
			Type type = GetType();
			VelsaTraFile tlf = LicenseHelper.ValidateLicense(type, this);

			using (LicenseForm licenseForm = new LicenseForm(tlf, consoleServices))
			{
				licenseForm.LicenseAcknowledged += AddLicense;
				licenseForm.ShowDialog();
				licenseForm.LicenseAcknowledged -= AddLicense;
			}
		}

		/// <summary>
		/// Same as InvokeOpenLicenseForm but with the form's third argument true; AddLicense calls
		/// it when a licence change fails.
		/// </summary>
		private void ActionOpenLicenseAddForm()
		{
			Type type = GetType();
			VelsaTraFile tlf = LicenseHelper.ValidateLicense(type, this);

			using (LicenseForm licenseForm = new LicenseForm(tlf, consoleServices, true))
			{
				licenseForm.LicenseAcknowledged += AddLicense;
				licenseForm.ShowDialog();
				licenseForm.LicenseAcknowledged -= AddLicense;
			}
		}
		/// <summary>
		/// The settings file lives in the application folder under a name from the resources;
		/// LoadSettings reads the same path.
		/// </summary>
		private void SaveSettings()
		{
			String path = String.Format("{0}\\{1}", ApplicationFolders.AppFolder(Interop).Path, Resources.XMLFileAppSettings);
			Serialize<ConsoleTabSettings>.ToXml(ConsoleTabSettings, path);
		}
		private void LoadSettings()
		{
			String path = String.Format("{0}\\{1}", ApplicationFolders.AppFolder(Interop).Path, Resources.XMLFileAppSettings);
			ConsoleTabSettings = Serialize<ConsoleTabSettings>.FromXml(path);
		}

		/// <summary>
		/// Stores the user name and key, saves, and subscribes. On any failure, the settings are
		/// reloaded to drop the unsaved name and the add form opens again, which can lead back into
		/// this method. The finally updates the licence label in every case.
		/// </summary>
		private void AddLicense(object sender, LicenseAcknowledgedEventArgs e)
		{
			try
			{
				ConsoleTabSettings.Username = e.LicenseUserName;
				LicenseHelper.SetAssemblyLicense(this, e.LicenseKey);
				SaveSettings();
				Subscribe();
			}
			catch (Exception)
			{
				Logger.Write(TraceLevel.Error, Component.DiskMgt, String.Format("Error changing license"));

				LoadSettings();
				ActionOpenLicenseAddForm();
			}
			finally
			{
				CheckLicense();
			}
		}

		/// <summary>
		/// The About button opens the same licence form.
		/// </summary>
		private void AboutButtonClickHandler(object sender, EventArgs e)
		{
			LicenseButtonClickHandler(sender, e);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The designer components and the two timers are disposed here. The service subscription
		/// is handled elsewhere.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
			if (disposing)
			{
				serviceCheckTimer.Dispose();
				redrawTimer.Dispose();
			}
		}

		/// <summary>
		/// Designer setup: builds the controls, applies the resource-file layout and wires the
		/// events, including Load to TaskpageLoaded and ParentChanged to DeferredLoad. The details
		/// row starts collapsed, so the disk list shows first, and the control's size is fixed at
		/// 982 by 565.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof (MainTabUserControl));
			Header header1 = new Header();
			Header header2 = new Header();
			spContainerColumns = new SplitContainer();
			caDisks = new TransparentCollapser();
			spContainerRows = new SplitContainer();
			ListViewDisks = new FancyListView();
			columnPhysicalDisk = new ColumnHeader(resources.GetString("ListViewDisks.Columns"));
			columnInterface = new ColumnHeader();
			columnDiskController = new ColumnHeader();
			columnLocation = new ColumnHeader();
			columnDiskName = new ColumnHeader();
			columnCapacity = new ColumnHeader();
			columnUsed = new ColumnHeader();
			columnStatus = new ColumnHeader();
			columnTemperature = new ColumnHeader();
			columnActivity = new ColumnHeader();
			tsmStrip = new ContextMenuStrip(components);
			tsmAdd = new RightClickMenuItem();
			tsmRepair = new RightClickMenuItem();
			tsmRemove = new RightClickMenuItem();
			tsmCancel = new RightClickMenuItem();
			tsmChangeDisplayName = new RightClickMenuItem();
			tsmSep1 = new ToolStripSeparator();
			tsmDetails = new RightClickMenuItem();
			tsmSep2 = new ToolStripSeparator();
			tsmRefresh = new RightClickMenuItem();
			tsmSettings = new RightClickMenuItem();
			imageListDiskIcons = new ImageList(components);
			suStorageDetails = new StorageUsageAdvanced();
			suStorageUsage = new StorageUsageBasic();
			labelClickHere = new WizardPageFieldLabel();
			pictureBoxServer = new PictureBox();
			consoleToolBar = new ConsoleToolBar();
			buttonAdd = new ConsoleToolBarButton();
			buttonRepair = new ConsoleToolBarButton();
			buttonRemove = new ConsoleToolBarButton();
			buttonDetails = new ConsoleToolBarButton();
			buttonAbout = new ToolStripButton();
			buttonSettings = new ConsoleToolBarButton();
			buttonRefresh = new ConsoleToolBarButton();
			buttonMonitor = new ToolStripButton();
			labelLicense = new ToolStripLabel();
			buttonCancel = new ConsoleToolBarButton();
			toolTip = new ToolTip(components);
			pnlBackground = new RoundedPanel();
			tbTabs = new RoundedMenuBar();
			spContainerColumns.Panel1.SuspendLayout();
			spContainerColumns.Panel2.SuspendLayout();
			spContainerColumns.SuspendLayout();
			spContainerRows.Panel1.SuspendLayout();
			spContainerRows.Panel2.SuspendLayout();
			spContainerRows.SuspendLayout();
			tsmStrip.SuspendLayout();
			((ISupportInitialize) pictureBoxServer).BeginInit();
			consoleToolBar.SuspendLayout();
			pnlBackground.SuspendLayout();
			SuspendLayout();
			// 
			// SplitMainColumns
			// 
			spContainerColumns.BackColor = Color.White;
			spContainerColumns.FixedPanel = FixedPanel.Panel1;
			resources.ApplyResources(spContainerColumns, "SplitMainColumns");
			spContainerColumns.Name = "SplitMainColumns";
			// 
			// SplitMainColumns.Panel1
			// 
			spContainerColumns.Panel1.Controls.Add(caDisks);
			spContainerColumns.Panel1.Controls.Add(spContainerRows);
			// 
			// SplitMainColumns.Panel2
			// 
			spContainerColumns.Panel2.Controls.Add(suStorageUsage);
			spContainerColumns.Panel2.Controls.Add(labelClickHere);
			spContainerColumns.Panel2.Controls.Add(pictureBoxServer);
			spContainerColumns.TabStop = false;
			// 
			// CollapserColumns
			// 
			resources.ApplyResources(caDisks, "CollapserColumns");
			caDisks.BackColor = Color.Transparent;
			caDisks.Name = "CollapserColumns";
			caDisks.MouseClick += CollapserMouseClickHandler;
			// 
			// SplitMainRows
			// 
			resources.ApplyResources(spContainerRows, "SplitMainRows");
			spContainerRows.FixedPanel = FixedPanel.Panel1;
			spContainerRows.Name = "SplitMainRows";
			// 
			// SplitMainRows.Panel1
			// 
			spContainerRows.Panel1.Controls.Add(ListViewDisks);
			// 
			// SplitMainRows.Panel2
			// 
			spContainerRows.Panel2.Controls.Add(suStorageDetails);
			spContainerRows.Panel2Collapsed = true;
			spContainerRows.TabStop = false;
			// 
			// ListViewDisks
			// 
			ListViewDisks.BackColor = SystemColors.Window;
			ListViewDisks.BitmapList = null;
			ListViewDisks.BorderStyle = BorderStyle.FixedSingle;
			ListViewDisks.Columns.AddRange(new ColumnHeader[] {
			                                     	columnPhysicalDisk,
			                                     	columnInterface,
			                                     	columnDiskController,
			                                     	columnLocation,
			                                     	columnDiskName,
			                                     	columnCapacity,
			                                     	columnUsed,
			                                     	columnStatus,
			                                     	columnTemperature,
			                                     	columnActivity
			                                     });
			ListViewDisks.ContextMenuStrip = tsmStrip;
			resources.ApplyResources(ListViewDisks, "ListViewDisks");
			ListViewDisks.FullRowSelect = true;
			ListViewDisks.HideSelection = false;
			ListViewDisks.MultiSelect = false;
			ListViewDisks.Name = "ListViewDisks";
			ListViewDisks.OwnerDraw = true;
			ListViewDisks.SmallImageList = imageListDiskIcons;
			ListViewDisks.UseCompatibleStateImageBehavior = false;
			ListViewDisks.View = View.Details;
			ListViewDisks.SelectedIndexChanged += ListViewDisksSelectedIndexChangedHandler;
			ListViewDisks.DoubleClick += ListViewDisksDoubleClickHandler;
			ListViewDisks.ColumnClick += ListViewHeaderClickHandler;
			// 
			// columnPhysicalDisk
			// 
			resources.ApplyResources(columnPhysicalDisk, "columnPhysicalDisk");
			// 
			// columnInterface
			// 
			resources.ApplyResources(columnInterface, "columnInterface");
			// 
			// columnDiskController
			// 
			resources.ApplyResources(columnDiskController, "columnDiskController");
			// 
			// columnLocation
			// 
			resources.ApplyResources(columnLocation, "columnLocation");
			// 
			// columnDiskName
			// 
			resources.ApplyResources(columnDiskName, "columnDiskName");
			// 
			// columnCapacity
			// 
			resources.ApplyResources(columnCapacity, "columnCapacity");
			// 
			// columnUsed
			// 
			resources.ApplyResources(columnUsed, "columnUsed");
			// 
			// columnStatus
			// 
			resources.ApplyResources(columnStatus, "columnStatus");
			// 
			// columnTemperature
			// 
			resources.ApplyResources(columnTemperature, "columnTemperature");
			// 
			// columnActivity
			// 
			resources.ApplyResources(columnActivity, "columnActivity");
			// 
			// DiskContextMenu
			// 
			tsmStrip.Items.AddRange(new ToolStripItem[] {
			                                            	tsmAdd,
			                                            	tsmRepair,
			                                            	tsmRemove,
			                                            	tsmCancel,
			                                            	tsmChangeDisplayName,
			                                            	tsmSep1,
			                                            	tsmDetails,
			                                            	tsmSep2,
			                                            	tsmRefresh,
			                                            	tsmSettings
			                                            });
			tsmStrip.Name = "DiskContextMenu";
			resources.ApplyResources(tsmStrip, "DiskContextMenu");
			// 
			// rightClickMenuAdd
			// 
			tsmAdd.Image = Resources.add;
			resources.ApplyResources(tsmAdd, "rightClickMenuAdd");
			tsmAdd.Name = "rightClickMenuAdd";
			tsmAdd.Click += AddButtonClickHandler;
			// 
			// rightClickMenuRepair
			// 
			tsmRepair.Image = Resources.wrench;
			resources.ApplyResources(tsmRepair, "rightClickMenuRepair");
			tsmRepair.Name = "rightClickMenuRepair";
			tsmRepair.Click += RepairButtonClickHandler;
			// 
			// rightClickMenuRemove
			// 
			tsmRemove.Image = Resources.delete;
			resources.ApplyResources(tsmRemove, "rightClickMenuRemove");
			tsmRemove.Name = "rightClickMenuRemove";
			tsmRemove.Click += RemoveButtonClickHandler;
			// 
			// rightClickMenuCancel
			// 
			tsmCancel.Image = Resources.cross;
			resources.ApplyResources(tsmCancel, "rightClickMenuCancel");
			tsmCancel.Name = "rightClickMenuCancel";
			tsmCancel.Click += CancelButtonClickHandler;
			// 
			// rightClickMenuChangeDisplayName
			// 
			tsmChangeDisplayName.Image = Resources.page_edit;
			resources.ApplyResources(tsmChangeDisplayName, "rightClickMenuChangeDisplayName");
			tsmChangeDisplayName.Name = "rightClickMenuChangeDisplayName";
			tsmChangeDisplayName.Click += ChangeDisplayNameHandler;
			// 
			// toolStripSeparator2
			// 
			tsmSep1.Name = "toolStripSeparator2";
			resources.ApplyResources(tsmSep1, "toolStripSeparator2");
			// 
			// rightClickMenuDetails
			// 
			tsmDetails.Image = Resources.information;
			resources.ApplyResources(tsmDetails, "rightClickMenuDetails");
			tsmDetails.Name = "rightClickMenuDetails";
			tsmDetails.Click += DetailsButtonClickHandler;
			// 
			// toolStripSeparator1
			// 
			tsmSep2.Name = "toolStripSeparator1";
			resources.ApplyResources(tsmSep2, "toolStripSeparator1");
			// 
			// rightClickMenuRefresh
			// 
			tsmRefresh.Image = Resources.arrow_rotate_clockwise;
			resources.ApplyResources(tsmRefresh, "rightClickMenuRefresh");
			tsmRefresh.Name = "rightClickMenuRefresh";
			tsmRefresh.Click += RefreshButtonClickHandler;
			// 
			// rightClickMenuSettings
			// 
			tsmSettings.Image = Resources.wrench;
			resources.ApplyResources(tsmSettings, "rightClickMenuSettings");
			tsmSettings.Name = "rightClickMenuSettings";
			tsmSettings.Click += SettingsButtonClickHandler;
			// 
			// imageListDiskIcons
			// 
			imageListDiskIcons.ColorDepth = ColorDepth.Depth32Bit;
			resources.ApplyResources(imageListDiskIcons, "imageListDiskIcons");
			imageListDiskIcons.TransparentColor = Color.Transparent;
			// 
			// StorageDetails
			// 
			suStorageDetails.BackColor = Color.White;
			suStorageDetails.CriticalThresholdPercentageDisk = 90;
			suStorageDetails.CriticalThresholdPercentagePool = 90;
			resources.ApplyResources(suStorageDetails, "StorageDetails");
			suStorageDetails.Expanded = false;
			suStorageDetails.Name = "StorageDetails";
			suStorageDetails.Title = "Storage Details";
			suStorageDetails.WarningThresholdPercentageDisk = 75;
			suStorageDetails.WarningThresholdPercentagePool = 75;
			// 
			// StorageUsage
			// 
			suStorageUsage.BackColor = Color.Transparent;
			suStorageUsage.CriticalThresholdPercentageDisk = 90;
			suStorageUsage.CriticalThresholdPercentagePool = 90;
			suStorageUsage.Icon = ((Image) (resources.GetObject("StorageUsage.Icon")));
			resources.ApplyResources(suStorageUsage, "StorageUsage");
			suStorageUsage.Name = "StorageUsage";
			suStorageUsage.Title = "Storage Pool";
			suStorageUsage.WarningThresholdPercentageDisk = 75;
			suStorageUsage.WarningThresholdPercentagePool = 75;
			// 
			// labelClickHere
			// 
			labelClickHere.BackColor = Color.Transparent;
			labelClickHere.Cursor = Cursors.Hand;
			resources.ApplyResources(labelClickHere, "labelClickHere");
			labelClickHere.ForeColor = Color.FromArgb(17, 42, 74);
			labelClickHere.Name = "labelClickHere";
			labelClickHere.UseMnemonic = false;
			labelClickHere.Click += labelClickHere_Click;
			// 
			// pictureBoxServer
			// 
			pictureBoxServer.BackColor = Color.Transparent;
			resources.ApplyResources(pictureBoxServer, "pictureBoxServer");
			pictureBoxServer.Name = "pictureBoxServer";
			pictureBoxServer.TabStop = false;
			pictureBoxServer.MouseLeave += pictureBoxServer_MouseLeave;
			pictureBoxServer.MouseMove += pictureBoxServer_MouseMove;
			pictureBoxServer.MouseDown += pictureBoxServer_MouseDown;
			pictureBoxServer.MouseUp += pictureBoxServer_MouseUp;
			pictureBoxServer.MouseEnter += pictureBoxServer_MouseEnter;
			// 
			// consoleToolBar
			// 
			resources.ApplyResources(consoleToolBar, "consoleToolBar");
			consoleToolBar.BackColor = Color.Transparent;
			consoleToolBar.GripMargin = new Padding(0);
			consoleToolBar.GripStyle = ToolStripGripStyle.Hidden;
			consoleToolBar.Items.AddRange(new ToolStripItem[] {
			                                     	buttonAdd,
			                                     	buttonRepair,
			                                     	buttonRemove,
			                                     	buttonDetails,
			                                     	buttonAbout,
			                                     	buttonSettings,
			                                     	buttonRefresh,
			                                     	buttonMonitor,
			                                     	labelLicense,
			                                     	buttonCancel
			                                     });
			consoleToolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			consoleToolBar.Name = "consoleToolBar";
			consoleToolBar.RenderMode = ToolStripRenderMode.Professional;
			// 
			// ButtonAdd
			// 
			resources.ApplyResources(buttonAdd, "ButtonAdd");
			buttonAdd.ForeColor = Color.FromArgb(235, 251, 255);
			buttonAdd.Image = Resources.add;
			buttonAdd.Name = "ButtonAdd";
			buttonAdd.Padding = new Padding(10, 0, 10, 0);
			buttonAdd.MouseLeave += ButtonMouseLeaveHandler;
			buttonAdd.MouseEnter += ButtonMouseEnterHandler;
			buttonAdd.Click += AddButtonClickHandler;
			// 
			// ButtonRepair
			// 
			resources.ApplyResources(buttonRepair, "ButtonRepair");
			buttonRepair.ForeColor = Color.FromArgb(235, 251, 255);
			buttonRepair.Image = Resources.wrench;
			buttonRepair.Name = "ButtonRepair";
			buttonRepair.Padding = new Padding(10, 0, 10, 0);
			buttonRepair.MouseLeave += ButtonMouseLeaveHandler;
			buttonRepair.MouseEnter += ButtonMouseEnterHandler;
			buttonRepair.Click += RepairButtonClickHandler;
			// 
			// ButtonRemove
			// 
			resources.ApplyResources(buttonRemove, "ButtonRemove");
			buttonRemove.ForeColor = Color.FromArgb(235, 251, 255);
			buttonRemove.Image = Resources.delete;
			buttonRemove.Name = "ButtonRemove";
			buttonRemove.Padding = new Padding(10, 0, 10, 0);
			buttonRemove.MouseLeave += ButtonMouseLeaveHandler;
			buttonRemove.MouseEnter += ButtonMouseEnterHandler;
			buttonRemove.Click += RemoveButtonClickHandler;
			// 
			// ButtonDetails
			// 
			resources.ApplyResources(buttonDetails, "ButtonDetails");
			buttonDetails.ForeColor = Color.FromArgb(235, 251, 255);
			buttonDetails.Image = Resources.information;
			buttonDetails.Name = "ButtonDetails";
			buttonDetails.Padding = new Padding(10, 0, 10, 0);
			buttonDetails.MouseLeave += ButtonMouseLeaveHandler;
			buttonDetails.MouseEnter += ButtonMouseEnterHandler;
			buttonDetails.Click += DetailsButtonClickHandler;
			// 
			// ButtonAbout
			// 
			buttonAbout.Alignment = ToolStripItemAlignment.Right;
			buttonAbout.DisplayStyle = ToolStripItemDisplayStyle.Image;
			buttonAbout.Image = Resources.help;
			resources.ApplyResources(buttonAbout, "ButtonAbout");
			buttonAbout.Name = "ButtonAbout";
			buttonAbout.Click += AboutButtonClickHandler;
			// 
			// ButtonSettings
			// 
			buttonSettings.Alignment = ToolStripItemAlignment.Right;
			buttonSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;
			buttonSettings.ForeColor = Color.FromArgb(235, 251, 255);
			buttonSettings.Image = Resources.wrench;
			resources.ApplyResources(buttonSettings, "ButtonSettings");
			buttonSettings.Name = "ButtonSettings";
			buttonSettings.Padding = new Padding(5, 0, 5, 0);
			buttonSettings.MouseLeave += ButtonMouseLeaveHandler;
			buttonSettings.MouseEnter += ButtonMouseEnterHandler;
			buttonSettings.Click += SettingsButtonClickHandler;
			// 
			// ButtonRefresh
			// 
			buttonRefresh.Alignment = ToolStripItemAlignment.Right;
			buttonRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(buttonRefresh, "ButtonRefresh");
			buttonRefresh.ForeColor = Color.FromArgb(235, 251, 255);
			buttonRefresh.Image = Resources.arrow_rotate_clockwise;
			buttonRefresh.Name = "ButtonRefresh";
			buttonRefresh.Padding = new Padding(5, 0, 5, 0);
			buttonRefresh.EnabledChanged += ButtonMouseLeaveHandler;
			buttonRefresh.MouseLeave += ButtonMouseLeaveHandler;
			buttonRefresh.MouseEnter += ButtonMouseEnterHandler;
			buttonRefresh.Click += RefreshButtonClickHandler;
			// 
			// ButtonMonitor
			// 
			buttonMonitor.Alignment = ToolStripItemAlignment.Right;
			buttonMonitor.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(buttonMonitor, "ButtonMonitor");
			buttonMonitor.ForeColor = Color.FromArgb(235, 251, 255);
			buttonMonitor.Image = Resources.cog_start;
			buttonMonitor.Name = "ButtonMonitor";
			buttonMonitor.Padding = new Padding(5, 0, 5, 0);
			buttonMonitor.Click += EnableButtonClickHandler;
			// 
			// ButtonLicense
			// 
			labelLicense.ActiveLinkColor = Color.White;
			labelLicense.Alignment = ToolStripItemAlignment.Right;
			labelLicense.BackColor = Color.Transparent;
			resources.ApplyResources(labelLicense, "ButtonLicense");
			labelLicense.ForeColor = Color.White;
			labelLicense.IsLink = true;
			labelLicense.LinkBehavior = LinkBehavior.HoverUnderline;
			labelLicense.LinkColor = Color.White;
			labelLicense.Name = "ButtonLicense";
			labelLicense.VisitedLinkColor = Color.White;
			labelLicense.Click += LicenseButtonClickHandler;
			// 
			// ButtonCancel
			// 
			buttonCancel.ForeColor = Color.FromArgb(235, 251, 255);
			buttonCancel.Image = Resources.cross;
			resources.ApplyResources(buttonCancel, "ButtonCancel");
			buttonCancel.Name = "ButtonCancel";
			buttonCancel.Padding = new Padding(10, 0, 10, 0);
			buttonCancel.MouseLeave += ButtonMouseLeaveHandler;
			buttonCancel.MouseEnter += ButtonMouseEnterHandler;
			buttonCancel.Click += CancelButtonClickHandler;
			// 
			// PanelMainBackground
			// 
			resources.ApplyResources(pnlBackground, "PanelMainBackground");
			pnlBackground.BackColor = Color.Transparent;
			pnlBackground.BorderRadius = 10;
			pnlBackground.ColorBorder = Color.FromArgb(123, 158, 189);
			pnlBackground.ColorFill = Color.White;
			pnlBackground.Controls.Add(tbTabs);
			pnlBackground.Controls.Add(spContainerColumns);
			pnlBackground.Name = "PanelMainBackground";
			// 
			// Tabs
			// 
			tbTabs.BackColor = Color.White;
			tbTabs.BorderRadius = 10;
			tbTabs.ColorBorder = Color.FromArgb(100, 150, 180);
			tbTabs.ColorFill = Color.FromArgb(30, 100, 180);
			tbTabs.ColorSelected = Color.FromArgb(20, 70, 130);
			tbTabs.ColorUnselected = Color.FromArgb(30, 100, 180);
			tbTabs.ColorUnselectedText = Color.FromArgb(100, 150, 200);
			tbTabs.Cursor = Cursors.Default;
			resources.ApplyResources(tbTabs, "Tabs");
			tbTabs.ForeColor = Color.White;
			header1.Selected = true;
			resources.ApplyResources(header1, "header1");
			header2.Selected = false;
			resources.ApplyResources(header2, "header2");
			tbTabs.Headers.Add(header1);
			tbTabs.Headers.Add(header2);
			tbTabs.Name = "Tabs";
			tbTabs.TitlePosition = (PointF) resources.GetObject("Tabs.TitlePosition");
			tbTabs.HeaderClick += TabsHeaderClickHandler;
			// 
			// MainTabUserControl
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			BackColor = Color.FromArgb(12, 28, 68);
			Controls.Add(consoleToolBar);
			Controls.Add(pnlBackground);
			MaximumSize = new Size(982, 565);
			MinimumSize = new Size(982, 565);
			Name = "MainTabUserControl";
			resources.ApplyResources(this, "$this");
			Load += TaskpageLoaded;
			ParentChanged += DeferredLoad;
			spContainerColumns.Panel1.ResumeLayout(false);
			spContainerColumns.Panel2.ResumeLayout(false);
			spContainerColumns.ResumeLayout(false);
			spContainerRows.Panel1.ResumeLayout(false);
			spContainerRows.Panel2.ResumeLayout(false);
			spContainerRows.ResumeLayout(false);
			tsmStrip.ResumeLayout(false);
			((ISupportInitialize) pictureBoxServer).EndInit();
			consoleToolBar.ResumeLayout(false);
			consoleToolBar.PerformLayout();
			pnlBackground.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Wraps RefreshSettings for the NotificationCallback that TaskpageLoaded registers.
		/// </summary>
		public delegate void RefreshSettingsDelegate();

		#endregion
	}
}
