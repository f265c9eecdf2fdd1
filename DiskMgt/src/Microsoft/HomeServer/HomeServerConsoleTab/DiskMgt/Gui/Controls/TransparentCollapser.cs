/*
 * Draws a thin collapse/expand handle. It is a 5-pixel gradient strip along the top edge when
 * Horizontal is set, or along the left edge otherwise, plus an outlined triangle arrow whose
 * direction flips with Collapsed. The three flags are the only state. Each setter, and every
 * resize, invalidates the control, so OnPaint rebuilds the strip and arrow geometry from the
 * current flags and size. Highlighted only swaps the gray shades used for the fill, the edge line
 * and the arrow outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    public class TransparentCollapser : Control
    {
        private bool highlighted;

        private bool collapsed;

        private bool horizontal;


        public TransparentCollapser()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Owner-drawn, double-buffered painting keeps the redraws caused by each flag change
            // and resize from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            this.Horizontal = false;
            this.Collapsed = false;
            this.Highlighted = false;
            this.Margin = new Padding(0, 5, 0, 5);
            // Kept out of the tab order, so keyboard focus passes over the handle.
            this.TabStop = false;

            this.Resize += new EventHandler(CollapserOnResize);
        }

        private void CollapserOnResize(object sender, EventArgs e)
        {
            Invalidate();
        }


        public bool Horizontal
        {
            get { return this.horizontal; }
            set { this.horizontal = value; Invalidate(); }
        }

        public bool Highlighted
        {
            get { return this.highlighted; }
            set { this.highlighted = value; Invalidate(); }
        }

        public bool Collapsed
        {
            get { return this.collapsed; }
            set { this.collapsed = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // By default the strip is a 5-pixel-high band across the full width at the top. The
            // vertical branch replaces it with a 5-pixel-wide band down the left side.
            PointF[] path = new PointF[4];
            path[0] = new PointF(0, 5);
            path[1] = new PointF(Width, 5);
            path[2] = new PointF(Width, 0);
            path[3] = new PointF(0, 0);

            PointF[] arrow;

            if (this.Horizontal)
            {
                // The collapsed arrow sits near the bottom edge. With Height 30, point.Y is 30 -
                // 14 + 2 = 18, which gives vertices (x, 22), (x-5, 27) and (x+5, 27), an
                // upward-pointing triangle. Width / 2 is integer division, so a Width of 101
                // centres the arrow at 50.
                PointF point = new PointF(Width / 2, (Height - 5 - 2 - 7) + 2);

                if (this.Collapsed)
                {
                    arrow = new PointF[]
                    {
                        new PointF(point.X, point.Y + 4),
                        new PointF(point.X - 7 + 2, point.Y + 2 + 7),
                        new PointF(point.X + 7 - 2, point.Y + 2 + 7)
                    };
                }
                else
                {
                    // When expanded, the arrow stays just below the strip whatever the Height. Its
                    // vertices are (x, 12), (x-5, 7) and (x+5, 7), a downward-pointing triangle.
                    PointF p = new PointF(Width / 2, 14);

                    arrow = new PointF[]
                    {
                        new PointF(p.X, p.Y - 2),
                        new PointF(p.X - 7 + 2, p.Y - 7),
                        new PointF(p.X + 7 - 2, p.Y - 7)
                    };
                }
            }
            else
            {
                path = new PointF[]
                {
                  new PointF(5, 0),
                  new PointF(5, Height),
                  new PointF(0, Height),
                  new PointF(0, 0),
                };

                if (this.Collapsed)
                {
                    // Collapsed vertical arrow: with Height 40 the vertices are (7, 20), (12, 15)
                    // and (12, 25), a triangle pointing left toward the strip.
                    PointF point = new PointF(5, Height / 2);

                    arrow = new PointF[]
                    {
                        new PointF(point.X + 2, point.Y),
                        new PointF(point.X + 7, point.Y - 7 + 2),
                        new PointF(point.X + 7, point.Y + 7 - 2)
                    };
                }
                else
                {
                    // Expanded vertical arrow: the vertices are (12, y), (7, y-5) and (7, y+5), so
                    // it points right, away from the strip.
                    PointF p = new PointF(14, Height / 2);

                    arrow = new PointF[]
                    {
                        new PointF(p.X - 2, p.Y),
                        new PointF(p.X - 7 + 1, p.Y - 7 + 2),
                        new PointF(p.X - 7 + 1, p.Y + 7 - 2)
                    };
                }
            }

            // Draw the vector
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Create a graphics path
            GraphicsPath gPath = new GraphicsPath();
            gPath.AddPolygon(path);

            // Figure out the direction
            PointF direction; 

            if (this.Horizontal)
            {
                // The gradient centre is the middle of the strip's outer edge. The colour is
                // darkest there and fades to the surround colour toward the strip's corners.
                direction = new PointF(Width / 2, 0);
            }
            else
            {
                direction = new PointF(0, Height / 2);
            }

            // Create some shading
            PathGradientBrush brushHighlight = new PathGradientBrush(gPath);
            brushHighlight.CenterPoint = direction;
            brushHighlight.CenterColor = Color.DarkGray;
            brushHighlight.SurroundColors = new Color[] { Color.White };

            PathGradientBrush brushShade = new PathGradientBrush(gPath);
            brushShade.CenterPoint = direction;
            brushShade.CenterColor = Color.Black;
            brushShade.SurroundColors = new Color[] { Color.WhiteSmoke };

            Pen border = new Pen(Color.DarkGray, 1);

            // Without highlight every shade is lighter: the fill centre, the edge line's centre
            // and the arrow outline.
            if (!this.Highlighted)
            {
                brushHighlight.CenterColor = Color.LightGray;
                brushShade.CenterColor = Color.Gray;
                border.Color = Color.LightGray;
            }

            // Fill the whole thing
            g.FillPolygon(brushHighlight, path);


            // Draw the border
            if (this.Horizontal)
            {
                // Draws a 1-pixel line along the outer edge with the darker shade brush, on top of
                // the fill.
                g.FillRectangle(brushShade, 0, 0, Width, 1);
            }
            else
            {
                g.FillRectangle(brushShade, 0, 0, 1, Height);
            }

            g.DrawPolygon(border, arrow);

            //some clean-up
            brushShade.Dispose();
            brushHighlight.Dispose();
            border.Dispose();
            gPath.Dispose();
        }
    }
}
