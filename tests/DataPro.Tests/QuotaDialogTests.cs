// The quota dialogs EvrivoQuotaData and EvrivoQuotaEdit, driven without a user, on the in-memory Excel against stubs/DataProServer.
using System.Linq;
using TreeNode = System.Windows.Forms.TreeNode;
using DataProCommon;
using DevExpress.XtraEditors;
using EvrivoBaseHelper.Views;
using GalmeDor;
using Localization;
using NetOffice.ExcelApi;
using Xunit;

namespace DataPro.Tests
{
    /// <summary>
    /// Shares the "SignedInSheets" collection with FormsTests, so these tests never run alongside
    /// the other tests that replace Basis.TokenSource.
    /// </summary>
    [Collection("SignedInSheets")]
    public class QuotaDialogTests
    {
        static readonly LangMan Ch = new LangMan(LangString.Ch);
        readonly string _token;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test signs in at the stub server
        /// again and stores a fresh token in the shared Basis.TokenSource.
        /// </summary>
        public QuotaDialogTests()
        {
            TestBaseDir.Ensure();
            Basis.TokenSource = _token = ServerFixture.Login();
        }

        // M0002、M0003 2023-01..06 写入新工作簿活动表的 B3
        Worksheet WriteBlock()
        {
            // Each call swaps in a new in-memory Excel application, so every test starts from one
            // empty workbook. Selecting B3 fixes where the dialog writes the block.
            Basis.ExcelApp = new Application();
            var sh = (Worksheet)Basis.ExcelApp.Workbooks.Add().Worksheets[1];
            sh.Range("B3").Select();
            var dlg = new EvrivoQuotaData(Ch, _token, null, null, false);
            dlg.Chosen.AddRange(new[] { "M0002", "M0003" });
            (dlg.Cond.Time.SelectedIndex, dlg.Cond.Start.Text, dlg.Cond.End.Text) = (1, "2023-01-01", "2023-06-30");
            Assert.Equal("", dlg.Save());
            return sh;
        }

        [Fact]
        public void Quota_data_writes_two_quotas_and_the_single_cell_path_rewrites_the_block()
        {
            var sh = WriteBlock();
            var def = Assert.Single(ProXlUtils.ReadProBaseInfo(sh));
            // The empty id at the front of quotaInfo stands for the column before the two quotas,
            // so there are three entries for three columns B to D.
            Assert.Equal(new[] { "", "M0002", "M0003" }, def.quotaInfo.Select(q => q.quotaId));
            // End cell traced: columns B + 3 - 1 = D; rows 3 + 4 headers + 6 months - 1 = 12,
            // giving D12.
            Assert.Equal((3, 2, "D12"), (def.startPos.startRow, def.startPos.startCol, def.rowcol)); // 4 个标题行 + 6 个月
            // Row 7 is the first data row after headers in rows 3 to 6, and it holds the June
            // date, so the newest month comes first.
            Assert.Equal(("2023-06-30", "0", "-5.4"), (sh.Cells[7, 2].Value, sh.Cells[7, 3].Value, sh.Cells[7, 4].Value));

            var (cell, _) = ProXlUtils.ReadProBaseInfo(sh.Range("B3"));
            // Reopens the dialog on the block B3:D12 alone. Its quota list is filled back from the
            // stored definition.
            var one = new EvrivoQuotaData(Ch, _token, cell, sh.Range(sh.Range("B3"), cell.rowcol), true);
            Assert.Equal(new[] { "M0002", "M0003" }, one.Chosen);
            one.Cond.End.Text = "2023-03-31";
            Assert.Equal("", one.Save());

            def = Assert.Single(ProXlUtils.ReadProBaseInfo(sh));
            // Cutting the end to March leaves three months: 3 + 4 + 3 - 1 = 9, so the block now
            // ends at D9.
            Assert.Equal(("2023-03-31", "D9"), (def.endDate, def.rowcol));
            Assert.Equal("2023-03-31", sh.Cells[7, 2].Value);
            // Row 10 lay inside the old D12 block but is beyond the new D9.
            Assert.Null(sh.Cells[10, 2].Value); // 旧数据块的其余行已清除
        }

        [Fact]
        public void The_enterprise_source_reloads_the_tree_and_needs_a_checked_quota()
        {
            Basis.ExcelApp = new Application();
            var sh = (Worksheet)Basis.ExcelApp.Workbooks.Add().Worksheets[1];
            sh.Range("E3").Select();
            var dlg = new EvrivoQuotaData(Ch, _token, null, null, false);
            // Index 2 switches the data source, and the tree is reloaded with a single root node.
            dlg.Controls.OfType<System.Windows.Forms.ComboBox>().First().SelectedIndex = 2; // 企业指标, as with the keyboard
            var ent = Assert.Single(dlg.Tree.Nodes.Cast<TreeNode>());
            Assert.Equal("企业数据", ent.Text);

            // With no quota checked, Save returns the translated FetchFailed text and writes no
            // definition to the sheet.
            Assert.Equal(Ch.TransText(StringTable.FetchFailed()), dlg.Save());
            Assert.Empty(ProXlUtils.ReadProBaseInfo(sh));
            ent.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "E0001").Checked = true;
            Assert.Equal("", dlg.Save());
            var def = Assert.Single(ProXlUtils.ReadProBaseInfo(sh));
            // The block is placed at the selected E3, which is row 3 and column 5.
            Assert.Equal((DataSrcType.Meter, 3, 5), (def.SrcType, def.startPos.startRow, def.startPos.startCol));
        }

        [Fact]
        public void Quota_edit_applies_a_changed_time_range()
        {
            var sh = WriteBlock();
            // The edit dialog lists the definitions of the active workbook. Column 1 of each list
            // row shows the block's start cell.
            var edit = new EvrivoQuotaEdit(Ch, _token);
            Assert.Single(edit.Defines);
            Assert.Equal("B3", edit.List.Items[0].SubItems[1].Text);

            (edit.Cond.Time.SelectedIndex, edit.Cond.Start.Text) = (2, "2023-05-01"); // 开始日期至今
            Assert.Equal("", edit.Apply());

            var def = Assert.Single(ProXlUtils.ReadProBaseInfo(sh));
            // The start-date range runs from May onward: 2023-05 to 2023-12 is eight months, so 3
            // + 4 + 8 - 1 = 14 gives D14. The first data row then holds the newest month.
            Assert.Equal((TimeCondType.timeStart, "2023-05-01", "D14"), (def.timeType, def.startDate, def.rowcol));
            Assert.Equal("2023-12-31", sh.Cells[7, 2].Value);

            Basis.ExcelApp = new Application(); // a workbook with no definitions: nothing to apply
            Basis.ExcelApp.Workbooks.Add();
            Assert.Equal("", new EvrivoQuotaEdit(Ch, _token).Apply());
        }

        [Fact]
        public void A_group_is_created_renamed_filled_and_deleted_through_the_dialog()
        {
            var dlg = new EvrivoQuotaData(Ch, _token, null, null, false);
            dlg.GroupName.Text = "对话框的组";
            // AddGroup returns "" on success, and the new group shows up in Groups with a
            // server-assigned groupId.
            Assert.Equal("", dlg.AddGroup());
            var g = dlg.Groups.Single(x => x.gName == "对话框的组");
            // Node finds the group's tree node by the groupId in its Tag each time it is called,
            // instead of keeping a node from an earlier tree.
            TreeNode Node() => dlg.Tree.Nodes.Cast<TreeNode>().Single(n => ((proMyGroupList)n.Tag).groupId == g.groupId);
            void Click(string text) => dlg.Controls.OfType<SimpleButton>().Single(b => b.Text == text).PerformClick();

            // the buttons act on the selected group: rename it, then fill it with the chosen quotas
            dlg.Show();
            dlg.Tree.SelectedNode = Node();
            dlg.GroupName.Text = "改名的组";
            Click(StringTable.GroupRenameText());
            dlg.Tree.SelectedNode = Node();
            dlg.Chosen.AddRange(new[] { "M0003", "F0001" });
            Click(StringTable.GroupFillText());
            // The fill adds child nodes whose Tags are the chosen quota ids, in the order they
            // were added.
            Assert.Equal(("改名的组", "M0003,F0001"), (Node().Text, string.Join(",", Node().Nodes.Cast<TreeNode>().Select(n => n.Tag))));

            Assert.Equal("", dlg.DeleteGroup(g.groupId));
            Assert.DoesNotContain(dlg.Groups, x => x.groupId == g.groupId);
            // Deleting an id that no longer exists gives a non-empty message rather than "".
            Assert.NotEqual("", dlg.DeleteGroup(g.groupId)); // a deleted group
        }
    }
}
