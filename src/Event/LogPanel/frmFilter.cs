/*
 * Dialog that edits the event log filter: a time range, entry types and users. On construction it
 * builds the controls, localizes their labels and fills them from the saved EventLogFilter. OK
 * writes the selections back into the same shared instance and saves them, while Cancel closes
 * without saving. The form listens for language changes until Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Access.Cache;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Framework.Business;
using DevExpress.XtraEditors.Controls;
using PELDEBEX.ServerCluster.Event.EventLog;

namespace Event.LogPanel
{
    public partial class frmFilter : DevExpress.XtraEditors.XtraForm
    {
        private delegate void ChangeUILanguageDlg();
        public frmFilter()
        {
            // The controls must exist before ChangeUILanguage and InitControls set their text and
            // items.
            InitializeComponent();
            PELDEBEX.Client.Language.LanguageService.OnLanguageChanged += new LanguageChangedDlg(LanguageService_OnLanguageChanged);
            ChangeUILanguage();
            InitControls();

        }

        private void LanguageService_OnLanguageChanged(object sender, string newLanguage)
        {
            // The language event may be raised on another thread, so BeginInvoke queues the update
            // onto the form's UI thread.
            if (this.InvokeRequired)
                this.BeginInvoke(new ChangeUILanguageDlg(ChangeUILanguage));
            else
                ChangeUILanguage();
        }

        private void ChangeUILanguage()
        {
            this.Text = LanguageService.GetString("Task.Filter.Title");

            lblTimestamp.Text = LanguageService.GetString("Form.EventLog.frmFilter.lblTimeStamp.Text");
            lblType.Text = LanguageService.GetString("Form.Task.Viewer.frmTaskViewer.lblType.Text");

            cmdCancel.Text = LanguageService.GetString("Common.Button.Cancel");
            cmdOK.Text = LanguageService.GetString("Common.Button.Ok");
        }
        private void InitControls()
        {
            //timestamp
            cmbTimestamp.Properties.Items.Add(LanguageService.GetString("EventLog.Filter.All"));
            // All is added first, so index 0, selected below as the default, applies no time limit
            // in the load worker.
            cmbTimestamp.Properties.Items.Add(LanguageService.GetString("EventLog.Filter.Last3Hours"));
            cmbTimestamp.Properties.Items.Add(LanguageService.GetString("EventLog.Filter.Today"));
            cmbTimestamp.Properties.Items.Add(LanguageService.GetString("EventLog.Filter.ThisWeek"));
            cmbTimestamp.Properties.Items.Add(LanguageService.GetString("EventLog.Filter.ThisMonth"));
            
            //type
            lstType.Properties.Items.Add(EventLogType.Contact, EntityName.BusinessEntityContactNameSingle, CheckState.Unchecked, true);
            // Each type item's value is its EventLogType; GetCheckedComboBoxItems casts it to int
            // when saving, and SetCheckedComboBoxItems compares it with the saved Types when
            // restoring.
            lstType.Properties.Items.Add(EventLogType.Company, EntityName.BusinessEntityCompanyNameSingle, CheckState.Unchecked, true);
            lstType.Properties.Items.Add(EventLogType.Project, EntityName.BusinessEntityProjectNameSingle, CheckState.Unchecked, true);
            lstType.Properties.Items.Add(EventLogType.Category, EntityName.BusinessEntityCategoryNameSingle, CheckState.Unchecked, true);
            lstType.Properties.Items.Add(EventLogType.Calendar, LanguageService.GetString("Event.Type.Calendar"), CheckState.Unchecked, true);
            lstType.Properties.Items.Add(EventLogType.Task, LanguageService.GetString("Event.Type.Task"), CheckState.Unchecked, true);
            lstType.Properties.Items.Add(EventLogType.Document, LanguageService.GetString("Event.Type.Document"), CheckState.Unchecked, true);
            lstType.Properties.Items.Add(EventLogType.Opportunity, LanguageService.GetString("Event.Type.Opportunity"), CheckState.Unchecked, true);

            //load value
            EventLogFilter ef = EventLogFilter.InstanceOf();
            // Reloads the saved settings so the form opens with the last saved choices.
            ef.LoadConfig();

            // This is the fallback when no item's text equals the saved range.
            cmbTimestamp.SelectedIndex = 0;
            
            foreach (var item in cmbTimestamp.Properties.Items)
                if (item.ToString() == ef.Timestamp)
                {
                    cmbTimestamp.SelectedItem = item;
                    break;
                }

            SetCheckedComboBoxItems(lstType, ef.Types);
            //set user
            var users = PELDEBEX.Client.Access.Cache.Shared.UserDB.ReadAll();
            foreach (UserItem user in users)
            {
                // A user is checked when its Id appears in the saved Users list; an empty list
                // leaves every user unchecked.
                if (ef.Users.Where(t => t == user.Id).Count() > 0)
                    lstUser.Properties.Items.Add(user, true);
                else
                    lstUser.Properties.Items.Add(user, false);
                
            }
        }
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            EventLogFilter ef = EventLogFilter.InstanceOf();
            // The range is saved as the selected item's displayed text, which the load worker
            // compares against the same localized strings.
            ef.Timestamp = cmbTimestamp.EditValue.ToString();
            ef.Types = GetCheckedComboBoxItems(lstType);
            ef.Users = GetSelectedUsers();
            // Persists the shared instance; the load worker calls LoadConfig before each load and
            // so picks up these settings.
            ef.SaveConfig();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private IList<Guid> GetSelectedUsers()
        {
            IList<Guid> users = new List<Guid>();
            // Values that are not UserItem are skipped, and checking nothing yields an empty list.
            foreach (object value in lstUser.Properties.Items.GetCheckedValues())
            {
                UserItem user = value as UserItem;
                if (user != null)
                    users.Add(user.Id);
            }
            return users;
        }

        /// <summary>
        /// Collects the int values of the checked items; for the type list these are the
        /// EventLogType values added in InitControls.
        /// </summary>
        private IList<int> GetCheckedComboBoxItems(DevExpress.XtraEditors.CheckedComboBoxEdit control)
        {
            List<int> list = new List<int>();
            foreach (CheckedListBoxItem item in control.Properties.Items)
                if (item.CheckState == CheckState.Checked)
                    list.Add((int)item.Value);

            return list;
        }
        /// <summary>
        /// Only checks matching items and never unchecks any, so it relies on items being added
        /// unchecked; values with no matching item are ignored.
        /// </summary>
        private void SetCheckedComboBoxItems(DevExpress.XtraEditors.CheckedComboBoxEdit control, IEnumerable<int> list)
        {
            foreach (CheckedListBoxItem item in control.Properties.Items)
                if (list.Any(x => x == (int)item.Value))
                    item.CheckState = CheckState.Checked;
        }
   }
}
