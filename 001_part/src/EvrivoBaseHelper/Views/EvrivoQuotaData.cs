/*
 * Dialog that picks indicators from one of three sources and maintains the user's groups. It also
 * sets time range, sort, language, titles and output position, then fetches data and writes it
 * into a worksheet. The mode combo drives LoadTree, and tree checkboxes keep the Chosen id list.
 * Save turns the controls into a ProDefine, which the shared static Write sends to the server and
 * renders at a cell. In single mode the block is rewritten at the given range instead of at the
 * active cell or on a new sheet. A token rejection raises DataTransferEvent and closes the form.
 */
using System;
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
    /// 指标管理：选指标（标准指标/我的分组/企业指标）、分组维护、时间范围、排序、语言、标题、输出位置；确定后取数写入工作表
    /// 单元格模式（single）从该单元格的定义开始，确定后原地重写该数据块
    /// </summary>
    public class EvrivoQuotaData : XtraForm
    {
        /// <summary>
        /// Raised with the server message when a request fails with one of the two token-timeout
        /// codes; the form closes right after.
        /// </summary>
        public event AuthChangedEventHandler DataTransferEvent;
        private readonly LangMan langMan;
        private readonly string accessToken;
        private readonly ProDataOperation dataOperation;
        private readonly ProDefine cellDefine;
        private readonly Range cellRange;
        private readonly bool singleCell;
        private ComboBox cboMode, cboLang, cboPos;
        private TextBox txtInfo;
        /// <summary>选中的指标</summary>
        public List<string> Chosen { get; } = new List<string>();
        /// <summary>
        /// Refilled by LoadTree in group mode; its entries become the group node Tags that SelGroup
        /// reads.
        /// </summary>
        public List<proMyGroupList> Groups { get; private set; } = new List<proMyGroupList>();
        public TreeView Tree { get; } = new TreeView { CheckBoxes = true, Height = 420 };
        public TextBox GroupName { get; } = new TextBox();
        /// <summary>
        /// Shared time, sort and title panel. Fill loads it from a definition in the constructor,
        /// and Save copies it back with Keep.
        /// </summary>
        public QuotaCond Cond { get; }

        public EvrivoQuotaData(LangMan lang, string token, ProDefine define, Range range, bool single)
        {
            langMan = lang;
            accessToken = token;
            cellDefine = define;
            cellRange = range;
            singleCell = single;
            dataOperation = new ProDataOperation(token, lang);
            Text = T(StringTable.QuotaDataTitle());
            ClientSize = new Size(640, 470);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            cboMode = Combo(this, 10, 10, 200, T(StringTable.ModeQuotaText()), T(StringTable.ModeGroupText()), T(StringTable.ModeEntText()));
            FormKit.Put(this, Tree, 10, 40, 200);
            txtInfo = FormKit.Put(this, new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Height = 110 }, 220, 10, 410);
            FormKit.Put(this, GroupName, 220, 130, 110);
            // Each group button shows the returned message and, through Group, switches to or
            // reloads the group view. Rename, fill and delete act on the group node selected in
            // the tree.
            FormKit.Put(this, new SimpleButton(), 335, 130, 72, T(StringTable.GroupAddText())).Click += (s, e) => Say(AddGroup());
            FormKit.Put(this, new SimpleButton(), 409, 130, 72, T(StringTable.GroupRenameText())).Click += (s, e) => Say(RenameGroup(SelGroup));
            FormKit.Put(this, new SimpleButton(), 483, 130, 72, T(StringTable.GroupFillText())).Click += (s, e) => Say(FillGroup(SelGroup));
            FormKit.Put(this, new SimpleButton(), 557, 130, 72, T(StringTable.GroupDeleteText())).Click += (s, e) => Say(DeleteGroup(SelGroup));
            Cond = FormKit.Put(this, new QuotaCond(lang), 220, 165, 410);
            cboLang = Combo(this, 220, 400, 120, StringTable.LangChineseText(), StringTable.LangEnglishText());
            cboPos = Combo(this, 350, 400, 280, T(StringTable.PosActiveCellText()), T(StringTable.PosNewSheetText()));
            SimpleButton btnOk = FormKit.Put(this, new SimpleButton(), 460, 435, 72, T(StringTable.OkText()));
            FormKit.Put(this, new SimpleButton(), 540, 435, 72, T(StringTable.CancelText())).Click += (s, e) => Close();
            btnOk.Click += (s, e) =>
            {
                // An empty message means success and closes the dialog with OK. A non-empty one is
                // shown only if the form is still visible, because Refused may already have closed
                // it.
                string msg = Save();
                if (msg == "") DialogResult = DialogResult.OK;
                else if (Visible) Say(msg);
            };
            AcceptButton = btnOk;
            Tree.AfterCheck += (s, e) =>
            {
                // Only leaf nodes carry a string id Tag. Removing the id before re-adding it keeps
                // Chosen free of duplicates when a node is checked again.
                if (!(e.Node.Tag is string id)) return;
                Chosen.Remove(id);
                if (e.Node.Checked) Chosen.Add(id);
            };
            Tree.AfterSelect += (s, e) =>
            {
                // Selecting an indicator leaf fetches its details; selecting a group node copies
                // its Chinese name into the name box, ready for renaming.
                if (e.Node.Tag is string id) ShowInfo(id);
                else if (e.Node.Tag is proMyGroupList g) GroupName.Text = g.gName;
            };
            // The tree is first loaded when the form is shown, not in the constructor.
            Load += (s, e) => LoadTree((DataTypeMode)cboMode.SelectedIndex);
            // With no definition, a default one in the UI language with the standard titles feeds
            // the combos and Cond. Save builds its own new definition, so only these titles reach
            // it, through Cond.Keep.
            ProDefine d = define ?? new ProDefine { lang = lang.GetLang(), titles = ProUtils.GetTitles(lang.GetLang()) };
            // Pre-checks the ids already in the definition, skipping empty ones.
            if (define != null) Chosen.AddRange(define.quotaInfo.Where(q => !string.IsNullOrEmpty(q.quotaId)).Select(q => q.quotaId));
            // Meter definitions open in enterprise mode and all others in standard indicators. The
            // change handler is attached only on the next line, so this assignment does not load
            // the tree early.
            cboMode.SelectedIndex = d.SrcType == DataSrcType.Meter ? (int)DataTypeMode.myEntQuota : (int)DataTypeMode.myQuota;
            cboMode.SelectedIndexChanged += (s, e) => LoadTree((DataTypeMode)cboMode.SelectedIndex);
            cboLang.SelectedIndex = d.lang == LangString.en_US ? 1 : 0;
            // Output position only matters when an existing cell block is not being rewritten.
            cboPos.Enabled = !single;
            Cond.Fill(d);
        }

        private string T(string text) => FormKit.Tr(langMan, text);
        /// <summary>
        /// Group id of the selected node, or null when nothing or a leaf is selected.
        /// </summary>
        private string SelGroup => (Tree.SelectedNode?.Tag as proMyGroupList)?.groupId;
        private void Say(string msg) { if (!string.IsNullOrEmpty(msg)) MessageBox.Show(this, msg, Text); }
        /// <summary>
        /// A leaf starts checked if its id is already in Chosen, so selections stay visible after
        /// switching modes.
        /// </summary>
        private TreeNode Leaf(string id, string name) => new TreeNode(name) { Tag = id, Checked = Chosen.Contains(id) };

        /// <summary>服务器拒绝令牌时通知插件注销</summary>
        private bool Refused(int code, string msg)
        {
            // Only the two token-timeout codes count as refusal; any other code returns false and
            // leaves the handling to the caller.
            if (code != (int)ResponseCode.RefreshDefTokenTimeOut && code != (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere) return false;
            DataTransferEvent?.Invoke(msg);
            Close();
            return true;
        }

        /// <summary>按数据来源生成指标树</summary>
        private void LoadTree(DataTypeMode mode)
        {
            Tree.Nodes.Clear();
            bool en = langMan.GetLang() == LangString.en_US;
            var items = new List<(string code, string parent, string name, bool quota)>();
            if (mode == DataTypeMode.myGroup)
            {
                // Group mode builds one node per group with its indicators as leaves, making one
                // GetMyGroupInfo request per group.
                Groups = dataOperation.GetMyGroupList();
                foreach (var g in Groups)
                    Tree.Nodes.Add(new TreeNode(en ? g.enGName : g.gName, dataOperation.GetMyGroupInfo(g.groupId).Select(q => Leaf(q.QuotaId, en ? q.EnQuotaName : q.QuotaName)).ToArray()) { Tag = g });
                return;
            }
            if (mode == DataTypeMode.myQuota)
            {
                var (t, msg, code) = dataOperation.GetLocalTypeTreeList();
                // Leaves the tree empty if the token was refused or no type tree came back.
                if (Refused(code, msg) || t == null) return;
                // Types and indicators merge into one list ordered by ListOrder, and the detail
                // list is fetched separately when QuotaInfos is null. IsQuota 1 marks a checkable
                // leaf.
                items = t.QuotaTypes.Concat(t.QuotaInfos ?? dataOperation.GetLocalDetailTreeList()).OrderBy(x => x.ListOrder)
                    .Select(x => (x.TypeCode, x.ParentCode, en ? x.TypeNameEn : x.TypeName, x.IsQuota == 1)).ToList();
            }
            else
            {
                var m = dataOperation.GetLocalMtdDataType();
                if (m == null) return;
                items = m.MtdDataItems.Concat(m.MtdDataInfos).OrderBy(x => x.listOrder)
                    .Select(x => (x.TypeCode, x.ParentCode, en ? x.TypeNameEn : x.TypeName, x.isQuota == 1)).ToList();
            }
            var nodes = new Dictionary<string, TreeNode>();
            // The first pass creates every node keyed by code, so the second pass can attach
            // children whatever the list order.
            foreach (var i in items) nodes[i.code] = i.quota ? Leaf(i.code, i.name) : new TreeNode(i.name);
            // A node whose parent is null or unknown goes to the root. For example, A with no
            // parent and B with parent A give A at the root holding B.
            foreach (var i in items) (i.parent != null && nodes.TryGetValue(i.parent, out var p) ? p.Nodes : Tree.Nodes).Add(nodes[i.code]);
        }

        /// <summary>显示指标详情</summary>
        private void ShowInfo(string ids)
        {
            // Each returned entry becomes a block of name, code, unit, frequency, source and date
            // range, with blank lines between blocks.
            var (l, msg, code) = dataOperation.GetQuotaInfo(ids, true);
            Refused(code, msg);
            txtInfo.Text = string.Join("\r\n\r\n", l.Select(q => $"{q.QuotaName}\r\n{T(StringTable.QuotaCodeText())}: {q.QuotaId}\r\n{T(StringTable.UnitText())}: {q.Unit}  {T(StringTable.FrequencyText())}: {q.Frequency}\r\n{T(StringTable.SourceText())}: {q.Source}\r\n{T(StringTable.TimeRangeText())}: {q.DataStart} - {q.DataLatest}  {q.Mark}"));
        }

        public string AddGroup() => Group(dataOperation.AddMyGroup(GroupName.Text));
        private string RenameGroup(string id) => Group(dataOperation.UpdateMyGroup(id, GroupName.Text));
        /// <summary>
        /// Fill sets the group's content to all currently checked ids, joined by commas and
        /// converted by quotaIdToCalc.
        /// </summary>
        private string FillGroup(string id) => Group(dataOperation.UpdateMyGroup(id, GroupName.Text, ProXlUtils.quotaIdToCalc(string.Join(",", Chosen))));
        public string DeleteGroup(string id) => Group(dataOperation.DeleteMyGroup(id));
        private string Group(string msg)
        {
            // If group mode is already selected, the index assignment below fires no
            // SelectedIndexChanged, so the tree is reloaded here; otherwise that assignment
            // triggers the reload.
            if (cboMode.SelectedIndex == (int)DataTypeMode.myGroup) LoadTree(DataTypeMode.myGroup);
            cboMode.SelectedIndex = (int)DataTypeMode.myGroup;
            return msg;
        }

        /// <summary>确定：按界面设置取数并写入（单元格模式原地重写），成功返回空串</summary>
        public string Save()
        {
            // A new definition gets a fresh GUID name and the current data version. An existing
            // one is changed in place, so the caller's object reflects the edit.
            var d = cellDefine ?? new ProDefine { uniqueName = Guid.NewGuid().ToString(), dataVersion = ProUtils.dataVersion };
            d.SrcType = cboMode.SelectedIndex == (int)DataTypeMode.myEntQuota ? DataSrcType.Meter : DataSrcType.SYS;
            // Rebuilds the list in Chosen's order, reusing existing entries by id so their stored
            // names and options survive; new ids get bare entries.
            d.quotaInfo = Chosen.Select(id => d.quotaInfo?.FirstOrDefault(q => q.quotaId == id) ?? new proDefineDetail { quotaId = id }).ToList();
            d.lang = cboLang.SelectedIndex == 1 ? LangString.en_US : LangString.zh_CN;
            d.dataExportTo = cboPos.SelectedIndex == 1 ? ExportPosition.NewSheet : ExportPosition.CurrentSheet;
            Cond.Keep(d);
            // Single mode writes at the original cell. Otherwise a new sheet starts at row 1,
            // column 1, or the active cell of the active sheet is used.
            if (singleCell) return Write(accessToken, cellRange.Worksheet, d, cellRange.Row, cellRange.Column, Refused);
            if (d.dataExportTo == ExportPosition.NewSheet) return Write(accessToken, (Worksheet)Basis.ExcelApp.Worksheets.Add(), d, 1, 1, Refused);
            Range cell = Basis.ExcelApp.ActiveCell;
            return Write(accessToken, (Worksheet)Basis.ExcelApp.ActiveSheet, d, cell.Row, cell.Column, Refused);
        }

        /// <summary>取数并写入数据块及定义批注（原有数据块先清除），成功返回空串</summary>
        internal static string Write(string token, Worksheet sh, ProDefine d, int r, int c, Func<int, string, bool> refused)
        {
            // The language comes from the definition, not the UI, so titles and messages match the
            // block being written.
            var lang = new LangMan(d.lang);
            var op = new ProDataOperation(token, lang);
            var xl = new ProXlOperation(sh, lang);
            var ids = d.quotaInfo.Where(q => !string.IsNullOrEmpty(q.quotaId)).ToList();
            string msg;
            int code;
            try
            {
                // Clears from the start cell to the address in rowcol, so remains of the earlier
                // write do not mix with the new data.
                if (!string.IsNullOrEmpty(d.rowcol)) sh.Range(sh.Cells[r, c], d.rowcol).ClearContents();
                if (d.SrcType == DataSrcType.Meter)
                {
                    ProRespEntQuotaData m;
                    (m, msg, code) = op.RefreshMtdData(ids.Select(q => q.quotaId).FirstOrDefault() ?? "", d.startDate, d.endDate);
                    if (code == (int)ResponseCode.Successful)
                    {
                        // If none of the saved titles matches a returned column name, the titles
                        // are replaced by the server's columns, all checked and ordered by
                        // listOrder.
                        if (!d.titles.Any(t => m.Heads.Any(h => h.columnName == t.titleId))) d.titles = m.Heads.Select(h => new TitleInfo { titleId = h.columnName, titleName = h.columnShow, checkState = true, showOrder = h.listOrder }).ToList();
                        xl.VWriteToXlMmd(d, m, r, c, false);
                    }
                }
                else
                {
                    // The request parameters are stored on the definition as well as sent.
                    d.requestParam = ids.Select(q => new proReqQuotaIdMore { quotaId = q.quotaId, quotaName = q.quotaName, dataType = q.ReferType, referInfo = q.referInfo, precision = q.precision }).ToList();
                    proRespQuotaData s;
                    (s, msg, code) = op.GetStdData(d.requestParam, d.startDate, d.endDate, d.dataSort, d.lang);
                    if (code == (int)ResponseCode.Successful) xl.VWriteToXlStd(d, s, Basis.AddinCfg, r, c, false);
                }
            }
            catch (Exception e)
            {
                // An UnAuthException is reported as a token timeout, so the owning form closes,
                // and its message is returned.
                if (e is UnAuthException) refused((int)ResponseCode.RefreshDefTokenTimeOut, e.Message);
                return e.Message;
            }
            // Both branches assign msg and code. A non-success code goes to refused, and the
            // server text or a translated fetch-failed text is returned.
            if (code == (int)ResponseCode.Successful) return "";
            refused(code, msg);
            return string.IsNullOrEmpty(msg) ? lang.TransText(StringTable.FetchFailed()) : msg;
        }

        internal static ComboBox Combo(Control parent, int x, int y, int w, params string[] items)
        {
            // Drop-down-only combo filled with the given items and starting at index 0.
            ComboBox cbo = FormKit.Put(parent, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, x, y, w);
            cbo.Items.AddRange(items);
            cbo.SelectedIndex = 0;
            return cbo;
        }
    }

    /// <summary>
    /// 时间范围、排序、标题（指标数据与编辑定义共用）
    /// </summary>
    public class QuotaCond : Panel
    {
        /// <summary>
        /// Maps the Time combo index to a condition type: 0 all, 1 between, 2 from start to now.
        /// Fill and Keep both rely on this order matching the combo items.
        /// </summary>
        private static readonly TimeCondType[] Times = { TimeCondType.timeAll, TimeCondType.timeBetween, TimeCondType.timeStart };
        private ComboBox cboSort;
        private CheckedListBox lstTitles;
        private List<TitleInfo> titles;
        public ComboBox Time { get; }
        public TextBox Start { get; } = new TextBox();
        public TextBox End { get; } = new TextBox();

        public QuotaCond(LangMan lang)
        {
            Height = 220;
            Time = EvrivoQuotaData.Combo(this, 0, 0, 200, FormKit.Tr(lang, StringTable.TimeAllText()), FormKit.Tr(lang, StringTable.TimeBetweenText()), FormKit.Tr(lang, StringTable.TimeStartText()));
            FormKit.Put(this, new Label(), 0, 33, 50, FormKit.Tr(lang, StringTable.StartText()));
            FormKit.Put(this, Start, 50, 30, 150);
            FormKit.Put(this, new Label(), 0, 63, 50, FormKit.Tr(lang, StringTable.EndText()));
            FormKit.Put(this, End, 50, 60, 150);
            cboSort = EvrivoQuotaData.Combo(this, 0, 90, 200, FormKit.Tr(lang, StringTable.SortDownText()), FormKit.Tr(lang, StringTable.SortUpText()));
            lstTitles = FormKit.Put(this, new CheckedListBox { CheckOnClick = true, Height = 220 }, 210, 0, 200);
            // Start is enabled for between and for start-to-now; End is enabled only for between.
            Time.SelectedIndexChanged += (s, e) => (Start.Enabled, End.Enabled) = (Time.SelectedIndex > 0, Time.SelectedIndex == 1);
        }

        /// <summary>显示定义的条件</summary>
        public void Fill(ProDefine d)
        {
            Time.SelectedIndex = Array.IndexOf(Times, d.timeType);
            Start.Text = d.startDate;
            End.Text = d.endDate;
            cboSort.SelectedIndex = d.dataSort == SortType.Up ? 1 : 0;
            // Keeps the definition's own title list, so Keep writes check states back into that
            // same list.
            titles = d.titles;
            lstTitles.Items.Clear();
            foreach (TitleInfo t in titles) lstTitles.Items.Add(t.titleName, t.checkState);
        }

        /// <summary>把界面条件存回定义</summary>
        public void Keep(ProDefine d)
        {
            d.timeType = Times[Time.SelectedIndex];
            // The start date is kept except for all-time, and the end date only for between,
            // matching which boxes are enabled.
            d.startDate = d.timeType == TimeCondType.timeAll ? "" : Start.Text;
            d.endDate = d.timeType == TimeCondType.timeBetween ? End.Text : "";
            d.dataSort = cboSort.SelectedIndex == 1 ? SortType.Up : SortType.Down;
            // Relies on the list box still holding the titles in the order Fill added them.
            for (int i = 0; i < titles.Count; i++) titles[i].checkState = lstTitles.GetItemChecked(i);
            d.titles = titles;
        }
    }
}
