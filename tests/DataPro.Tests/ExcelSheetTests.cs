// The sheet jobs of 002_DataProCommon (ProXlOperation, ProXlUtils, ProSheetUpdate, ProDefUpgrade) on the in-memory Excel stand-in.
using System.Collections.Generic;
using System.Linq;
using DataProCommon;
using GalmeDor;
using NetOffice.ExcelApi;
using Xunit;

namespace DataPro.Tests
{
    // Basis.TokenSource is shared: other classes clear it (token refused), so these run alone
    [CollectionDefinition("SignedInSheets", DisableParallelization = true)]
    public class SignedInSheetsCollection
    {
    }

    [Collection("SignedInSheets")]
    public class ExcelSheetTests
    {
        static readonly LangMan Ch = new LangMan(LangString.Ch);
        /// <summary>
        /// Each test logs in afresh and puts the token into the shared Basis.TokenSource, which the
        /// sheet writes and updates rely on.
        /// </summary>
        readonly string _token;

        public ExcelSheetTests()
        {
            TestBaseDir.Ensure();
            Basis.TokenSource = _token = ServerFixture.Login();
        }

        /// <summary>
        /// Every test gets a new application with one workbook, so no two tests share cells or
        /// comments.
        /// </summary>
        static Worksheet NewSheet() => (Worksheet)new Application().Workbooks.Add().Worksheets[1];

        /// <summary>
        /// A standard definition of two quotas over 2023, with the default Chinese titles and
        /// newest-first sort. Each call builds a new object, so tests change fields on their own
        /// copy.
        /// </summary>
        static ProDefine StdDefine() => new ProDefine
        {
            uniqueName = "std1", dataVersion = "1.3.0", lang = LangString.Ch, SrcType = DataSrcType.SYS,
            timeType = TimeCondType.tcPeriod, startDate = "2023-01-01", endDate = "2023-12-31", dataSort = SortType.Down,
            titles = ProUtils.GetTitles(LangString.Ch),
            quotaInfo = new List<proDefineDetail> { new proDefineDetail { quotaId = "M0001" }, new proDefineDetail { quotaId = "M0002" } },
        };

        // 写入 B3 起的指标库数据块，返回服务器的数据
        proRespQuotaData WriteStd(Worksheet sh, ProDefine def)
        {
            var (data, msg, code) = new ProDataOperation(_token, Ch).RefreshStdData(def);
            Assert.Equal(200, code);
            // Writes the block with its top-left at row 3, column 2 (B3), under default options.
            new ProXlOperation(sh, Ch).VWriteToXlStd(def, data, new EVRIVOCfg(), 3, 2, false);
            return data;
        }

        [Fact]
        public void Std_block_is_read_back_from_its_comment()
        {
            var sh = NewSheet();
            var def = StdDefine();
            var data = WriteStd(sh, def);

            // 4 个勾选的标题行，然后是数据（服务器顺序：最新在前），数值列按精度格式化
            Assert.Equal("指标名称", sh.Cells[3, 2].Value);
            Assert.Equal("GDP:不变价:当季同比", sh.Cells[3, 3].Value);
            Assert.Equal(data.Content[0][0], sh.Cells[7, 2].Value);
            Assert.Equal(data.Content[0][1], sh.Cells[7, 3].Value);
            // Precision 1 gives one decimal place, with negatives in red parentheses.
            Assert.Equal("#,##0.0;[Red](#,##0.0)", sh.Cells[7, 3].NumberFormatLocal);

            var all = ProXlUtils.ReadProBaseInfo(sh);
            // The cell overload reads the definition from one cell and returns an error text,
            // which is empty when it is found.
            var (one, err) = ProXlUtils.ReadProBaseInfo(sh.Cells[3, 2]);
            Assert.Equal("", err);
            foreach (var back in new[] { Assert.Single(all), one })
            {
                // 第一列（日期）也记为一个 quotaId 为空的明细
                Assert.Equal(new[] { "", "M0001", "M0002" }, back.quotaInfo.Select(q => q.quotaId));
                Assert.Equal(new[] { 1, 1 }, back.quotaInfo.Skip(1).Select(q => q.precision));
                Assert.Equal(("2023-01-01", "2023-12-31"), (back.startDate, back.endDate));
                Assert.Equal(def.titles.Select(t => (t.titleId, t.checkState)), back.titles.Select(t => (t.titleId, t.checkState)));
                Assert.Equal(DataSrcType.SYS, back.SrcType);
                Assert.Equal((3, 2), (back.startPos.startRow, back.startPos.startCol));
                // rowcol is the block's last cell. Column D follows the date and two quotas. The
                // row is 6 plus the row count, because the four title rows fill rows 3 to 6.
                Assert.Equal("D" + (6 + data.Content.Count), back.rowcol);
            }
            // A data cell carries no comment, so reading it gives the NocommentInThisCell error
            // text.
            Assert.Equal(ProXlUtils.ErrCode(ExcelErrCode.NocommentInThisCell), ProXlUtils.ReadProBaseInfo(sh.Cells[7, 2]).Item2);
        }

        [Fact]
        public void Comment_keys_follow_each_write_and_a_full_format_comment_is_read_from_its_cell()
        {
            var sh = NewSheet();
            var info = new TitleInfo { titleId = "t1", titleName = "标题" };
            // Title comments written in Chinese twice are identical, while the English one
            // differs, so the language goes into the comment.
            ProXlUtils.WriteProBaseInfo(sh, 1, 1, 2, info, LangString.Ch);
            ProXlUtils.WriteProBaseInfo(sh, 2, 1, 2, info, LangString.En);
            ProXlUtils.WriteProBaseInfo(sh, 3, 1, 2, info, LangString.Ch);
            Assert.NotEqual(sh.Cells[1, 1].Comment.Text(), sh.Cells[2, 1].Comment.Text());
            Assert.Equal(sh.Cells[1, 1].Comment.Text(), sh.Cells[3, 1].Comment.Text());

            // 完整格式：PROBASE_SIGN（12 个字符）+ 整个定义的 Base64
            sh.Cells[4, 1].AddComment(ProXlUtils.GetEncodeProfile(StdDefine(), "PROBASE_SIGN"));
            // A full-format comment holds the whole definition, so it reads back from its cell
            // alone.
            var (back, err) = ProXlUtils.ReadProBaseInfo(sh.Cells[4, 1]);
            Assert.Equal("", err);
            Assert.Equal(new[] { "M0001", "M0002" }, back.quotaInfo.Select(q => q.quotaId));
        }

        [Fact]
        public void Mtd_block_is_read_back_and_refreshed()
        {
            var sh = NewSheet();
            // Meter data for E0001; its heads supply the titles below, all checked.
            var (mtd, _, code) = new ProDataOperation(_token, Ch).RefreshMtdData("E0001", "2023-01-01", "2023-12-31");
            var def = new ProDefine
            {
                uniqueName = "mtd1", lang = LangString.Ch, SrcType = DataSrcType.Meter, startDate = "2023-01-01", endDate = "2023-12-31",
                titles = mtd.Heads.Select(h => new TitleInfo { titleId = h.columnName, titleName = h.columnShow, checkState = true }).ToList(),
                quotaInfo = new List<proDefineDetail> { new proDefineDetail { quotaId = "E0001" } },
            };
            // Writes from row 2, column 1, so the first head lands in A2 and the first data row in
            // row 3.
            new ProXlOperation(sh, Ch).VWriteToXlMmd(def, mtd, 2, 1, false);
            Assert.Equal("报告期", sh.Cells[2, 1].Value);
            Assert.Equal(mtd.Content[0][1], sh.Cells[3, 2].Value);

            var back = Assert.Single(ProXlUtils.ReadProBaseInfo(sh));
            Assert.Equal(DataSrcType.Meter, back.SrcType);
            Assert.Equal("E0001", back.quotaInfo.Single().quotaId);

            // Overwrites one value; the sheet update must bring back the server's value, and its
            // result text must start with the success message.
            sh.Cells[3, 3].Value2 = "old";
            Assert.StartsWith(LangEvrivoProCommon.UpDataSucceed, new ProSheetUpdate(new[] { sh }, Ch, _token).DataUpdateBackgroundWorker());
            Assert.Equal(mtd.Content[0][2], sh.Cells[3, 3].Value);
        }

        [Fact]
        public void Mtd_values_stay_under_their_titles_when_a_saved_title_has_no_column()
        {
            var (mtd, _, _) = new ProDataOperation(_token, Ch).RefreshMtdData("E0001", "2023-01-01", "2023-12-31");
            var titles = mtd.Heads.Select(h => new TitleInfo { titleId = h.columnName, titleName = h.columnShow, checkState = true }).ToList();
            // A checked title with no matching head. Its column must stay empty, and the values
            // under later titles must not shift left.
            titles.Insert(1, new TitleInfo { titleId = "gone", titleName = "已停用", checkState = true });
            var def = new ProDefine
            {
                uniqueName = "mtd2", lang = LangString.Ch, SrcType = DataSrcType.Meter, titles = titles,
                quotaInfo = new List<proDefineDetail> { new proDefineDetail { quotaId = "E0001" } },
            };
            var sh = NewSheet();
            new ProXlOperation(sh, Ch).VWriteToXlMmd(def, mtd, 1, 1, false);
            // The array built with true is the one used on refresh. It must match the written row,
            // including the empty column.
            var updated = new ProXlOperation(Ch).GenerateMmdDataArray(def, mtd, new EVRIVOCfg(), true).Content;

            // Expected row: the date, the gap of the missing title, then the two values.
            var row = new object[] { mtd.Content[0][0], null, mtd.Content[0][1], mtd.Content[0][2] };
            Assert.Equal(new object[] { "报告期", null, "公司", "营业收入" }, Enumerable.Range(1, 4).Select(c => sh.Cells[1, c].Value));
            Assert.Equal(row, Enumerable.Range(1, 4).Select(c => sh.Cells[2, c].Value));
            Assert.Equal(row, Enumerable.Range(0, 4).Select(c => updated[0, c]));
        }

        /// <summary>
        /// Each case gives the null display option, the fill option, the sort, and what the empty
        /// 2023-02 value shows as.
        /// </summary>
        [Theory]
        [InlineData(NullType.ShowLine, NullAs.nil, SortType.Down, "--")]
        [InlineData(NullType.CustomContent, NullAs.nil, SortType.Down, "n/a")]
        [InlineData(NullType.Original, NullAs.FillUp, SortType.Down, "1")]
        [InlineData(NullType.Original, NullAs.nil, SortType.Up, "")]
        public void Std_data_array_applies_null_options_and_sort(NullType nil, NullAs fill, SortType sort, string shownForNull)
        {
            var def = StdDefine();
            (def.nilSet, def.splmntWay, def.custContent, def.dataSort) = ((int)nil, (int)fill, "n/a", sort);
            var data = new proRespQuotaData
            {
                Heads = new List<ProQuotaDataHead> { new ProQuotaDataHead { QuotaId = "" }, new ProQuotaDataHead { QuotaId = "M0001" } },
                // 服务器顺序：最新在前；2023-02 没有值
                Content = new List<List<string>> { new List<string> { "2023-03", "3" }, new List<string> { "2023-02", null }, new List<string> { "2023-01", "1" } },
            };

            var content = new ProXlOperation(Ch).GenerateStdDataArray(def, data, new EVRIVOCfg()).Content;

            // Down keeps the server's order, so 2023-03 comes first; Up reverses it to 2023-01.
            // Row 1 is 2023-02 either way. With FillUp in Down order, that gap takes 1, the
            // 2023-01 value that follows it.
            int first = sort == SortType.Up ? 1 : 3;
            Assert.Equal(new object[] { "2023-0" + first, first.ToString() }, new[] { content[0, 0], content[0, 1] });
            Assert.Equal(shownForNull, content[1, 1]);
        }

        [Fact]
        public void Std_range_data_of_an_answer_without_content_holds_the_titles()
        {
            // Content is null: the answer has heads but no data rows.
            var data = new proRespQuotaData { Heads = new List<ProQuotaDataHead> { new ProQuotaDataHead { QuotaId = "" }, new ProQuotaDataHead { QuotaId = "M0001" } }, Content = null };

            var range = new ProXlOperation(Ch).GenerateStdRangeData(StdDefine(), data, new EVRIVOCfg());

            // The range still starts with the title cells when there is no content.
            Assert.Equal("指标名称", range[0, 0]);
        }

        [Fact]
        public void Def_upgrade_accepts_every_versioned_definition_and_changes_only_old_ones()
        {
            // The upgrader targets 1.3.0. A 1.2.0 definition is raised to it with every quota
            // checked. A 1.3.0 definition passes and keeps its values.
            var up = new ProDefUpgrade("1.3.0");
            var old = StdDefine();
            old.dataVersion = "1.2.0";
            var current = StdDefine();
            // One unchecked quota in a current-version definition shows that upgrade leaves such
            // definitions alone.
            current.quotaInfo[0].checkState = false;

            Assert.True(up.upgrade(old));
            Assert.True(up.upgrade(current));

            Assert.Equal("1.3.0", old.dataVersion);
            Assert.All(old.quotaInfo, q => Assert.True(q.checkState));
            Assert.False(current.quotaInfo[0].checkState);
        }
    }
}
