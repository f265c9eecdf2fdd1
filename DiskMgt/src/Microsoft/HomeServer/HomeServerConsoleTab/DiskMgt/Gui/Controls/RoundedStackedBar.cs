/*
 * Paints a usage bar inside a RoundedPanel outline. The whole shape is filled with ColorFill, then
 * the used and Vss segments are drawn from the left inside a clip to the rounded path, and the
 * border is stroked last. Every property setter calls Invalidate, so any change to the data,
 * thresholds or colours repaints the bar. One colour pair is chosen per paint from the combined
 * percentage, so the used and Vss segments always share one severity.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// A rounded horizontal bar stacked from the left: the used part, then the Vss part, then the
    /// free part in ColorFill. The used part is coloured normal, warning or critical by the
    /// percentage (Used + Vss) / Capacity against the thresholds, as a gradient from the highlight
    /// colour; the Vss part is drawn in the highlight colour. A Capacity of 0 draws an empty bar.
    /// </summary>
    public class RoundedStackedBar : RoundedPanel
    {
        /// <summary>
        /// Capacity, Used and Vss must share one unit. Only their ratios are used, so bytes or
        /// gigabytes give the same bar.
        /// </summary>
        private float _capacity;
        private float _used;
        private float _vss;
        /// <summary>
        /// Thresholds are percentages of Capacity and are compared with &gt;=. With the defaults of
        /// 75 and 90, exactly 75% is a warning and exactly 90% is critical.
        /// </summary>
        private int _warningThreshold = 75;
        private int _criticalThreshold = 90;
        private Color _colorNormal = Color.Green;
        private Color _colorNormalHighlight = Color.LightGreen;
        private Color _colorWarning = Color.Orange;
        private Color _colorWarningHighlight = Color.LightGoldenrodYellow;
        private Color _colorCritical = Color.Red;
        private Color _colorCriticalHighlight = Color.LightSalmon;

        [Category("Data")]
        public float Capacity
        {
            get { return _capacity; }
            set { _capacity = value; Invalidate(); }
        }

        [Category("Data")]
        public float Used
        {
            get { return _used; }
            set { _used = value; Invalidate(); }
        }

        [Category("Data")]
        public float Vss
        {
            get { return _vss; }
            set { _vss = value; Invalidate(); }
        }

        [Category("Behavior")]
        public int WarningThreshold
        {
            get { return _warningThreshold; }
            set { _warningThreshold = value; Invalidate(); }
        }

        [Category("Behavior")]
        public int CriticalThreshold
        {
            get { return _criticalThreshold; }
            set { _criticalThreshold = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color ColorNormal
        {
            get { return _colorNormal; }
            set { _colorNormal = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color ColorNormalHighlight
        {
            get { return _colorNormalHighlight; }
            set { _colorNormalHighlight = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color ColorWarning
        {
            get { return _colorWarning; }
            set { _colorWarning = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color ColorWarningHighlight
        {
            get { return _colorWarningHighlight; }
            set { _colorWarningHighlight = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color ColorCritical
        {
            get { return _colorCritical; }
            set { _colorCritical = value; Invalidate(); }
        }

        [Category("Appearance")]
        public Color ColorCriticalHighlight
        {
            get { return _colorCriticalHighlight; }
            set { _colorCriticalHighlight = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // BorderPath comes from RoundedPanel, and the using block disposes it when painting
            // ends.
            using (GraphicsPath path = BorderPath)
            {
                using (SolidBrush b = new SolidBrush(ColorFill))
                {
                    e.Graphics.FillPath(b, path);
                }

                RectangleF bounds = path.GetBounds();
                // When Capacity is zero or negative, or the outline is empty, the segments are
                // skipped and only the fill and border are drawn. This also keeps Capacity away
                // from the divisions below when it is zero.
                if (Capacity > 0 && bounds.Width > 0 && bounds.Height > 0)
                {
                    // Each fraction is clamped to 0..1, and the Vss width is limited to what the
                    // used part leaves, so the segments never pass the right edge. For a 200-pixel
                    // bar with Capacity 100, Used 60 and Vss 50, the used segment is 120 pixels
                    // and the Vss segment would be 100 but is cut to 80.
                    float usedWidth = bounds.Width * Math.Max(0, Math.Min(1, Used / Capacity));
                    float vssWidth = Math.Min(bounds.Width - usedWidth, bounds.Width * Math.Max(0, Math.Min(1, Vss / Capacity)));

                    Color color;
                    Color highlight;
                    // Uses the unclamped values, so the result can exceed 100. The example above
                    // gives 110%, which is critical.
                    float percentage = (Used + Vss) / Capacity * 100;
                    if (percentage >= CriticalThreshold)
                    {
                        color = ColorCritical;
                        highlight = ColorCriticalHighlight;
                    }
                    else if (percentage >= WarningThreshold)
                    {
                        color = ColorWarning;
                        highlight = ColorWarningHighlight;
                    }
                    else
                    {
                        color = ColorNormal;
                        highlight = ColorNormalHighlight;
                    }

                    // The segments are clipped to the rounded outline, so the ends stay round.
                    Region clip = e.Graphics.Clip;
                    // Intersecting keeps any clip that was already set; that earlier clip was
                    // saved just above and is restored after the segments.
                    e.Graphics.SetClip(path, CombineMode.Intersect);
                    if (usedWidth > 0)
                    {
                        // The gradient spans the full bounds vertically, from the highlight colour
                        // at the top to the base colour at the bottom, so the used segment is
                        // shaded the same way whatever its width.
                        using (LinearGradientBrush b = new LinearGradientBrush(bounds, highlight, color, LinearGradientMode.Vertical))
                        {
                            e.Graphics.FillRectangle(b, bounds.X, bounds.Y, usedWidth, bounds.Height);
                        }
                    }

                    if (vssWidth > 0)
                    {
                        using (SolidBrush b = new SolidBrush(highlight))
                        {
                            // Starts where the used segment ends, or at the left edge when there
                            // is no used part.
                            e.Graphics.FillRectangle(b, bounds.X + usedWidth, bounds.Y, vssWidth, bounds.Height);
                        }
                    }

                    e.Graphics.Clip = clip;
                }

                // Drawn after the segments so the border stays visible over them.
                using (Pen p = new Pen(ColorBorder, BorderWidth))
                {
                    e.Graphics.DrawPath(p, path);
                }
            }
        }
    }
}
