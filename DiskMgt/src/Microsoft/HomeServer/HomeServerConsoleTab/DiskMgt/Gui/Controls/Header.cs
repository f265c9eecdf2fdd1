using System.Drawing;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// One vertical tab of the RoundedMenuBar. The bar measures the title and sets Region, and
    /// keeps Selected and Hovered in step with the mouse.
    /// </summary>
    public class Header
    {
        public Header()
        {
        }

        public string Title { get; set; }

        public bool Selected { get; set; }

        public bool Hovered { get; set; }

        /// <summary>
        /// The strip the header occupies in the bar's client coordinates.
        /// </summary>
        public Rectangle Region { get; set; }
    }

    /// <summary>
    /// Carries the index of the clicked header in the bar's header collection.
    /// </summary>
    public class HeaderClickedEventArgs : System.EventArgs
    {
        public HeaderClickedEventArgs(int index)
        {
            HeaderIndex = index;
        }

        public int HeaderIndex { get; private set; }
    }
}
