using System;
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
    /// 指标管理：选指标（标准指标/我的分组/企业指标）、分组维护、时间范围、排序、语言、标题、输出位置；确定后取数写入工作表
    /// 单元格模式（single）从该单元格的定义开始，确定后原地重写该数据块
    /// </summary>
    public class EvrivoQuotaData : DevExpress.XtraEditors.XtraForm
    {
        public event AuthChangedEventHandler DataTransferEvent;
        private readonly LangMan _lang;
        private readonly string _token;
        private readonly ProDataOperation _op;
        private readonly ProDefine _def;
        private readonly Range _rng;
        private readonly bool _single;
        /// <summary>选中的指标</summary>
        public readonly List<string> Chosen = new List<string>();
        public List<proMyGroupList> Groups = new List<proMyGroupList>();
        public ComboBox Mode, Lang, Pos;
        public TreeView Tree = new TreeView { CheckBoxes = true, Height = 420 };
        public TextBox Info = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Height = 110 }, GroupName = new TextBox();
        public QuotaCond Cond;

        public EvrivoQuotaData(LangMan lang, string token, ProDefine define, Range range, bool single)
        {
            _lang = lang; _token = token; _def = define; _rng = range; _single = single;
            _op = new ProDataOperation(token, lang);
            Text = T("指标数据");
            ClientSize = new Size(640, 470);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Mode = Combo(this, 10, 10, 200, T("标准指标"), T("我的分组"), T("企业指标"));
            FormKit.Put(this, Tree, 10, 40, 200);
            FormKit.Put(this, Info, 220, 10, 410);
            FormKit.Put(this, GroupName, 220, 130, 110);
            Btn(this, T("新建分组"), 335, 130, () => Say(AddGroup()));
            Btn(this, T("重命名"), 409, 130, () => Say(RenameGroup(SelGroup)));
            Btn(this, T("放入所选"), 483, 130, () => Say(FillGroup(SelGroup)));
            Btn(this, T("删除分组"), 557, 130, () => Say(DeleteGroup(SelGroup)));
            Cond = FormKit.Put(this, new QuotaCond(lang), 220, 165, 410);
            Lang = Combo(this, 220, 400, 120, "中文", "English");
            Pos = Combo(this, 350, 400, 280, T("当前工作表的活动单元格"), T("新工作表"));
            var ok = Btn(this, T("确定"), 460, 435, () => { var m = Save(); if (m == "") DialogResult = DialogResult.OK; else if (Visible) Say(m); });
            Btn(this, T("取消"), 540, 435, Close);
            AcceptButton = ok;
            Tree.AfterCheck += (s, e) => { if (e.Node.Tag is string id) { Chosen.Remove(id); if (e.Node.Checked) Chosen.Add(id); } };
            Tree.AfterSelect += (s, e) => { if (e.Node.Tag is string id) ShowInfo(id); else if (e.Node.Tag is proMyGroupList g) GroupName.Text = g.gName; };
            Mode.SelectionChangeCommitted += (s, e) => LoadTree((DataTypeMode)Mode.SelectedIndex);
            Load += (s, e) => LoadTree((DataTypeMode)Mode.SelectedIndex);
            var d = define ?? new ProDefine { lang = lang.GetLang(), titles = ProUtils.GetTitles(lang.GetLang()) };
            if (define != null)
                Chosen.AddRange(define.quotaInfo.Where(q => !string.IsNullOrEmpty(q.quotaId)).Select(q => q.quotaId));
            Mode.SelectedIndex = d.SrcType == DataSrcType.Meter ? (int)DataTypeMode.myEntQuota : (int)DataTypeMode.myQuota;
            Lang.SelectedIndex = d.lang == LangString.en_US ? 1 : 0;
            Pos.Enabled = !single;
            Cond.Fill(d);
        }

        private string T(string s) => _lang.TransText(s);
        private string SelGroup => (Tree.SelectedNode?.Tag as proMyGroupList)?.groupId;
        private void Say(string msg) { if (!string.IsNullOrEmpty(msg)) MessageBox.Show(this, msg, Text); }

        /// <summary>服务器拒绝令牌时通知插件注销</summary>
        private bool Refused(int code, string msg)
        {
            if (code != 10003 && code != 10066) return false;
            DataTransferEvent?.Invoke(msg);
            Close();
            return true;
        }

        /// <summary>按数据来源生成指标树</summary>
        public void LoadTree(DataTypeMode mode)
        {
            Mode.SelectedIndex = (int)mode;
            Tree.Nodes.Clear();
            bool en = _lang.GetLang() == LangString.en_US;
            var items = new List<(string code, string parent, string name, bool quota)>();
            if (mode == DataTypeMode.myGroup)
            {
                Groups = _op.GetMyGroupList();
                foreach (var g in Groups)
                {
                    var n = Tree.Nodes.Add(en ? g.enGName : g.gName);
                    n.Tag = g;
                    foreach (var q in _op.GetMyGroupinfo(g.groupId))
                        n.Nodes.Add(Leaf(q.Quotaid, en ? q.EnQuotaName : q.QuotaName));
                }
                return;
            }
            if (mode == DataTypeMode.myQuota)
            {
                var (t, msg, code) = _op.GetLocalTypeTreeList();
                if (Refused(code, msg) || t == null) return;
                items = t.QuotaTypes.Concat(t.QuotaInfos ?? _op.GetLocalDetailTreeList()).OrderBy(x => x.ListOrder)
                    .Select(x => (x.TypeCode, x.ParentCode, en ? x.TypeNameEn : x.TypeName, x.IsQuota == 1)).ToList();
            }
            else
            {
                var m = _op.GetLocalMtdDataType();
                if (m == null) return;
                items = m.MtdDataItems.Concat(m.MtdDataInfos.Count > 0 ? m.MtdDataInfos : _op.GetLocalEntTreeList()).OrderBy(x => x.listOrder)
                    .Select(x => (x.TypeCode, x.ParentCode, en ? x.TypeNameEn : x.TypeName, x.isQuota == 1)).ToList();
            }
            var nodes = new Dictionary<string, TreeNode>();
            foreach (var i in items) nodes[i.code] = i.quota ? Leaf(i.code, i.name) : new TreeNode(i.name);
            foreach (var i in items)
                (i.parent != null && nodes.TryGetValue(i.parent, out var p) ? p.Nodes : Tree.Nodes).Add(nodes[i.code]);
        }

        private TreeNode Leaf(string id, string name) => new TreeNode(name) { Tag = id, Checked = Chosen.Contains(id) };

        /// <summary>显示指标详情</summary>
        public List<ProQuotaInfoShow> ShowInfo(string ids)
        {
            var (l, msg, code) = _op.GetQuotaInfo(ids, true);
            Refused(code, msg);
            Info.Text = string.Join("\r\n\r\n", l.Select(q => $"{q.QuotaName}\r\n{T("指标编码")}: {q.QuotaId}\r\n{T("单位")}: {q.Unit}  {T("频率")}: {q.Frequency}\r\n{T("来源")}: {q.Source}\r\n{T("时间范围")}: {q.DataStart} - {q.DataLatest}  {q.Mark}"));
            return l;
        }

        #region 我的分组
        public string AddGroup() => Group(_op.AddMyGroup(GroupName.Text));
        public string RenameGroup(string id) => Group(_op.UpdateMyGroup(id, GroupName.Text));
        public string FillGroup(string id) => Group(_op.UpdateMyGroup(id, GroupName.Text, ProXlUtils.quotaIdToCalc(string.Join(",", Chosen))));
        public string DeleteGroup(string id) => Group(_op.DeleteMyGroup(id));
        private string Group(string msg)
        {
            LoadTree(DataTypeMode.myGroup);
            return msg;
        }
        #endregion

        /// <summary>确定：按界面设置取数并写入（单元格模式原地重写），成功返回空串</summary>
        public string Save()
        {
            var d = _def ?? new ProDefine { uniqueName = Guid.NewGuid().ToString(), dataVersion = ProUtils.dataVersion };
            d.SrcType = Mode.SelectedIndex == (int)DataTypeMode.myEntQuota ? DataSrcType.Meter : DataSrcType.SYS;
            d.quotaInfo = Chosen.Select(id => d.quotaInfo?.FirstOrDefault(q => q.quotaId == id) ?? new proDefineDetail { quotaId = id }).ToList();
            d.lang = Lang.SelectedIndex == 1 ? LangString.en_US : LangString.zh_CN;
            d.dataExportTo = Pos.SelectedIndex == 1 ? ExportPosition.NewSheet : ExportPosition.CurrentSheet;
            Cond.Keep(d);
            if (_single)
                return Write(_token, _rng.Worksheet, d, _rng.Row, _rng.Column, Refused);
            if (d.dataExportTo == ExportPosition.NewSheet)
                return Write(_token, (Worksheet)Basis.ExcelApp.Worksheets.Add(), d, 1, 1, Refused);
            var cell = Basis.ExcelApp.ActiveCell;
            return Write(_token, (Worksheet)Basis.ExcelApp.ActiveSheet, d, cell.Row, cell.Column, Refused);
        }

        /// <summary>取数并写入数据块及定义批注（原有数据块先清除），成功返回空串</summary>
        internal static string Write(string token, Worksheet sh, ProDefine d, int r, int c, Func<int, string, bool> refused)
        {
            var lang = new LangMan(d.lang);
            var op = new ProDataOperation(token, lang);
            var xl = new ProXlOperation(sh, lang);
            var ids = d.quotaInfo.Where(q => !string.IsNullOrEmpty(q.quotaId)).ToList();
            string msg; int code;
            try
            {
                if (!string.IsNullOrEmpty(d.rowcol)) sh.Range(sh.Cells[r, c], d.rowcol).ClearContents();
                if (d.SrcType == DataSrcType.Meter)
                {
                    ProRespEntQuotaData m;
                    (m, msg, code) = op.RefreshMtdData(ids[0].quotaId, d.startDate, d.endDate);
                    if (code == 200)
                    {
                        if (!d.titles.Any(t => m.Heads.Any(h => h.columnName == t.titleId)))
                            d.titles = m.Heads.Select(h => new TitleInfo { titleId = h.columnName, titleName = h.columnShow, checkState = true, showOrder = h.listOrder }).ToList();
                        xl.VWriteToXlMmd(d, m, r, c, false);
                    }
                }
                else
                {
                    d.requestParam = ids.Select(q => new proReqQuotaIdMore { quotaId = q.quotaId, quotaName = q.quotaName, dataType = q.ReferType, referInfo = q.referInfo, precision = q.precision }).ToList();
                    proRespQuotaData s;
                    (s, msg, code) = op.GetStdData(d.requestParam, d.startDate, d.endDate, d.dataSort, d.lang);
                    if (code == 200) xl.VWriteToXlStd(d, s, Basis.AddinCfg, r, c, false);
                }
            }
            catch (UnAuthException e)
            {
                refused(10003, e.Message);
                return e.Message;
            }
            catch (Exception e)
            {
                return e.Message;
            }
            if (code == 200) return "";
            refused(code, msg);
            return string.IsNullOrEmpty(msg) ? lang.TransText("取数失败") : msg;
        }

        internal static ComboBox Combo(Control p, int x, int y, int w, params string[] items)
        {
            var c = FormKit.Put(p, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, x, y, w);
            c.Items.AddRange(items);
            c.SelectedIndex = 0;
            return c;
        }

        internal static Button Btn(Control p, string text, int x, int y, Action a)
        {
            var b = FormKit.Put(p, new Button(), x, y, 72, text);
            b.Click += (s, e) => a();
            return b;
        }
    }

    /// <summary>
    /// 时间范围、排序、标题（指标数据与编辑定义共用）
    /// </summary>
    public class QuotaCond : Panel
    {
        private static readonly TimeCondType[] Times = { TimeCondType.timeAll, TimeCondType.timeBetween, TimeCondType.timeStart };
        public ComboBox Time, Sort;
        public TextBox Start = new TextBox(), End = new TextBox();
        public CheckedListBox Titles = new CheckedListBox { CheckOnClick = true, Height = 220 };
        private List<TitleInfo> _titles;

        public QuotaCond(LangMan l)
        {
            Height = 220;
            Time = EvrivoQuotaData.Combo(this, 0, 0, 200, l.TransText("全部时间"), l.TransText("起止日期"), l.TransText("开始日期至今"));
            FormKit.Put(this, new Label(), 0, 33, 50, l.TransText("开始"));
            FormKit.Put(this, Start, 50, 30, 150);
            FormKit.Put(this, new Label(), 0, 63, 50, l.TransText("结束"));
            FormKit.Put(this, End, 50, 60, 150);
            Sort = EvrivoQuotaData.Combo(this, 0, 90, 200, l.TransText("降序"), l.TransText("升序"));
            FormKit.Put(this, Titles, 210, 0, 200);
            Time.SelectedIndexChanged += (s, e) => { Start.Enabled = Time.SelectedIndex > 0; End.Enabled = Time.SelectedIndex == 1; };
        }

        /// <summary>显示定义的条件</summary>
        public void Fill(ProDefine d)
        {
            Time.SelectedIndex = Array.IndexOf(Times, d.timeType);
            Start.Text = d.startDate;
            End.Text = d.endDate;
            Sort.SelectedIndex = d.dataSort == SortType.Up ? 1 : 0;
            _titles = d.titles;
            Titles.Items.Clear();
            foreach (var t in _titles) Titles.Items.Add(t.titleName, t.checkState);
        }

        /// <summary>把界面条件存回定义</summary>
        public void Keep(ProDefine d)
        {
            d.timeType = Times[Time.SelectedIndex];
            d.startDate = d.timeType == TimeCondType.timeAll ? "" : Start.Text;
            d.endDate = d.timeType == TimeCondType.timeBetween ? End.Text : "";
            d.dataSort = Sort.SelectedIndex == 1 ? SortType.Up : SortType.Down;
            for (int i = 0; i < _titles.Count; i++) _titles[i].checkState = Titles.GetItemChecked(i);
            d.titles = _titles;
        }
    }
}
