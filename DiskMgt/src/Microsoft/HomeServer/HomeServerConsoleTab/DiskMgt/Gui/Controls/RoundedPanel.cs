/*
 * Draws a Panel as a filled, outlined rounded rectangle. Each appearance setter invalidates.
 * OnPaint takes its shape from BorderPath, which insets by half the border width and calls the
 * overridable DrawRoundRectangle, so subclasses can reshape the outline while keeping the fill and
 * stroke logic.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    public class RoundedPanel : Panel
    {
        private int _borderWidth;
        private int _borderRadius;
        private Color _borderColor;
        private Color _fillColor;

        public RoundedPanel()
        {
            BorderWidth = 1;
            ColorBorder = Color.Gray;
            BorderRadius = 40;
            ColorFill = Color.White;
            this.Margin = new Padding(5);
            this.BackColor = Color.White;
            // DoubleBuffer with AllPaintingInWmPaint paints in one buffered pass to avoid flicker.
            // ResizeRedraw repaints the whole control on resize, so the corners follow the new
            // size. UserPaint routes drawing through OnPaint, and SupportsTransparentBackColor
            // allows a transparent BackColor.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue(1)]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue("Color.Gray")]
        [Browsable(true)]
        public Color ColorBorder
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        [DefaultValue(40)]
        [Browsable(true)]
        [Category("Appearance")]
        public int BorderRadius
        {
            get { return _borderRadius; }
            set
            {
                _borderRadius = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [DefaultValue("Color.White")]
        [Browsable(true)]
        public Color ColorFill
        {
            get { return _fillColor; }
            set
            {
                _fillColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // BorderPath builds a new path on each access, so this using disposes only this
            // paint's copy. Filling before stroking keeps the outline on top.
            using (GraphicsPath path = BorderPath)
            {
                using (SolidBrush b = new SolidBrush(ColorFill))
                {
                    e.Graphics.FillPath(b, path);
                }

                using (Pen p = new Pen(ColorBorder, BorderWidth))
                {
                    e.Graphics.DrawPath(p, path);
                }
            }
        }

        /// <summary>
        /// The pen is centred on the path, so insetting by half its width keeps the stroke inside
        /// the control. BorderWidth 1 gives distance 1 (the floor) and size 3, so the path spans
        /// (1,1) to Width-2. BorderWidth 6 gives distance 3 and size 7.
        /// </summary>
        protected virtual GraphicsPath BorderPath
        {
            get
            {
                var distance = Math.Max(BorderWidth / 2f, 1);
                var size = Math.Max(distance * 2 + 1, 2);
                return DrawRoundRectangle(distance, distance, this.Width - size, this.Height - size, BorderRadius);
            }
        }

        /// <summary>
        /// radius is passed as the arc's bounding-box size, so the visible corner radius is half of
        /// it: the default 40 gives 20-pixel corners. AddArc joins consecutive arcs with straight
        /// edges, clockwise from top-left, and CloseFigure adds the left edge.
        /// </summary>
        protected virtual GraphicsPath DrawRoundRectangle(float x, float y, float width, float height, float radius)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(x, y, radius, radius, 180, 90);
            gp.AddArc(x + width - radius, y, radius, radius, 270, 90);
            gp.AddArc(x + width - radius, y + height - radius, radius, radius, 0, 90);
            gp.AddArc(x, y + height - radius, radius, radius, 90, 90);
            gp.CloseFigure();
            return gp;
        }
    }
}
