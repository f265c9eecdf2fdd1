/*
 * Holds the value and drawing settings for one slice of a StorageUsagePie. The pie itself reads
 * only Value. The title, colours, fade angle and displacement are plain properties that accept any
 * value without checks.
 */
using System.Drawing;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// StorageUsagePieSlice represents a slice of a full StorageUsagePie
    /// </summary>
    public class StorageUsagePieSlice
    {
        private string title;
        private long value;
        private Color color;
        private Color colorHighlight;
        private float fadeAngle;
        private Color colorBorder;
        private double displacement;

        /// <summary>
        /// Only the value must be given. Every other setting starts at a default: an empty title,
        /// white fill and highlight, a gray border, a fade angle of 45 and no displacement. Slices
        /// therefore look alike until Color is set.
        /// </summary>
        public StorageUsagePieSlice(long value)
        {
            this.Title = string.Empty;
            this.Value = value;
            this.Color = Color.White;
            this.ColorHighlight = Color.White;
            this.FadeAngle = 45;
            this.ColorBorder = Color.Gray;
            this.Displacement = 0;
        }

        #region Public Properties

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        /// <summary>
        /// StorageUsagePie.Percentage uses this as the slice's share of the summed values, and
        /// nothing here stops it from being negative.
        /// </summary>
        public long Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        public Color ColorHighlight
        {
            get { return this.colorHighlight; }
            set { this.colorHighlight = value; }
        }

        public float FadeAngle
        {
            get { return this.fadeAngle; }
            set { this.fadeAngle = value; }
        }

        public Color ColorBorder
        {
            get { return this.colorBorder; }
            set { this.colorBorder = value; }
        }

        public double Displacement
        {
            get { return this.displacement; }
            set { this.displacement = value; }
        }

        #endregion

    }
}
