/*
 * Shows a modal question box sized to its content: an optional system icon, a text wrapped at 400
 * pixels and a right-aligned row of translated buttons. Each button carries a DialogResult, which
 * closes the dialog and becomes what Show returns. The public overloads default either the owner
 * to the main window or the focused button to the first. All of them go through the private one,
 * which disposes the box after it closes.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Language;

namespace PELDEBEX.Library.FormLibrary
{
    /// <summary>The program's question box: a text, an icon and the buttons to answer with.</summary>
    public class PELDEBEXMessageBox : Form
    {
        PELDEBEXMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(10) };
            layout.Controls.Add(new PictureBox { Image = IconOf(icon), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
            // Width 400 with height 0 wraps the text at 400 pixels while letting it grow as tall
            // as needed.
            layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(10) }, 1, 0);
            var row = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            layout.Controls.Add(row, 0, 1);
            layout.SetColumnSpan(row, 2);
            foreach (var result in ResultsOf(buttons))
            {
                // The key is "Common.Button." plus the result's name, with OK spelled Ok: Yes
                // gives Common.Button.Yes, and OK gives Common.Button.Ok.
                var button = new Button { DialogResult = result, Text = LanguageService.GetString("Common.Button." + (result == DialogResult.OK ? "Ok" : result.ToString())) };
                row.Controls.Add(button);
                // Only a Cancel button answers Esc. Closing through the title bar still returns
                // Cancel, even when no Cancel button is shown.
                if (result == DialogResult.Cancel)
                    CancelButton = button;
            }
            // The default must be one of the shown buttons: Button2 needs at least two buttons,
            // and Button3 needs three. With YesNo, Button2 makes No the default.
            AcceptButton = (IButtonControl)row.Controls[defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0];
            // Selecting on Shown puts focus on the default button, which setting AcceptButton
            // alone does not do.
            Shown += delegate { ((Control)AcceptButton).Select(); };
            Controls.Add(layout);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(Client.Global.Global.FrmMain, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (var box = new PELDEBEXMessageBox(text, caption, buttons, icon, defaultButton))
                return box.ShowDialog(owner);
        }

        static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                // Any other value, OKCancel included, shows a single OK button.
                default: return new[] { DialogResult.OK };
            }
        }

        static Image IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                // Hand, Exclamation and Asterisk share values with Error, Warning and Information,
                // so they get those icons; None gives no image.
                default: return null;
            }
        }
    }
}
