using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using PELDEBEX.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The program started the way Program.Main starts it, on a data file and a settings folder of
    /// the test's own, on the one thread that all windows of the tests live on.
    /// </summary>
    public class App : IDisposable
    {
        public static readonly Guid Anna = new Guid("00000000-0000-0000-0000-00000000000a");
        public static readonly Guid Ben = new Guid("00000000-0000-0000-0000-00000000000b");
        public static readonly Guid Clara = new Guid("00000000-0000-0000-0000-00000000000c");
        static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();
        static readonly string s_folder = Path.Combine(Path.GetTempPath(), "peldebex-tests-" + Guid.NewGuid());
        static int s_entries;

        static App()
        {
            // The user's settings folder, where the program keeps its filter.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(s_folder, "settings"));
            var thread = new Thread(() => { foreach (var work in s_work.GetConsumingEnumerable()) work(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs a test on the windows' thread.</summary>
        public static void Run(Action test)
        {
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                s_work.Add(() =>
                {
                    try { test(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }

        /// <summary>Clears the saved settings and writes a data file of three users, the first one with the given rights.</summary>
        public static string NewData(string rights, params XElement[] entries)
        {
            if (Directory.Exists(Path.Combine(s_folder, "settings")))
                Directory.Delete(Path.Combine(s_folder, "settings"), true);
            var file = Path.Combine(s_folder, Guid.NewGuid() + ".xml");
            Directory.CreateDirectory(s_folder);
            new XElement("server",
                new XElement("user", new XAttribute("id", Anna), new XAttribute("name", "Anna"), new XAttribute("rights", rights)),
                new XElement("user", new XAttribute("id", Ben), new XAttribute("name", "Ben"), new XAttribute("rights", "")),
                new XElement("user", new XAttribute("id", Clara), new XAttribute("name", "Clara"), new XAttribute("rights", "")),
                entries).Save(file);
            return file;
        }

        public static XElement Entry(Guid user, string type, DateTime time, string message, string parameters)
        {
            return new XElement("entry", new XAttribute("id", new Guid(0, 0, 0, new byte[] { 0, 0, 0, 0, 0, 0, 0, (byte)++s_entries })),
                new XAttribute("user", user), new XAttribute("type", type), new XAttribute("time", time.ToString("o")),
                new XAttribute("message", message), new XAttribute("params", parameters));
        }

        public App(string dataFile)
        {
            DataFile = dataFile;
            Main = Program.Start(dataFile);
            Main.Show();
            Application.DoEvents();
        }

        public string DataFile { get; private set; }
        public Form Main { get; private set; }
        public Event.LogPanel.ctrlEventLog A { get { return Find<Event.LogPanel.ctrlEventLog>(Main); } }
        public PELDEBEX.Event.LogPanel.ctrlEventLog B { get { return Find<PELDEBEX.Event.LogPanel.ctrlEventLog>(Main); } }

        public void Dispose()
        {
            Main.Dispose();
        }

        public static T Find<T>(Control root, string name = null) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                var found = child as T;
                if (found != null && (name == null || found.Name == name))
                    return found;
                found = Find<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The rows that a panel's list shows, top down.</summary>
        public static DataGridViewRow[] Rows(Control panel)
        {
            return Find<DataGridView>(panel).Rows.Cast<DataGridViewRow>().ToArray();
        }

        public static string[] Messages(Control panel)
        {
            return Rows(panel).Select(r => (string)r.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "Message").Value).ToArray();
        }

        /// <summary>The tool bar item that shows a command: a button, or the edit after its caption's label.</summary>
        public static T Tool<T>(Control panel, string caption) where T : ToolStripItem
        {
            var items = Find<ToolStrip>(panel).Items.Cast<ToolStripItem>().ToList();
            var index = items.FindIndex(i => i.Text == caption);
            return items[index] as T ?? (T)items[index + 1];
        }

        /// <summary>Opens a drop-down with check boxes, sets each entry's check, and closes it.</summary>
        public static void Check(ToolStripDropDownButton edit, params bool[] checks)
        {
            edit.ShowDropDown();
            for (int i = 0; i < checks.Length; i++)
                ((ToolStripMenuItem)edit.DropDownItems[i]).Checked = checks[i];
            edit.HideDropDown();
            Application.DoEvents();
        }

        /// <summary>Lets the windows work until <paramref name="done"/> holds, for five seconds at most.</summary>
        public static bool Wait(Func<bool> done)
        {
            var until = DateTime.UtcNow.AddSeconds(5);
            while (!done() && DateTime.UtcNow < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Answers the next window of type <typeparamref name="TForm"/> that opens, such as a modal question.</summary>
        public static void Answer<TForm>(Action<TForm> answer) where TForm : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>Presses the button of a question box that gives <paramref name="result"/>.</summary>
        public static void Press(Form box, DialogResult result)
        {
            box.Controls.Cast<Control>().SelectMany(AllControls).OfType<Button>().Single(b => b.DialogResult == result).PerformClick();
        }

        static System.Collections.Generic.IEnumerable<Control> AllControls(Control root)
        {
            return new[] { root }.Concat(root.Controls.Cast<Control>().SelectMany(AllControls));
        }
    }
}
