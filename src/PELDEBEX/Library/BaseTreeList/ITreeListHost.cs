using System.Collections.Generic;
using System.Data;

namespace PELDEBEX.Library.BaseTreeList
{
    /// <summary>What a list needs from the panel that shows it.</summary>
    public interface ITreeListHost<TArgs>
    {
        /// <summary>An empty table with the list's columns.</summary>
        DataTable GetDataTable();
        /// <summary>Fills the row of one item; false leaves the item out.</summary>
        bool GetDataRow(TArgs item, DataRow row);
        /// <summary>Sets the columns' captions, widths and order once the list has its columns.</summary>
        void CustomizeColumns();
        /// <summary>The items to show.</summary>
        IList<TArgs> GetItems();
        /// <summary>The icon of the items' rows.</summary>
        int ImageIndex { get; }
    }
}
