using System.Drawing;
using System.Windows.Forms;


namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// A panel whose parent's content shows through. It paints no background of its own and relies
    /// on the parent to draw what lies beneath it.
    /// </summary>
    public class TransparentPanel : System.Windows.Forms.Panel
    {
        public TransparentPanel()
        {
        }

        //We need to override the CreateParams
        //in order to set the WS_EX_TRANSPARENT flag
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams createParams = base.CreateParams;
                // 0x20 is WS_EX_TRANSPARENT, so sibling windows below are painted first and show
                // through this panel.
                createParams.ExStyle |= 0x20;
                //Set the WS_EX_TRANSPARENT extended windows style flag
                return createParams;
            }
        }

        //Gets the control bounds as Rectangle
        protected System.Drawing.Rectangle Self
        {
            get
            {
                // Uses Location, so the rectangle is in the parent's coordinates, which is what
                // Parent.Invalidate needs.
                System.Drawing.Point location = this.Location;
                return new System.Drawing.Rectangle(location, this.Size);
            }
        }

        /// <summary>
        /// Repaints the parent's area under this panel, children included, so the see-through
        /// background updates. It does nothing while the panel has no parent.
        /// </summary>
        protected void InvalidateEx()
        {
            //If no parent, then get out
            if (this.Parent == null)
            {
                return;
            }

            //Get our control rectangle and pass it to the parents invalidate method
            System.Windows.Forms.Control parent = this.Parent;
            parent.Invalidate(this.Self, true);
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
            //We only want the parent to paint our background, so the background
            //painting is left out here
        }
    }
}
