// Host stand-in for the Windows Home Server console's shared state
// (Microsoft.HomeServer.Controls.CommonState): whether a server backup or restore runs, read from
// the server description file's backupOrRestoreInProgress attribute.
namespace Microsoft.HomeServer.Controls
{
    using Microsoft.HomeServer.SDK.Interop.v1;

    public static class CommonState
    {
        public static bool ServerBackupOrRestoreInProgress
        {
            get { return ServerDescription.Bool(ServerDescription.Load(), "backupOrRestoreInProgress"); }
        }
    }
}
