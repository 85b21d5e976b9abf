/*
 * Checklist dialog for choosing worksheets. Each SheetInfo becomes an item with its name and
 * starting check state, and after the dialog closes, GetSelectSheets returns the worksheets whose
 * items are checked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GalmeDor;
using Localization;
using Worksheet = NetOffice.ExcelApi.Worksheet;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 选择要刷新的工作表（勾选）
    /// </summary>
    public class EvrivoSheets : XtraForm
    {
        private readonly List<SheetInfo> sheets;
        private CheckedListBox lstSheets;

        public EvrivoSheets(List<SheetInfo> sheetInfos, LangMan lang)
        {
            // The caller's list is kept by reference, and checklist item i is paired with
            // sheets[i]. Changing the list after construction breaks that pairing.
            sheets = sheetInfos;
            Text = FormKit.Tr(lang, StringTable.SheetsTitle());
            ClientSize = new Size(280, 300);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            lstSheets = FormKit.Put(this, new CheckedListBox { CheckOnClick = true, Height = 240 }, 12, 12, 256);
            foreach (SheetInfo s in sheets) lstSheets.Items.Add(s.sheetName, s.checkState);
            AcceptButton = FormKit.Put(this, new SimpleButton { DialogResult = DialogResult.OK }, 92, 264, 80, FormKit.Tr(lang, StringTable.OkText()));
            CancelButton = FormKit.Put(this, new SimpleButton { DialogResult = DialogResult.Cancel }, 188, 264, 80, FormKit.Tr(lang, StringTable.CancelText()));
        }

        public Worksheet[] GetSelectSheets()
        {
            // For example, three sheets with only the second checked give a one-element array
            // holding that sheet's sh.
            return sheets.Where((s, i) => lstSheets.GetItemChecked(i)).Select(s => s.sh).ToArray();
        }
    }
}
