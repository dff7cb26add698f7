/*
 * Tests the filter dialog opened from the Filter tool button of app.A. Each test starts from a
 * saved filter, then either accepts new choices or cancels. Start seeds four entries and writes a
 * known filter into the shared EventLogFilter singleton, so the dialog has a fixed state to show.
 * Answer is set up before the click that opens the dialog, and the handler runs against the open
 * dialog, so that order must be kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Event.LogPanel;
using PELDEBEX.Client.Config;
using PELDEBEX.ServerCluster.Event.EventLog;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class FilterDialogTests
    {
        /// <summary>
        /// With the saved filter of Ben, Task and Today, only Ben's task fits. Anna, Clara, Contact
        /// and Company are left for the tests to choose.
        /// </summary>
        static App Start()
        {
            var app = new App(NewData("",
                Entry(Anna, "Contact", DateTime.UtcNow.AddMinutes(-1), "EventLog.Message.Document", "Anna's contact"),
                Entry(Ben, "Task", DateTime.UtcNow.AddMinutes(-2), "EventLog.Message.Document", "Ben's task"),
                Entry(Clara, "Company", DateTime.UtcNow.AddMinutes(-3), "EventLog.Message.Document", "Clara's company"),
                Entry(Clara, "Task", DateTime.UtcNow.AddMinutes(-4), "EventLog.Message.Document", "Clara's task")));
            // SaveConfig stores these values, and the first test asserts that the dialog shows
            // them as its starting state.
            EventLogFilter.InstanceOf().Users = new[] { Ben };
            EventLogFilter.InstanceOf().Types = new[] { (int)EventLogType.Task };
            EventLogFilter.InstanceOf().Timestamp = "Today";
            EventLogFilter.InstanceOf().SaveConfig();
            return app;
        }

        static CheckedListBoxItemCollection Items(Form dialog, string name)
        {
            return Find<CheckedComboBoxEdit>(dialog, name).Properties.Items;
        }

        static string[] Checked(Form dialog, string name)
        {
            // Returns the captions of the checked items in list order. Unchecked and indeterminate
            // items are left out.
            return Items(dialog, name).Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()).ToArray();
        }

        [Fact]
        public void OkSavesTheChosenFilterAndReloadsTheList()
        {
            Run(() =>
            {
                using (var app = Start())
                {
                    Answer<frmFilter>(dialog =>
                    {
                        Assert.Equal(new[] { "Ben" }, Checked(dialog, "lstUser"));
                        Assert.Equal(new[] { "Task" }, Checked(dialog, "lstType"));
                        Assert.Equal("Today", Find<ComboBoxEdit>(dialog, "cmbTimestamp").Text);

                        // Items from both lists are matched against one caption set. This leaves
                        // users Anna and Clara and types Contact and Task checked, and every other
                        // item unchecked.
                        foreach (var item in Items(dialog, "lstUser").Concat(Items(dialog, "lstType")))
                            item.CheckState = new[] { "Anna", "Clara", "Contact", "Task" }.Contains(item.ToString()) ? CheckState.Checked : CheckState.Unchecked;
                        // Index 0 replaces the saved "Today" period before OK is pressed.
                        Find<ComboBoxEdit>(dialog, "cmbTimestamp").SelectedIndex = 0;
                        Find<SimpleButton>(dialog, "cmdOK").PerformClick();
                    });
                    Tool<ToolStripButton>(app.A, "Filter").PerformClick();

                    Assert.Equal(new[] { Anna, Clara }, EventLogFilter.InstanceOf().Users);
                    // Trace: Anna or Clara combined with Contact or Task keeps Anna's contact and
                    // Clara's task. Clara's company fails the type check and Ben's task fails the
                    // user check. The list shows the newest entry first.
                    Assert.Equal(new[] { "Document \"Anna's contact\" was uploaded", "Document \"Clara's task\" was uploaded" }, Messages(app.A));
                }
            });
        }

        [Fact]
        public void CancelChangesNothing()
        {
            Run(() =>
            {
                using (var app = Start())
                {
                    // Single expects exactly one file under XDG_CONFIG_HOME and throws otherwise.
                    // The file and the list are captured before the dialog opens, so the later
                    // comparison is against the saved state.
                    var settings = Directory.GetFiles(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "*", SearchOption.AllDirectories).Single();
                    var saved = File.ReadAllText(settings);
                    var shown = Messages(app.A);
                    Answer<frmFilter>(dialog =>
                    {
                        // If applied, checking every user would change both the file and the list,
                        // so finding them unchanged shows that Cancel discarded the edit.
                        foreach (var item in Items(dialog, "lstUser"))
                            item.CheckState = CheckState.Checked;
                        Find<SimpleButton>(dialog, "cmdCancel").PerformClick();
                    });
                    Tool<ToolStripButton>(app.A, "Filter").PerformClick();

                    Assert.Equal(saved, File.ReadAllText(settings));
                    Assert.Equal(shown, Messages(app.A));
                }
            });
        }
    }
}
