/*
 * Provides the common body of a list panel: a top tool bar of commands over an ItemTreeList that
 * the panel fills as its ITreeListHost. Subclasses supply the columns, the row filling and a
 * LoadWorker. RefreshData hands the panel to the list, which calls back GetDataTable, GetItems,
 * GetDataRow and, on the first load, CustomizeColumns. Commands registered with a check are
 * re-evaluated after each selection change, refresh and removal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Generic;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Common;

namespace PELDEBEX.Library.BasePanels
{
    /// <summary>A panel that lists items of one kind under a tool bar of commands.</summary>
    public abstract class BaseLogPanel<T> : UserControl, ITreeListHost<NewEventArgs<T>>
    {
        readonly Bar m_bar = new Bar { Dock = DockStyle.Top };
        /// <summary>
        /// Buttons paired with their canExecute check; UpdateCommands reruns each check on its
        /// button.
        /// </summary>
        readonly List<Tuple<BarButtonItem, Action<BarButtonItem>>> m_commands = new List<Tuple<BarButtonItem, Action<BarButtonItem>>>();
        /// <summary>
        /// Stays -1 unless the four-argument constructor sets it; ImageIndex hands it to the load
        /// worker for each row.
        /// </summary>
        readonly int m_icon = -1;
        protected readonly ItemTreeList<T> m_lvwList = new ItemTreeList<T> { Dock = DockStyle.Fill };

        protected BaseLogPanel()
        {
            // The list is added before the bar because WinForms docks controls in reverse order of
            // the collection: the bar takes the top edge first, and the list fills what remains.
            Controls.Add(m_lvwList);
            Controls.Add(m_bar);
            m_lvwList.DrawIcon = DrawIcon;
            m_lvwList.SelectionChanged += delegate { UpdateCommands(); };
            LanguageService.OnLanguageChanged += LanguageService_OnLanguageChanged;
            // This virtual call runs inside the base constructor, before the subclass constructor
            // body. An override therefore sees the subclass's field initializers but nothing that
            // body sets, and it sees ImageIndex as -1.
            RegisterHandlers();
        }

        protected BaseLogPanel(object db, int icon, string viewerModule, string previewModule)
            : this()
        {
            m_icon = icon;
        }

        protected abstract ItemType ItemType { get; }
        protected abstract string ItemName { get; }
        protected abstract string ItemNamePlural { get; }

        protected BarButtonItem RemoveButton { get; set; }

        /// <summary>The items of the selected rows.</summary>
        public IList<NewEventArgs<T>> Selection
        {
            // A new list on every read, built from the rows selected at that moment.
            get { return m_lvwList.SelectedItems; }
        }

        public int ImageIndex
        {
            get { return m_icon; }
        }

        /// <summary>Registers the server messages that the panel handles; called once, when the panel is made.</summary>
        public virtual void RegisterHandlers()
        {
        }

        protected abstract LoadWorker<T> GetLoadWorker();
        public abstract DataTable GetDataTable();
        public abstract bool GetDataRow(NewEventArgs<T> item, DataRow row);
        public abstract void CustomizeColumns();
        /// <summary>Sets the column captions in the current language.</summary>
        protected abstract void SetColName();

        protected virtual bool DrawIcon(TreeListColumn treeListColumn)
        {
            return false;
        }

        public IList<NewEventArgs<T>> GetItems()
        {
            // Creates a new worker on every load and asks it for all items, since Load starts from
            // DateTime.MinValue.
            return GetLoadWorker().Load();
        }

        /// <summary>Loads the whole list again; may be called from any thread.</summary>
        public void RefreshData()
        {
            // A refresh posted from another thread may arrive after the panel is gone; it then
            // does nothing.
            if (IsDisposed)
                return;
            // Off the UI thread, the call is posted back to this method and returns at once,
            // before the data is loaded.
            if (InvokeRequired)
                BeginInvoke(new Action(RefreshData));
            else
            {
                m_lvwList.LoadData(this);
                UpdateCommands();
            }
        }

        /// <summary>Takes the selected rows out of the list when OnRemove agrees.</summary>
        public void Remove()
        {
            // The base OnRemove always agrees; an override can ask or act first and return false
            // to keep the rows. The commands are updated either way.
            if (OnRemove())
                m_lvwList.RemoveSelected();
            UpdateCommands();
        }

        protected virtual bool OnRemove()
        {
            return true;
        }

        protected void CanExecuteIfSelected(BarButtonItem button)
        {
            // Enabled only while at least one selected row maps to a known item.
            button.Enabled = Selection.Any();
        }

        protected BarEditItem AddCommandCheckedListBox(string captionKey, string hintKey, int imageIndex, bool beginGroup, bool visible)
        {
            return AddCommand(new BarEditItem { Edit = new RepositoryItemCheckedComboBoxEdit() }, captionKey, hintKey, beginGroup, visible);
        }

        protected BarEditItem AddCommandListBox(string captionKey, string hintKey, int imageIndex, bool beginGroup, bool visible)
        {
            return AddCommand(new BarEditItem { Edit = new RepositoryItemComboBox() }, captionKey, hintKey, beginGroup, visible);
        }

        /// <summary>A button that runs <paramref name="execute"/>; <paramref name="canExecute"/> sets whether it is usable, whenever the selection changes.</summary>
        protected BarButtonItem AddCommandButton(string captionKey, string hintKey, int imageIndex, bool beginGroup, bool visible,
            Action execute, Action<BarButtonItem> canExecute)
        {
            var button = AddCommand(new BarButtonItem(), captionKey, hintKey, beginGroup, visible);
            button.ItemClick += delegate { execute(); };
            // Without a check, the button stays enabled and is never re-evaluated.
            if (canExecute != null)
            {
                m_commands.Add(Tuple.Create(button, canExecute));
                // Runs once now, so the button's first state matches the current selection.
                canExecute(button);
            }
            return button;
        }

        /// <summary>As above; the button is usable only when the signed-in user has <paramref name="right"/>.</summary>
        protected BarButtonItem AddCommandButton(string captionKey, string hintKey, int imageIndex, bool beginGroup, bool visible,
            Action execute, Action<BarButtonItem> canExecute, AccessRight right)
        {
            // Wraps the check so that both conditions must hold. canExecute must not be null here,
            // since the wrapper calls it. The right is asked of the server again at every update.
            return AddCommandButton(captionKey, hintKey, imageIndex, beginGroup, visible, execute, button =>
            {
                canExecute(button);
                button.Enabled &= ServerProvider.Server.HasRight(Client.Global.Global.LoginUserId, right);
            });
        }

        protected void CustomizeImageColumn(string fieldName)
        {
            m_lvwList.Columns[fieldName].Caption = string.Empty;
            m_lvwList.Columns[fieldName].Width = 24;
        }

        protected void CustomizeDateColumn(string fieldName, string captionKey)
        {
            m_lvwList.Columns[fieldName].Caption = LanguageService.GetString(captionKey);
            // "d" is the .NET short date pattern, so only the date shows, ordered as the current
            // culture orders it.
            m_lvwList.Columns[fieldName].Format = "d";
        }

        TItem AddCommand<TItem>(TItem item, string captionKey, string hintKey, bool beginGroup, bool visible) where TItem : BarItem
        {
            item.Caption = LanguageService.GetString(captionKey);
            item.Hint = LanguageService.GetString(hintKey);
            // A command created invisible still gets its texts and is returned, but it never
            // appears on the bar.
            if (visible)
                m_bar.AddItem(item, beginGroup);
            return item;
        }

        void UpdateCommands()
        {
            foreach (var command in m_commands)
                command.Item2(command.Item1);
        }

        void LanguageService_OnLanguageChanged(object sender, string newLanguage)
        {
            // The language event can be raised from any thread, while column captions must be set
            // on the UI thread, so the call is posted there when needed.
            if (InvokeRequired)
                BeginInvoke(new Action(SetColName));
            else
                SetColName();
        }

        protected override void Dispose(bool disposing)
        {
            // Without this, the static event would keep this panel reachable and keep calling it
            // after disposal.
            if (disposing)
                LanguageService.OnLanguageChanged -= LanguageService_OnLanguageChanged;
            base.Dispose(disposing);
        }
    }
}
