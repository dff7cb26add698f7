/*
 * Shows the event log as a list panel built on BaseLogPanel, which is given the server's event log
 * store. While the control is being built, it creates toolbar filters for users, event types and
 * time range, and sets their checked state from the saved EventLogFilter. Each filter change
 * writes the new value into EventLogFilter, calls SaveConfig and then RefreshData. Rows come from
 * GetDataTable and GetDataRow, which localize the type and fill the message placeholders from
 * ParamData. Loading goes through one lazily created FilteredLoadWorker, and a Recorded message
 * for EventLog also triggers a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Generic;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Config;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Library.BasePanels;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Business;

using PELDEBEX.ServerCluster.Event.EventLog;
using PELDEBEX.ServerCluster.Common;
using PELDEBEX.ServerCluster.Client;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;

using Event.LogPanel.Components;
using PELDEBEX.Client.Global;

namespace Event.LogPanel
{
    /// <summary>
    /// A list panel of EventLog items; the base constructor receives the event log store, the event
    /// icon and two module keys.
    /// </summary>
    [Module("EventLog.Module.LogPanel")]
    public class ctrlEventLog : BaseLogPanel<EventLog>
    {
        #region Implementation

        #region Private Members
        /// <summary>
        /// Created on the first GetLoadWorker call and returned again on every later call.
        /// </summary>
        FilteredLoadWorker m_loadWorker;
        /// <summary>
        /// Disposed in Dispose only when non-null; InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// InitControls runs before m_lvwList.LoadData(this), so the toolbar filters and the loaded
        /// filter config are in place before the first load.
        /// </summary>
        public ctrlEventLog()
            : base(ServerProvider.Server.EventLogDB, ControlIconList.Event, "EventLog.Module.Viewer", "EventLog.Module.Preview")
        {
            InitializeComponent();
            InitControls();
            m_lvwList.LoadData(this);
        }
        #endregion

        #region Properties
        protected override ItemType ItemType
        {
            get { return ItemType.Event; }
        }

        /// <summary>
        /// Resolved through LanguageService on every read rather than cached.
        /// </summary>
        protected override string ItemName
        {
            get { return LanguageService.GetString("Common.Entity.Event"); }
        }

        protected override string ItemNamePlural
        {
            get { return LanguageService.GetString("Common.Entity.EventPlural"); }
        }

        BarButtonItem FilterButton { get; set; }
        /// <summary>
        /// Kept so that the change handlers and the Get* helpers can read back these editors' items
        /// and values.
        /// </summary>
        DevExpress.XtraBars.BarEditItem ShowUsers { get; set; }
        DevExpress.XtraBars.BarEditItem ShowTypes { get; set; }
        DevExpress.XtraBars.BarEditItem ShowTime { get; set; }
        #endregion


        #region Settings
        private void InitControls()
        {
            // LoadConfig runs on this instance, and the rest of the code calls InstanceOf()
            // afresh, reading the loaded Users, Types and Timestamp through those calls.
            EventLogFilter filter = EventLogFilter.InstanceOf();
            filter.LoadConfig();

            #region Users Filter
            ShowUsers = AddCommandCheckedListBox("EventLog.Button.ShowUsers", "EventLog.Button.ShowUsers.Hint",
                -1, true, true);
            var items = ((DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit)ShowUsers.Edit).Items;
            var users = Shared.UserDB.ReadAll();
            var userNames = new List<string>();
            // An empty saved Users list checks every user. With saved Users {A} and users A and B,
            // only A is checked and the edit text becomes A's ToString().
            if (EventLogFilter.InstanceOf().Users.Any())
            {
                foreach (var user in users)
                {
                    if(EventLogFilter.InstanceOf().Users.Any(t => t == user.Id))
                    {
                        items.Add(user, true);
                        userNames.Add(user.ToString());
                    }
                    else
                        items.Add(user, false);
                }
            }
            else
            {
                foreach (var user in users)
                {
                    items.Add(user, true);
                    userNames.Add(user.ToString());
                }
            }
            // The combo text is set to the comma-joined names of the checked users, so it matches
            // the check marks.
            ShowUsers.EditValue = string.Join(",", userNames.ToArray());
            // The handler is attached after EditValue is seeded, so the initial setup neither
            // saves config nor refreshes.
            ShowUsers.EditValueChanged += delegate { OnUsersChanged(); };
            #endregion

            #region Types Filter
            ShowTypes = AddCommandCheckedListBox("EventLog.Button.ShowTypes", 
                "EventLog.Button.ShowTypes.Hint", -1, true, true);
            items = ((DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit)ShowTypes.Edit).Items;
            // Each item's value is an EventLogType; GetSelectedTypes and the seeding loop below
            // cast it to int. All items start unchecked and enabled.
            items.Add(EventLogType.Contact, EntityName.BusinessEntityContactNameSingle, CheckState.Unchecked, true);
            items.Add(EventLogType.Company, EntityName.BusinessEntityCompanyNameSingle, CheckState.Unchecked, true);
            items.Add(EventLogType.Project, EntityName.BusinessEntityProjectNameSingle, CheckState.Unchecked, true);
            items.Add(EventLogType.Category, EntityName.BusinessEntityCategoryNameSingle, CheckState.Unchecked, true);
            items.Add(EventLogType.Calendar, LanguageService.GetString("Event.Type.Calendar"), CheckState.Unchecked, true);
            items.Add(EventLogType.Task, LanguageService.GetString("Event.Type.Task"), CheckState.Unchecked, true);
            items.Add(EventLogType.Document, LanguageService.GetString("Event.Type.Document"), CheckState.Unchecked, true);
            items.Add(EventLogType.Opportunity, LanguageService.GetString("Event.Type.Opportunity"), CheckState.Unchecked, true);

            var itemTypes = new List<string>();
            // Same rule as for users: an empty saved Types list checks all eight types; otherwise
            // only the types whose int value was saved are checked.
            if (EventLogFilter.InstanceOf().Types.Any())
            {
                foreach (CheckedListBoxItem item in items)
                    if (EventLogFilter.InstanceOf().Types.Any(x => x == (int)item.Value))
                    {
                        item.CheckState = CheckState.Checked;
                        itemTypes.Add(item.Description);
                    }
            }
            else
            {
                foreach (CheckedListBoxItem item in items)
                {
                    item.CheckState = CheckState.Checked;
                    itemTypes.Add(item.Description);
                }
            }
            ShowTypes.EditValue = string.Join(",", itemTypes.ToArray());
            ShowTypes.EditValueChanged += delegate { OnTypesChanged(); };
            #endregion

            #region Timestamp Filter
            ShowTime = AddCommandListBox("EventLog.Button.ShowTimes", "EventLog.Button.ShowTimes.Hint",
                -1, true, true);
            // The options are localized display strings, and the saved Timestamp is compared
            // against that text. If no option matches, EditValue is left unset.
            var timeItems = ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)ShowTime.Edit).Items;
            timeItems.Add(LanguageService.GetString("EventLog.Filter.All"));
            timeItems.Add(LanguageService.GetString("EventLog.Filter.Last3Hours"));
            timeItems.Add(LanguageService.GetString("EventLog.Filter.Today"));
            timeItems.Add(LanguageService.GetString("EventLog.Filter.ThisWeek"));
            timeItems.Add(LanguageService.GetString("EventLog.Filter.ThisMonth"));

            foreach (var item in timeItems)
            {
                if (item.ToString() == EventLogFilter.InstanceOf().Timestamp)
                {
                    ShowTime.EditValue = item.ToString();
                    break;
                }
            }
            ShowTime.EditValueChanged += delegate { OnTimeChanged(); };
            #endregion

            // Opens frmFilter through OnFilter; no can-execute callback, so it stays enabled.
            FilterButton = AddCommandButton("EventLog.Button.Filter", "EventLog.Button.Filter.Hint", -1,
                                             true, true, OnFilter, null);

            // Starts disabled; CanExecuteIfSelected enables it only while the selection is
            // non-empty.
            RemoveButton = AddCommandButton("Common.Menu.Delete", "Common.Menu.Delete.Hint", ControlIconList.Delete,
                                             false, true, OnRemove, CanExecuteIfSelected);
        }

        /// <summary>
        /// Adds a subscription to EventLog Recorded messages on the default module, so new log
        /// entries reload the list through OnLogRecorded.
        /// </summary>
        public override void RegisterHandlers()
        {
            base.RegisterHandlers();

            ModuleInfoCollection.DefaultModule
                    .AddSupportedEvent<EventLog, EventLogMessageType>(
                        EventLogMessageType.Recorded, OnLogRecorded);
        }
        #region Event Handlers
        /// <summary>
        /// Replaces the saved user filter with the currently checked users, persists it, and then
        /// reloads.
        /// </summary>
        private void OnUsersChanged()
        {
            EventLogFilter.InstanceOf().Users = GetSelectedUsers();
            EventLogFilter.InstanceOf().SaveConfig();

            RefreshData();
        }

        private void OnTypesChanged()
        {
            EventLogFilter.InstanceOf().Types = GetSelectedTypes();
            EventLogFilter.InstanceOf().SaveConfig();

            RefreshData();
        }

        private void OnTimeChanged()
        {
            // Stores the displayed option text itself, which is what InitControls matches against
            // on the next start.
            EventLogFilter.InstanceOf().Timestamp = ShowTime.EditValue.ToString();
            EventLogFilter.InstanceOf().SaveConfig();

            RefreshData();
        }

        /// <summary>
        /// Collects the Id of every checked user; entries that are not CheckedListBoxItem instances
        /// are skipped.
        /// </summary>
        private IList<Guid> GetSelectedUsers()
        {
            var comboBoxEdit = (DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit)ShowUsers.Edit;
            var items = comboBoxEdit.GetItems();
            IList<Guid> list = new List<Guid>();

            foreach (var item in items)
            {
                var checkedListBoxItem = item as DevExpress.XtraEditors.Controls.CheckedListBoxItem;
                if (checkedListBoxItem != null && checkedListBoxItem.CheckState == CheckState.Checked)
                {
                    // Values were added as users from Shared.UserDB in InitControls, and this cast
                    // expects them to be UserItem.
                    var user = checkedListBoxItem.Value as UserItem;
                    list.Add(user.Id);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the int values of the checked types. If none are checked, the list is empty,
        /// which the next InitControls treats as every type checked.
        /// </summary>
        private IList<int> GetSelectedTypes()
        {
            var list = new List<int>();
            var comboBoxEdit = (DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit)ShowTypes.Edit;
            var items = comboBoxEdit.GetItems();
            foreach (CheckedListBoxItem item in items)
                if (item.CheckState == CheckState.Checked)
                    list.Add((int)item.Value);

            return list;
        }

        private void CanExecuteIfSelected(BarButtonItem button)
        {
            // Enabled exactly when at least one row is selected.
            button.Enabled = (Selection.Any());
        }

        /// <summary>
        /// Any Recorded message reloads the whole list; key, sender and args are ignored and null
        /// is returned.
        /// </summary>
        private EventArgs OnLogRecorded(object key, object sender, EventArgs e)
        {
            RefreshData();
            return null;
        }
        #endregion
        #endregion

        #region Load Data

        /// <summary>
        /// The worker is built once with this panel and reused for later loads.
        /// </summary>
        protected override LoadWorker<EventLog> GetLoadWorker()
        {
            if (m_loadWorker == null)
                m_loadWorker = new FilteredLoadWorker(this);

            return m_loadWorker;
        }
        #endregion

        #region DataTable Implementation
        /// <summary>
        /// UID is the primary key. "Event" holds the icon image that DrawIcon selects for drawing,
        /// and the remaining columns are what GetDataRow fills.
        /// </summary>
        public override DataTable GetDataTable()
        {
            var table = new DataTable("EventLog");
            table.PrimaryKey = new DataColumn[] {
                            table.Columns.Add("UID", typeof(string)) };
            table.Columns.Add("ParentID", typeof(string));
            table.Columns.Add("ImageIndex", typeof(int));
            table.Columns.Add("Event", typeof(Image));
            table.Columns.Add("Message", typeof(string));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Date", typeof(DateTime));

            return table;
        }

        public override bool GetDataRow(NewEventArgs<EventLog> log, DataRow row)
        {
            row["UID"] = log.UID;
            row["ParentID"] = log.ParentID;
            row["ImageIndex"] = log.ImageIndex;
            // Every row gets the same event icon, whatever its type.
            row["Event"] = ControlIconList.ImageList.Images[ControlIconList.Event];
            // Stored timestamps are converted to local time for display.
            row["Date"] = log.Item.Timestamp.ToLocalTime();
            // Calls the private GetType(EventLogType) below, not object.GetType.
            row["Type"] = GetType(log.Item.Type);
            
            row["Message"] = GetMessage(log.Item);
            // Always returns true, so every log passed in produces a row.
            return true;
        }

        /// <summary>
        /// Contact, Company, Project and Category use the singular EntityName strings. Any other
        /// type looks up "Event.Type." plus the enum name, so Task reads "Event.Type.Task". The
        /// result is a string returned as object.
        /// </summary>
        private object GetType(EventLogType eventLogType)
        {
            var type = string.Empty;
            
            switch (eventLogType)
            {
                case EventLogType.Category:
                    type = EntityName.BusinessEntityCategoryNameSingle;
                    break;
                case EventLogType.Company:
                    type = EntityName.BusinessEntityCompanyNameSingle;
                    break;
                case EventLogType.Contact:
                    type = EntityName.BusinessEntityContactNameSingle;
                    break;
                case EventLogType.Project:
                    type = EntityName.BusinessEntityProjectNameSingle;
                    break;
                case EventLogType.Calendar:
                case EventLogType.Task:
                case EventLogType.Document:
                    type = LanguageService.GetString("Event.Type." + eventLogType.ToString());
                    break;
                default:
                    type = LanguageService.GetString("Event.Type." + eventLogType.ToString());
                    break;
            }

            return type;
        }

        /// <summary>
        /// Starts from the localized template for MessageKey, splits ParamData on ";;" and replaces
        /// "{i}" with the resolved i-th parameter. Empty entries are dropped before indexing, so
        /// "a;;;;b" yields two parameters and b fills {1}, not {2}.
        /// </summary>
        private string GetMessage(EventLog item)
        {
            var message = LanguageService.GetString(item.MessageKey);
            var parameters = item.ParamData.Split(new[] {";;"}, StringSplitOptions.RemoveEmptyEntries);
            for(int i = 0; i < parameters.Length; i++)
            {
                // The default resolution is the localized "Event.Param." + parameter. A matching
                // "Entity." name below overrides it, and if both give null or empty, the raw
                // parameter text is used.
                var parameter = LanguageService.GetString("Event.Param." + parameters[i]);
                if(parameters[i].StartsWith("Entity."))
                {
                    string entityName = GetEntityName(parameters[i]);
                    if (!string.IsNullOrEmpty(entityName))
                        parameter = entityName;
                }

                if (string.IsNullOrEmpty(parameter))
                    parameter = parameters[i];
                // A placeholder with no matching parameter is left in the text unchanged.
                message = message.Replace("{" + i + "}", parameter);
            }

            return message;
        }

        /// <summary>
        /// Maps "Entity." plus one of the four EntityType names to the lowercase singular entity
        /// name; any other text returns empty so the caller keeps its own lookup.
        /// </summary>
        private string GetEntityName(string changeType)
        {
            if(changeType == "Entity." + EntityType.Contact)
                return EntityName.BusinessEntityContactNameSingle.ToLower();
            else if (changeType == "Entity." + EntityType.Company)
                return EntityName.BusinessEntityCompanyNameSingle.ToLower();
            else if (changeType == "Entity." + EntityType.Project)
                return EntityName.BusinessEntityProjectNameSingle.ToLower();
            else if (changeType == "Entity." + EntityType.Category)
                return EntityName.BusinessEntityCategoryNameSingle.ToLower();
                
            return string.Empty;
        }

        /// <summary>
        /// Sets captions and widths. Date is sorted descending so the newest events appear first.
        /// </summary>
        public override void CustomizeColumns()
        {
            CustomizeImageColumn("Event");

            m_lvwList.Columns["Message"].Caption = LanguageService.GetString("EventLog.Column.Message");
            m_lvwList.Columns["Message"].Width = 400;

            m_lvwList.Columns["Type"].Caption = LanguageService.GetString("EventLog.Column.Type");
            m_lvwList.Columns["Type"].Width = 80;

            CustomizeDateColumn("Date", "EventLog.Column.Date");
            m_lvwList.Columns["Date"].SortOrder = SortOrder.Descending;
            m_lvwList.Columns["Date"].Width = 80;
        }

        /// <summary>
        /// Reapplies only the three captions, leaving widths and sort order as they are.
        /// </summary>
        protected override void SetColName()
        {
            m_lvwList.Columns["Message"].Caption = LanguageService.GetString("EventLog.Column.Message");
            m_lvwList.Columns["Date"].Caption = LanguageService.GetString("EventLog.Column.Date");
            m_lvwList.Columns["Type"].Caption = LanguageService.GetString("EventLog.Column.Type");
        }

        /// <summary>
        /// Only the "Event" column is drawn as an icon.
        /// </summary>
        protected override bool DrawIcon(TreeListColumn treeListColumn)
        {
            return treeListColumn.FieldName == "Event";
        }
        #endregion

        #region ToolBar Events
        /// <summary>
        /// The list reloads only when the dialog closes with OK.
        /// </summary>
        private void OnFilter()
        {
            using (frmFilter frm = new frmFilter())
            {
                if (frm.ShowDialog(Global.FrmMain) == DialogResult.OK)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// The dialog offers Yes, No and Cancel, with No as the default. Only Yes deletes: each
        /// selected entry is deleted on the server one at a time, then Remove() runs.
        /// </summary>
        private void OnRemove()
        {
            if (PELDEBEXMessageBox.Show(
              LanguageService.GetString("Form.EventLog.ctrlEventLog.ConfirmDelete.Message2"),
                LanguageService.GetString("Form.EventLog.ctrlEventLog.ConfirmDelete.Caption"),
            MessageBoxButtons.YesNoCancel,
            MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {     
                foreach (var ev in Selection)
                {
                    ServerProvider.Server.EventLogDB.Delete(ev.Item);
                }
                Remove();
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: sets font-based scaling, the control's name and its default size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ctrlEventLog";
            this.Size = new System.Drawing.Size(553, 296);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
