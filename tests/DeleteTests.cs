/*
 * Tests the Delete command of the two event log panels that App finds as A and B. Each app starts
 * on a fresh data file of three Document entries by Anna. A deletes only on Yes, even when Anna
 * lacks the Delete right, and the entries leave the data file. B names the count in its question,
 * its deletions still hold after a new start, and its button stays disabled without that right.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Library.FormLibrary;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class DeleteTests
    {
        static string Data(string rights)
        {
            // Entries one, two and three minutes old give the order "one", "two", "three" from the
            // top row down, which the tests rely on when they delete the top two rows and expect
            // "three" to remain.
            return NewData(rights,
                Entry(Anna, "Document", DateTime.UtcNow.AddMinutes(-1), "EventLog.Message.Document", "one"),
                Entry(Anna, "Document", DateTime.UtcNow.AddMinutes(-2), "EventLog.Message.Document", "two"),
                Entry(Anna, "Document", DateTime.UtcNow.AddMinutes(-3), "EventLog.Message.Document", "three"));
        }

        /// <summary>Selects the first two rows, presses Delete and answers the question with <paramref name="answer"/>.</summary>
        static string DeleteTwo(Control panel, DialogResult answer)
        {
            var delete = Tool<ToolStripButton>(panel, "Delete");
            Rows(panel)[0].Selected = Rows(panel)[1].Selected = true;
            Assert.True(delete.Enabled);
            string question = null;
            // The answer is set up before the click because the question box is modal:
            // PerformClick returns only after the box closes, and the timer ticks inside the box's
            // message loop.
            Answer<PELDEBEXMessageBox>(box => { question = string.Join(" ", box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Select(c => c.Text)); Press(box, answer); });
            delete.PerformClick();
            return question;
        }

        [Fact]
        public void AOnlyDeletesOnYes()
        {
            Run(() =>
            {
                using (var app = new App(Data("")))
                {
                    // With no row selected yet, Delete starts disabled.
                    Assert.False(Tool<ToolStripButton>(app.A, "Delete").Enabled);
                    DeleteTwo(app.A, DialogResult.No);
                    Assert.Equal(3, Messages(app.A).Length);
                    DeleteTwo(app.A, DialogResult.Cancel);
                    Assert.Equal(3, Messages(app.A).Length);

                    DeleteTwo(app.A, DialogResult.Yes);
                    Assert.Equal(new[] { "Document \"three\" was uploaded" }, Messages(app.A));
                    Assert.DoesNotContain("\"one\"", File.ReadAllText(app.DataFile));
                }
            });
        }

        [Fact]
        public void BAsksWithTheCountAndOnlyDeletesOnYes()
        {
            Run(() =>
            {
                var data = Data("Delete");
                using (var app = new App(data))
                {
                    Assert.False(Tool<ToolStripButton>(app.B, "Delete").Enabled);
                    Assert.Contains("these 2 events", DeleteTwo(app.B, DialogResult.No));
                    Assert.Equal(3, Messages(app.B).Length);

                    DeleteTwo(app.B, DialogResult.Yes);
                    Assert.Equal(new[] { "Document \"three\" was uploaded" }, Messages(app.B));
                }
                // Gone on the server: a new start does not list them.
                using (var app = new App(data))
                    Assert.Single(Messages(app.B));
            });
        }

        [Fact]
        public void BsDeleteNeedsTheDeleteRight()
        {
            Run(() =>
            {
                using (var app = new App(Data("")))
                {
                    Rows(app.B)[0].Selected = true;
                    Assert.False(Tool<ToolStripButton>(app.B, "Delete").Enabled);
                }
            });
        }
    }
}
