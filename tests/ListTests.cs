/*
 * Tests what the two panels show at start: the message built from each entry, newest-first order,
 * and app.A's grid columns and formatting. Data holds an older contact change and a newer task
 * entry, so the order and the date format can both be checked. Cell finds a cell by its column's
 * DataPropertyName, which keeps the assertions independent of column order.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class ListTests
    {
        /// <summary>
        /// Both times are taken once when the class loads, so the entries and the expected date
        /// string use the same values.
        /// </summary>
        static readonly DateTime Older = DateTime.UtcNow.AddDays(-2), Newer = DateTime.UtcNow.AddHours(-1);

        static string Data()
        {
            return NewData("Delete",
                Entry(Anna, "Contact", Older, "EventLog.Message.Changed", "Entity.Contact;;;;Peter Lang;;Phone"),
                Entry(Ben, "Task", Newer, "EventLog.Message.Task", "call back"));
        }

        [Fact]
        public void TheStartShowsBothPanelsWithTheServersEntries()
        {
            Run(() =>
            {
                using (var app = new App(NewData("", Entry(Anna, "Contact", Older, "EventLog.Message.Created", "Entity.Contact;;Peter Lang"))))
                {
                    Assert.Equal(new[] { "contact \"Peter Lang\" was created" }, Messages(app.A));
                    Assert.Equal(new[] { "Contact \"Peter Lang\" was created" }, Messages(app.B));
                }
            });
        }

        [Fact]
        public void PanelAShowsTypeMessageAndLocalDateNewestFirst()
        {
            Run(() =>
            {
                using (var app = new App(Data()))
                {
                    // The task (one hour old) comes before the contact change (two days old)
                    // because the list is newest first.
                    Assert.Equal(new[] { "Task \"call back\" was given to {1}", "The phone number of contact \"Peter Lang\" was changed" }, Messages(app.A));
                    var rows = Rows(app.A);
                    Assert.Equal(new[] { "Task", "Contact" }, rows.Select(r => Cell(r, "Type").Value));
                    // The date column shows the UTC time converted to local time, in short date
                    // format.
                    Assert.Equal(Older.ToLocalTime().ToString("d"), Cell(rows[1], "Date").FormattedValue);
                    // The Event column formats to an image rather than to text.
                    Assert.IsAssignableFrom<Image>(Cell(rows[0], "Event").FormattedValue);
                    // Only these four columns are visible, in this order; any other bound columns
                    // are hidden.
                    Assert.Equal(new[] { "Event", "Message", "Type", "Date" },
                        rows[0].Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => c.OwningColumn.DataPropertyName));
                }
            });
        }

        [Fact]
        public void PanelBShowsTheMessageWithItsFirstLetterRaised()
        {
            Run(() =>
            {
                using (var app = new App(Data()))
                {
                    Assert.Equal(new[] { "Task \"call back\" was given to {1}", "The phone number of contact \"Peter Lang\" was changed" }, Messages(app.B));
                    Assert.Equal(new[] { "Task", "Contact" }, Rows(app.B).Select(r => Cell(r, "Type").Value));
                }
            });
        }

        static DataGridViewCell Cell(DataGridViewRow row, string field)
        {
            // Single throws if no column, or more than one, binds to the field.
            return row.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == field);
        }
    }
}
