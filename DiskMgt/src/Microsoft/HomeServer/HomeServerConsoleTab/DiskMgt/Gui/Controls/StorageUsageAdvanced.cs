/*
 * Shows storage statistics for one disk or for a set of disks. Assigning Disks stores a copy of
 * the list and calls ShowDisks. ShowDisks totals capacity, used, Vss and backups, merges the
 * volume history, fills the figure list and renders the pie and history images. SelectableDisks
 * rebuilds the chooser, whose items stay in step with selectableIds, with entry 0 as the pool. The
 * updatingChooser flag tells code-driven selection apart from a user's choice, so only a user's
 * choice raises DiskSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.HomeServer.Controls.QSM;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Helper;
using Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Properties;
using JalraNo.DiskMgt.Common;
using JalraNo.DiskMgt.Common.Helper;
using JalraNo.DiskMgt.Common.Interface;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// The "Storage Details" view. One disk shows that disk; several show the storage pool, where
    /// only StoragePool and Secondary disks are summed (as in StorageUsageBasic). It shows a pie of
    /// data, shadow copies, backups and free space, the volume usage history and the figures, and
    /// a chooser over the selectable disks whose choice is raised as DiskSelected (Guid.Empty for
    /// the pool). Built in code, so it needs no resource file.
    /// </summary>
    public class StorageUsageAdvanced : UserControl, IStorageUsage
    {
        private readonly DesignerLineBox lineBoxTitle;
        private readonly ComboBox comboBoxDisks;
        private readonly PictureBox pictureBoxPie;
        private readonly PictureBox pictureBoxHistory;
        private readonly ListView listViewFigures;
        private readonly Label labelNoData;

        /// <summary>
        /// The disks currently shown. Each Disks assignment replaces the whole list; it is never
        /// changed in place.
        /// </summary>
        private List<IDisk> shownDisks = new List<IDisk>();
        /// <summary>
        /// Runs parallel to comboBoxDisks.Items, so index i in one is the same entry in the other.
        /// Index 0 is always the pool, with Guid.Empty.
        /// </summary>
        private List<Guid> selectableIds = new List<Guid>();
        private bool expanded;
        /// <summary>
        /// True while code changes the chooser, so the SelectedIndexChanged events from those
        /// changes do not raise DiskSelected.
        /// </summary>
        private bool updatingChooser;

        public event StatisticDataEventHandler DiskSelected;

        public StorageUsageAdvanced()
        {
            lineBoxTitle = new DesignerLineBox();
            comboBoxDisks = new ComboBox();
            pictureBoxPie = new PictureBox();
            pictureBoxHistory = new PictureBox();
            listViewFigures = new ListView();
            labelNoData = new Label();
            SuspendLayout();

            lineBoxTitle.AutoEllipsis = true;
            lineBoxTitle.LineMargin = 5;
            lineBoxTitle.TitleColor = Color.FromArgb(17, 42, 74);

            comboBoxDisks.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDisks.SelectedIndexChanged += DiskChosenHandler;

            pictureBoxPie.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBoxHistory.SizeMode = PictureBoxSizeMode.CenterImage;

            listViewFigures.View = View.Details;
            listViewFigures.HeaderStyle = ColumnHeaderStyle.None;
            listViewFigures.BorderStyle = BorderStyle.None;
            listViewFigures.FullRowSelect = true;
            // Two unnamed columns hold each figure's label and its value; the header row is
            // hidden.
            listViewFigures.Columns.Add(string.Empty, 120);
            listViewFigures.Columns.Add(string.Empty, 160);

            labelNoData.AutoSize = true;
            labelNoData.ForeColor = Color.Gray;
            labelNoData.Text = Resources.NoData;

            Controls.Add(lineBoxTitle);
            Controls.Add(comboBoxDisks);
            Controls.Add(pictureBoxPie);
            Controls.Add(listViewFigures);
            Controls.Add(labelNoData);
            Controls.Add(pictureBoxHistory);
            BackColor = Color.White;
            Size = new Size(500, 420);
            ResumeLayout(false);
            // Sets the initial bounds, because the child controls were created without any.
            LayoutView();
        }

        #region IStorageUsage

        public string Title
        {
            get { return lineBoxTitle.Title; }
            set { lineBoxTitle.Title = value; }
        }

        /// <summary>
        /// The pool thresholds apply when several disks, or none, are shown; the disk thresholds
        /// apply only when exactly one is.
        /// </summary>
        public int WarningThresholdPercentagePool { get; set; }

        public int CriticalThresholdPercentagePool { get; set; }

        public int WarningThresholdPercentageDisk { get; set; }

        public int CriticalThresholdPercentageDisk { get; set; }

        /// <summary>
        /// Write-only. One disk shows that disk, several show the pool.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<IDisk> Disks
        {
            set
            {
                // Locks the caller's list while copying it, so the copy is consistent with respect
                // to other code that locks the same list. Later changes to the caller's list do
                // not reach the view.
                lock (value)
                {
                    shownDisks = new List<IDisk>(value);
                }

                // Keeps the chooser in step with what is shown: one disk selects its own entry,
                // and anything else selects the pool. An id missing from selectableIds falls back
                // to entry 0. No DiskSelected event is raised.
                SelectInChooser(shownDisks.Count == 1 ? shownDisks[0].QsmId : Guid.Empty);
                ShowDisks();
            }
        }

        #endregion

        /// <summary>
        /// Write-only. The disks offered by the chooser, after the pool entry.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<IDisk> SelectableDisks
        {
            set
            {
                List<IDisk> disks;
                lock (value)
                {
                    disks = new List<IDisk>(value);
                }

                // The current choice is read before the items are cleared and restored by id
                // afterwards. A disk that is still offered therefore stays selected even if its
                // position changed, and a disk no longer offered gives way to the pool.
                Guid selected = SelectedId;
                // Clearing the items can reset the selection and raise SelectedIndexChanged; the
                // flag keeps that from being reported as a user's choice.
                updatingChooser = true;
                comboBoxDisks.Items.Clear();
                selectableIds = new List<Guid>();
                comboBoxDisks.Items.Add(Resources.StoragePool);
                selectableIds.Add(Guid.Empty);
                foreach (IDisk disk in disks)
                {
                    comboBoxDisks.Items.Add(disk.NameDisplay.Trim());
                    selectableIds.Add(disk.QsmId);
                }

                updatingChooser = false;
                SelectInChooser(selected);
            }
        }

        /// <summary>
        /// True gives the wide layout (used when the wireframe column is collapsed): the history
        /// sits beside the figures instead of below them.
        /// </summary>
        [DefaultValue(false)]
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                // Lays out the controls before redrawing, because the pie and history images are
                // rendered at the picture boxes' current sizes.
                expanded = value;
                LayoutView();
                ShowDisks();
            }
        }

        private Guid SelectedId
        {
            get
            {
                int index = comboBoxDisks.SelectedIndex;
                // Both entry 0 (the pool) and no selection (-1) give Guid.Empty.
                return index > 0 && index < selectableIds.Count ? selectableIds[index] : Guid.Empty;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutView();
        }

        private void SelectInChooser(Guid id)
        {
            updatingChooser = true;
            int index = selectableIds.IndexOf(id);
            // Falls back to the pool entry when the id is not offered, or to no selection when the
            // chooser is empty.
            comboBoxDisks.SelectedIndex = index >= 0 ? index : (comboBoxDisks.Items.Count > 0 ? 0 : -1);
            updatingChooser = false;
        }

        private void DiskChosenHandler(object sender, EventArgs e)
        {
            // Only changes made by the user reach subscribers; selections made through
            // SelectInChooser or SelectableDisks raise nothing.
            if (!updatingChooser && DiskSelected != null)
            {
                DiskSelected(this, new StatisticDataEventArgs(SelectedId));
            }
        }

        private void LayoutView()
        {
            // Sizes below 300 are treated as 300, so bounds stay positive in a small control,
            // although the children then extend past the visible area.
            int width = Math.Max(ClientSize.Width, 300);
            int height = Math.Max(ClientSize.Height, 300);
            lineBoxTitle.SetBounds(10, 5, width - 20, 20);
            comboBoxDisks.SetBounds(10, 30, Math.Min(250, width - 20), 21);
            pictureBoxPie.SetBounds(10, 60, 180, 180);
            if (expanded)
            {
                // In the expanded layout the figures sit in a 290-pixel column beside the pie,
                // with the history to their right at least 100 pixels wide. Both fill the height
                // below the chooser.
                listViewFigures.SetBounds(200, 60, 290, height - 70);
                pictureBoxHistory.SetBounds(500, 60, Math.Max(width - 510, 100), height - 70);
            }
            else
            {
                // Tall enough for the 13 figures of one disk without a scroll bar.
                listViewFigures.SetBounds(200, 60, width - 210, 220);
                // In the compact layout the history sits under the pie and the figures. At the
                // default size of 500 by 420, the history is 480 wide and 120 high, and the
                // figures are 290 wide.
                pictureBoxHistory.SetBounds(10, 290, width - 20, Math.Max(height - 300, 100));
            }

            // The no-data text sits at the top left of the history box and is shown in place of
            // the history image.
            labelNoData.Location = new Point(pictureBoxHistory.Left + 5, pictureBoxHistory.Top + 5);
        }

        private void ShowDisks()
        {
            List<IDisk> disks = shownDisks;
            bool single = disks.Count == 1;
            // One disk uses the per-disk thresholds; several disks, or none, use the pool
            // thresholds.
            int warning = single ? WarningThresholdPercentageDisk : WarningThresholdPercentagePool;
            int critical = single ? CriticalThresholdPercentageDisk : CriticalThresholdPercentagePool;

            long capacity = 0, used = 0, vss = 0, backups = 0;
            int storageDisks = 0, backupDisks = 0, otherDisks = 0;
            bool failing = false;
            Dictionary<string, Dictionary<DateTime, long>> history = new Dictionary<string, Dictionary<DateTime, long>>();
            foreach (IDisk disk in disks)
            {
                // The role counts include every disk. When several disks are shown, only
                // StoragePool and Secondary disks add to the totals, the history and the failure
                // flag.
                bool pool = disk.Role == DiskRole.StoragePool || disk.Role == DiskRole.Secondary;
                if (pool) storageDisks++;
                else if (disk.Role == DiskRole.BACKUP) backupDisks++;
                else otherDisks++;

                if (!single && !pool)
                {
                    continue;
                }

                capacity += disk.Capacity;
                used += disk.Used;
                vss += disk.Vss;
                backups += disk.Backups;
                failing |= disk.IsFailing;
                if (disk.VolumeUsedHistory != null)
                {
                    foreach (KeyValuePair<string, Dictionary<DateTime, long>> volume in disk.VolumeUsedHistory)
                    {
                        // Volumes are keyed by name, so a later disk with the same volume key
                        // replaces the earlier series.
                        history[volume.Key] = volume.Value;
                    }
                }
            }

            // Used includes Vss and backups; the data slice is what remains of it.
            long data = Math.Max(0, used - vss - backups);
            // Free is capacity minus used, floored at 0. For example, capacity 1000 and used 500,
            // including 50 Vss and 100 backups, give data 350 and free 500, so the pie slices add
            // back up to 1000.
            long free = Math.Max(0, capacity - used);
            // The critical check runs first, with the critical threshold. The warning check runs
            // only when the state is not critical, so at most one of the two holds, and it colours
            // the used figure and the data slice.
            bool isCritical = CalculationHelper.IsCritical(capacity, used, critical);
            bool isWarning = !isCritical && CalculationHelper.IsWarning(capacity, used, warning);
            Color usedColor = isCritical ? Constants.ColorCritical : isWarning ? Constants.ColorWarning : Color.Empty;

            listViewFigures.BeginUpdate();
            listViewFigures.Items.Clear();
            // One disk gets 13 rows of detail; several disks, or none, get 10 rows of totals.
            if (single)
            {
                IDisk disk = disks[0];
                AddFigure(Resources.Name, disk.NameDisplay.Trim(), Color.Empty);
                AddFigure(Resources.Capacity, ByteFormatter.GetFormattedString(capacity), Color.Empty);
                AddFigure(Resources.UsedSpace, ByteFormatter.GetFormattedString(used), usedColor);
                AddFigure(Resources.FreeSpace, ByteFormatter.GetFormattedString(free), Color.Empty);
                AddFigure(Resources.ShadowCopySize, ByteFormatter.GetFormattedString(vss), Color.Empty);
                AddFigure(Resources.ContainsBackups, ByteFormatter.GetFormattedString(backups), Color.Empty);
                AddFigure(Resources.Temperature, DiskHelper.GetTemperatureText(disk), Color.Empty);
                AddFigure(Resources.Smart, failing ? Resources.FailurePredicted : Resources.Healthy, failing ? Constants.ColorCritical : Color.Empty);
                AddFigure(Resources.SerialNumber, disk.SerialNumber, Color.Empty);
                AddFigure(Resources.Role, disk.Role.ToString(), Color.Empty);
                // Without a path only the interface is shown; otherwise the interface and the
                // controller are joined by a slash.
                AddFigure(Resources.Identification, disk.IDiskPath == null ? disk.Interface : string.Format("{0} / {1}", disk.Interface, disk.IDiskPath.Controller), Color.Empty);
                AddFigure(Resources.Connection, disk.IsConnected ? Resources.Connected : Resources.NotConnected, Color.Empty);
                AddFigure(Resources.DriveLetter, DiskHelper.GetDrivesText(disk), Color.Empty);
            }
            else
            {
                AddFigure(Resources.TotalDisks, string.Format(Resources.StringFormatDisks, disks.Count), Color.Empty);
                AddFigure(Resources.StorageDisks, storageDisks.ToString(), Color.Empty);
                AddFigure(Resources.BackupDisks, backupDisks.ToString(), Color.Empty);
                AddFigure(Resources.OtherDisks, otherDisks.ToString(), Color.Empty);
                AddFigure(Resources.Capacity, ByteFormatter.GetFormattedString(capacity), Color.Empty);
                AddFigure(Resources.TotalUsed, ByteFormatter.GetFormattedString(used), usedColor);
                AddFigure(Resources.TotalFree, ByteFormatter.GetFormattedString(free), Color.Empty);
                AddFigure(Resources.ShadowCopySize, ByteFormatter.GetFormattedString(vss), Color.Empty);
                AddFigure(Resources.ContainsBackups, ByteFormatter.GetFormattedString(backups), Color.Empty);
                AddFigure(Resources.Smart, failing ? Resources.FailurePredicted : Resources.Healthy, failing ? Constants.ColorCritical : Color.Empty);
            }

            listViewFigures.EndUpdate();

            // With no capacity there is nothing to divide, so the pie image is cleared instead.
            SetImage(pictureBoxPie, capacity > 0 ? ProfileImageCreator.GetUsageImage(GetPie(data, vss, backups, free, isCritical, isWarning), pictureBoxPie.Width, pictureBoxPie.Height) : null);

            bool hasHistory = false;
            foreach (Dictionary<DateTime, long> points in history.Values)
            {
                // History counts only if some volume has at least one point; a volume with an
                // empty series does not count.
                hasHistory |= points.Count > 0;
            }

            labelNoData.Visible = !hasHistory;
            SetImage(pictureBoxHistory, hasHistory ? ProfileImageCreator.GetHistoryImage(history, pictureBoxHistory.Width, pictureBoxHistory.Height) : null);
        }

        private static StorageUsagePie GetPie(long data, long vss, long backups, long free, bool isCritical, bool isWarning)
        {
            // Slices are added in a fixed order: data, shadow copies, backups, free. The data and
            // free slices are always present, even at 0, while Vss and backups appear only when
            // they are positive.
            StorageUsagePie pie = new StorageUsagePie();

            StorageUsagePieSlice dataSlice = new StorageUsagePieSlice(data);
            dataSlice.Title = Resources.Data + Environment.NewLine + ByteFormatter.GetFormattedString(data);
            // Only the data slice carries the severity colours, matching the colour of the used
            // figure.
            dataSlice.Color = isCritical ? Constants.ColorCritical : isWarning ? Constants.ColorWarning : Constants.ColorNormal;
            dataSlice.ColorHighlight = isCritical ? Constants.ColorCriticalHighlight : isWarning ? Constants.ColorWarningHighlight : Constants.ColorNormalHighlight;
            dataSlice.ColorBorder = isCritical ? Constants.ColorCriticalBorder : isWarning ? Constants.ColorWarningBorder : Constants.ColorNormalBorder;
            pie.Add(dataSlice);

            if (vss > 0)
            {
                pie.Add(new VolumeShadowCopy(vss));
            }

            if (backups > 0)
            {
                pie.Add(new Backups(backups));
            }

            StorageUsagePieSlice freeSlice = new StorageUsagePieSlice(free);
            freeSlice.Title = Resources.Free + Environment.NewLine + ByteFormatter.GetFormattedString(free);
            freeSlice.Color = Constants.ColorFree;
            freeSlice.ColorHighlight = Constants.ColorFreeHighlight;
            freeSlice.ColorBorder = Constants.ColorFreeBorder;
            pie.Add(freeSlice);

            return pie;
        }

        private void AddFigure(string name, string value, Color color)
        {
            ListViewItem item = new ListViewItem(name);
            // Needed for the value's ForeColor below to take effect; otherwise the item's own
            // style applies to all of its subitems.
            item.UseItemStyleForSubItems = false;
            // A null value becomes an empty cell.
            ListViewItem.ListViewSubItem sub = item.SubItems.Add(value ?? string.Empty);
            if (color != Color.Empty)
            {
                sub.ForeColor = color;
            }

            listViewFigures.Items.Add(item);
        }

        private static void SetImage(PictureBox pictureBox, Image image)
        {
            // The previous image is disposed only after the box holds the new one, so the box
            // never paints a disposed image. Passing null clears the box.
            Image old = pictureBox.Image;
            pictureBox.Image = image;
            if (old != null)
            {
                old.Dispose();
            }
        }
    }
}
