namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    ///  Used to inform another object that we have saved a value.
    /// </summary>
    /// 
    /// <param name="sender">
    /// The creator of the event.
    /// </param>
    /// 
    /// <param name="e">
    /// The arguments with a new value.
    /// </param>
    public delegate void ChangeDisplayNameSaved(object sender, SavedEventArgs e);

    /// <summary>
    /// Used to inform another object that we have cancelled editing a value.
    /// </summary>
    /// 
    /// <param name="sender">
    /// The creator of the event.
    /// </param>
    /// 
    /// <param name="e">
    /// Just the default EventArgs, nothing new.
    /// </param>
    public delegate void ChangeDisplayNameCancelled(object sender, System.EventArgs e);
}
