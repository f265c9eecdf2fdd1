/*
 * Carries a title and a message as event data; the internal constructor sets both, and internal
 * properties read or replace them. It does no checking, so either value may be null.
 */
using System;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Helper
{
    internal sealed class MessageEventArgs : EventArgs {
        string _title;
        string _message;

        internal MessageEventArgs(string Title, string Message) {
            this.Title = Title;
            this.Message = Message;
        }

        internal string Title {
            get {
                return this._title;
            }
            set {
                this._title = value;
            }
        }

        internal string Message {
            get {
                return this._message;
            }
            set {
                this._message = value;
            }
        }
    }
}
