using System;

namespace PELDEBEX.Client.Framework.Generic
{
    /// <summary>An item as a list row: the item, its unique id, its parent's id and its icon.</summary>
    public class NewEventArgs<T> : EventArgs
    {
        public T Item { get; set; }
        public string UID { get; set; }
        public string ParentID { get; set; }
        public int ImageIndex { get; set; }
    }
}
