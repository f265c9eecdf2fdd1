namespace JalraNo.DiskMgt.Common.Ipc
{
    using System;
    using Interface;

    /// <summary>
    /// Represents a serializable object that encapsulates information regarding ipc communication to clients.
    /// </summary>
    [Serializable]
    public class Notification
    {
        /// <summary>
        /// The type is [Serializable] so it crosses the IPC channel by value. Its Disk must itself
        /// be serializable or marshal-by-reference for that to succeed.
        /// </summary>
        public Notification()
        {
        }

        /// <summary>
        /// Gets or sets the IDisk.
        /// </summary>
        public IDisk Disk { get; set; }

        /// <summary>
        /// Gets or sets the NotificationType.
        /// </summary>
        public NotificationType Type { get; set; }

        /// <summary>
        /// Gets or sets the attempts.
        /// </summary>
        public int Attempts { get; set; }
    }
}
