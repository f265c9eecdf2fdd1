using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Forms
{
    /// <summary>
    /// Raised by the licence form when the user entered a user name and a key.
    /// </summary>
    internal delegate void LicenseAcknowledgedEventHandler(object sender, LicenseAcknowledgedEventArgs e);

    internal class LicenseAcknowledgedEventArgs : EventArgs
    {
        public LicenseAcknowledgedEventArgs(string userName, string licenseKey)
        {
            LicenseUserName = userName;
            LicenseKey = licenseKey;
        }

        public string LicenseUserName { get; private set; }

        public string LicenseKey { get; private set; }
    }
}
