/*
 * Checks that entries written into the server data while the app runs make both panels reload
 * under the saved filter. The filter is limited to Anna and saved before App starts, so it applies
 * from the first load. Of the two added entries only Anna's passes, and Wait polls until each list
 * has two rows.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using PELDEBEX.Client.Config;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class RecordedTests
    {
        [Fact]
        public void AnEntryRecordedOnTheServerReloadsBothListsUnderTheFilter()
        {
            Run(() =>
            {
                var data = NewData("", Entry(Anna, "Task", DateTime.UtcNow.AddHours(-1), "EventLog.Message.Document", "old"));
                // The stored filter is loaded first, so the saved config differs from it only in
                // Users.
                EventLogFilter.InstanceOf().LoadConfig();
                EventLogFilter.InstanceOf().Users = new[] { Anna };
                EventLogFilter.InstanceOf().SaveConfig();
                using (var app = new App(data))
                {
                    // Another client's work: two entries written into the server's data.
                    var file = XDocument.Load(data);
                    file.Root.Add(Entry(Ben, "Task", DateTime.UtcNow, "EventLog.Message.Document", "Ben's"),
                                  Entry(Anna, "Task", DateTime.UtcNow, "EventLog.Message.Document", "Anna's"));
                    file.Save(data);

                    // The two rows are Anna's old and new entries; Ben's is filtered out. The test
                    // fails unless Wait reports true.
                    Assert.True(Wait(() => Messages(app.A).Length == 2 && Messages(app.B).Length == 2));
                    // Index 0 is the newest entry, the one just written.
                    Assert.Equal("Document \"Anna's\" was uploaded", Messages(app.A)[0]);
                    Assert.Equal("Document \"Anna's\" was uploaded", Messages(app.B)[0]);
                }
            });
        }
    }
}
