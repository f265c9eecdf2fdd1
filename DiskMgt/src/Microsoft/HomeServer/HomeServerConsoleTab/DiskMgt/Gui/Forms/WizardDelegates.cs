/*
 * Declares one wizard event-handler signature taking a sender and plain EventArgs.
 */
using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms
{
    public delegate void HideDiskOperationWizard(object sender, EventArgs e);
}
