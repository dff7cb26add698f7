/*
 * Shows event log entries in a list panel, with toolbar filters for user, entity type and timespan
 * whose choices are kept in the shared EventLogFilter settings object. The constructor loads the
 * saved filter settings and fills every filter from them. Only then does it attach the change
 * handlers and load the list. After that, each filter change writes its selection back into
 * EventLogFilter, saves it and calls RefreshData, which loads through a single reused
 * FilteredLoadWorker. Rows are built from GetDataTable and GetDataRow, whose message text comes
 * from a language template with parameters filled in. A server message that a new entry was
 * recorded also triggers a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Generic;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BasePanels;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Event.EventLog;
using PELDEBEX.ServerCluster.Common;

using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using System.Collections;

namespace PELDEBEX.Event.LogPanel
{
    [Module("EventLog.Module.LogPanel")]
    public class ctrlEventLog : BaseLogPanel<EventLog>
    {
        protected override ServerCluster.Common.ItemType ItemType { get { return ServerCluster.Common.ItemType.EventLog; } }
        protected override string ItemName { get { return LanguageService.GetString(LanguageKey.ELog_ItemName); } }
        protected override string ItemNamePlural { get { return LanguageService.GetString(LanguageKey.ELog_ItemName_Plural); } }

        /// <summary>
        /// Commands are created before the change handlers are attached, so the EditValue values
        /// set while filling the filters do not save the settings or reload. LoadData runs last,
        /// once filters and handlers are in place.
        /// </summary>
        public ctrlEventLog()
            : base(ServerProvider.Server.EventLogDB, ControlIconList.Event, "EventLog.Module.Viewer", "EventLog.Module.Preview")
        {
            InitializeComponent();
            CreateCommands();
            RegisterControlEventHandler();
            m_lvwList.LoadData(this);
        }
        
        private void CreateCommands()
        {
            // Loads the saved filter settings before any filter is built, because the user, type
            // and date lists all preselect from EventLogFilter.
            EventLogFilter.InstanceOf().LoadConfig();

            // The user filter is filled once here from the cached user list. Unlike the type and
            // date filters, it is not rebuilt on a language change.
            UserFilter = AddCommandCheckedListBox(LanguageKey.Cmenu_Event_User, LanguageKey.CmenuHint_Event_User, -1, true, true);
            CheckedListBoxItemCollection listUser = ((RepositoryItemCheckedComboBoxEdit)UserFilter.Edit).Items;
            IList<UserItem> userList = PELDEBEX.Client.Access.Cache.Shared.UserDB.ReadAll();
            FillUserFilter(listUser, userList);

            TypeFilter = AddCommandCheckedListBox(LanguageKey.Cmenu_Event_Type, LanguageKey.CmenuHint_Event_Type, -1, true, true);

            DateFilter = AddCommandListBox(LanguageKey.Cmenu_Event_Timespan, LanguageKey.CmenuHint_Event_Timespan, -1, true, true);
            ((RepositoryItemComboBox)DateFilter.Edit).TextEditStyle = TextEditStyles.Standard;
            ((RepositoryItemComboBox)DateFilter.Edit).ReadOnly = true;

            m_cmdDelete = AddCommandButton(LanguageKey.Cmenu_Delete, LanguageKey.CmenuHint_Delete, ControlIconList.Delete, true, true, Remove, CanExecuteIfSelected, AccessRight.Delete);

            // Fills the type and date filters as well as setting the captions, so this call is
            // needed for those two filters to have any items at all.
            LanguageChanged(); 
        }

        /// <summary>
        /// An empty saved user list is treated as no restriction, and every user is checked. For
        /// example, saved [A] with users A and B checks only A, and the edit text becomes "A". With
        /// nothing saved, both are checked and the text is "A, B".
        /// </summary>
        private void FillUserFilter(CheckedListBoxItemCollection items, IList<UserItem> users)
        {
            List<string> selectedNames = new List<string>();
            if (EventLogFilter.InstanceOf().Users.Any())
            {
                foreach (UserItem user in users)
                {
                    if (EventLogFilter.InstanceOf().Users.Any(t => t == user.Id))
                    {
                        items.Add(user, true);
                        selectedNames.Add(user.ToString());
                    }
                    else
                        items.Add(user, false);
                }
            }
            else
                foreach (UserItem user in users)
                {
                    items.Add(user, true);
                    selectedNames.Add(user.ToString());
                }

            // The edit value is only the comma-joined display text of the checked users.
            // SelectedUsers reads the checked items, not this string.
            UserFilter.EditValue = string.Join(", ", selectedNames.ToArray());
        }

        private void RegisterControlEventHandler()
        {
            UserFilter.EditValueChanged += m_cbeUser_EditValueChanged;

            TypeFilter.EditValueChanged += new EventHandler(m_cbeType_EditValueChanged);
            DateFilter.EditValueChanged += new EventHandler(m_cbeDate_EditValueChanged);
            // Detached in Dispose, so this subscription lasts exactly as long as the control.
            LanguageService.OnLanguageChanged += LanguageChanged;
        }

        public override void RegisterHandlers()
        {
            base.RegisterHandlers();

            // Any recorded event reported to the default module refreshes the whole list, whatever
            // user or type it concerns.
            ModuleInfoCollection.DefaultModule.AddSupportedEvent<EventLog, EventLogMessageType>(EventLogMessageType.Recorded, eventNewEventLog);
        }

        //Event handler - Start
        private void LoadEventLogsOnUserChange()
        {
            // If the user unchecks every user, an empty list is saved. At the next start,
            // FillUserFilter reads that as no restriction and checks all users again.
            EventLogFilter.InstanceOf().Users = SelectedUsers();
            EventLogFilter.InstanceOf().SaveConfig();
            RefreshData();
        }

        private void LoadEventLogsOnTypeChange()
        {
            EventLogFilter.InstanceOf().Types = SelectedTypes();
            EventLogFilter.InstanceOf().SaveConfig();
            RefreshData();
        }

        private void LoadEventLogsOnCbTimeChange()
        {
            // The date combo is read-only with standard text editing, so its edit value is one of
            // the EventLogFilterDate items added in FillDateFilter. Only its Id is stored.
            EventLogFilter.InstanceOf().Timestamp = ((EventLogFilterDate)DateFilter.EditValue).Id;
            EventLogFilter.InstanceOf().SaveConfig();
            RefreshData();
        }
        //Event handler - End

        //Get selected filter method. Start.
        private IList<Guid> SelectedUsers()
        {
            RepositoryItemCheckedComboBoxEdit comboboxEdit = (RepositoryItemCheckedComboBoxEdit)UserFilter.Edit;

            CheckedListBoxItemCollection checkedItems = comboboxEdit.GetItems();

            IList<Guid> userIdList = new List<Guid>();

            // Skips anything that is not a checked list item and any item that is not fully
            // checked. Each remaining item's value is taken as a UserItem and its Id collected.
            foreach (object item in checkedItems)
            {
                CheckedListBoxItem checkedItem = item as CheckedListBoxItem;
                if (checkedItem == null || checkedItem.CheckState != CheckState.Checked)
                    continue;

                UserItem user = checkedItem.Value as UserItem;
                userIdList.Add(user.Id);

            }
            return userIdList;
        }

        private IList<int> SelectedTypes()
        {
            List<int> types = new List<int>();
            RepositoryItemCheckedComboBoxEdit comboBox = (RepositoryItemCheckedComboBoxEdit)TypeFilter.Edit;

            CheckedListBoxItemCollection checkedItems = comboBox.GetItems();

            // Type items hold EventLogType values, so each checked type is stored as its integer
            // value. This is the same form FillTypeFilter compares against when preselecting.
            foreach (CheckedListBoxItem item in checkedItems)
                if (item.CheckState == CheckState.Checked)
                    types.Add((int)item.Value);

            return types;
        }//Get selected filter method. End.

        /// <summary>
        /// Ignores the message contents and reloads the list with the current filters. It returns
        /// null as its result.
        /// </summary>
        private EventArgs eventNewEventLog(object sender, object item, EventArgs e)
        {
            RefreshData();
            return null;
        }

        protected override LoadWorker<EventLog> GetLoadWorker()
        {
            // Created on first request and reused afterwards, so every refresh goes through the
            // same worker.
            if (m_loadWorker == null)
                m_loadWorker = new FilteredLoadWorker(this);
            return m_loadWorker;
        }

        //Remove function. Start.
        protected override bool OnRemove()
        {
            // With one selected entry, the prompt names that entry through its built message text.
            // With several, it shows the count and the plural item name. Selection[0] is read
            // whenever the count is not above one, and the delete command is registered with
            // CanExecuteIfSelected.
            string sMessage = Selection.Count > 1 ? LanguageService.GetString(LanguageKey.Messagebox_DeleteItem_WithCount_Info, Selection.Count, LanguageService.GetString(LanguageKey.ELog_ItemName_Plural).ToLower())
                                                     : LanguageService.GetString(LanguageKey.Messagebox_DeleteItem_Info, LanguageService.GetString(LanguageKey.ELog_ItemName).ToLower(), GetTextMessage(Selection[0].Item));
            string sTitle = Selection.Count > 1 ? LanguageService.GetString(LanguageKey.Messagebox_DeleteItem_Title_Plural)
                                                : LanguageService.GetString(LanguageKey.Messagebox_DeleteItem_Title_Single);


            // Each selected entry is deleted on the server one call at a time. True is returned
            // only after the user confirmed and those calls were made. Declining returns false and
            // deletes nothing.
            if (PELDEBEXMessageBox.Show(this, sMessage, sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                foreach (NewEventArgs<EventLog> log in Selection)
                    ServerProvider.Server.EventLogDB.Delete(log.Item);

                return true;
            }

            return false;
        }
        //Remove function. End

        public override DataTable GetDataTable()
        {
            // UID is the single primary key column, so each entry has one row keyed by its UID
            // string. PARENT_ID and IMAGE_INDEX carry the tree and image data that GetDataRow
            // copies from the event args.
            DataTable dataTable = new DataTable("EventLog");
            DataColumn[] primaryKeyColumns = new DataColumn[1];

            primaryKeyColumns[0] = dataTable.Columns.Add(Columns.UID, typeof(string));
            dataTable.Columns.Add(Columns.PARENT_ID, typeof(string));
            dataTable.Columns.Add(Columns.IMAGE_INDEX, typeof(int));
            dataTable.Columns.Add(Columns.LOG_ICON, typeof(Image));
            dataTable.Columns.Add(Columns.LOG_INFO, typeof(string));
            dataTable.Columns.Add(Columns.TYPE, typeof(string));
            dataTable.Columns.Add(Columns.TIMESTAMP, typeof(DateTime));

            dataTable.PrimaryKey = primaryKeyColumns;

            return dataTable;
        }

        /// <summary>
        /// Every row gets the same event icon. The timestamp is converted to local time for
        /// display. The method returns true for every entry.
        /// </summary>
        public override bool GetDataRow(NewEventArgs<EventLog> log, DataRow row)
        {
            row[Columns.UID] = log.UID;
            row[Columns.PARENT_ID] = log.ParentID;
            row[Columns.IMAGE_INDEX] = log.ImageIndex;
            row[Columns.LOG_ICON] = ControlIconList.ImageList.Images[ControlIconList.Event];
            row[Columns.TIMESTAMP] = log.Item.Timestamp.ToLocalTime();
            row[Columns.TYPE] = GetType(log.Item.Type);
            row[Columns.LOG_INFO] = GetTextMessage(log.Item);

            return true;
        }

        //Evaluate entity type. Start.
        private object GetType(EventLogType logType)
        {
            string sType = string.Empty;
            switch (logType)
            {
                case EventLogType.Category:
                    sType = EntityName.BusinessEntityCategoryNameSingle;
                    break;
                case EventLogType.Company:
                    sType = EntityName.BusinessEntityCompanyNameSingle;
                    break;
                case EventLogType.Contact:
                    sType = EntityName.BusinessEntityContactNameSingle;
                    break;
                case EventLogType.Project:
                    sType = EntityName.BusinessEntityProjectNameSingle;
                    break;
                default:
                    sType = LanguageService.GetString(LanguageKey.Unknown + logType.ToString());
                    break;
            }
            return sType;
        }//Evaluate entity type. End.

        //Text depending on eventtype. Start.
        private string GetTextMessage(EventLog log)
        {
            string info = LanguageService.GetString(log.MessageKey);
            string[] paramsData = log.ParamData.Split(new string[] { EventLog.SEPERATOR }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < paramsData.Length; ++i)
            {
                // Each parameter is first looked up as a language key under "Event.Param.". A
                // change-type parameter that names a known entity type is then replaced by that
                // entity's lower-case singular name. If neither gives any text, the raw parameter
                // is inserted as-is.
                string parameter = LanguageService.GetString("Event.Param." + paramsData[i]);
                if (paramsData[i].StartsWith(EventLog.CHANGE_TYPE_TEXT))
                {
                    string entityName = GetEntityNameOfType(paramsData[i]);
                    if (!string.IsNullOrEmpty(entityName))
                        parameter = entityName;
                }

                if (string.IsNullOrEmpty(parameter))
                    parameter = paramsData[i];

                info = info.Replace(EventLog.PARAM + i.ToString() + EventLog.PARAM_END, parameter);
            }

            // Only the first character is upper-cased, so a template that starts with a lower-case
            // inserted name still reads as a sentence. An empty result is returned unchanged.
            if (info.Length != 0)
                info = Char.ToUpper(info[0]) + info.Substring(1);
            return info;
        }//Text depending on eventtype. End.

        //Get entity name depending on change type. Start.
        private string GetEntityNameOfType(string changeType)
        {
            // The match is on the exact string CHANGE_TYPE_TEXT followed by the EntityType name.
            // Anything else returns an empty string, so GetTextMessage keeps its own lookup or the
            // raw value.
            if (changeType == EventLog.CHANGE_TYPE_TEXT + EntityType.Contact.ToString())
                return EntityName.BusinessEntityContactNameSingle.ToLower();
            else if (changeType == EventLog.CHANGE_TYPE_TEXT + EntityType.Company.ToString())
                return EntityName.BusinessEntityCompanyNameSingle.ToLower();
            else if (changeType == EventLog.CHANGE_TYPE_TEXT + EntityType.Project.ToString())
                return EntityName.BusinessEntityProjectNameSingle.ToLower();
            else if (changeType == EventLog.CHANGE_TYPE_TEXT + EntityType.Category.ToString())
                return EntityName.BusinessEntityCategoryNameSingle.ToLower();
            else
                return string.Empty;
        }//Get entity name depending on change type. End.

        //Column initialisation.. Start.
        public override void CustomizeColumns()
        {
            // The timestamp column is sorted descending, so the newest entries appear first. The
            // info column gets most of the width.
            CustomizeImageColumn(Columns.LOG_ICON);
            m_lvwList.Columns[Columns.LOG_INFO].Caption = LanguageService.GetString(LanguageKey.LogInfo);
            m_lvwList.Columns[Columns.LOG_INFO].Width = 400;

            m_lvwList.Columns[Columns.TYPE].Caption = LanguageService.GetString(LanguageKey.Type);
            m_lvwList.Columns[Columns.TYPE].Width = 80;

            CustomizeDateColumn(Columns.TIMESTAMP, LanguageKey.Timestamp);
            m_lvwList.Columns[Columns.TIMESTAMP].SortOrder = System.Windows.Forms.SortOrder.Descending;
            m_lvwList.Columns[Columns.TIMESTAMP].Width = 80;
        }//Column initialisation.. End.

        protected override void SetColName()
        {
            // Only the captions are reapplied here. Widths and sort order set in CustomizeColumns
            // are left alone.
            m_lvwList.Columns[Columns.LOG_INFO].Caption = LanguageService.GetString(LanguageKey.LogInfo);
            m_lvwList.Columns[Columns.TIMESTAMP].Caption = LanguageService.GetString(LanguageKey.Timestamp);
            m_lvwList.Columns[Columns.TYPE].Caption = LanguageService.GetString(LanguageKey.Type);
        }

        protected override bool DrawIcon(TreeListColumn treeListColumn)
        {
            // Only the LOG_ICON column is drawn as an icon.
            return treeListColumn.FieldName == Columns.LOG_ICON;
        }

        private void LanguageChanged(object sender, string languageCode)
        {
            // The language event can be raised off the UI thread. In that case the update is
            // posted to the control's thread with BeginInvoke, because the toolbar items may only
            // be changed there.
            if (InvokeRequired)
                BeginInvoke(new Action(LanguageChanged));
            else
                LanguageChanged();
        }
        /// <summary>
        /// Called both at construction and on later language changes. On later calls the change
        /// handlers are already attached, so resetting the filter values while refilling the lists
        /// can run the handlers that save the settings and reload.
        /// </summary>
        private void LanguageChanged()
        {
            UserFilter.Caption = LanguageService.GetString(LanguageKey.Cmenu_Event_User);
            UserFilter.Hint = LanguageService.GetString(LanguageKey.CmenuHint_Event_User);

            TypeFilter.Caption = LanguageService.GetString(LanguageKey.Cmenu_Event_Type);
            TypeFilter.Hint = LanguageService.GetString(LanguageKey.CmenuHint_Event_Type);

            DateFilter.Caption = LanguageService.GetString(LanguageKey.Cmenu_Event_Timespan);
            DateFilter.Hint = LanguageService.GetString(LanguageKey.CmenuHint_Event_Timespan);

            m_cmdDelete.Caption = LanguageService.GetString(LanguageKey.Cmenu_Delete);
            m_cmdDelete.Hint = LanguageService.GetString(LanguageKey.CmenuHint_Delete);

            //Update filter type names.
            FillTypeFilter();
            //Update filter timestamp name.
            FillDateFilter();
        }

        /// <summary>
        /// Rebuilds the timespan items so their names follow the current language. The first item
        /// is the no-limit entry, followed by the fixed ids "6" to "9". Each item's displayed name
        /// is looked up from ELog_Timespan_Prefix plus its id.
        /// </summary>
        private void FillDateFilter()
        {
            ((RepositoryItemComboBox)DateFilter.Edit).Items.Clear();
            ((RepositoryItemComboBox)DateFilter.Edit).Items.Add(new EventLogFilterDate(LanguageKey.NoLimit));

            ((RepositoryItemComboBox)DateFilter.Edit).Items.Add(new EventLogFilterDate("6"));
            ((RepositoryItemComboBox)DateFilter.Edit).Items.Add(new EventLogFilterDate("7"));
            ((RepositoryItemComboBox)DateFilter.Edit).Items.Add(new EventLogFilterDate("8"));
            ((RepositoryItemComboBox)DateFilter.Edit).Items.Add(new EventLogFilterDate("9"));

            // Reselects the item whose Id equals the saved Timestamp. If no item matches and
            // nothing has been selected yet, the first item (no limit) becomes the value.
            foreach (EventLogFilterDate eLogDate in ((RepositoryItemComboBox)DateFilter.Edit).Items)
            {
                if (eLogDate.Id == EventLogFilter.InstanceOf().Timestamp)
                {
                    DateFilter.EditValue = eLogDate;
                    break;
                }
            }
            if (DateFilter.EditValue == null) DateFilter.EditValue = ((RepositoryItemComboBox)DateFilter.Edit).Items[0];
        }

        /// <summary>
        /// Rebuilds the type list in the current language with all eight types unchecked. It then
        /// checks the saved ones, or all of them when nothing is saved, just as the user filter
        /// does.
        /// </summary>
        private void FillTypeFilter()
        {
            CheckedListBoxItemCollection itemCol = ((RepositoryItemCheckedComboBoxEdit)TypeFilter.Edit).Items;
            itemCol.Clear();

            //Fill with all logtypes. Start.
            itemCol.Add(EventLogType.Contact, PELDEBEX.Client.Config.EntityName.BusinessEntityContactNameSingle, CheckState.Unchecked, true);
            itemCol.Add(EventLogType.Company, PELDEBEX.Client.Config.EntityName.BusinessEntityCompanyNameSingle, CheckState.Unchecked, true);
            itemCol.Add(EventLogType.Project, PELDEBEX.Client.Config.EntityName.BusinessEntityProjectNameSingle, CheckState.Unchecked, true);
            itemCol.Add(EventLogType.Category, PELDEBEX.Client.Config.EntityName.BusinessEntityCategoryNameSingle, CheckState.Unchecked, true);
            itemCol.Add(EventLogType.User, LanguageService.GetString(LanguageKey.User), CheckState.Unchecked, true);
            itemCol.Add(EventLogType.Role, LanguageService.GetString(LanguageKey.Role), CheckState.Unchecked, true);
            itemCol.Add(EventLogType.Group, LanguageService.GetString(LanguageKey.Group), CheckState.Unchecked, true);
            itemCol.Add(EventLogType.Right, LanguageService.GetString(LanguageKey.Right), CheckState.Unchecked, true);
            //Fill with all logtypes. End.

            //Preselect saved types.
            List<String> selectedNames = new List<string>();

            if (EventLogFilter.InstanceOf().Types.Any())
            {
                foreach (CheckedListBoxItem item in itemCol)
                    if (EventLogFilter.InstanceOf().Types.Any(x => x == (int)item.Value))
                    {
                        item.CheckState = CheckState.Checked;
                        selectedNames.Add(item.Description);
                    }
            }
            else
                foreach (CheckedListBoxItem item in itemCol)
                {
                    item.CheckState = CheckState.Checked;
                    selectedNames.Add(item.Description);
                }

            // As in the user filter, the edit value is only the joined descriptions for display.
            // SelectedTypes reads the check states.
            TypeFilter.EditValue = string.Join(", ", selectedNames.ToArray());
        }

        //Designer - Start
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the language service so it no longer calls LanguageChanged on this
            // control after disposal.
            if (disposing)
            {
                LanguageService.OnLanguageChanged -= LanguageChanged;

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlEventLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctrlEventLog";
            this.Size = new System.Drawing.Size(553, 296);
            this.ResumeLayout(false);

        }
        //Designer - End

        #region control variables
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DevExpress.XtraBars.BarButtonItem m_cmdDelete;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DevExpress.XtraBars.BarEditItem m_cmbUserFilter;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DevExpress.XtraBars.BarEditItem m_cmbTypeFilter;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DevExpress.XtraBars.BarEditItem m_cmbDateFilter;
        /// <summary>
        /// Set only by GetLoadWorker, on first use.
        /// </summary>
        private FilteredLoadWorker m_loadWorker;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These properties are plain wrappers over the designer fields. The fields are assigned in
        /// CreateCommands from the toolbar helpers.
        /// </summary>
        private BarEditItem UserFilter { get { return m_cmbUserFilter; } set { m_cmbUserFilter = value; } }
        private BarEditItem TypeFilter { get { return m_cmbTypeFilter; } set { m_cmbTypeFilter = value; } }
        private BarEditItem DateFilter { get { return m_cmbDateFilter; } set { m_cmbDateFilter = value; } }

        private void m_cbeUser_EditValueChanged(object sender, EventArgs e)
        {
            LoadEventLogsOnUserChange();
        }

        private void m_cbeType_EditValueChanged(object sender, EventArgs e)
        {
            LoadEventLogsOnTypeChange();
        }

        private void m_cbeDate_EditValueChanged(object sender, EventArgs e)
        {
            LoadEventLogsOnCbTimeChange();
        }

        /// <summary>
        /// One timespan choice in the date filter. Id is the value stored in
        /// EventLogFilter.Timestamp and compared when reselecting. Name is the localized label the
        /// combo shows through ToString.
        /// </summary>
        private class EventLogFilterDate
        {
            private string _id;
            private string _name;

            public string Id
            {
                get { return _id; }
                private set { _id = value; }
            }

            public string Name
            {
                get { return _name; }
                private set { _name = value; }
            }

            /// <summary>
            /// The name is resolved once, at construction. This is why FillDateFilter creates new
            /// items on a language change instead of reusing the old ones.
            /// </summary>
            public EventLogFilterDate(string value)
            {
                Id = value;
                Name = LanguageService.GetString(LanguageKey.ELog_Timespan_Prefix + value);
            }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion

    }
}
