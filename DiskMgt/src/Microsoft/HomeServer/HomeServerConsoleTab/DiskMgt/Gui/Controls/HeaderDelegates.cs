using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// Provides a callback method when a header has been removed.
    /// </summary>
    /// 
    /// <param name="sender">
    /// The creator of the event.
    /// </param>
    /// 
    /// <param name="e">
    /// The arguments for this event.
    /// </param>
    public delegate void HeaderRemoved(object sender, System.EventArgs e);

    /// <summary>
    /// Provides a callback methode when a header is clicked.
    /// </summary>
    /// 
    /// <param name="sender">
    /// The header that triggered this event.
    /// </param>
    /// 
    /// <param name="e">
    /// The <see cref="HeaderClickedEventArgs"/> object containing 
    /// the event arguments. 
    /// </param>
    public delegate void HeaderClicked(Header sender, HeaderClickedEventArgs e);

    /// <summary>
    /// Provides a callback method when a header is added.
    /// </summary>
    /// 
    /// <param name="sender">
    /// The creator of the event.
    /// </param>
    /// 
    /// <param name="e">
    /// The arguments for this event.
    /// </param>
    public delegate void HeaderAdded(object sender, System.EventArgs e);
}
