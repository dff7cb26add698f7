/*
 * Switches the language to German while the filter dialog is open. It then checks that the dialog,
 * app.B's period combo and both grids are relabelled. The period is set to index 2 first, so the
 * test can check that the selection survives the relabel. Two entries, one new and one 40 days
 * old, let the later index 3 show a single row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Event.LogPanel;
using PELDEBEX.Client.Language;
using Xunit;
using static Tests.App;

namespace Tests
{
    public class LanguageTests
    {
        [Fact]
        public void AChangeToGermanRelabelsToolBarListsColumnsAndTheOpenDialog()
        {
            Run(() =>
            {
                using (var app = new App(NewData("", Entry(Anna, "Contact", DateTime.UtcNow, "EventLog.Message.Document", "x"),
                    Entry(Anna, "Contact", DateTime.UtcNow.AddDays(-40), "EventLog.Message.Document", "y"))))
                {
                    Tool<ToolStripComboBox>(app.B, "Period").SelectedIndex = 2;
                    Answer<frmFilter>(dialog =>
                    {
                        // SetLanguage is called while the dialog is open, so the already open form
                        // must update, not only forms created afterwards.
                        LanguageService.SetLanguage("de");
                        Assert.Equal("Art:", Find<Label>(dialog, "lblType").Text);
                        Assert.Equal("Abbrechen", Find<Button>(dialog, "cmdCancel").Text);
                        dialog.Close();
                    });
                    Tool<ToolStripButton>(app.A, "Filter").PerformClick();

                    // The combo is now looked up by its German caption, which shows the tool
                    // item's caption follows the language.
                    var period = Tool<ToolStripComboBox>(app.B, "Zeitraum");
                    Assert.Equal(new[] { "Alle", "Letzte 3 Stunden", "Heute", "Diese Woche", "Dieser Monat" }, period.Items.Cast<object>().Select(i => i.ToString()));
                    Assert.Equal("Heute", period.SelectedItem.ToString());
                    // Index 3 is "Diese Woche". The 40-day entry falls outside it, leaving one
                    // row.
                    period.SelectedIndex = 3;
                    Assert.Single(Messages(app.B));
                    Assert.Contains("Meldung", Find<DataGridView>(app.A).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                    Assert.Contains("Meldung", Find<DataGridView>(app.B).Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                }
            });
        }
    }
}
