using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// A section heading: the title in TitleColor, followed by a horizontal rule that starts
    /// LineMargin pixels after the title and runs to the right edge. A long title is cut with an
    /// ellipsis when AutoEllipsis is set.
    /// </summary>
    public class DesignerLineBox : Label
    {
        private string _title;
        private Color _titleColor = Color.Black;
        private int _lineMargin = 5;

        public DesignerLineBox()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        [Browsable(true)]
        [Category("Appearance")]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Color TitleColor
        {
            get { return _titleColor; }
            set
            {
                _titleColor = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public int LineMargin
        {
            get { return _lineMargin; }
            set
            {
                _lineMargin = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The background (transparent where BackColor is) is painted before this by the base
        /// class; Label's own text drawing is replaced.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
            if (AutoEllipsis)
            {
                flags |= TextFormatFlags.EndEllipsis;
            }

            string title = Title ?? string.Empty;
            Size measured = TextRenderer.MeasureText(e.Graphics, title, Font, ClientSize, flags);
            int textWidth = Math.Min(measured.Width, ClientSize.Width);
            TextRenderer.DrawText(e.Graphics, title, Font, new Rectangle(0, 0, textWidth, ClientSize.Height), TitleColor, flags);

            // The rule starts after the title (at the left edge when there is none) and is drawn
            // in the title's colour, halfway down the control.
            int lineStart = title.Length == 0 ? 0 : textWidth + LineMargin;
            if (lineStart < ClientSize.Width)
            {
                int y = ClientSize.Height / 2;
                using (Pen pen = new Pen(Color.FromArgb(160, TitleColor)))
                {
                    e.Graphics.DrawLine(pen, lineStart, y, ClientSize.Width - 1, y);
                }
            }
        }
    }
}
