/*
 * Static helpers shared across the project: paths and the data version built from Strings, Basis
 * and IniHelper values; captions localized by choosing between Chs and Cht texts; worksheet row
 * finding, clearing and cell insertion through NetOffice; and seven-entry TitleInfo lists for
 * export titles. The row finders rest on Range.End(xlDown), and the worksheet overloads treat a
 * jump to row 65536 or beyond as running past the data, with clearData and maxDataRow built on the
 * skip-blank walk. GetGroupId rewrites its INI value on every successful call, so GetProGroupName
 * changes stored state too.
 */
using DataProCommon.Texts;
using NetOffice.ExcelApi;
using NetOffice.ExcelApi.Enums;
using GalmeDor;
using BrabeLia;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DataProCommon {
    public class ProUtils {
        public static string CacheSqliteFile {
            get { return Strings.CacheSqliteFile(); }
        }
        /// <summary>
        /// Path.Combine joins Basis.BaseDir, the cache folder and the file name; a rooted later
        /// part would discard the parts before it.
        /// </summary>
        public static string CacheSqliteFileName {
            get { return Path.Combine(Basis.BaseDir, Strings.CacheFolder(), Strings.CacheFileName()); }
        }
        public static string CacheBaseDir {
            get { return Strings.CacheBaseDir(); }
        }

        public static string UpgradeExe {
            get { return Strings.UpgradeExe(); }
        }
        public static string UpgradeFileFullName {
            get { return Path.Combine(Basis.BaseDir,Strings.UpgradeFolder(), UpgradeExe); }
        }
        public static string upgradeBase {
            // Path.GetFullPath resolves the relative path against Basis.AddInDir into an absolute
            // path, collapsing any . or .. segments.
            get { return Path.GetFullPath( Path.Combine(Basis.AddInDir, Strings.UpgradeRelativePath())); }
        }

        public static string dataVersion {
            get {
                // Only null or empty values fall back to Strings.DefaultDataVersion(); a
                // whitespace-only value is returned as read.
                var ret = IniHelper.ReadAddInVer(Strings.DataVersionKey());
                if (!string.IsNullOrEmpty(ret))
                    return ret;
                return Strings.DefaultDataVersion();
            }
        }

        public static LangString GetNowIniLang() {
            // Strings.LangKey() serves as both section and key name, with Strings.DefaultLang() as
            // the fallback value.
            var iniVal = IniHelper.ReadIniData(Strings.LangKey(), Strings.LangKey(), Strings.DefaultLang());
            LangString lang = LangString.Chs;
            // The INI value must be integer text or int.Parse throws; a number that names no
            // LangString member keeps the Chs default, and a defined one becomes that member
            // through Enum.Parse on the same text.
            if (Enum.IsDefined(typeof(LangString), int.Parse(iniVal))) {
                lang = (LangString)Enum.Parse(typeof(LangString), iniVal);
            }
            return lang;
        }
        public static string GetNowIniLangValue() {
            // Raw INI text, without the integer and enum checks GetNowIniLang applies.
            return IniHelper.ReadIniData(Strings.LangKey(), Strings.LangKey(), Strings.DefaultLang());
        }

        public static LangString getLangOrDefault(LangString? lang) {
            // Null becomes Chs; any supplied value passes through unchanged.
            var dLang = LangString.Chs;
            if (lang != null)
                dLang = lang.Value;
            return dLang;
        }

        public static string GetSortCaption(SortType _sortType, LangString? lang) {
            var ret = Strings.SortCaptionChs();
            var dLang = getLangOrDefault(lang);
            if (LangString.Cht == dLang)
                ret = Strings.SortCaptionCht();
            // Result is caption + OpenBracket + name + CloseBracket; for example Cht with stExport
            // gives SortCaptionCht, bracket, SortExportCht, bracket. dLang is already resolved, so
            // GetSortName gets no null from this path.
            return ret + Strings.OpenBracket() + GetSortName(_sortType, dLang) + Strings.CloseBracket();
        }
        public static string GetSortName(SortType sortType, LangString? lang) {
            string ret = Strings.Empty();
            // Only Cht selects the Cht texts; null and every other language take the default Chs
            // branch, and every SortType except stExport gets the other-name text.
            switch (lang) {
                case LangString.Cht:
                    ret = sortType == SortType.stExport ? Strings.SortExportCht() : Strings.SortOtherCht();
                    break;
                default:
                    ret = sortType == SortType.stExport ? Strings.SortExportChs() : Strings.SortOtherChs();
                    break;
            }
            return ret;
        }

        public static string GetTargetCaption(ExportPosition _pos, LangString? lang) {
            var ret = Strings.TargetCaptionChs();
            var dLang = getLangOrDefault(lang);
            if (LangString.Cht == dLang)
                ret = Strings.TargetCaptionCht();
            // Same composition as GetSortCaption: resolved language, caption, then the bracketed
            // target name.
            return ret + Strings.OpenBracket() + GetTargetName(_pos, dLang) + Strings.CloseBracket();
        }
        public static string GetTargetName(ExportPosition _pos, LangString? lang) {
            string ret = Strings.Empty();
            // Only Cht selects Cht texts; any ExportPosition except epExport gets the other-target
            // text.
            switch (lang) {
                case LangString.Cht:
                    ret = _pos == ExportPosition.epExport ? Strings.TargetExportCht() : Strings.TargetOtherCht();
                    break;
                default:
                    ret = _pos == ExportPosition.epExport ? Strings.TargetExportChs() : Strings.TargetOtherChs();
                    break;
            }
            return ret;
        }

        public static string GetTimeShow(TimeCondType tType, string startDt, string endDt, LangMan lang) {
            string ret;
            // tcStart pairs the start date with a translated until-now text, tcPeriod joins both
            // dates, and any other type ignores both dates; dates are inserted as given and only
            // the fixed texts pass through lang.TransText.
            switch (tType) {
                case TimeCondType.tcStart:
                    ret = startDt + Strings.TimeSeparator() + lang.TransText(Strings.UntilNow());
                    break;
                case TimeCondType.tcPeriod:
                    ret = startDt + Strings.TimeSeparator() + endDt;
                    break;
                default:
                    ret = lang.TransText(Strings.AllTime());
                    break;
            }
            return ret;
        }
        public static string GetTimeFormatShow(TimeFmtType tFmt) {
            string ret;
            // Formats the current local time, not a supplied value; every TimeFmtType except
            // tfTimeDate uses Strings.DateFormat().
            switch (tFmt) {
                case TimeFmtType.tfTimeDate:
                    ret = DateTime.Now.ToString(Strings.TimeDateFormat());
                    break;
                default:
                    ret = DateTime.Now.ToString(Strings.DateFormat());
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 取得加成的账号名
        /// </summary>
        /// <returns></returns>
        public static string GetProGroupName() {
            // Delegates to GetGroupId, so each call advances the stored id; two successive calls
            // starting from a stored "2" return "3" and then "4".
            return GetGroupId();
        }

        public static string GetGroupId() {
            // Read, increment, write back: the new value is returned only when the INI write
            // succeeds, otherwise Strings.Empty().
            var strId = IniHelper.ReadIniData(Strings.GroupSection(), Strings.GroupIdKey());
            int gid;

            // An empty or missing value starts gid at 1, so the first call writes and returns "2";
            // when TryParse rejects the text, including numbers outside int range, gid stays 0.
            if (string.IsNullOrEmpty(strId))
                gid = 1;
            else
                int.TryParse(strId, out gid);

            // Zero, negative and unparsable values skip the write and return Strings.Empty().
            // Example: stored "5" gives gid 5, writes "6" and returns "6".
            if (gid > 0) {
                var nid = (gid + 1).ToString();
                if (IniHelper.WriteIniData(Strings.GroupSection(), Strings.GroupIdKey(), nid))
                    return nid;
            }
            return Strings.Empty();
        }

        /// <summary>
        /// 取Range的最大行
        /// </summary>
        /// <param name="rng"></param>
        /// <returns></returns>
        public static int getRangeMaxRow(Range rng) {
            // Range.End(xlDown) is Excel's Ctrl+Down jump: to the end of a filled block, across a
            // gap to the next filled cell, or to the sheet's last row when nothing lies below; the
            // 65536 checks in the worksheet overloads test for that last case.
            return rng.End(XlDirection.xlDown).Row;
        }
        /// <summary>
        /// 取Sheet的最大行
        /// </summary>
        /// <param name="sh"></param>
        /// <returns></returns>
        public static int getRangeMaxRow(Worksheet sh, int iRow, int startCol, int endCol) {
            int iMaxRow;
            // Rows below 1 are moved to 1 so Cells gets a valid row index.
            if (iRow <= 0) {
                iRow = 1;
            }
            iMaxRow = getRangeMaxRow(sh.Range(sh.Cells[iRow, startCol], sh.Cells[iRow, endCol]));
            // A jump to row 65536 or beyond is read as no data below, and the start row itself is
            // returned.
            if (iMaxRow >= 65536) iMaxRow = iRow;
            return iMaxRow;
        }
        /// <summary>
        /// 取Sheet的最大行
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iRow"></param>
        /// <param name="icol"></param>
        /// <returns></returns>
        public static int getRangeMaxRow(Worksheet sh, int iRow, int icol) {
            int iMaxRow;
            iMaxRow = getRangeMaxRow(sh.Cells[iRow, icol]);
            // This overload uses iRow as given and, when the jump reaches 65536 or beyond, returns
            // iRow + 1 rather than iRow.
            if (iMaxRow >= 65536) iMaxRow = iRow + 1;
            return iMaxRow;
        }
        /// <summary>
        /// 取Sheet的最大行（跳空）
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iRow"></param>
        /// <param name="icol"></param>
        /// <returns></returns>
        public static int getRangeMaxRowSkipBlank(Worksheet sh, int iRow, int icol) {
            var iMaxRow = getRangeMaxRow(sh.Cells[iRow, icol]);
            // When the first jump already reaches 65536 or beyond, the loop never runs and that
            // value is returned as is.
            var lastRow = iMaxRow;
            // Each pass jumps again from the last hit, crossing blank gaps, until a jump reaches
            // 65536 or beyond; lastRow keeps the last hit below that. Example: data in rows 2-5
            // and 8-10, starting at row 2, jumps to 5, 8, 10, then the bottom, returning 10.
            while (iMaxRow < 65536) {
                iMaxRow = getRangeMaxRow(sh.Cells[iMaxRow, icol]);
                if (iMaxRow < 65536) lastRow = iMaxRow;
            }
            return lastRow;
        }
        /// <summary>
        /// 取Sheet的最大行（跳空）
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iRow"></param>
        /// <param name="startCol"></param>
        /// <param name="endCol"></param>
        /// <returns></returns>
        public static int getRangeMaxRowSkipBlank(Worksheet sh, int iRow, int startCol, int endCol) {
            var iMaxRow = getRangeMaxRow(sh.Range(sh.Cells[iRow, startCol], sh.Cells[iRow, endCol]));
            var lastRow = iMaxRow;
            // Same walk as the single-column overload, with each jump taken by Range.End on the
            // row span startCol..endCol at the current row; iRow is used as given.
            while (iMaxRow < 65536) {
                iMaxRow = getRangeMaxRow(sh.Range(sh.Cells[iMaxRow, startCol], sh.Cells[iMaxRow, endCol]));
                if (iMaxRow < 65536) lastRow = iMaxRow;
            }
            return lastRow;
        }
        /// <summary>
        /// Inserts rowCount blank rows of cells and copies nothing; cells outside the column span
        /// stay in place.
        /// </summary>
        public static void CopyAndPasteExcelRange(Worksheet sh, int iStartRow, int rowCount, int iStartCol, int iEndCol) {

            try {
                // Incrementing first puts the inserted block below the given row: iStartRow 5 with
                // rowCount 3 inserts rows 6-8 in columns iStartCol..iEndCol, shifting those cells
                // down, and xlFormatFromLeftOrAbove gives the new cells the formatting from above.
                iStartRow++;
                var rng = sh.Range(sh.Cells[iStartRow, iStartCol], sh.Cells[iStartRow + rowCount - 1, iEndCol]);
                rng.Select();
                rng.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
            } catch (Exception ex) {
                LogUtil.WriteLog(Strings.CopyRangeError(), ex);
                LogUtil.WriteLog(Strings.CopyRangeArgs(), string.Format(Strings.CopyRangeArgsFormat(), iStartRow, rowCount, iStartCol, iEndCol));
            }
        }

        /// <summary>
        /// 清除行
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iStartRow"></param>
        /// <param name="iStartCol"></param>
        /// <param name="iEndCol"></param>
        /// <returns>数据的最大行</returns>
        public static int clearData(Worksheet sh, int iStartRow, int iStartCol, int iEndCol) {
            // Example: iStartRow 3 and a skip-blank walk ending at 12 clear rows 3-12 in columns
            // iStartCol..iEndCol and return 12; ClearContents removes values and formulas but
            // keeps formatting.
            var iBaseRow = iStartRow;
            var iMaxRow = getRangeMaxRowSkipBlank(sh, iStartRow, iStartCol, iEndCol);
            if (iMaxRow > iBaseRow) iBaseRow = iMaxRow;

            // A walk result at or past 65536 is used as is, so the cleared span then reaches that
            // row.
            var rng = sh.Range(sh.Cells[iStartRow, iStartCol], sh.Cells[iMaxRow, iEndCol]);
            rng.Select();
            rng.ClearContents();
            return iBaseRow;
        }

        /// <summary>
        /// 取数据的最大行
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iStartRow"></param>
        /// <param name="iStartCol"></param>
        /// <param name="iEndCol"></param>
        /// <returns>数据的最大行</returns>
        public static int maxDataRow(Worksheet sh, int iStartRow, int iStartCol, int iEndCol) {
            // Same row computation as clearData without selecting or clearing, so both return the
            // same row for the same sheet state.
            var iBaseRow = iStartRow;
            var iMaxRow = getRangeMaxRowSkipBlank(sh, iStartRow, iStartCol, iEndCol);
            if (iMaxRow > iBaseRow) iBaseRow = iMaxRow;

            return iBaseRow;
        }

        /// <summary>
        /// 取部分导出转换信息
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="optionTitle"></param>
        /// <returns></returns>
        public static List<TitleInfo> GetTitles(LangString lang, string[] optionTitle) {

            var titles = new List<TitleInfo>();
            // One LangMan per call translates each title name into lang.
            var lm = new LangMan(lang);

            // The TitleId1 entry is always checked; every other entry is checked only when
            // optionTitle holds its id by exact string match. optionTitle must not be null, since
            // Enumerable.Contains throws on a null source.
            titles.Add(new TitleInfo() {
                checkState = optionTitle.Contains(Strings.TitleId2()),
                titleId = Strings.TitleId2(),
                showOrder = 20,
                titleName = lm.TransText(Strings.TitleName2())
            });
            titles.Add(new TitleInfo() {
                checkState = true,
                titleId = Strings.TitleId1(),
                showOrder = 10,
                titleName = lm.TransText(Strings.TitleName1())
            }); titles.Add(new TitleInfo() {
                checkState = optionTitle.Contains(Strings.TitleId3()),
                titleId = Strings.TitleId3(),
                showOrder = 30,
                titleName = lm.TransText(Strings.TitleName3())
            }); titles.Add(new TitleInfo() {
                checkState = optionTitle.Contains(Strings.TitleId4()),
                titleId = Strings.TitleId4(),
                showOrder = 40,
                titleName = lm.TransText(Strings.TitleName4())
            }); titles.Add(new TitleInfo() {
                checkState = optionTitle.Contains(Strings.TitleId5()),
                titleId = Strings.TitleId5(),
                showOrder = 50,
                titleName = lm.TransText(Strings.TitleName5())
            }); titles.Add(new TitleInfo() {
                checkState = optionTitle.Contains(Strings.TitleId6()),
                titleId = Strings.TitleId6(),
                showOrder = 60,
                titleName = lm.TransText(Strings.TitleName6())
            }); titles.Add(new TitleInfo() {
                checkState = optionTitle.Contains(Strings.TitleId7()),
                titleId = Strings.TitleId7(),
                showOrder = 70,
                titleName = lm.TransText(Strings.TitleName7())
            });

            // Entries are added starting with id 2, so sorting by showOrder 10..70 puts them in id
            // 1..7 order.
            return titles.OrderBy(x => x.showOrder).ToList();
        }

        /// <summary>
        /// 取部分导出转换信息
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public static List<TitleInfo> GetTitles(LangString lang) {

            var titles = new List<TitleInfo>();
            var lm = new LangMan(lang);

            // Fixed default selection: ids 1 to 4 checked and 5 to 7 unchecked; only the names
            // depend on lang.
            titles.Add(new TitleInfo() {
                checkState = true,
                titleId = Strings.TitleId2(),
                showOrder = 20,
                titleName = lm.TransText(Strings.TitleName2())
            });
            titles.Add(new TitleInfo() {
                checkState = true,
                titleId = Strings.TitleId1(),
                showOrder = 10,
                titleName = lm.TransText(Strings.TitleName1())
            }); titles.Add(new TitleInfo() {
                checkState = true,
                titleId = Strings.TitleId3(),
                showOrder = 30,
                titleName = lm.TransText(Strings.TitleName3())
            }); titles.Add(new TitleInfo() {
                checkState = true,
                titleId = Strings.TitleId4(),
                showOrder = 40,
                titleName = lm.TransText(Strings.TitleName4())
            }); titles.Add(new TitleInfo() {
                checkState = false,
                titleId = Strings.TitleId5(),
                showOrder = 50,
                titleName = lm.TransText(Strings.TitleName5())
            }); titles.Add(new TitleInfo() {
                checkState = false,
                titleId = Strings.TitleId6(),
                showOrder = 60,
                titleName = lm.TransText(Strings.TitleName6())
            }); titles.Add(new TitleInfo() {
                checkState = false,
                titleId = Strings.TitleId7(),
                showOrder = 70,
                titleName = lm.TransText(Strings.TitleName7())
            });

            return titles.OrderBy(x => x.showOrder).ToList();
        }

        /// <summary>
        /// 整理不能用的
        /// </summary>
        /// <param name="lang"></param>
        /// <param name="brokenTitleInfos"></param>
        /// <returns></returns>
        public static List<TitleInfo> GetAndFixTitles(LangString lang, List<TitleInfo> brokenTitleInfos) {

            var lm = new LangMan(lang);
            // Base list with only TitleId1 checked; ids, names and order always come from here,
            // translated for lang, and the input can change only checkState.
            var titleInfos = new List<TitleInfo>() {
                    new TitleInfo() {
                        checkState = true,
                        titleId = Strings.TitleId1(),
                        showOrder = 10,
                        titleName = lm.TransText(Strings.TitleName1())},
                    new TitleInfo() {
                        checkState = false,
                        titleId = Strings.TitleId2(),
                        showOrder = 20,
                        titleName = lm.TransText(Strings.TitleName2())},
                    new TitleInfo() {
                        checkState = false,
                        titleId = Strings.TitleId3(),
                        showOrder = 30,
                        titleName = lm.TransText(Strings.TitleName3())},
                    new TitleInfo() {
                        checkState = false,
                        titleId = Strings.TitleId4(),
                        showOrder = 40,
                        titleName = lm.TransText(Strings.TitleName4())},
                    new TitleInfo() {
                        checkState = false,
                        titleId = Strings.TitleId5(),
                        showOrder = 50,
                        titleName = lm.TransText(Strings.TitleName5())},
                    new TitleInfo() {
                        checkState = false,
                        titleId = Strings.TitleId6(),
                        showOrder = 60,
                        titleName = lm.TransText(Strings.TitleName6())},
                    new TitleInfo() {
                        checkState = false,
                        titleId = Strings.TitleId7(),
                        showOrder = 70,
                        titleName = lm.TransText(Strings.TitleName7())}
            };

            // Matching by titleId copies checkState onto the base entry, so the input can also
            // uncheck TitleId1. Ids not in the base list are ignored, a later duplicate overrides
            // an earlier one, and a null list makes foreach throw NullReferenceException.
            foreach (var brokenTitle in brokenTitleInfos) {
                foreach (var titleInfo in titleInfos) {
                    if (titleInfo.titleId == brokenTitle.titleId) {
                        titleInfo.checkState = brokenTitle.checkState;
                    }
                }
            }

            // The base list is already in showOrder order; the sort hands back a new list.
            return titleInfos.OrderBy(x => x.showOrder).ToList();
        }
    }
}
