/*
 * Builds the main window from every ModuleAttribute class in the assembly. Each class is created
 * through its parameterless constructor, docked in a group box titled with its translated module
 * name, and stacked in a one-column table.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Client
{
    /// <summary>The main window: each module panel under its name, one above the other.</summary>
    public class frmMain : Form
    {
        public frmMain()
        {
            Text = LanguageService.GetString("EventLog.Module.LogPanel");
            Size = new System.Drawing.Size(1000, 700);
            var panels = ModuleInfoCollection.Panels.ToList();
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = panels.Count };
            foreach (var type in panels)
            {
                // Rows share the height equally: with three modules, each row gets 100/3, about
                // 33.3 percent.
                layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / panels.Count));
                var box = new GroupBox { Dock = DockStyle.Fill, Text = LanguageService.GetString(type.GetCustomAttribute<ModuleAttribute>().Name) };
                // Each module type must be a Control with a public parameterless constructor, or
                // this throws.
                var panel = (Control)Activator.CreateInstance(type);
                panel.Dock = DockStyle.Fill;
                box.Controls.Add(panel);
                layout.Controls.Add(box);
            }
            Controls.Add(layout);
        }
    }
}
