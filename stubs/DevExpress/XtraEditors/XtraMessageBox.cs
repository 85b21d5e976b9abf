// Stand-in for DevExpress.XtraEditors.XtraMessageBox: a Windows Forms message box whose button texts come from Localizer.Active. Not the maker's code.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public static partial class XtraMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            // In this stub the box is a plain Windows Forms dialog with no skin. DevExpress shows
            // its message box as a skinned XtraForm.
            using (Form box = new Form())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.MinimizeBox = box.MaximizeBox = box.ShowInTaskbar = false;
                box.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                box.AutoSize = true;
                box.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(12) };
                Icon sysIcon = IconOf(icon);
                if (sysIcon != null)
                    table.Controls.Add(new PictureBox { Image = sysIcon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
                table.Controls.Add(new Label { Name = "text", Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(8) }, 1, 0);
                FlowLayoutPanel bar = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    Button b = new Button { Text = Localizer.Active.GetLocalizedString(IdOf(results[i])), DialogResult = results[i], AutoSize = true };
                    bar.Controls.Add(b);
                    if (i == 0) box.AcceptButton = b;
                    if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1) box.CancelButton = b;
                }
                table.Controls.Add(bar, 0, 1);
                table.SetColumnSpan(bar, 2);
                box.Controls.Add(table);
                return owner == null ? box.ShowDialog() : box.ShowDialog(owner);
            }
        }

        private static StringId IdOf(DialogResult r)
        {
            switch (r)
            {
                case DialogResult.Cancel: return StringId.XtraMessageBoxCancelButtonText;
                case DialogResult.Yes: return StringId.XtraMessageBoxYesButtonText;
                case DialogResult.No: return StringId.XtraMessageBoxNoButtonText;
                case DialogResult.Abort: return StringId.XtraMessageBoxAbortButtonText;
                case DialogResult.Retry: return StringId.XtraMessageBoxRetryButtonText;
                case DialogResult.Ignore: return StringId.XtraMessageBoxIgnoreButtonText;
                default: return StringId.XtraMessageBoxOkButtonText;
            }
        }

        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Information: return SystemIcons.Information;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }
    }
}
