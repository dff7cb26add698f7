/*
 * Tests the filter controls on the tool bars of app.A and app.B: the user and type drop-downs, the
 * period combo, reopening with a saved filter, and each panel's FilteredLoadWorker period rules.
 * Each choice is expected to be written into the EventLogFilter singleton and to refilter the
 * visible list at once. Data supplies entries that are 40 days, 5 seconds and 10 seconds old, so
 * "This month" separates them from each other. Two small subclasses wrap DoesPassFilter in a
 * Passes method, so the period rule can be called with a bare timestamp.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Config;
using PELDEBEX.ServerCluster.Event.EventLog;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Anna's entry is 40 days old, so any period of a month or less drops it. Ben's is a
        /// document entry; the other two are creations.
        /// </summary>
        static string Data()
        {
            return NewData("Delete",
                Entry(Anna, "Contact", DateTime.UtcNow.AddDays(-40), "EventLog.Message.Created", "Entity.Contact;;Anna's"),
                Entry(Ben, "Task", DateTime.UtcNow.AddSeconds(-5), "EventLog.Message.Document", "Ben's"),
                Entry(Clara, "Company", DateTime.UtcNow.AddSeconds(-10), "EventLog.Message.Created", "Entity.Company;;Clara's"));
        }

        [Fact]
        public void UsersChosenInAsToolBarAreSavedAndFilterTheList()
        {
            Run(() =>
            {
                using (var app = new App(Data()))
                {
                    // The flags are item states in menu order. true, false, true keeps Anna and
                    // Clara and drops Ben.
                    Check(Tool<ToolStripDropDownButton>(app.A, "Users"), true, false, true);
                    Assert.Equal(new[] { Anna, Clara }, EventLogFilter.InstanceOf().Users);
                    // Clara's company (10 seconds old) precedes Anna's contact (40 days old)
                    // because the list is newest first.
                    Assert.Equal(new[] { "company \"Clara's\" was created", "contact \"Anna's\" was created" }, Messages(app.A));

                    // Unchecking every user brings back all three entries, so an empty choice
                    // means no user filter rather than nobody.
                    Check(Tool<ToolStripDropDownButton>(app.A, "Users"), false, false, false);
                    Assert.Equal(3, Messages(app.A).Length);
                }
            });
        }

        [Fact]
        public void TypesChosenInBsToolBarAreSavedAndFilterTheList()
        {
            Run(() =>
            {
                using (var app = new App(Data()))
                {
                    // Contact, Company, Project, Category, User, ...: only Company stays checked.
                    Check(Tool<ToolStripDropDownButton>(app.B, "Types"), false, true, false, false, false, false, false, false);
                    // The type is saved as the integer EventLogType value, not as its caption.
                    Assert.Equal(new[] { (int)EventLogType.Company }, EventLogFilter.InstanceOf().Types);
                    Assert.Equal(new[] { "Company \"Clara's\" was created" }, Messages(app.B));
                }
            });
        }

        [Fact]
        public void ThePeriodIsChosenByCaptionInAAndByIdInB()
        {
            Run(() =>
            {
                using (var app = new App(Data()))
                {
                    // app.A stores the period by its caption. "This month" removes only Anna's
                    // 40-day entry, leaving 2.
                    Tool<ToolStripComboBox>(app.A, "Period").SelectedItem = "This month";
                    Assert.Equal("This month", EventLogFilter.InstanceOf().Timestamp);
                    Assert.Equal(2, Messages(app.A).Length);

                    // app.B stores a numeric string instead. Index 2 becomes "7", which the rule
                    // test below pairs with "Today", so Ben's and Clara's recent entries remain.
                    Tool<ToolStripComboBox>(app.B, "Period").SelectedIndex = 2;
                    Assert.Equal("7", EventLogFilter.InstanceOf().Timestamp);
                    Assert.Equal(2, Messages(app.B).Length);
                }
            });
        }

        [Fact]
        public void ThePanelsRestoreTheSavedFilterWhenTheyOpenAgain()
        {
            Run(() =>
            {
                // Both App instances use the same data, so only the filter saved by the first
                // start can explain what the second one shows.
                var data = Data();
                using (var app = new App(data))
                {
                    Check(Tool<ToolStripDropDownButton>(app.A, "Users"), false, true, true);
                    Check(Tool<ToolStripDropDownButton>(app.A, "Types"), true, true, false, false, false, false, false, false);
                    Tool<ToolStripComboBox>(app.A, "Period").SelectedItem = "Today";
                }
                using (var app = new App(data))
                {
                    // The choices were made in app.A but are read back from app.B, so the saved
                    // filter is shared by both panels. The drop-down text joins the checked
                    // captions with ", ".
                    Assert.Equal("Ben, Clara", Tool<ToolStripDropDownButton>(app.B, "Users").Text);
                    Assert.Equal("Contact, Company", Tool<ToolStripDropDownButton>(app.B, "Types").Text);
                    Assert.Equal("Today", Tool<ToolStripComboBox>(app.A, "Period").SelectedItem);
                    // Trace: the users Ben and Clara, the types Contact and Company, and the
                    // period Today. Ben's entry is a Task and Anna is unchecked, so only Clara's
                    // company is left.
                    Assert.Equal(new[] { "company \"Clara's\" was created" }, Messages(app.A));
                }
            });
        }

        [Fact]
        public void ThePeriodRulesOfBothWorkersFollowTheClock()
        {
            Run(() =>
            {
                using (var app = new App(Data()))
                {
                    // Both workers are wrapped as the same delegate type, so one set of boundary
                    // checks runs against app.A's caption periods and app.B's numeric ones, paired
                    // by index.
                    var workers = new Func<string, DateTime, bool>[] { new WorkerA(app.A).Passes, new WorkerB(app.B).Passes };
                    var periods = new[] { new[] { "Last 3 hours", "Today", "This week", "This month" }, new[] { "6", "7", "8", "9" } };
                    var now = DateTime.UtcNow;
                    for (int i = 0; i < 2; i++)
                    {
                        var passes = workers[i];
                        var p = periods[i];
                        // 179 and 181 minutes bracket the three-hour limit by one minute on each
                        // side.
                        Assert.True(passes(p[0], now.AddMinutes(-179)));
                        Assert.False(passes(p[0], now.AddMinutes(-181)));
                        Assert.True(passes(p[1], now));
                        Assert.False(passes(p[1], now.AddYears(-1)));
                        Assert.True(passes(p[2], now));
                        // Exactly seven days back can't lie in the current week, whatever the
                        // weekday is now.
                        Assert.False(passes(p[2], now.AddDays(-7)));
                        Assert.False(passes(p[2], now.AddYears(-1)));
                        Assert.True(passes(p[3], now));
                        Assert.False(passes(p[3], now.AddYears(-1)));
                        // An unrecognised period lets even a five-year-old entry through, so
                        // unknown values filter nothing.
                        Assert.True(passes("Someday", now.AddYears(-5)));
                    }
                }
            });
        }

        class WorkerA : Event.LogPanel.Components.FilteredLoadWorker
        {
            public WorkerA(Event.LogPanel.ctrlEventLog panel) : base(panel) { }
            /// <summary>
            /// The EventLog carries only a timestamp, so the period rule alone decides the result.
            /// </summary>
            public bool Passes(string period, DateTime time) { return DoesPassFilter(period, new EventLog { Timestamp = time }); }
        }

        class WorkerB : PELDEBEX.Event.LogPanel.FilteredLoadWorker
        {
            public WorkerB(PELDEBEX.Event.LogPanel.ctrlEventLog panel) : base(panel) { }
            public bool Passes(string period, DateTime time) { return DoesPassFilter(period, new EventLog { Timestamp = time }); }
        }
    }
}
