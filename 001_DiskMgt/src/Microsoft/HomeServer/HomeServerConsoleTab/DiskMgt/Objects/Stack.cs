using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
    /// <summary>
    /// Holds two integers and a stack type under a Guid; all fields are private.
    /// </summary>
    public struct Stack
    {
        private Guid id;
        private int first;
        private int second;
        private STACK_TYPE type;
    }
}
