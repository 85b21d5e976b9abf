/*
 * Lists every data definition found on the workbook's sheets. The user picks one and changes its
 * time, sort and titles in the shared QuotaCond panel. Apply rewrites that block at its stored
 * start cell through EvrivoQuotaData.Write, then refreshes the row so the list shows the new time
 * range. A token timeout raises DataTransferEvent and closes the form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NetOffice.ExcelApi;
using GalmeDor;
using DataProCommon;
using DataProRespCommon;
using Localization;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 编辑工作簿中的数据定义：改时间范围、排序、标题后，以服务器的新数据重写该数据块
    /// </summary>
    public class EvrivoQuotaEdit : XtraForm
    {
        public event AuthChangedEventHandler DataTransferEvent;
        private readonly LangMan langMan;
        private readonly string accessToken;
        /// <summary>
        /// Index into both Defines and List items; they stay aligned because both are filled in the
        /// same order.
        /// </summary>
        private int curIndex;
        /// <summary>工作簿中的定义（所在表，定义）</summary>
        public List<(Worksheet sh, ProDefine d)> Defines { get; } = new List<(Worksheet, ProDefine)>();
        public ListView List { get; } = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Height = 200 };
        public QuotaCond Cond { get; }

        public EvrivoQuotaEdit(LangMan lang, string token)
        {
            langMan = lang;
            accessToken = token;
            Text = FormKit.Tr(lang, StringTable.QuotaEditTitle());
            ClientSize = new Size(640, 470);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            foreach (string col in StringTable.QuotaEditColumns().Split(',')) List.Columns.Add(FormKit.Tr(lang, col), 150);
            FormKit.Put(this, List, 10, 10, 620);
            Cond = FormKit.Put(this, new QuotaCond(lang), 10, 220, 410);
            FormKit.Put(this, new SimpleButton(), 460, 435, 72, FormKit.Tr(lang, StringTable.ApplyText())).Click += (s, e) => Say(Apply());
            FormKit.Put(this, new SimpleButton(), 540, 435, 72, FormKit.Tr(lang, StringTable.CloseText())).Click += (s, e) => Close();
            // Definitions are read once when the form is built, so blocks added later appear only
            // in a new instance.
            foreach (Worksheet sh in Basis.ExcelApp.Worksheets) Defines.AddRange(ProXlUtils.ReadProBaseInfo(sh).Select(d => (sh, d)));
            foreach (var (sh, d) in Defines) List.Items.Add(new ListViewItem(Row(sh, d)));
            List.SelectedIndexChanged += (s, e) => { if (List.SelectedIndices.Count > 0) Pick(List.SelectedIndices[0]); };
            // Loads the first definition into Cond so that Apply has a selection.
            if (Defines.Count > 0) Pick(0);
        }

        private void Say(string msg) { if (msg != "" && Visible) MessageBox.Show(this, msg, Text); }
        /// <summary>
        /// The cell column shows the start address without dollar signs, so $B$3 becomes B3.
        /// Indicator names fall back to ids.
        /// </summary>
        private string[] Row(Worksheet sh, ProDefine d) => new[] { sh.Name, sh.Cells[d.startPos.startRow, d.startPos.startCol].Address.Replace("$", ""),
            string.Join(",", d.quotaInfo.Where(q => !string.IsNullOrEmpty(q.quotaId)).Select(q => q.quotaName ?? q.quotaId)), ProUtils.GetTimeShow(d.timeType, d.startDate, d.endDate, langMan) };

        /// <summary>选中一个定义进行编辑</summary>
        private void Pick(int i)
        {
            curIndex = i;
            Cond.Fill(Defines[i].d);
        }

        /// <summary>应用：存回条件并重写该数据块，成功返回空串</summary>
        public string Apply()
        {
            // With no definitions Apply does nothing and reports success.
            if (Defines.Count == 0) return "";
            var (sh, d) = Defines[curIndex];
            // Keep edits the stored definition object itself, so picking the same row again shows
            // the new values.
            Cond.Keep(d);
            var msg = EvrivoQuotaData.Write(accessToken, sh, d, d.startPos.startRow, d.startPos.startCol, (code, text) =>
            {
                if (code != (int)ResponseCode.RefreshDefTokenTimeOut && code != (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere) return false;
                DataTransferEvent?.Invoke(text);
                Close();
                return true;
            });
            // The row is rebuilt even when the write failed, and shows the conditions already
            // kept.
            List.Items[curIndex] = new ListViewItem(Row(sh, d));
            return msg;
        }
    }
}
