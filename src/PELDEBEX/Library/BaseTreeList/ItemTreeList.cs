/*
 * Shows a host's items in a tree list bound to a DataTable, and keeps a UID-to-item map so that
 * selected rows can be turned back into their items. LoadData rebuilds the table and the map
 * together; RemoveSelected takes rows out of both.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using PELDEBEX.Client.Framework.Generic;

namespace PELDEBEX.Library.BaseTreeList
{
    /// <summary>The list of a panel's items, one row each, keyed by the items' UID.</summary>
    public class ItemTreeList<T> : TreeList
    {
        /// <summary>
        /// Holds only the items whose rows are in the table; rows are matched to items through
        /// their UID column.
        /// </summary>
        readonly Dictionary<string, NewEventArgs<T>> m_items = new Dictionary<string, NewEventArgs<T>>();

        /// <summary>Tells whether a column is drawn as an icon.</summary>
        public Func<TreeListColumn, bool> DrawIcon { get; set; }

        /// <summary>Fills the list anew with the host's items.</summary>
        public void LoadData(ITreeListHost<NewEventArgs<T>> host)
        {
            var table = host.GetDataTable();
            m_items.Clear();
            foreach (var item in host.GetItems())
            {
                var row = table.NewRow();
                // An item the host refuses gets no row and no map entry, so it can never be
                // selected.
                if (host.GetDataRow(item, row))
                {
                    table.Rows.Add(row);
                    // A repeated UID gives two rows but only one map entry, holding the later
                    // item.
                    m_items[item.UID] = item;
                }
            }
            // Read before binding, since binding the first table creates the columns. The hiding
            // and CustomizeColumns therefore run only on the first load, and later loads keep the
            // columns as set.
            var first = Columns.Count == 0;
            DataSource = table;
            if (first)
            {
                Columns["UID"].Visible = Columns["ParentID"].Visible = Columns["ImageIndex"].Visible = false;
                host.CustomizeColumns();
            }
        }

        public IList<NewEventArgs<T>> SelectedItems
        {
            get
            {
                var items = new List<NewEventArgs<T>>();
                NewEventArgs<T> item;
                foreach (var row in SelectedRows)
                    if (m_items.TryGetValue((string)row["UID"], out item))
                        items.Add(item);
                return items;
            }
        }

        /// <summary>Takes the selected rows out of the list.</summary>
        public void RemoveSelected()
        {
            foreach (var row in SelectedRows)
            {
                m_items.Remove((string)row["UID"]);
                row.Delete();
            }
            // Deleted rows are only marked until AcceptChanges removes them from the table.
            DataSource.AcceptChanges();
        }

        protected override bool DrawsIcon(TreeListColumn column)
        {
            return DrawIcon != null && DrawIcon(column);
        }
    }
}
