// Stand-in for the DevExpress editors (XtraEditors): small working WinForms replacements of the
// members that the program calls, not the vendor's code.
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, DisableTextEditor }

    /// <summary>An editor's button; the stand-in's editors always show their drop-down button.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind) { }
    }

    public class CheckedListBoxItem
    {
        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; }

        public override string ToString()
        {
            return Description ?? Convert.ToString(Value);
        }
    }

    public class CheckedListBoxItemCollection : ObservableCollection<CheckedListBoxItem>
    {
        public void Add(object value, bool isChecked)
        {
            Add(value, null, isChecked ? CheckState.Checked : CheckState.Unchecked, true);
        }

        public void Add(object value, string description, CheckState checkState, bool enabled)
        {
            Add(new CheckedListBoxItem { Value = value, Description = description, CheckState = checkState, Enabled = enabled });
        }

        public List<object> GetCheckedValues()
        {
            return this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
        }

        /// <summary>The checked items' texts, as the edit shows them.</summary>
        public string GetCheckedText()
        {
            return string.Join(", ", this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
        }

        /// <summary>
        /// Lets a drop-down menu show the items with check boxes. The checks are taken into the
        /// items when it closes, and then <paramref name="closed"/> is told.
        /// </summary>
        public void AttachTo(ToolStripDropDown menu, Action closed)
        {
            CollectionChanged += delegate
            {
                menu.Items.Clear();
                foreach (var item in this)
                    menu.Items.Add(new ToolStripMenuItem(item.ToString()) { CheckOnClick = true, Enabled = item.Enabled, Tag = item });
            };
            menu.Opening += delegate
            {
                foreach (ToolStripMenuItem entry in menu.Items)
                    entry.Checked = ((CheckedListBoxItem)entry.Tag).CheckState == CheckState.Checked;
            };
            menu.Closing += (s, e) => e.Cancel = e.CloseReason == ToolStripDropDownCloseReason.ItemClicked;
            menu.Closed += delegate
            {
                foreach (ToolStripMenuItem entry in menu.Items)
                    ((CheckedListBoxItem)entry.Tag).CheckState = entry.Checked ? CheckState.Checked : CheckState.Unchecked;
                closed();
            };
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : ISupportInitialize
    {
        public RepositoryItemCheckedComboBoxEdit()
        {
            Items = new CheckedListBoxItemCollection();
            Buttons = new List<EditorButton>();
        }

        public CheckedListBoxItemCollection Items { get; private set; }
        public List<EditorButton> Buttons { get; private set; }

        public CheckedListBoxItemCollection GetItems()
        {
            return Items;
        }

        // Nothing waits for the end of the initialisation: every property takes effect when set.
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RepositoryItemComboBox : ISupportInitialize
    {
        public RepositoryItemComboBox()
        {
            Items = new ObservableCollection<object>();
            Buttons = new List<EditorButton>();
        }

        public ObservableCollection<object> Items { get; private set; }
        public List<EditorButton> Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get; set; }
        public bool ReadOnly { get; set; }

        /// <summary>How a WinForms combo box shows this edit: typing is allowed only in a writable standard edit.</summary>
        public ComboBoxStyle DropDownStyle
        {
            get { return TextEditStyle == TextEditStyles.Standard && !ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        /// <summary>Keeps <paramref name="items"/> equal to this edit's items.</summary>
        public void AttachTo(ComboBox.ObjectCollection items)
        {
            Items.CollectionChanged += delegate
            {
                items.Clear();
                items.AddRange(Items.ToArray());
            };
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class SimpleButton : Button
    {
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox();
            Properties.AttachTo(Items);
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public RepositoryItemComboBox Properties { get; private set; }

        /// <summary>
        /// EditValue here is just the selected item, so setting a value that is not among the items
        /// leaves the selection as it was. DevExpress's ComboBoxEdit keeps any value as its edit
        /// value.
        /// </summary>
        public object EditValue
        {
            get { return SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>
        /// The typing style is taken from Properties only when the control is created, so later
        /// changes to TextEditStyle or ReadOnly are not applied here, unlike DevExpress, where they
        /// take effect at once.
        /// </summary>
        protected override void OnCreateControl()
        {
            DropDownStyle = Properties.DropDownStyle;
            base.OnCreateControl();
        }
    }

    /// <summary>A button that shows the checked items and drops them down with check boxes.</summary>
    public class CheckedComboBoxEdit : Button
    {
        readonly ContextMenuStrip m_menu = new ContextMenuStrip();

        public CheckedComboBoxEdit()
        {
            Properties = new RepositoryItemCheckedComboBoxEdit();
            TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Properties.Items.AttachTo(m_menu, () => Text = Properties.Items.GetCheckedText());
            Properties.Items.CollectionChanged += delegate { Text = Properties.Items.GetCheckedText(); };
        }

        public RepositoryItemCheckedComboBoxEdit Properties { get; private set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            m_menu.Show(this, 0, Height);
        }
    }
}
