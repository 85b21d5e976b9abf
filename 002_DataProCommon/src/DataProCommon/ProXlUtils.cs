/*
 * Stores settings objects in Excel worksheets as Name comments, cell comments and header formulas,
 * reads them back, and converts between column numbers, column letters and cell addresses. An
 * object is serialized to JSON, Base64-encoded and given a marker prefix; WriteProBaseInfo and
 * GenerateBaseComment produce these strings, and the ReadProBaseInfo family checks the prefix,
 * decodes the payload and stamps the row and column of the cell holding it onto the result. Before
 * encoding, a ProDefine is shrunk to ProDefineSimplify. On reading it is expanded again, which
 * re-queries quota details through ProDataOperation. A header formula carries a
 * semicolon-separated FuncParam that EncodeFuncParam writes and getDecodeProfileFunc parses. The
 * marker constants at the end are shared by the encoders and decoders, and each reader picks its
 * decoding path by which constant a text starts with.
 */
using NetOffice.ExcelApi;
using NetOffice.ExcelApi.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using GalmeDor;
using System.Text;

namespace DataProCommon
{
    /// <summary>
    /// Excel表格操作公共方法
    /// </summary>
    public static partial class ProXlUtils
    {
        #region sysinfo 维护系统信息 key value
        /// <summary>
        /// 读取单个Name
        /// </summary>
        /// <param name="sh">Excel工作表</param>
        /// <param name="key">Name名称</param>
        /// <returns>name 值</returns>
        public static string ReadSingleSysInfoByName(Worksheet sh, string key)
        {
            string strVal = "";
            try
            {
                var names = sh.Names;

                return "";

            }
            catch (Exception ex)
            {
                // A failure is logged under the sysinfo category with the sheet name and key, and
                // the empty default is returned instead of an exception.
                LogUtil.WriteLog("sysinfo", "读取表格[" + sh.Name + "]" + key + "错误，" + ex.ToString());
            }
            return strVal;
        }
        /// <summary>
        /// 读取单个Name
        /// </summary>
        /// <param name="sh">Excel工作表</param>
        /// <param name="key">Name名称</param>
        /// <returns>name 值</returns>
        public static string ReadSingleSysInfoByName(Worksheet sh, int iCol, string key )
        {
            // Builds the prefixed name that the column-based writers use: iCol 3 and key "X" give
            // "F3AaX". A value written by writeSingleSysInfoByName with the same column and key is
            // therefore looked up under the same name.
            string name = $"F{tailstring(iCol)}{key}";

            return ReadSingleSysInfoByName(sh, name);
        }


        /// <summary>
        ///  写单个Name,根据 列索引
        /// </summary>
        /// <param name="sh">Excel工作表</param>
        /// <param name="name"></param>
        /// <param name="iCol"></param>
        /// <param name="value"></param>
        public static void writeSingleSysInfoByName(Worksheet sh, string name, int iCol,string value)
        {
            // The name points at row 1 of the given column (iCol 3 gives "$C$1"). The stored text
            // lives in the Name's comment, not in that cell.
            string alikeCol = ProXlUtils.refersToAlike( iCol, 1);
            writeSingleSysInfoByName(sh, $"F{tailstring(iCol)}{name}", alikeCol, value);
        }
        public static void writeSingleSysInfoByName(Worksheet sh, string name, int iCol, string refersto, string value)
        {

            // Takes a caller-supplied reference instead of row 1 of iCol, while the name still
            // gets the F{col}Aa prefix.
            writeSingleSysInfoByName(sh, $"F{tailstring(iCol)}{name}", refersto, value);
        }

        /// <summary>
        /// 写入Excel Name,并附加注释
        /// </summary>
        /// <param name="sh">Excel工作表</param>
        /// <param name="name">name</param>
        /// <param name="refersto">A$1</param>
        /// <param name="value">注释内容</param>
        public static void writeSingleSysInfoByName(Worksheet sh, string name, string refersto, string value)
        {
            try
            {
                // Names.Add creates the name on this sheet's Names collection, and the value is
                // kept in the Name's Comment, so nothing visible appears in the cell. Errors are
                // logged and swallowed, so callers get no signal when the write does not happen.
                sh.Names.Add(name, refersto).Comment = value;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("sysinfo", "写入Names出错，" + ex.ToString());
            }
        }

        /// <summary>
        ///  写单个Name 值，指向 $A$1
        /// </summary>
        /// <param name="sh">Excel工作表</param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void writeSingleSysInfoByName(Worksheet sh, string name, string value)
        {

            // All names written through this overload refer to $A$1, so only the name string tells
            // them apart.
            writeSingleSysInfoByName(sh, name, "$A$1", value);
        }
        #endregion

        #region row col 和 字母的转换
        /// <summary>
        /// 列的数字索引，转为 $B$1 格式
        /// </summary>
        /// <param name="iCol">列的数字索引</param>
        /// <returns>$B$1</returns>
        public static string refersToAlike(int iCol, int iRow = 1)
        {
            // Absolute reference form used as a Name target: iCol 28 and iRow 5 give "$AB$5".
            return "$" + colToAlike(iCol) + "$" + iRow.ToString();
        }
        public static string refersLocalToAlike(int iCol, int iRow = 1)
        {
            // Same letters and row as refersToAlike without the $ anchors: iCol 28 and iRow 5 give
            // "AB5".
            return colToAlike(iCol) + iRow.ToString();
        }

        /// <summary>
        /// 列的数字索引，转为 Excel 显示的列名
        /// </summary>
        /// <param name="iCol">列的索引，根据提供的ExcelColumnFromNumber 算法改为从1起始</param>
        /// <returns></returns>
        public static string colToAlike(int iCol)
        {
            // Columns are 1-based; a value below 1 gives an empty string, as ExcelColumnFromNumber
            // shows.
            return ProXlUtils.ExcelColumnFromNumber(iCol);
        }

        /// <summary>
        /// Excel 显示的列名 转数字索引
        /// </summary>
        /// <param name="AlikeCol">Excel 显示的列名</param>
        /// <returns>数值形式索引</returns>
        public static int AlikeTCol(string AlikeCol)
        {

            // Inverse of colToAlike: "AB" gives 28.
            return ProXlUtils.NumberFromExcelColumn(AlikeCol);
        }

        /// <summary>
        /// 列的数字索引 转为 Excel 列名表达方式，若iCol小于1,则返回 空字符串
        /// </summary>
        /// <param name="column">列的索引，根据提供的算法改为从1起始</param>
        /// <returns>Excel列表达 形式 ABC</returns>
        public static string ExcelColumnFromNumber(int column)
        {
            string columnString = "";
            decimal columnNumber = column;
            // Bijective base 26 with no zero digit. Each pass takes the rightmost letter from
            // (n-1)%26 and removes it. For 28: 27%26=1 gives 'B', and n becomes (28-2)/26=1; then
            // 0 gives 'A', and n becomes 0, so the result is "AB". For 26: 25 gives 'Z' and n
            // becomes 0, so the result is "Z". Zero or negative input skips the loop and returns
            // "".
            while (columnNumber > 0)
            {
                decimal currentLetterNumber = (columnNumber - 1) % 26;
                char currentLetter = (char)(currentLetterNumber + 65);
                columnString = currentLetter + columnString;
                // Subtracting currentLetterNumber+1 always leaves a multiple of 26, so the
                // division is exact.
                columnNumber = (columnNumber - (currentLetterNumber + 1)) / 26;
            }
            return columnString;
        }

        /// <summary>
        /// 单列表达式的名称
        /// </summary>
        public static string OneExcelColumnAlike(int column)
        {
            // Whole-column reference: column 3 gives "C:C".
            string col = ProXlUtils.ExcelColumnFromNumber(column);
            return col + ":" + col;
        }

        /// <summary>
        /// 实际显示的数据列名称
        /// </summary>
        /// <param name="iDataStartRow">数据开始行</param>
        /// <param name="iDataEndRow">数据结束行</param>
        /// <param name="column"></param>
        /// <returns></returns>
        public static string OneExcelUsedColumnAlike(int iDataStartRow, int iDataEndRow, int column)
        {
            // No $ anchors: column 3 with rows 2 to 10 gives "C2:C10".
            string col = ProXlUtils.ExcelColumnFromNumber(column);
            return col + iDataStartRow + ":" + col + iDataEndRow;
        }

        /// <summary>
        /// 根据值类型对整列进行格式化显示
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="column"></param>
        /// <param name="precision"></param>
        /// <param name="vType"></param>
        /// <param name="fmt"></param>
        public static void FormatExcelColumn(Worksheet sh, int column, int? precision, ProValueType vType, TimeFmtType fmt = TimeFmtType.Day)
        {
            try
            {

                // The whole column is formatted, header rows included. A column below 1 produces
                // the reference ":", which ends up in the catch.
                string alike = ProXlUtils.OneExcelColumnAlike(column);


                Range colum = sh.Range(alike);
                switch (vType)
                {
                    case ProValueType.datetime:
                        // Chinese date layout in which year, month and day are each followed by
                        // their character; the Month variant drops the day.
                        string sdt = "yyyy年m月d日";
                        if (fmt == TimeFmtType.Month)
                        {
                            sdt = "yyyy年m月";
                        }
                        colum.NumberFormatLocal = sdt;
                        colum.ColumnWidth = 11;
                        colum.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        colum.VerticalAlignment = XlVAlign.xlVAlignCenter;
                        break;
                    case ProValueType.csNumeric:
                        // A null or negative precision leaves the number format unchanged. Value
                        // types other than datetime and csNumeric also fall through without any
                        // change.
                        if (precision != null)
                        {
                            int iPre = (int)precision;
                            if (iPre > 0)
                            {
                                // Precision 2 gives "00", so the format becomes
                                // "#,##0.00;[Red](#,##0.00)". That means thousands separators and
                                // two decimals, with negatives shown in red inside parentheses,
                                // because the second section of an Excel format applies to
                                // negative values.
                                string stmp = "".PadLeft(iPre, '0');
                                string formats = "#,##0.";
                                string format= formats + stmp + ";[Red](" + formats + stmp + ")";
                                colum.NumberFormatLocal = format;
                            }
                            else if (iPre == 0)
                            {

                                colum.NumberFormatLocal = "#,##0;[Red](#,##0)";
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a bad column leaves the sheet as it
                // was.
                LogUtil.WriteLog("格式化Excel列内容", ex);

            }

        }

        /// <summary>
        /// 根据值类型对整列进行格式化显示
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="column"></param>
        /// <param name="precision"></param>
        /// <param name="vType"></param>
        /// <param name="fmt"></param>
        public static void FormatExcelUsedColumn(Worksheet sh, int iHeadStartRow, int iHeadEndRow, int iDataStartRow, int iDataEndRow, int column, int? precision, ProValueType vType, TimeFmtType fmt = TimeFmtType.Day)
        {
            try
            {
                // Only datetime values are handled here.
                if (vType == ProValueType.datetime)
                {
                    string sdt = "yyyy年m月d日";
                    if (fmt == TimeFmtType.Month)
                    {
                        sdt = "yyyy年m月";
                    }

                    // Here column is treated as zero-based, so column 2 addresses sheet column 3
                    // ("C"). FormatExcelColumn, by contrast, uses the number as is.
                    var alikeHead = ProXlUtils.OneExcelUsedColumnAlike(iHeadStartRow, iHeadEndRow, column + 1);
                    Range columHead = sh.Range(alikeHead);

                    columHead.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    columHead.VerticalAlignment = XlVAlign.xlVAlignCenter;


                    // An iDataEndRow of 0 means there are no data rows, so only the header block
                    // gets aligned.
                    if (iDataEndRow != 0)
                    {
                        var alike = ProXlUtils.OneExcelUsedColumnAlike(iDataStartRow, iDataEndRow, column + 1);
                        Range colum = sh.Range(alike);
                        colum.NumberFormatLocal = sdt;
                        colum.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        colum.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("格式化Excel列内容", ex);

            }
        }

        /// <summary>
        ///  列的 Excel 列名表达方式，变成数字索引方式
        /// </summary>
        /// <param name="column">Excel列表达 形式 ABC</param>
        /// <returns>列的数字索引,从1开始</returns>
        public static int NumberFromExcelColumn(string column)
        {
            int retVal = 0;
            // ToUpper makes "ab" and "AB" equal. Each letter maps to A=1 through Z=26 and is
            // weighted by 26 raised to its distance from the right end, so "AB" gives 2*1 + 1*26 =
            // 28. An empty string gives 0. Non-letter characters produce values outside 1 to 26
            // and are still added in.
            string col = column.ToUpper();
            for (int iChar = col.Length - 1; iChar >= 0; iChar--)
            {
                char colPiece = col[iChar];
                int colNum = colPiece - 64;
                retVal = retVal + colNum * (int)Math.Pow(26, col.Length - (iChar + 1));
            }
            return retVal;
        }

        #endregion

        #region CellTitle
        public static string tailstring(int iCol)
        {
            // Suffix for Name keys: 3 gives "3Aa", which the callers wrap as "F3Aa" followed by
            // the key.
            return iCol.ToString() + "Aa";

        }
        #endregion

        #region 坐标解析
        public static CellAddress ByCellAddress( string addr)
        {
            CellAddress cell = new CellAddress();
            int iRow = -1;
            // Absolute form: "$AB$12" splits on $ into "", "AB" and "12", giving column 28 and row
            // 12. Mixed forms such as "$A1" or "A$1" split into two parts, so this method sets
            // neither column nor row for them.
            if (addr.IndexOf("$") >= 0)
            {
                string[] stmp = addr.Split('$');
                if (stmp.Length == 3)
                {
                    cell.AlikeCol = stmp[1];
                    cell.iCol = ProXlUtils.AlikeTCol(cell.AlikeCol);
                    // A row that does not parse is reported as -1 and logged, while the column
                    // already set is kept.
                    if (int.TryParse(stmp[2], out iRow))
                    {
                        cell.iRow = iRow;
                    }
                    else
                    {
                        cell.iRow = -1;
                        LogUtil.WriteLog("坐标解析", "解析坐标出错请检查");
                    }
                }
            }
            else
            {
                // Relative form: the leading letters are the column and the rest must parse as the
                // row. "B7" gives column 2 and row 7, while "7B" gives an empty column (0) and row
                // -1.
                int letterCount = 0;
                while (letterCount < addr.Length && char.IsLetter(addr[letterCount]))
                {
                    letterCount++;
                }
                cell.AlikeCol = addr.Substring(0, letterCount);
                cell.iCol = ProXlUtils.AlikeTCol(cell.AlikeCol);
                if (int.TryParse(addr.Substring(letterCount), out iRow))
                {
                    cell.iRow = iRow;
                }
                else
                {
                    cell.iRow = -1;
                    LogUtil.WriteLog("坐标解析", "解析坐标出错请检查");
                }
            }

            return cell;
        }
        #endregion
        #region 格式化信息
        public static string GetEncodeProfile<T>(T pf, string prefix)
        {
            string retVal = "";
            // The result is the prefix followed by Base64 of the UTF-8 JSON. GetDecodeProfile
            // reverses this when given the same prefix.
            string data = JsonConvert.SerializeObject(pf);
            if (!string.IsNullOrEmpty(data))
            {
                string base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
                retVal = prefix + base64;
            }
            return retVal;
        }

        public static string GetFixedComment(string oldComment, string prefix)
        {
            // Re-encodes an existing simplified comment. Decoding expands it to a full ProDefine
            // and re-queries its quota details, ProUtils rebuilds the titles for its language, and
            // GenerateBaseComment simplifies it again. The new prefix comes from getProfileKey for
            // the source type and language, so the result can carry a different key than the
            // input.
            ProDefine pf2 = ProXlUtils.Simplify2ProDefine(ProXlUtils.GetDecodeProfile<ProDefineSimplify>(oldComment, prefix));
            pf2.titles = ProUtils.GetAndFixTitles(pf2.lang, pf2.titles);

            return ProXlUtils.GenerateBaseComment<ProDefine>(0, pf2, pf2.lang, true);
        }
        public static T GetDecodeProfile<T>( string jsEncodeVal,string prefix)
        {

            T obj=default(T);
            // Replace removes the prefix wherever it occurs, not only at the start. The remainder
            // must be valid Base64 or FromBase64String throws; this method does not catch that, so
            // the callers' try blocks handle it.
            jsEncodeVal = jsEncodeVal.Replace(prefix, "");

            byte[] outputb = Convert.FromBase64String(jsEncodeVal);

            // Bytes that pass the UTF-8 check are decoded as UTF-8, matching GetEncodeProfile, and
            // other bytes are read with Encoding.Default. An empty decoded string leaves
            // default(T), which is null for classes.
            if (BrabeLia.EncodeCheck.IsTextUTF8(ref outputb))
            {
                string orgStr = Encoding.UTF8.GetString(outputb);
                if (!string.IsNullOrEmpty(orgStr))
                {
                    obj = JsonConvert.DeserializeObject<T>(orgStr);

                }
            }
            else
            {
                string orgStr = Encoding.Default.GetString(outputb);
                if (!string.IsNullOrEmpty(orgStr))
                {
                    obj = JsonConvert.DeserializeObject<T>(orgStr);
                }
            }

            return obj;
        }

        #endregion
        #region 公式相关
        /// <summary>
        /// =@DataPro("SYS","5a290c79-c339-45ee-852b-700964799c52","国家数据","地方数据","数值","中文","最近年份","2018",1)
        /// </summary>
        /// <param name="pf"></param>
        /// <returns></returns>
        public static string getEncodeProfileFunc(FuncParam pf)
        {
            return EncodeFuncParam(pf);
        }

        public static FuncParam getDecodeProfileFunc(string pf)
        {
            // A formula without funcSign is not one of these headers and yields null.
            if (pf.IndexOf(funcSign) < 0)
            {
                return null;
            }
            // Takes the text between the first '(' and the first ')', strips all quotes and splits
            // it on commas. For a header written by WriteProBaseInfo, such as
            // =@FUNC_SIGN("GDP","id1;grp;降序;中文;;2019;;v"), the parts are "GDP" and
            // "id1;grp;降序;中文;;2019;;v".
            int styIndex = (pf.IndexOf('(') + 1);
            int endIndex = pf.IndexOf(')');

            FuncParam func = null;
            if (styIndex >= 0 && endIndex >= 0)
            {
                string allstr = pf.Substring(styIndex, endIndex - styIndex).Replace("\"", "");
                var params1 = allstr.Split(',');

                // funcParam_min is 2, so part 1 is the semicolon profile and part 0 is the display
                // name. With fewer parts, func stays null.
                if (params1.Length >= funcParam_min)
                {
                    func = DecodeFuncParam(params1[funcParam_min - 1]);

                    // The display name comes from the formula's first argument because the
                    // semicolon profile has no name field.
                    func.quotaName = params1[0];
                }
            }
            else
            {
                return null;
            }

            return func;
        }
        /// <summary>
        /// Up2("国家数据",1efafd61-6255-4182-a8ef-18bc417042a8;居民价格分类指数;降序;中文;;;;2019,1)
        /// </summary>
        /// <param name="funcParam"></param>
        /// <returns></returns>
        private static FuncParam DecodeFuncParam(string funcParam)
        {
            FuncParam pf = new FuncParam();
            if (!string.IsNullOrEmpty(funcParam))
            {
                // Fields are positional: 0 quotaId, 1 groupName, 2 sort, 3 language, 4 start, 5
                // latestData, 6 latestOper, 7 ver. Any position missing from the end keeps
                // FuncParam's default, and an empty input returns a fresh FuncParam.
                string[] sparams = funcParam.Split(';');

                if (sparams.Length >= 1)
                {
                    pf.quotaId = sparams[0];
                }
                if (sparams.Length > 1)
                {
                    pf.groupName = sparams[1];
                }
                if (sparams.Length > 2)
                {
                    // Only the exact text 升序 (ascending) gives Asc; any other value, including an
                    // empty one, gives Desc.
                    if (sparams[2] == "升序") pf.sort = SortType.Asc;
                    else pf.sort = SortType.Desc;

                }
                if (sparams.Length > 3)
                {
                    // Only the exact text 英文 (English) gives En; anything else, including an empty
                    // value, gives Ch.
                    if (sparams[3] == "英文") pf.lang = LangString.En;
                    else pf.lang = LangString.Ch;
                }
                if (sparams.Length > 4)
                {
                    pf.start = sparams[4];
                }
                if (sparams.Length > 5)
                {
                    pf.latestData = sparams[5];
                }
                if (sparams.Length > 6)
                {
                    pf.latestOper = sparams[6];
                }
                if (sparams.Length > 7)
                {
                    pf.ver = sparams[7];
                }

            }

            return pf;
        }
        private static string EncodeFuncParam(FuncParam pf)
        {

            // Writes the same eight positions DecodeFuncParam reads, using the Chinese words for
            // sort order and language.
            string sLang = (pf.lang == LangString.En ? "英文" : "中文");
            string sSort = (pf.sort == SortType.Asc ? "升序" : "降序");

            string sStart = "";
            if (!string.IsNullOrEmpty(pf.start))
            {

                // 无 (none) is written as an empty field, and the 年 (year) character is removed. A
                // start of "2015年" is therefore stored as "2015" and comes back from
                // DecodeFuncParam without the character.
                sStart = (pf.start == "无" ? "" : pf.start.Replace("年", ""));
            }

            string sEnd = "";
            if (!string.IsNullOrEmpty(pf.latestData))
            {
                sEnd = (pf.latestData == "无" ? "" : pf.latestData.Replace("年", ""));
            }
            return pf.quotaId + ";" + pf.groupName + ";" + sSort + ";" + sLang + ";" + sStart + ";" + sEnd + ";" + pf.latestOper + ";" + pf.ver;
        }

        #endregion

        #region 写入Excel注释
        /// <summary>
        /// 获取指标公式信息
        /// </summary>
        /// <param name="pfVal"></param>
        /// <returns></returns>
        public static ProDefine getDecodeProfile(string pfVal)
        {
            // Only strings starting with ProbaseSign are decoded; null, empty or other strings
            // return null without logging.
            if (string.IsNullOrEmpty(pfVal) || !pfVal.StartsWith(ProbaseSign))
            {
                return null;
            }

            ProDefine pf = null;

            try
            { 
                pfVal = pfVal.Substring(ProbaseSign.Length);
                if (!string.IsNullOrEmpty(pfVal))
                {


                    byte[] outputb = Convert.FromBase64String(pfVal);
                    // Here the bytes are always read with Encoding.Default, with no UTF-8 check.
                    // Base64 or JSON errors are logged and result in null.
                    pf = JsonConvert.DeserializeObject<ProDefine>(Encoding.Default.GetString(outputb));

                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("根据公式解析信息出错", ex);
            }
            return pf;
        }

        private static string getProfileKey(DataSrcType srcType, LangString lang  )
        {


            // Each source type and language pair maps to a 13-character key starting with
            // PROBASE_, such as PROBASE_SYSEN for an English SYS source. The readers depend on
            // this: they treat a PROBASE_ prefix as a simplified payload and take ProbaseKeyLength
            // characters as its key. Any other combination, for example LangString.Any, falls
            // through to Sysinfo_Key.
            switch (srcType)
            {
                case DataSrcType.SYS:
                    if (lang == LangString.En)
                    {
                        return SysinfoEn_Key;
                    }
                    if (lang == LangString.Ch)
                    {
                        return SysinfoKey;
                    }
                    break;
                case DataSrcType.CUST:
                    if (lang == LangString.En)
                    {
                        return CustE_Key;
                    }
                    if (lang == LangString.Ch)
                    {
                        return Cust_Key;
                    }
                    break;
            }
            return Sysinfo_Key;
        }

        #region Simplify
        private static ProDefineSimplify ProDefine2Simplify(ProDefine org)
        {
            // Copies what is needed to rebuild the definition, turning null dates into empty
            // strings. startPos is not among the copied fields; the readers set it from the cell
            // that holds the comment.
            return new ProDefineSimplify
            {
                dataSort = org.dataSort,
                dataVersion = org.dataVersion,
                endDate = string.IsNullOrEmpty(org.endDate) ? "" : org.endDate,
                startDate = string.IsNullOrEmpty(org.startDate) ? "" : org.startDate,
                timeFormat = org.timeFormat,
                timeType = org.timeType,
                lang = org.lang,
                latestUpdate = org.latestUpdate,
                uniqueName = org.uniqueName,
                SrcType = org.SrcType,
                quotaInfo = ProDefineDetail2Simplify(org.quotaInfo),
                titles = titleInfo2Simplify(org.titles),
                rowcol = org.rowcol,
                nilSet = org.nilSet,
                splmntWay = org.splmntWay,
                custContent = org.custContent
            };
        }
        private static List<proDefineDetailSimplify> ProDefineDetail2Simplify(List<proDefineDetail> org)
        {
            List<proDefineDetailSimplify> retVal = new List<proDefineDetailSimplify>();
            // Keeps only id, type code, reference type, index, reference info and precision.
            // Names, units, sources and dates are dropped here and refilled by
            // Simplify2ProDefineDetail through GetQuotaInfo.
            foreach (var item in org)
            {
                retVal.Add(new proDefineDetailSimplify
                {
                    QuotaId = item.quotaId,
                    TypeCode = string.IsNullOrEmpty(item.TypeCode) ? "" : item.TypeCode,
                    DataType = item.ReferType,
                    MyIndex = item.myIndex,
                    ReferInfo = item.referInfo,
                    Precision = item.precision,
                });
            }
            return retVal;
        }
        private static List<titleInfoBa> titleInfo2Simplify(List<TitleInfo> org)
        {
            List<titleInfoBa> retVal = new List<titleInfoBa>();
            // checkState is stored as 1 or 0. SimplifyTitleInfo turns 1 back into true and any
            // other number into false.
            foreach (var item in org)
            {
                retVal.Add(new titleInfoBa
                {
                    titleId = item.titleId,
                    titleName = item.titleName,
                    showOrder = item.showOrder,
                    checkState = (item.checkState ? 1 : 0)
                });
            }
            return retVal;
        }
        private static ProDefine Simplify2ProDefine(ProDefineSimplify org)
        {
            ProDefine retVal = new ProDefine();
            retVal.dataSort = org.dataSort;
            retVal.dataVersion = org.dataVersion;
            retVal.endDate = string.IsNullOrEmpty(org.endDate) ? "" : org.endDate;
            retVal.startDate = string.IsNullOrEmpty(org.startDate) ? "" : org.startDate;
            retVal.timeFormat = org.timeFormat;
            retVal.timeType = org.timeType;
            retVal.lang = org.lang;
            retVal.latestUpdate = org.latestUpdate;
            retVal.uniqueName = org.uniqueName;
            // A non-empty SrcTypeStr takes priority over the SrcType enum and is converted with
            // ToDataSrcType.
            retVal.SrcType = string.IsNullOrEmpty(org.SrcTypeStr) ? org.SrcType : org.SrcTypeStr.ToDataSrcType();

            // Expanding the details queries each quota, so reading a simplified comment costs one
            // lookup per non-empty quota id.
            retVal.quotaInfo = Simplify2ProDefineDetail(org.quotaInfo, org.lang);
            retVal.titles = SimplifyTitleInfo(org.titles, retVal.lang);
            retVal.splmntWay = org.splmntWay;
            retVal.nilSet = org.nilSet;
            retVal.custContent = org.custContent;
            retVal.rowcol = org.rowcol;

            return retVal;

        }
        private static List<proDefineDetail> Simplify2ProDefineDetail(List<proDefineDetailSimplify> org, LangString lang)
        {
            List<proDefineDetail> retVal = new List<proDefineDetail>();
            // One ProDataOperation, built from Basis.TokenSource and the definition's language,
            // serves every item in the list.
            ProDataOperation db = new ProDataOperation(Basis.TokenSource,new LangMan(lang));
            foreach (var sItem in org)
            {
                proDefineDetail dItem = new proDefineDetail();


                dItem.quotaId = sItem.QuotaId;
                dItem.TypeCode = string.IsNullOrEmpty(sItem.TypeCode) ? "" : sItem.TypeCode;
                dItem.ReferType = sItem.DataType;
                dItem.myIndex = sItem.MyIndex;
                dItem.referInfo = sItem.ReferInfo;
                dItem.precision = sItem.Precision;
                // An empty quota id is not looked up; it gets the translated EMPTY_QUOTA_NAME text
                // as its name.
                if (sItem.QuotaId == "")
                {
                    dItem.quotaName = new LangMan(lang).TransText("EMPTY_QUOTA_NAME");
                }
                else
                {
                    // Only the first returned info is used, and its ReferInfo replaces the stored
                    // one unless it is empty. When the lookup returns nothing, the item keeps only
                    // the fields from the simplified form.
                    var result = db.GetQuotaInfo(sItem.QuotaId, true);
                    var infos = result.Item1;
                    if (infos != null && infos.Count > 0)
                    {
                        dItem.quotaName = infos[0].QuotaName;
                        dItem.dataStart = infos[0].DataStart;
                        dItem.dataLatest = infos[0].DataLatest;
                        dItem.frequency = infos[0].Frequency;
                        dItem.referInfo = string.IsNullOrEmpty(infos[0].ReferInfo) ? sItem.ReferInfo : infos[0].ReferInfo;
                        dItem.source = infos[0].Source;
                        dItem.unit = infos[0].Unit;
                        dItem.valueType = infos[0].ValueType;
                    }
                }

                retVal.Add(dItem);
            }

            return retVal;
        }
        private static List<TitleInfo> SimplifyTitleInfo(List<titleInfoBa> org, LangString lang)
        {
            LangMan lm = new LangMan(lang);

            List<TitleInfo> retVal = new List<TitleInfo>();
            foreach (var item in org)
            {
                // Known title ids get a fixed label translated into the definition's language, and
                // the stored titleName is ignored. For example, the Title_ReferInfo entry is
                // always labelled from 数据类型 (data type). Unknown ids have their stored name
                // translated instead.
                switch (item.titleId)
                {
                    case ProBaseDefine.Title_SrcKey:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText("数值来源"),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;
                    case ProBaseDefine.Title_QuotaKey:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText("数值指标"),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;
                    case ProBaseDefine.Title_RegionKey:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText("地区"),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;


                    case ProBaseDefine.Title_UnitKey:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText("单位"),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;
                    case ProBaseDefine.Title_UniqueNmKey:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText("指标编码"),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;
                    case ProBaseDefine.Title_ReferInfo:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText("数据类型"),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;
                    default:
                        retVal.Add(new TitleInfo
                        {
                            titleId = item.titleId,
                            titleName = lm.TransText(item.titleName),
                            checkState = item.checkState == 1,
                            showOrder = item.showOrder
                        });
                        break;

                }
            }
            return retVal;
        }

        #endregion
        /// <summary>
        /// 写入标题公式及批注
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iTitleRow"></param>
        /// <param name="iCol"></param>
        /// <param name="info">写入数据</param>
        /// <param name="lang"></param>
        /// <param name="writeType">0:都写 1：仅写公式 2：仅写注释</param>
        /// <param name="hasFunc">标题带有公式</param>
        public static void WriteProBaseInfo<T>(Worksheet sh, int iTitleRow, int iCol, int writeType, T info, LangString lang, bool hasFunc = true)
        {
            try
            {
                // Both the formula and the comment go onto this single title cell at iTitleRow and
                // iCol.
                Range rng = sh.Cells[iTitleRow, iCol];

                //写公式
                if (writeType == 0 || writeType == 1)
                {

                    // A FuncParam becomes a formula: its semicolon profile is the second argument
                    // and its display name the first.
                    if (info is FuncParam fp)
                    {
                        var comm1 = getEncodeProfileFunc(fp);
                        // Length cap for the display name is 256 minus the profile length plus 50,
                        // so a 60-character profile allows 246 characters.
                        int maxLen = 256 - comm1.Length + 50;
                        var fname = fp.quotaName;
                        // If the cell already holds a header formula for the same quota id, its
                        // current display name is kept instead of fp.quotaName. This keeps a name
                        // edited in the sheet across a rewrite.
                        if (rng.HasFormula)
                        {
                            FuncParam pf2 = getDecodeProfileFunc(rng.FormulaR1C1 as string);

                            if (pf2 != null)
                            {
                                if (!string.IsNullOrEmpty(pf2.quotaName) && pf2.quotaId == fp.quotaId)
                                {
                                    fname = pf2.quotaName;
                                }
                            }

                        }
                        if (fname.Length > maxLen) { fname = fname.Substring(0, maxLen); }

                        if (hasFunc)
                        {
                            // The result has the form =@FUNC_SIGN("name","profile"), which is the
                            // shape getDecodeProfileFunc parses.
                            string comm = string.Format("=@{0}(\"{1}\",\"{2}\")", funcSign, fname, comm1);
                            rng.FormulaR1C1 = comm;
                        }
                    }
                    else if (info is ProDefine proDefine)
                    {
                    }
                    else
                    {
                        // A type that is neither FuncParam nor ProDefine cannot become a formula,
                        // so the mode switches to comment-only. With writeType 1, this means a
                        // comment is written even though only a formula was requested.
                        writeType = 2;  //只能写批注
                    }

                }
                //加入批注
                if (writeType == 0 || writeType == 2)
                {
                    // Objects other than ProDefine are stored in full under SysinfoE_Key for
                    // English, or Sysinfo_Key for any other language.
                    string sysKey = lang == LangString.En ? SysinfoE_Key : Sysinfo_Key;



                    string comm = "";

                    if (info is ProDefine proDefine2)
                    {
                        // A ProDefine is shrunk first and prefixed by getProfileKey. Its comment
                        // therefore starts with a 13-character PROBASE_ key, which the readers
                        // treat as a simplified payload.
                        ProDefineSimplify smp = ProDefine2Simplify(proDefine2);
                        comm = GetEncodeProfile<ProDefineSimplify>(smp, getProfileKey(smp.SrcType, lang));

                    }
                    else
                    {
                        comm = GetEncodeProfile<T>(info, sysKey);
                    }


                    if (!string.IsNullOrEmpty(comm))
                    {
                        // AddComment is used only on a cell that has no comment; otherwise the
                        // text of the existing comment is replaced.
                        if (rng.Comment == null)
                        {
                            rng.AddComment(comm);
                        }
                        else
                        {
                            rng.Comment.Text(comm);

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any COM or encoding failure is logged and the method returns normally, so
                // callers cannot tell whether the cell was written.
                LogUtil.WriteLog(ReadFormToText, "公式写入缓存区域失败！" + ex.ToString());

            }

            return;
        }


        public static string GenerateBaseComment<T>(  int writeType, T info, LangString lang, bool hasFunc = true)
        {
            string comm="";
            try
            {

                // Builds the same comment text that WriteProBaseInfo would put on a cell, without
                // touching a sheet. On failure the error is logged and an empty string is
                // returned.
                string sysKey = lang == LangString.En ? SysinfoE_Key : Sysinfo_Key;
               


                if (info is ProDefine proDefine2)
                {
                    ProDefineSimplify smp = ProDefine2Simplify(proDefine2);
                    comm = GetEncodeProfile<ProDefineSimplify>(smp, getProfileKey(smp.SrcType, lang));

                }
                else
                {
                    comm = GetEncodeProfile<T>(info, sysKey);
                }

            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ReadFormToText, "公式写入缓存区域失败！" + ex.ToString());

            }

            return comm;
        }
        #endregion

        #region 读取Excel注释
        public static List<ProDefine> ReadProBaseInfo(Worksheet sh)
        {
            List<ProDefine> retVal = new List<ProDefine>();
            // SpecialCells is called only when the sheet has comments, because Excel raises an
            // error when no cells match.
            if (sh.Comments.Count > 0)
            {
                try
                {

                    foreach (Range rng in sh.Cells.SpecialCells(XlCellType.xlCellTypeComments))
                    {

                        if (rng.Comment != null)
                        {
                            string comm = rng.Comment.Text();
                            string key = "";
                            bool bSimple = false;

                            if (!string.IsNullOrEmpty(comm))
                            {
                                // Every occurrence of "WPS " is removed before the prefix test, so
                                // comments saved with that extra text still match.
                                comm = comm.Replace("WPS ", "");
                            }
                            // ProbaseSign has to be tested before Probase_Key_Simp because
                            // "PROBASE_SIGN" also starts with "PROBASE_". In the simplified branch
                            // the key would be the first 13 characters, one more than
                            // ProbaseSign's 12, and would swallow the first Base64 character.
                            if (comm.StartsWith(ProbaseSign))
                            {
                                key = ProbaseSign;
                            }
                            else if (comm.StartsWith(SysinfoSign))
                            {
                                key = SysinfoSign;
                            }                          
                            else if (comm.StartsWith(Probase_Key_Simp))
                            {
                                bSimple = true;
                                // The simplified key is the first 13 characters, such as
                                // PROBASE_SYSCH, matching what getProfileKey writes.
                                key = comm.Substring(0, ProbaseKeyLength);
                            }
                            else
                            {
                                // Comments without a recognised prefix, such as ordinary user
                                // notes, are skipped.
                                continue;

                            }

                            ProDefine pf = null;
                            if (bSimple)
                            {
                                pf = Simplify2ProDefine(GetDecodeProfile<ProDefineSimplify>(comm, key));
                            }
                            else
                            {
                                pf = GetDecodeProfile<ProDefine>(comm, key);
                            }

                            // A payload that decodes to null is logged and skipped, and the rest
                            // of the sheet is still read.
                            if (pf == null)
                            {
                                LogUtil.WriteLog(Common_PROBASE, "Decode后获取Probase为null：" + comm);
                                continue;
                            }

                            if (pf.startPos == null)
                                pf.startPos = new DataRange();

                            // The position comes from the cell holding the comment, not from the
                            // stored data.
                            pf.startPos.startRow = rng.Row;
                            pf.startPos.startCol = rng.Column;

                            retVal.Add(pf);
                        }
                    }
                    return retVal;
                }
                catch (Exception ex)
                {
                    // An exception stops the scan, but the definitions collected before it are
                    // still returned.
                    LogUtil.WriteLog("解析行列标志" + sh.Name, ex);

                }
            }

            return retVal;
        }

        public static (ProDefine, string) ReadProBaseInfo(Range rng)
        {
            ProDefine pf = new ProDefine();

            // Every outcome returns a non-null ProDefine, and a failure returns an empty new
            // instance. Callers must therefore check the error code rather than the object.
            if (rng.Comment == null)
            {
                return (pf, ProXlUtils.ErrCode(ExcelErrCode.NocommentInThisCell) );
            }
            try
            {

                string comm = rng.Comment.Text();
                string key = "";
                if (string.IsNullOrEmpty(comm))
                {
                    return (pf, ProXlUtils.ErrCode(ExcelErrCode.ERROR005));
                }

                comm = comm.Replace("WPS ", "");


                // Unless the text starts with ProbaseSign, the key is its first 13 characters. A
                // comment shorter than that throws in Substring and ends as CommonError.
                key = comm.StartsWith(ProbaseSign) ? ProbaseSign : comm.Substring(0, ProbaseKeyLength);

                // Simplified keys start with PROBASE_ but are not ProbaseSign itself.
                bool bSimple = key.StartsWith(Probase_Key_Simp) && key != ProbaseSign;
                // Four kinds of key are accepted: keys starting with a lower-case r, simplified
                // PROBASE_ keys, keys starting with SysinfoSignAlt, and ProbaseSign. Any other key
                // returns CommonError without decoding.
                if (!key.StartsWith("r") && !bSimple && !key.StartsWith(SysinfoSignAlt) && key != ProbaseSign)
                {
                    //不是行列标志K

                    return (pf, ProXlUtils.ErrCode(ExcelErrCode.CommonError));
                }
                ProDefine pf2 = null;
                if (bSimple)
                {
                    pf2 = Simplify2ProDefine(GetDecodeProfile<ProDefineSimplify>(comm, key));
                }
                else
                {
                    
                    // A non-simplified payload is decoded as a full ProDefine after the
                    // 13-character key, or ProbaseSign, is removed.
                    pf2 = GetDecodeProfile<ProDefine>(comm, key);
                }

                if (pf2 == null)
                {
                    LogUtil.WriteLog(Common_PROBASE, "Decode后获取Probase为null：" + comm);
                    return (pf, ProXlUtils.ErrCode(ExcelErrCode.DataAbnormal));
                }

                if (pf2.startPos == null)
                    pf2.startPos = new DataRange();

                pf2.startPos.startRow = rng.Row;
                pf2.startPos.startCol = rng.Column;

                pf = pf2;

                return (pf, ProXlUtils.ErrCode(ExcelErrCode.Success));
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ReadFormToText, ex.Message);

                // Exceptions, including Base64 and JSON errors, map to CommonError and are logged
                // with their message only.
                return (pf, ErrCode(ExcelErrCode.CommonError));

            }
        }
        public static ProDefine ReadProBaseInfoFromFormula(string commt, Range rng)
        {
            // Uses the same prefix rules as the sheet reader on a string supplied by the caller,
            // taking the position from rng. The failure results differ: an unrecognised prefix or
            // a null decode gives an empty new ProDefine, while an exception gives null.
            ProDefine retVal = new ProDefine();
            try
            {

                string key = "";
                bool bSimple = false;
                if (!string.IsNullOrEmpty(commt))
                {
                    commt = commt.Replace("WPS ", "");
                }
                // The order of tests matters for the same reason as in the sheet reader:
                // ProbaseSign also begins with PROBASE_.
                if (commt.StartsWith(ProbaseSign))
                {
                    key = ProbaseSign;
                }
                else if (commt.StartsWith(SysinfoSign))
                {
                    key = SysinfoSign;
                }               
                else if (commt.StartsWith(Probase_Key_Simp))
                {
                    bSimple = true;
                    key = commt.Substring(0, ProbaseKeyLength);
                }
                else
                {
                    return retVal;
                }
                ProDefine pf = null;
                if (bSimple)
                {
                    pf = Simplify2ProDefine(GetDecodeProfile<ProDefineSimplify>(commt, key));
                }
                else
                {
                    pf = GetDecodeProfile<ProDefine>(commt, key);
                }

                if (pf == null)
                {
                    LogUtil.WriteLog(Common_PROBASE, "Decode后获取Probase为null：" + commt);
                    return retVal;
                }

                if (pf.startPos == null)
                    pf.startPos = new DataRange();

                // A null rng throws here and ends in the catch, which returns null.
                pf.startPos.startRow = rng.Row;
                pf.startPos.startCol = rng.Column;

                return pf;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("解析行列标志", ex);

            }

            return null;
        }

       
        public static ProDefine ReadProBaseInfo(string commt)
        {
            // Decodes like ReadProBaseInfoFromFormula but without a cell. startPos is guaranteed
            // non-null; for simplified payloads, which do not carry it, it is a fresh DataRange. A
            // null commt throws at StartsWith and the catch returns null.
            ProDefine retVal = new ProDefine();
            try
            {

                string key = "";
                bool bSimple = false;
                if (!string.IsNullOrEmpty(commt))
                {
                    commt = commt.Replace("WPS ", "");
                }
                if (commt.StartsWith(ProbaseSign))
                {
                    key = ProbaseSign;
                }
                else if (commt.StartsWith(SysinfoSign))
                {
                    key = SysinfoSign;
                }                
                else if (commt.StartsWith(Probase_Key_Simp))
                {
                    bSimple = true;
                    key = commt.Substring(0, ProbaseKeyLength);
                }
                else
                {
                    return retVal;
                }
                ProDefine pf = null;
                if (bSimple)
                {
                    pf = Simplify2ProDefine(GetDecodeProfile<ProDefineSimplify>(commt, key));
                }
                else
                {
                    pf = GetDecodeProfile<ProDefine>(commt, key);
                }

                if (pf == null)
                {
                    LogUtil.WriteLog(Common_PROBASE, "Decode后获取Probase为null：" + commt);
                    return retVal;
                }

                if (pf.startPos == null)
                    pf.startPos = new DataRange();

               

                return pf;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("解析行列标志", ex);

            }

            return null;
        }

        public static string ReadLangFromFormula(string commt)
        {
            try
            {

                string key = "";

                commt = commt.Replace("WPS ", "");
                // The language is taken from the ending of the 13-character key, compared with
                // ReadLang_Ch and then ReadLang_En. A string shorter than 13 characters throws, is
                // logged and yields null.
                key = commt.Substring(0, ProbaseKeyLength);

                if (key.EndsWith( ReadLang_Ch))
                {
                    return ReadLangReturn_Ch;
                }
                else if (key.EndsWith(ReadLang_En))
                {
                    return ReadLangReturn_En;
                }
                else
                {
                    return null;
                }
            
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ReadFormToText, ex);
            }
            return null;
        }


        /// <summary>
        /// 从公式中读取语言选择 字符串  0:Ch,1:  En
        /// </summary>
        /// <param name="commt"></param>
        /// <returns></returns>
        public static LangString ReadLangStringFromFormula(string commt)
        {
            try
            {

                string key = "";

                commt = commt.Replace("WPS ", "");
                // Uses the same key test as ReadLangFromFormula but returns the enum. No match and
                // any exception both give LangString.Any, so Any does not separate a malformed
                // string from an unknown language.
                key = commt.Substring(0, ProbaseKeyLength);

                if (key.EndsWith(ReadLang_Ch))
                {
                    return LangString.Ch;
                }
                else if (key.EndsWith(ReadLang_En))
                {
                    return LangString.En;
                }
                else
                {
                    return LangString.Any;
                }

            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ReadFormToText, ex);
                return LangString.Any;
            }
        }


        #endregion
        #region 行列标记

        /// <summary>
        /// 登记经过的标题行
        /// </summary>
        /// <param name="sh"></param>
        /// <param name="iTitleRow"></param>
        public static void WriteTitleRow(Worksheet sh, int iTitleRow)
        {

            // The list is kept as comma-terminated row numbers such as "3,7," in the comment of
            // the SysinfoTitleRowKey Name, which points at $A$1.
            string alike = ProXlUtils.refersToAlike(1);
            string val = ProXlUtils.ReadSingleSysInfoByName(sh, SysinfoTitleRowKey);
            
            if (!string.IsNullOrEmpty(val))
            {
                // A row is appended only when the stored text does not already contain the row
                // followed by a comma, and the whole list is then written back.
                if (val.IndexOf(iTitleRow + ",") < 0)
                {
                    val = val + iTitleRow.ToString() + ",";
                    ProXlUtils.writeSingleSysInfoByName(sh, SysinfoTitleRowKey, alike, val);
                }
            }
            else
            {
                ProXlUtils.writeSingleSysInfoByName(sh, SysinfoTitleRowKey, alike, iTitleRow.ToString() + ",");
            }
        }

        /// <summary>
        /// 读取表格中 记录的 标题行的索引
        /// </summary>
        /// <param name="sh"></param>
        /// <returns></returns>
        public static List<int> readTitleRow(Worksheet sh)
        {
            // Comment markers take precedence: rows found by GetTitleRow are returned, and the
            // Name list is consulted only when none are found.
            var rows = GetTitleRow(sh);
            if (rows.Count <= 0)
            {
                string val = ProXlUtils.ReadSingleSysInfoByName(sh, SysinfoTitleRowKey);
                var rows2 = new List<int>();
                if (!string.IsNullOrEmpty(val))
                {
                    // Empty pieces, such as the one after the trailing comma in "3,7,", are
                    // skipped, and so are non-numeric pieces; "3,7," gives 3 and 7.
                    string[] sRows = val.Split(',');
                    if (sRows.Length > 0)
                    {
                        foreach (string item in sRows)
                        {
                            int iVal = 0;
                            if (item == "")
                                continue;
                            if (int.TryParse(item, out iVal))
                            {
                                rows2.Add(iVal);
                            }
                        }
                    }
                }
                else
                {
                    //旧方式获取行列信息

                    return GetTitleRow(sh);
                }


                return rows2;
            }
            return rows;
        }
        private static List<int> GetTitleRow(Worksheet sh)
        {
            var rows = new List<int>();

            // Rows are collected from cells whose comment starts with RowColSign. Each row is
            // added once, in the order Excel enumerates the cells.
            if (sh.Comments.Count > 0)
            {
                foreach (Range rng in sh.Cells.SpecialCells(XlCellType.xlCellTypeComments))
                {
                    var comm = rng.Comment.Text();
                    if (comm.StartsWith(RowColSign))
                    {
                        // Range.Address gives the absolute form by default, such as "$C$5", which
                        // ByCellAddress parses through its $ branch.
                        var addr = rng.Address.ToString();

                        var cellAddr = ProXlUtils.ByCellAddress(addr);

                        if (!rows.Contains(cellAddr.iRow))
                        { rows.Add(cellAddr.iRow); }
                    }
                }

            }
            return rows;
        }


        #endregion
        #region 指标批量操作使用的方法
        public static List<proReqQuotaCalc> quotaIdToCalc(string quotaIds)
        {
            List<proReqQuotaCalc> retVal = new List<proReqQuotaCalc>();

            // Takes a comma-separated list of ids and drops empty pieces. "a,,b," gives two
            // requests, both DataDirect.
            string[] ids = quotaIds.Split(',');

            foreach (var item in ids)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    proReqQuotaCalc calc = new proReqQuotaCalc();
                    calc.quotaId = item;
                    calc.dataType = EnumHelper.GetEnumCalcType(DataCalcType.DataDirect);

                    retVal.Add(calc);
                }
            }

            return retVal;
        }

        public static List<proReqQuotaCalc> quotaIdToCalc(List<proReqQuotaIdMore> quotaIds)
        {
            List<proReqQuotaCalc> retVal = new List<proReqQuotaCalc>();
            foreach (var item in quotaIds)
            {
                if (!string.IsNullOrEmpty(item.quotaId))
                {
                    proReqQuotaCalc calc = new proReqQuotaCalc();

                    calc.quotaId = item.quotaId;
                    calc.dataType = EnumHelper.GetEnumCalcType(item.dataType);
                    calc.unit = "";
                    // Direct data carries no name or reference info. Derived types keep the name,
                    // reference info and precision they were defined with.
                    if (item.dataType != DataCalcType.DataDirect)
                    {
                        calc.quotaName = item.quotaName;
                        calc.referInfo = item.referInfo;

                        //保留计算指标的精度显示
                        calc.precision = item.precision;

                    }
                    else
                    {
                        calc.quotaName = "";
                        calc.referInfo = "";
                    }
                    retVal.Add(calc);
                }
                
            }

            return retVal;
        }
        public static List<proReqQuotaCalc> DealQuotaIdToCalc(ProDefine define)
        {
            List<proReqQuotaCalc> retVal = new List<proReqQuotaCalc>();
            // Same mapping as the proReqQuotaIdMore overload, taken from the definition's
            // quotaInfo list.
            foreach (var item in define.quotaInfo)
            {
                if (!string.IsNullOrEmpty(item.quotaId))
                {
                    proReqQuotaCalc calc = new proReqQuotaCalc();

                    calc.quotaId = item.quotaId;
                    calc.dataType = EnumHelper.GetEnumCalcType(item.ReferType);
                    calc.unit = "";
                    if (item.ReferType != DataCalcType.DataDirect)
                    {
                        calc.quotaName = item.quotaName;
                        calc.referInfo = item.referInfo;

                        //保留计算指标的精度显示
                        calc.precision = item.precision;

                    }
                    else
                    {
                        calc.quotaName = "";
                        calc.referInfo = "";
                    }
                    retVal.Add(calc);
                }

            }

            return retVal;
        }

        public static List<proReqQuotaCalc> quotaIdToCalc(List<ProQuotaInfoShow> quotaIds)
        {
            List<proReqQuotaCalc> retVal = new List<proReqQuotaCalc>();
            foreach (var item in quotaIds)
            {
                if (!string.IsNullOrEmpty(item.QuotaId))
                {
                    // Here referType arrives as text and is parsed first; this overload copies no
                    // precision.
                    var dataType = EnumHelper.ParseCalcType(item.referType);
                    proReqQuotaCalc calc = new proReqQuotaCalc();

                    calc.quotaId = item.QuotaId;
                    calc.dataType = EnumHelper.GetEnumCalcType(dataType);
                    calc.unit ="";
                    if (dataType != DataCalcType.DataDirect)
                    {
                        calc.quotaName = item.QuotaName;
                        calc.referInfo = item.ReferInfo;

                    }
                    else
                    {
                        calc.quotaName = "";
                        calc.referInfo = "";
                    }
                    retVal.Add(calc);
                }

            }

            return retVal;
        }
        public static proReqQuotaWithIds quotaIdToCalc(List<proDefineDetail> details)
        {

            proReqQuotaWithIds retVal = new proReqQuotaWithIds();

            List<proReqQuotaCalc> pro = new List<proReqQuotaCalc>();

            string ids = "";
            foreach (var item in details)
            {
                if (!string.IsNullOrEmpty(item.quotaId))
                {
                    // Each id is added with a leading ProUserSign, building separator, a,
                    // separator, b. Substring(1) then drops the first character, which is the
                    // leading separator when ProUserSign is one character long.
                    ids = ids + ProUserSign + item.quotaId;
                    proReqQuotaCalc calc = new proReqQuotaCalc();

                    calc.quotaId = item.quotaId;
                    calc.quotaName = item.quotaName;
                    calc.unit = item.unit;
                    calc.precision = item.precision;
                    calc.referInfo = item.referInfo;
                    // The enum is cast straight to its number, where the other overloads go
                    // through EnumHelper.GetEnumCalcType. Every field is kept whatever the
                    // calculation type.
                    calc.dataType = (int)item.ReferType;


                    pro.Add(calc);
                }
            }
            retVal.quotaInfo = pro;
            // When no quota id is non-empty, ids stays empty and quotaIds is left unset.
            if (ids.Length > 1)
            {
                retVal.quotaIds = ids.Substring(1);
            }

            return retVal;
        }
        #endregion

        #region 标志常量
        /// <summary>
        /// These are the marker strings at the start of comments, formulas and Name values.
        /// ProbaseSign and SysinfoSign are 12 characters long, while the four PROBASE_ keys
        /// returned by getProfileKey are 13.
        /// </summary>
        private static readonly string RowColSign = "ROWCOL_SIGN";
        private static string ProbaseSign = "PROBASE_SIGN";
        private static readonly string SysinfoSign = "SYSINFO_SIGN";
        private static readonly string funcSign = "FUNC_SIGN";
        /// <summary>
        /// Minimum number of comma-separated parts in a header formula: the display name plus the
        /// profile.
        /// </summary>
        private static readonly int funcParam_min = 2;
        private static string Sysinfo_Key = "SYSINFO_KEY";
        private static readonly string SysinfoE_Key = "SYSINFO_E_KEY";
        private static readonly string SysinfoKey = "PROBASE_SYSCH";
        private static readonly string SysinfoEn_Key = "PROBASE_SYSEN";
        private static readonly string Cust_Key = "PROBASE_CUSCH";
        private static readonly string CustE_Key = "PROBASE_CUSEN";
        private static readonly string Probase_Key_Simp = "PROBASE_";
        private static readonly string SysinfoSignAlt = "SYSINFO_ALT";
        /// <summary>
        /// Length of PROBASE_SYSCH, PROBASE_SYSEN, PROBASE_CUSCH and PROBASE_CUSEN. The readers
        /// take this many characters as the key of a simplified comment and as the text tested for
        /// a language ending.
        /// </summary>
        private const int ProbaseKeyLength = 13;
        #endregion
    }
}
