using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NetOffice.ExcelApi;
using GalmeDor;
using DataProCommon;

namespace EvrivoBaseHelper.Views
{
    /// <summary>
    /// 编辑工作簿中的数据定义：改时间范围、排序、标题后，以服务器的新数据重写该数据块
    /// </summary>
    public class EvrivoQuotaEdit : DevExpress.XtraEditors.XtraForm
    {
        public event AuthChangedEventHandler DataTransferEvent;
        private readonly LangMan _lang;
        private readonly string _token;
        private int _cur;
        /// <summary>工作簿中的定义（所在表，定义）</summary>
        public readonly List<(Worksheet sh, ProDefine d)> Defines = new List<(Worksheet, ProDefine)>();
        public ListView List = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Height = 200 };
        public QuotaCond Cond;

        public EvrivoQuotaEdit(LangMan lang, string token)
        {
            _lang = lang; _token = token;
            Text = lang.TransText("编辑数据定义");
            ClientSize = new Size(640, 470);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            foreach (var h in new[] { "工作表", "单元格", "指标", "时间范围" }) List.Columns.Add(lang.TransText(h), 150);
            FormKit.Put(this, List, 10, 10, 620);
            Cond = FormKit.Put(this, new QuotaCond(lang), 10, 220, 410);
            EvrivoQuotaData.Btn(this, lang.TransText("应用"), 460, 435, () => { var m = Apply(); if (m != "" && Visible) MessageBox.Show(this, m, Text); });
            EvrivoQuotaData.Btn(this, lang.TransText("关闭"), 540, 435, Close);
            foreach (Worksheet sh in Basis.ExcelApp.Worksheets)
                foreach (var d in ProXlUtils.ReadProBaseInfo(sh))
                {
                    Defines.Add((sh, d));
                    List.Items.Add(new ListViewItem(Row(sh, d)));
                }
            List.SelectedIndexChanged += (s, e) => { if (List.SelectedIndices.Count > 0) Pick(List.SelectedIndices[0]); };
            if (Defines.Count > 0) Pick(0);
        }

        private string[] Row(Worksheet sh, ProDefine d) => new[] { sh.Name, sh.Cells[d.startPos.startRow, d.startPos.startCol].Address.Replace("$", ""),
            string.Join(",", d.quotaInfo.Where(q => !string.IsNullOrEmpty(q.quotaId)).Select(q => q.quotaName ?? q.quotaId)), ProUtils.GetTimeShow(d.timeType, d.startDate, d.endDate, _lang) };

        /// <summary>选中一个定义进行编辑</summary>
        public void Pick(int i)
        {
            _cur = i;
            Cond.Fill(Defines[i].d);
        }

        /// <summary>应用：存回条件并重写该数据块，成功返回空串</summary>
        public string Apply()
        {
            var (sh, d) = Defines[_cur];
            Cond.Keep(d);
            var m = EvrivoQuotaData.Write(_token, sh, d, d.startPos.startRow, d.startPos.startCol, (code, msg) =>
            {
                if (code != 10003 && code != 10066) return false;
                DataTransferEvent?.Invoke(msg);
                Close();
                return true;
            });
            List.Items[_cur] = new ListViewItem(Row(sh, d));
            return m;
        }
    }
}
