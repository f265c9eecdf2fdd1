using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Objects
{
    /// <summary>
    /// The multi-bay stack a bay belongs to: its Guid, type, bay count and this bay's position.
    /// A value type, so a bay that is in no stack reads STACK_TYPE.NONE and Guid.Empty. The
    /// properties are what XmlSerializer writes.
    /// </summary>
    public struct Stack
    {
        private Guid id;
        private int count;
        private int position;
        private STACK_TYPE type;

        public Guid GUID
        {
            get { return id; }
            set { id = value; }
        }

        public STACK_TYPE Type
        {
            get { return type; }
            set { type = value; }
        }

        public int StackCount
        {
            get { return count; }
            set { count = value; }
        }

        public int StackPosition
        {
            get { return position; }
            set { position = value; }
        }
    }
}
