using System;
using System.Collections;
using System.Windows.Forms;

namespace Microsoft.HomeServer.HomeServerConsoleTab.DiskMgt.Gui.Controls
{
    /// <summary>
    /// Typed list of Header objects that raises Added and Removed after each Add or Remove call.
    /// </summary>
    public class HeaderCollection : CollectionBase {
        private event HeaderAdded _added = null;
        private event HeaderRemoved _removed = null;

        public HeaderCollection() {}

        public event HeaderAdded Added {
            add { _added += value; }
            remove { _added -= value; }
        }

        public event HeaderRemoved Removed {
            add { _removed += value; }
            remove { _removed -= value; }
        }

        /// <summary>
        /// Obtains the Header based on the provided index.
        /// </summary>
        /// <param name="index">
        /// The index of the Header contained in the Collection
        /// </param>
        public Header this[int index] {
            get {
                return (Header) List[index];
            }
        }
        
        /// <summary>
        /// Whether or not the collection contains a MouseDown at the 
        /// specified location
        /// </summary>
        public bool ContainsClick(MouseEventArgs args) {
            foreach (Header header in List) {                
                // A header is hit when its Region contains the mouse location; the first match
                // ends the scan.
                if (header.Region.Contains(args.Location)) {
                    return true;
                }
            }
            return false;
        }

        public bool Contains(Header header) {
            return List.Contains(header);
        }

        public int IndexOf(Header header) {
            return List.IndexOf(header);
        }

        /// <summary>
        /// Unlike the indexer, returns null instead of throwing for an index outside 0..Count-1.
        /// </summary>
        public Header Find(int index) {
            if (index < List.Count && index >= 0) {
                return (Header) List[index];
            }
            return null;
        }

        /// <summary>
        /// Adds a single Header to the collection
        /// </summary>
        /// <param name="header">Header to add (not-null)</param>
        /// <returns>Index of the item added</returns>
        public int Add(Header header) {
            int value = List.Add(header);
            if (_added != null) {
                _added(this, new EventArgs());
            }
            return value;
        }

        /// <summary>
        /// Removes the specified Header from the collection
        /// </summary>
        /// <param name="header">Header to remove (not-null)</param>
        public void Remove(Header header) {
            List.Remove(header);
            // Raised even when the header was not in the list, since List.Remove ignores missing
            // items.
            if (_removed != null) {
                _removed(this, new EventArgs());
            }
        }
    }
}
