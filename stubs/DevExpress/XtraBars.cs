// Stand-in for the DevExpress bars (XtraBars): tool bar items and the tool bar that shows them,
// written on WinForms' ToolStrip from what the program calls; not the vendor's code.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public abstract class BarItem
    {
        string m_caption, m_hint;

        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; OnChanged(); }
        }

        public string Hint
        {
            get { return m_hint; }
            set { m_hint = value; OnChanged(); }
        }

        /// <summary>Raised when something that the tool bar shows has changed.</summary>
        public event EventHandler Changed;

        protected void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class BarButtonItem : BarItem
    {
        bool m_enabled = true;

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; OnChanged(); }
        }

        public event EventHandler ItemClick;

        public void PerformClick()
        {
            if (Enabled && ItemClick != null)
                ItemClick(this, EventArgs.Empty);
        }
    }

    public class BarEditItem : BarItem
    {
        object m_editValue;

        /// <summary>The editor: a RepositoryItemCheckedComboBoxEdit or a RepositoryItemComboBox.</summary>
        public object Edit { get; set; }

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value))
                    return;
                m_editValue = value;
                OnChanged();
                if (EditValueChanged != null)
                    EditValueChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;
    }

    /// <summary>A tool bar that shows bar items: buttons, drop-downs with check boxes, and lists.</summary>
    public class Bar : ToolStrip
    {
        /// <summary>
        /// Turns each item into a ToolStrip item on this control and keeps it in step through the
        /// item's Changed event. A DevExpress Bar, by contrast, is not itself a WinForms control
        /// and is owned by a BarManager.
        /// </summary>
        public void AddItem(BarItem item, bool beginGroup)
        {
            if (beginGroup && Items.Count > 0)
                Items.Add(new ToolStripSeparator());

            var button = item as BarButtonItem;
            if (button != null)
            {
                var view = new ToolStripButton();
                view.Click += delegate { button.PerformClick(); };
                Show(item, view, () => view.Enabled = button.Enabled);
                return;
            }

            var edit = (BarEditItem)item;
            var label = new ToolStripLabel();
            Show(item, label, null);
            var checkedEdit = edit.Edit as RepositoryItemCheckedComboBoxEdit;
            if (checkedEdit != null)
            {
                var view = new ToolStripDropDownButton { AutoSize = false, Width = 180, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
                checkedEdit.Items.AttachTo(view.DropDown, () => edit.EditValue = checkedEdit.Items.GetCheckedText());
                Show(item, view, () => view.Text = Convert.ToString(edit.EditValue));
            }
            else
            {
                var list = (RepositoryItemComboBox)edit.Edit;
                var view = new ToolStripComboBox { DropDownStyle = list.DropDownStyle };
                list.AttachTo(view.Items);
                list.Items.CollectionChanged += delegate { view.SelectedItem = edit.EditValue; };
                view.SelectedIndexChanged += delegate { edit.EditValue = view.SelectedItem; };
                Show(item, view, () => view.SelectedItem = edit.EditValue);
            }
        }

        /// <summary>Adds the view and keeps its caption, hint and state equal to the item's.</summary>
        void Show(BarItem item, ToolStripItem view, Action update)
        {
            EventHandler changed = delegate
            {
                if (view is ToolStripLabel || view is ToolStripButton)
                    view.Text = item.Caption;
                view.ToolTipText = item.Hint;
                if (update != null)
                    update();
            };
            item.Changed += changed;
            changed(item, EventArgs.Empty);
            Items.Add(view);
        }
    }
}
