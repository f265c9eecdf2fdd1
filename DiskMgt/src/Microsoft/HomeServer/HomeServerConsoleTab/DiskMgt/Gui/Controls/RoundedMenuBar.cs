/*
 * Draws a rounded panel holding a vertical stack of header titles, where clicking a title selects
 * it and draws it as a rounded tab. CalculateRegions measures each title with vertical text
 * direction and stacks one full-width rectangle per header from the top. Hit tests and painting
 * both use those rectangles. The mouse handlers rewrite each header's Selected and Hovered flags,
 * raise HeaderClick on selection, and invalidate. OnPaint then reads the flags to pick the tab
 * fill and the text color. Regions are recomputed on parent change, resize, and header add or
 * remove, so hit tests only match the layout after one of these has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// BorderRadius and ColorBorder come from RoundedPanel and are reused for the selected tab. The
    /// DrawRoundRectangle override changes the outline that the base OnPaint draws.
    /// </summary>
    public class RoundedMenuBar : RoundedPanel
    {
        private bool _vertical;
        private PointF _titlePosition;
        private HeaderCollection _headers;
        private Color _unselectedColor;
        private Color _unselectedTextColor;
        private Color _selectedColor;

        /// <summary>
        /// Backing delegate for HeaderClick. It stays null until a handler is added, which is why
        /// every raise checks it first.
        /// </summary>
        private HeaderClicked _headerClicked;

        /// <summary>
        /// The accessors are synchronized so that two threads adding or removing handlers at once
        /// cannot lose one in the read-combine-assign sequence.
        /// </summary>
        public event HeaderClicked HeaderClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _headerClicked = (HeaderClicked)Delegate.Combine(_headerClicked, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _headerClicked = (HeaderClicked)Delegate.Remove(_headerClicked, value); }
        }

        public RoundedMenuBar()
        {
            Vertical = true;
            TitlePosition = new Point(5, 5);

            // Subscribing to the collection means every header added or removed later triggers a
            // region recompute.
            Headers = new HeaderCollection();
            Headers.Added += HeaderAdded;
            Headers.Removed += HeaderRemoved;

            // Regions are first measured when the panel gets a parent, and again when it is
            // resized; a later change of font does not recompute them.
            this.ParentChanged += this.CalculateRegions;
            this.Resize += this.CalculateRegions;
            this.MouseMove += MouseOverControl;
            this.MouseLeave += MouseLeaveControl;
            this.MouseClick += MouseClickControl;

            this.ColorUnselectedText = Color.FromArgb(166, 211, 255);
            this.ColorSelected = Color.FromArgb(139, 174, 205);
            this.ColorUnselected = Color.FromArgb(166, 211, 234);
        }

        /// <summary>
        /// Content serialization makes the designer write out the headers inside the collection
        /// rather than the reference to it. Assigning a new collection repaints but does not
        /// recompute regions.
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HeaderCollection Headers
        {
            get { return _headers; }
            set
            {
                _headers = value;
                Invalidate();
            }
        }
        
        [DefaultValue(true)]
        [Category("Appearance")]
        [Browsable(true)]
        public bool Vertical
        {
            get { return _vertical; }
            set
            {
                _vertical = value;
                Invalidate();
            }
        }

        /// <summary>
        /// X is the left indent of each title inside its row. Y is the top offset of the first row,
        /// is added to every row's measured height, and half of it offsets the text down inside its
        /// row.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        public PointF TitlePosition
        {
            get { return _titlePosition; }
            set
            {
                _titlePosition = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color ColorSelected
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color ColorUnselected
        {
            get { return _unselectedColor; }
            set
            {
                _unselectedColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color ColorUnselectedText
        {
            get { return _unselectedTextColor; }
            set
            {
                _unselectedTextColor = value;
                Invalidate();
            }
        }
        
        /// <summary>
        /// Selects by index without a mouse. The matching header is marked selected and all others
        /// are cleared, then HeaderClick gets the index as passed in. If Find returns null, no
        /// flags change and no event fires, but the control still repaints.
        /// </summary>
        public void PerformHeaderClick(int index)
        {
            Header header = Headers.Find(index);
            if (header != null)
            {
                foreach (Header h in Headers)
                {
                    if (h != header)
                    {
                        h.Selected = false;
                    }
                    else
                    {
                        h.Selected = true;
                    }
                }

                if (_headerClicked != null)
                {
                    _headerClicked(header, new HeaderClickedEventArgs(index));
                }
            }

            Invalidate();
        }

        protected void MouseClickControl(object sender, MouseEventArgs e)
        {
            // Clicks outside every header leave the current selection as it is.
            if (Headers.ContainsClick(e))
            {
                foreach (Header h in Headers)
                {
                    // Each header's flag is rewritten. The event fires during the loop, so a
                    // handler sees headers later in the list with their old Selected values.
                    if (h.Region.Contains(e.Location))
                    {
                        h.Selected = true;
                        if (_headerClicked != null)
                        {
                            _headerClicked(h, new HeaderClickedEventArgs(Headers.IndexOf(h)));
                        }
                    }
                    else
                    {
                        h.Selected = false;
                    }
                }
                Invalidate();
            }
        }

        protected void MouseLeaveControl(object sender, EventArgs e)
        {
            foreach (Header h in Headers)
            {
                // Clearing every hover flag on leave stops a highlight from staying after the
                // pointer exits across a row edge.
                h.Hovered = false;
            }
            Invalidate();
        }

        protected void MouseOverControl(object sender, MouseEventArgs e)
        {
            bool hover = false;
            foreach (Header h in Headers)
            {
                // A selected header is never marked hovered, so the hand cursor appears only over
                // headers that a click would change.
                if (h.Region.Contains(e.Location) && !h.Selected)
                {
                    hover = true;
                    h.Hovered = true;
                }
                else
                {
                    h.Hovered = false;
                }
            }
            if (hover == true)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
            Invalidate();
        }

        /// <summary>
        /// Adapter giving CalculateRegions the EventHandler signature needed by ParentChanged and
        /// Resize.
        /// </summary>
        private void CalculateRegions(object sender, EventArgs e)
        {
            CalculateRegions();
        }

        protected void HeaderAdded(object sender, EventArgs e)
        {
            CalculateRegions();
        }

        protected void HeaderRemoved(object sender, EventArgs e)
        {
            CalculateRegions();
        }

        /// <summary>
        /// Rows are laid out top-down, each starting where the previous one ended. With
        /// TitlePosition.Y 5 and titles measuring 14 and 20, the first row is at y 5 with height 19
        /// and the second at y 24 with height 25.
        /// </summary>
        protected void CalculateRegions()
        {
            Graphics g = this.CreateGraphics();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            // These flags match the StringFormat in OnPaint, so measured sizes agree with drawn
            // text.
            StringFormat drawFormat = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip);
            drawFormat.Alignment = StringAlignment.Near;
            drawFormat.LineAlignment = StringAlignment.Near;
            drawFormat.Trimming = StringTrimming.None;
            drawFormat.HotkeyPrefix = HotkeyPrefix.None;

            PointF point = new PointF(0, TitlePosition.Y);

            foreach (Header h in Headers)
            {
                SizeF measurment = g.MeasureString(h.Title, this.Font, TitlePosition,
                                                   drawFormat);
                PointF tabCoordinates = new PointF(0, point.Y);
                // The int cast truncates, so a 14.7 measurement plus 5 gives a height of 19. The
                // width is the panel width, which is why resizing recomputes.
                h.Region = new Rectangle((int)tabCoordinates.X, (int)tabCoordinates.Y, this.Width, (int)(measurment.Height + TitlePosition.Y));
                point = new PointF(tabCoordinates.X, tabCoordinates.Y + h.Region.Height);
            }
            // Both objects are disposed explicitly because they are not in using blocks.
            drawFormat.Dispose();
            g.Dispose();
            Invalidate();
        }

        /// <summary>
        /// Only the left corners are rounded: a top-left arc, a vertical line at the given width
        /// spanning the panel height, and a bottom-left arc. The implicit connecting segments form
        /// the top and bottom edges, and CloseFigure adds the left edge.
        /// </summary>
        protected override GraphicsPath DrawRoundRectangle(float x, float y, float width, float height, float radius)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddArc(0, 0, radius, radius, 180, 90);
            gp.AddLine(width, 0, width, this.Height - 1);
            gp.AddArc(0, this.Height - radius - 1, radius, radius, 90, 90);
            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// The left arcs round the tab's own corners. The right arcs use negative sweeps and sit
        /// above the row's top and below its bottom, so the tab's right side curves outward into
        /// the neighbouring space.
        /// </summary>
        protected GraphicsPath DrawRoundTab(Rectangle rectangle, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rectangle.X, rectangle.Y, radius, radius, 180, 90);
            path.AddArc(rectangle.X + rectangle.Width - radius, rectangle.Y - radius, radius, radius, 90, -90);
            path.AddArc(rectangle.X + rectangle.Width - 10, rectangle.Y + rectangle.Height, radius, radius, 0, -90);
            path.AddArc(rectangle.X, rectangle.Y + rectangle.Height - radius, radius, radius, 90, 90);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint fills and outlines the panel first, so the tabs and titles are drawn
            // over it.
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

            StringFormat drawFormat = new StringFormat(StringFormatFlags.DirectionVertical | StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip);
            drawFormat.Alignment = StringAlignment.Near;
            drawFormat.LineAlignment = StringAlignment.Near;
            drawFormat.Trimming = StringTrimming.None;
            drawFormat.HotkeyPrefix = HotkeyPrefix.None;

            Color color;
            foreach (Header h in Headers)
            {
                // Hover is tested only for unselected headers, so a selected header always gets
                // its tab. A hovered title shares ForeColor with the selected one; the remaining
                // titles use ColorUnselectedText.
                if (h.Hovered && !h.Selected)
                {
                    color = this.ForeColor;
                }
                else if (h.Selected)
                {
                    using (GraphicsPath tab = DrawRoundTab(h.Region, BorderRadius))
                    {
                        using (SolidBrush sb = new SolidBrush(ColorSelected))
                        {
                            // Fill and outline use the same path, so the border traces the
                            // filled tab exactly.
                            e.Graphics.FillPath(sb, tab);
                        }

                        using (Pen p = new Pen(ColorBorder))
                        {
                            e.Graphics.DrawPath(p, tab);
                        }
                    }

                    color = this.ForeColor;
                }
                else
                {
                    color = ColorUnselectedText;
                }

                using (SolidBrush textBrush = new SolidBrush(color))
                {
                    // Because each row's height includes the whole TitlePosition.Y, offsetting the
                    // text by half of it puts the title 2.5 below the row top when Y is 5.
                    e.Graphics.DrawString(h.Title, this.Font, textBrush, h.Region.X + TitlePosition.X, h.Region.Y + (TitlePosition.Y) / 2, drawFormat);
                }
            }
            drawFormat.Dispose();
        }
    }
}
