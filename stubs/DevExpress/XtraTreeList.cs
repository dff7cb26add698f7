// Stand-in for the DevExpress tree list (XtraTreeList): a flat list of rows on WinForms'
// DataGridView, with the column members that the program calls; not the vendor's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        internal DataGridViewColumn m_column;
        SortOrder m_sortOrder;

        public TreeListColumn(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }

        public string Caption
        {
            get { return m_column.HeaderText; }
            set { m_column.HeaderText = value; }
        }

        public int Width
        {
            get { return m_column.Width; }
            set { m_column.Width = value; }
        }

        /// <summary>The format of the cells' values, such as "d" for a short date.</summary>
        public string Format
        {
            get { return m_column.DefaultCellStyle.Format; }
            set { m_column.DefaultCellStyle.Format = value; }
        }

        public bool Visible
        {
            get { return m_column.Visible; }
            set { m_column.Visible = value; }
        }

        public SortOrder SortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value; Sort(); }
        }

        internal void Sort()
        {
            if (m_sortOrder != SortOrder.None && m_column.DataGridView.DataSource != null)
                m_column.DataGridView.Sort(m_column, m_sortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeList : UserControl
    {
        protected readonly DataGridView m_grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = true,
            RowHeadersVisible = false,
            BackgroundColor = System.Drawing.SystemColors.Window,
        };
        readonly Dictionary<string, TreeListColumn> m_columns = new Dictionary<string, TreeListColumn>();

        public TreeList()
        {
            Controls.Add(m_grid);
            // Binding selects the first row; a list starts with none selected.
            m_grid.DataBindingComplete += delegate { m_grid.ClearSelection(); };
            m_grid.VisibleChanged += delegate { m_grid.ClearSelection(); };
            m_grid.SelectionChanged += delegate { OnSelectionChanged(EventArgs.Empty); };
        }

        public event EventHandler SelectionChanged;

        public IDictionary<string, TreeListColumn> Columns { get { return m_columns; } }

        /// <summary>The rows to show; one column is made for each of the first table's columns.</summary>
        public DataTable DataSource
        {
            get { return (DataTable)m_grid.DataSource; }
            set
            {
                if (m_columns.Count == 0)
                    foreach (DataColumn field in value.Columns)
                    {
                        var column = new TreeListColumn(field.ColumnName);
                        column.m_column = DrawsIcon(column) ? new DataGridViewImageColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                        column.m_column.DataPropertyName = column.m_column.HeaderText = field.ColumnName;
                        m_grid.Columns.Add(column.m_column);
                        m_columns.Add(field.ColumnName, column);
                    }
                m_grid.DataSource = value;
                foreach (var column in m_columns.Values)
                    column.Sort();
                m_grid.ClearSelection();
            }
        }

        /// <summary>The data rows behind the selected rows.</summary>
        public IList<DataRow> SelectedRows
        {
            get
            {
                // A row being taken out has no data row any more.
                return m_grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.DataBoundItem as DataRowView)
                    .Where(v => v != null && v.Row.RowState != DataRowState.Deleted && v.Row.RowState != DataRowState.Detached).Select(v => v.Row).ToList();
            }
        }

        /// <summary>Whether the column's cells are drawn as icons rather than as text.</summary>
        protected virtual bool DrawsIcon(TreeListColumn column)
        {
            return false;
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }
    }
}
