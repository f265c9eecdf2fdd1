// Host stand-in for the Windows Home Server storage manager types: the disk role
// (Microsoft.HomeServer.Controls.QSM) and the object status (qsmif).
namespace Microsoft.HomeServer.Controls.QSM
{
    public enum DiskRole
    {
        UNKNOWN = 0,
        SYSTEM,
        BACKUP,
        REDUNDANCY,
        INACTIVE,
        StoragePool = SYSTEM,
        Secondary = REDUNDANCY
    }
}

namespace qsmif
{
    public enum QSM_OBJECT_STATUS
    {
        NOT_INITIALIZED = 0,
        CONNECTED = 1,
        QSM_STATUS_OK = 1,
        QSM_OBJECT_STATUS_ENABLED = 1,
        QSM_OBJECT_STATUS_HEALTHY = 1,
        NOT_PRESENT = 2,
        QSM_OBJECT_STATUS_MISSING = 2
    }
}
