using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// The disk and the display name that was saved for it.
    /// </summary>
    public class SavedEventArgs : EventArgs
    {
        public SavedEventArgs(Guid qsmId, string name)
        {
            QsmId = qsmId;
            Name = name;
        }

        public Guid QsmId { get; private set; }

        public string Name { get; private set; }
    }
}
