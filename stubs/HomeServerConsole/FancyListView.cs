// Host stand-in for the Windows Home Server console list view
// (Microsoft.HomeServer.Controls.FancyListView): an owner-drawn ListView whose "used" cells
// are filled bars coloured by warning and critical thresholds.
namespace Microsoft.HomeServer.Controls.FancyListView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public enum FilledBarStyle
    {
        Default
    }

    public class FilledBarSubItem : ListViewItem.ListViewSubItem
    {
        public FilledBarSubItem()
        {
            PercentageFilled = int.MaxValue;
        }

        public Color WarningColor { get; set; }
        public Color CriticalColor { get; set; }
        public int WarningPercentage { get; set; }
        public int CriticalPercentage { get; set; }
        // int.MaxValue means unset: no bar is drawn.
        public int PercentageFilled { get; set; }
        public FilledBarStyle DrawStyle { get; set; }
    }

    public class FancyListView : ListView
    {
        private static readonly Color NormalColor = Color.FromArgb(90, 160, 90);

        public ImageList BitmapList { get; set; }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        // In Details view each cell is drawn by OnDrawSubItem; a default-drawn item would skip it.
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            FilledBarSubItem bar = e.SubItem as FilledBarSubItem;
            if (bar == null)
            {
                e.DrawDefault = true;
            }
            else
            {
                e.DrawBackground();
                if (bar.PercentageFilled != int.MaxValue)
                {
                    int percent = Math.Max(0, Math.Min(100, bar.PercentageFilled));
                    Color color = percent >= bar.CriticalPercentage ? bar.CriticalColor
                        : percent >= bar.WarningPercentage ? bar.WarningColor : NormalColor;
                    Rectangle cell = Rectangle.Inflate(e.Bounds, -2, -2);
                    using (Brush brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, cell.X, cell.Y, cell.Width * percent / 100, cell.Height);
                    }
                }

                TextRenderer.DrawText(e.Graphics, bar.Text, Font, e.Bounds, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            base.OnDrawSubItem(e);
        }
    }
}
