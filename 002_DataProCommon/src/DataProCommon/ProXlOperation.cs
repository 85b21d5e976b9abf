/*
 * Converts query responses into Excel output for two kinds of request: indicator-library (Std)
 * data, with one column per indicator head, and enterprise-library (Mmd) data, with one column per
 * matched field. Each path picks a placeholder for empty cells, builds a title block and merges
 * per-indicator details from the request definition. It then orders rows by the define's sort
 * setting and either returns the arrays or writes them to the worksheet given at construction.
 * Methods change the ProDefine they receive (quotaInfo, latestUpdate, rowcol) and may reverse
 * qData.Content in place. The update wrappers check their input and then call the write methods in
 * update mode, where write errors are rethrown.
 */
using Newtonsoft.Json;
using NetOffice.ExcelApi;
using System;
using System.Collections.Generic;
using System.Linq;
using DataProCommon.Entities;
using GalmeDor;



namespace DataProCommon
{
    public class ProXlOperation
    {
        /// <summary>
        /// Target worksheet for the VWriteToXl methods. Only the two-argument constructor sets it,
        /// so those methods need an instance built that way.
        /// </summary>
        private Worksheet sheet;
        /// <summary>
        /// Supplies translated label and message text through Translate.
        /// </summary>
        private LangMan langMan;
        private bool flag;
        /// <summary>
        /// Use this constructor when writing to a sheet; both arguments are stored as given.
        /// </summary>
        public ProXlOperation(Worksheet sh, LangMan lang)
        {
            sheet = sh;
            langMan = lang;
        }


        /// <summary>
        /// Leaves sheet null. That suits the comment and array builders, since none of them read
        /// sheet.
        /// </summary>
        public ProXlOperation(LangMan lang)
        {
            langMan = lang;
        }

        /// <summary>
        /// Passes a text key to LangMan.TransText. It is used for the title labels and for the
        /// messages returned by the update wrappers.
        /// </summary>
        private String Translate(String text)
        {
            return langMan.TransText(text);
        }
        /// <summary>
        /// Builds the stored detail for one indicator head, keeping its position as myIndex and
        /// marking it checked.
        /// </summary>
        private proDefineDetail ToDefineDetail(ProQuotaDataHead head, int index)
        {
            // A missing DataType falls back to default(DataCalcType), the enum value zero. The
            // value is turned into its string form and parsed back to DataCalcType by Enum.Parse
            // below; a null Precision becomes -1.
            String dataType = head.DataType.HasValue ? head.DataType.Value.ToString() : default(DataCalcType).ToString();
            return new proDefineDetail()
            {
                quotaId = head.QuotaId,
                quotaName = head.QuotaName,
                frequency = head.Frequency,
                valueType = head.ValueType,
                unit = head.Unit,
                source = head.Source,
                precision = head.Precision ?? -1,
                dataStart = head.DataStart,
                dataLatest = head.DataLatest,
                latestData = head.DataLatest,
                ReferType = (DataCalcType)Enum.Parse(typeof(DataCalcType), dataType),
                myIndex = index,
                checkState = true
            };
        }
        /// <summary>
        /// Enterprise responses carry a single base record, so one detail is made from BaseInfo
        /// with precision -1 and the default ReferType. Std-only fields such as unit, source and
        /// frequency stay unset.
        /// </summary>
        private proDefineDetail ToDefineDetail(ProRespEntQuotaData data, int index) =>
            new proDefineDetail()
            {
                quotaId = data.BaseInfo.quotaId,
                quotaName = data.BaseInfo.quotaName,
                precision = -1,
                dataStart = data.BaseInfo.startdate,
                dataLatest = data.BaseInfo.enddate,
                latestData = data.BaseInfo.quotaId,
                ReferType = default(DataCalcType),
                myIndex = index,
                checkState = true
            };

        /// <summary>
        /// Returns the cell text for one title row of one indicator head. A titleId outside the
        /// seven cases yields CnConst.BLANK_STR.
        /// </summary>
        private String GetTitleValue(ProQuotaDataHead head, TitleInfo title)
        {
            String result = CnConst.BLANK_STR;
            switch (title.titleId)
            {
                case CnConst.CI_ID:
                    result = head.QuotaId;
                    break;
                case CnConst.CI_NAME:
                    result = head.QuotaName;
                    break;
                case CnConst.CI_UNIT:
                    result = head.Unit;
                    break;
                case CnConst.CI_FRE:
                    result = head.Frequency;
                    break;
                case CnConst.CI_TPE:
                    // The time range joins the start date and the latest date with
                    // CnConst.SIGN_UPDOWNLINE between them.
                    result = head.DataStart + CnConst.SIGN_UPDOWNLINE + head.DataLatest;
                    break;
                case CnConst.CI_FROM:
                    result = head.Source;
                    break;
                case CnConst.CI_UPDATE:
                    result = head.LastUpdate;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the translated label for a title row, keyed by the same titleId cases as
        /// GetTitleValue, so the label column and the value columns line up row by row. Unknown ids
        /// give CnConst.BLANK_STR.
        /// </summary>
        private String GetTitleText(TitleInfo title)
        {
            String result = CnConst.BLANK_STR;
            switch (title.titleId)
            {
                case CnConst.CI_ID:
                    result = Translate(CnConst.TAB_ID_DESC);
                    break;
                case CnConst.CI_NAME:
                    result = Translate(CnConst.TAB_NAME_DESC);
                    break;
                case CnConst.CI_UNIT:
                    result = Translate(CnConst.TAB_UNIT_DESC);
                    break;
                case CnConst.CI_FRE:
                    result = Translate(CnConst.TAB_FRE_DESC);
                    break;
                case CnConst.CI_TPE:
                    result = Translate(CnConst.TAB_TIMERANGE_DESC);
                    break;
                case CnConst.CI_FROM:
                    result = Translate(CnConst.TAB_SRC_DESC);
                    break;
                case CnConst.CI_UPDATE:
                    result = Translate(CnConst.TAB_LASTUPD_DESC);
                    break;
            }
            return result;
        }


        /// <summary>
        /// 按单元格式生成批注(指标库)
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <param name="iStartRow">开始行</param>
        /// <param name="iStartCol">开始列</param>
        /// <returns>单元格批注</returns>
        public String GenerateStdComment(ProDefine baDefine, proRespQuotaData qData, int iStartRow, int iStartCol, Boolean bUpdateXl = false)
        {
            try
            {
                // indexCount numbers the heads in response order and becomes each detail's
                // myIndex.
                int indexCount = 0;
                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();
                // One detail per response head, in head order.
                foreach (ProQuotaDataHead ent in qData.Heads)
                {
                    var temp = ToDefineDetail(ent, indexCount);
                    // Request parameters are applied first, and only when they carry a non-empty
                    // referInfo; they set ReferType from dataType and copy referInfo.
                    if (baDefine.requestParam != null)
                    {
                        proReqQuotaIdMore quota = baDefine.requestParam.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.ReferType = quota.dataType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    // Stored quotaInfo is applied after requestParam. When both match the same
                    // QuotaId with a non-empty referInfo, the stored name, ReferType and referInfo
                    // win.
                    if (baDefine.quotaInfo != null)
                    {
                        proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.quotaName = quota.quotaName;
                            temp.ReferType = quota.ReferType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    lsDetailEnt.Add(temp);
                    indexCount++;
                }

                // The define is changed in place: a local-time stamp in yyyy-MM-dd HH:mm:ss form
                // and the rebuilt detail list replace the old values before the comment text is
                // generated.
                baDefine.latestUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                baDefine.quotaInfo = lsDetailEnt;
                // The last argument is true for Std data; GenerateMmdComment passes false.
                return ProXlUtils.GenerateBaseComment(0, baDefine, baDefine.lang, true);
            }
            catch (Exception ex)
            {
                // A failure is logged with the define serialized as JSON and with the call
                // parameters, and the method then returns String.Empty instead of throwing.
                LogUtil.WriteLog($"在生成请求批注时错误：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},行{iStartRow},列{iStartCol},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
            }
            return String.Empty;
        }

        /// <summary>
        /// 按单元格式生成批注(企业库)
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <param name="iStartRow">开始行</param>
        /// <param name="iStartCol">开始列</param>
        /// <returns>单元格批注</returns>
        public String GenerateMmdComment(ProDefine baDefine, ProRespEntQuotaData qData, int iStartRow, int iStartCol, Boolean bUpdateXl = false)
        {
            try
            {
                // Only one detail is built, taken from the response's BaseInfo at index 0.
                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();
                proDefineDetail entAdd = ToDefineDetail(qData, 0);
                if (baDefine.quotaInfo != null)
                {
                    // Same override rule as the Std path, but with no requestParam step. Only a
                    // stored quotaInfo entry with a non-empty referInfo changes the name,
                    // ReferType and referInfo.
                    proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == qData.BaseInfo.quotaId);
                    if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                    {
                        entAdd.quotaName = quota.quotaName;
                        entAdd.ReferType = quota.ReferType;
                        entAdd.referInfo = quota.referInfo;
                    }
                }
                lsDetailEnt.Add(entAdd);

                // As in the Std version, the define gets a new timestamp and a one-item detail
                // list before the comment is generated.
                baDefine.latestUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                baDefine.quotaInfo = lsDetailEnt;
                return ProXlUtils.GenerateBaseComment(0, baDefine, baDefine.lang, false);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog($"在生成请求批注时错误：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},行{iStartRow},列{iStartCol},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
            }
            return String.Empty;
        }

        /// <summary>
        /// 生成符合定义需求的二位数组
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <returns>转换后的数据集</returns>
        public ProExcelDataArray GenerateStdDataArray(ProDefine baDefine, proRespQuotaData qData, EVRIVOCfg EVRIVOSets, Boolean bUpdateXl = false)
        {
            // Returns Heads and Content separately. After an exception the partly filled result is
            // still returned, so Heads or Content may be null.
            var result = new ProExcelDataArray();
            String tempVal = string.Empty;
            // Add-in settings give the defaults for empty-cell handling.
            NullType tempNilSet = EVRIVOSets.OptionNullType;
            NullAs tempSplmntWay = EVRIVOSets.OptionNullAs;
            String tempCustCt = EVRIVOSets.OptionNullText;
            // The define's own settings replace all three defaults, but only when neither nilSet
            // nor splmntWay is -1. If either is -1, the add-in values are kept for all three.
            if (baDefine.nilSet != -1 && baDefine.splmntWay != -1)
            {
                tempNilSet = (NullType)baDefine.nilSet;
                tempSplmntWay = (NullAs)baDefine.splmntWay;
                tempCustCt = baDefine.custContent;
            }
            // tempVal is the text written for a null cell. ShowLine uses CnConst.EMPTY_LINE_EXCEL,
            // CustomContent uses the custom text, and Original or any other value uses an empty
            // string.
            switch (tempNilSet)
            {
                case NullType.ShowLine:
                    tempVal = CnConst.EMPTY_LINE_EXCEL;
                    break;
                case NullType.CustomContent:
                    tempVal = tempCustCt;
                    break;
                case NullType.Original:
                default:
                    tempVal = string.Empty;
                    break;
            }

            try
            {
                // Only checked titles make title rows, in their stored order.
                List<TitleInfo> checkTitles = baDefine.titles.Where(only => only.checkState).ToList();
                int hCount = checkTitles.Count;
                // Every head becomes one output column, including head 0, which carries the
                // labels.
                int dataCount = qData.Heads.Count();
                // One title row per checked title and one column per head; for example, 3 checked
                // titles and 5 heads give a 3 by 5 block.
                Object[,] outHeads = new Object[hCount, dataCount];

                int indexCount = 0;
                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();
                foreach (ProQuotaDataHead ent in qData.Heads)
                {
                    // In update mode titles are not rebuilt and outHeads stays all null.
                    if (!bUpdateXl)
                    {
                        int titleIndex = 0;
                        foreach (TitleInfo tt in checkTitles)
                        {
                            if (tt.checkState)
                            {
                                // Column 0 holds the translated labels and each later column holds
                                // one head's values, so head 0 supplies no values. With titles ID
                                // and Name, outHeads[0,0] is the ID label and outHeads[1,2] is the
                                // third head's QuotaName.
                                if (indexCount == 0)
                                {
                                    outHeads[titleIndex, indexCount] = GetTitleText(tt);
                                }
                                else
                                {
                                    outHeads[titleIndex, indexCount] = GetTitleValue(ent, tt);
                                }
                                titleIndex++;
                            }
                        }
                    }

                    // Details are merged per head with the same override order as
                    // GenerateStdComment.
                    var temp = ToDefineDetail(ent, indexCount);
                    if (baDefine.requestParam != null)
                    {
                        proReqQuotaIdMore quota = baDefine.requestParam.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.ReferType = quota.dataType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    if (baDefine.quotaInfo != null)
                    {
                        proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.quotaName = quota.quotaName;
                            temp.ReferType = quota.ReferType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    lsDetailEnt.Add(temp);
                    indexCount++;
                }
                // In update mode every cell of these heads is null.
                result.Heads = outHeads;

                // A null or empty Content leaves result.Content null and only logs a message.
                if (qData.Content != null && qData.Content.Count > 0)
                {
                    // Rows follow Content and columns follow the head count. A line with more
                    // entries than there are heads throws and ends in the catch block.
                    Object[,] resultData = new Object[qData.Content.Count(), dataCount];
                    int count = 0;

                    // For FillUp the rows are first reversed in place, so a null cell is filled
                    // from the row that followed it in the original order.
                    if (tempSplmntWay == NullAs.FillUp)
                    {
                        qData.Content.Reverse();
                        foreach (List<String> line in qData.Content)
                        {
                            int col = 0;
                            foreach (String iStr in line)
                            {
                                // A null cell takes the value already stored one row earlier in
                                // the reversed array, otherwise tempVal. In row 0 the lookup hits
                                // the cell itself, which is still null, so tempVal is used. For
                                // one column with original rows 1, null, 3: the reversed order 3,
                                // null, 1 becomes 3, 3, 1. A filled value can pass on through
                                // several null rows in a row.
                                resultData[count, col] = iStr ?? resultData[count - 1 < 0 ? count : count - 1, col] ?? tempVal;
                                col++;
                            }
                            count++;
                        }
                        // For SortType.Down the filled array goes through ArrayExt.Reverse; any
                        // other sort keeps the reversed order.
                        result.Content = baDefine.dataSort == SortType.Down ? ArrayExt.Reverse(resultData) : resultData;
                    }
                    else
                    {
                        // Without fill-up, SortType.Up reverses Content in place, and every null
                        // cell becomes tempVal.
                        if (baDefine.dataSort == SortType.Up)
                        {
                            qData.Content.Reverse();
                        }
                        foreach (List<String> line in qData.Content)
                        {
                            int col = 0;
                            foreach (String iStr in line)
                            {
                                resultData[count, col] = iStr ?? tempVal;
                                col++;
                            }
                            count++;
                        }
                        result.Content = resultData;
                    }
                }
                else
                {
                    LogUtil.WriteLog(LogLevel.Message, "请求的数据为：无。");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the define as JSON and the call parameters, and the
                // method returns whatever result holds at that point.
                LogUtil.WriteLog($"在处理数据数组时出错：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
            }
            return result;
        }
        /// <summary>
        /// 生成符合定义需求的二位数组
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <returns>转换后的数据集</returns>
        public ProExcelEntDataArray GenerateMmdDataArray(ProDefine baDefine, ProRespEntQuotaData qData, EVRIVOCfg EVRIVOSets, Boolean bUpdateXl = false)
        {
            // Enterprise version: columns follow the define's titles, and each title is mapped to
            // a response column by matching name and display text.
            var result = new ProExcelEntDataArray();
            List<proEntQuotaDataHead> lsDataHead = qData.Heads.ToList();
            // cCount is 0 when Content is null, which makes resultData an empty array below.
            var cCount = qData.Content?.Count() ?? 0;
            // All titles are used here, checked or not.
            var hCheckCount = baDefine.titles.Count();
            List<int> matchIndex = new List<int>();

            try
            {
                Object[,] outHeads = new Object[1, hCheckCount];
                int indexC = 0;

                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();

                int colIndex = 0;
                for (int indextt = 0; indextt < hCheckCount; indextt++)
                {
                    TitleInfo tt = baDefine.titles[indextt];
                    // Every head whose columnName equals titleId and whose columnShow equals
                    // titleName is matched. Its index goes into matchIndex and, outside update
                    // mode, its display text becomes the header.
                    for (int i = 0; i < lsDataHead.Count; i++)
                    {
                        proEntQuotaDataHead ent = lsDataHead[i];
                        if (tt.titleId == ent.columnName && tt.titleName == ent.columnShow)
                        {
                            if (!bUpdateXl) outHeads[indexC, colIndex] = ent.columnShow;
                            matchIndex.Add(i);
                        }
                    }
                    // With titles A, B, C, where A matches head 2, B matches nothing and C matches
                    // head 0, matchIndex becomes 2, -1, 0, one entry per title.
                    if (matchIndex.Count == indextt) matchIndex.Add(-1);//无对应列：该列留空
                    colIndex++;
                }

                // One detail from BaseInfo, overridden by stored quotaInfo as in
                // GenerateMmdComment.
                proDefineDetail entAdd = ToDefineDetail(qData, 0);
                if (baDefine.quotaInfo != null)
                {
                    proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == qData.BaseInfo.quotaId);
                    if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                    {
                        entAdd.quotaName = quota.quotaName;
                        entAdd.ReferType = quota.ReferType;
                        entAdd.referInfo = quota.referInfo;
                    }
                }
                lsDetailEnt.Add(entAdd);
                // Heads is set before the content is built, so a later failure still leaves the
                // header row in the result.
                result.Heads = outHeads;

                // Content is allocated even when there are no lines, so result.Content is set
                // unless an exception occurs earlier.
                Object[,] resultData = new Object[cCount, hCheckCount];
                if (qData.Content != null && qData.Content.Count > 0)
                {
                    int iCon = 0;
                    // SortType.Up fills from the last row upward, reversing the order without
                    // changing qData.Content.
                    if (baDefine.dataSort == SortType.Up)
                    {
                        iCon = cCount - 1;
                        foreach (List<String> line in qData.Content)
                        {
                            int iCol = 0;
                            foreach (Int32 j in matchIndex)
                            {
                                // Each output column reads the line at its matched index; -1 gives
                                // null. Null cells stay null, because this path applies no
                                // placeholder.
                                resultData[iCon, iCol] = j < 0 ? null : line[j];
                                iCol++;
                            }
                            iCon--;
                        }

                    }
                    else
                    {
                        foreach (List<String> line in qData.Content)
                        {
                            int iCol = 0;
                            foreach (Int32 j in matchIndex)
                            {
                                resultData[iCon, iCol] = j < 0 ? null : line[j];
                                iCol++;
                            }
                            iCon++;
                        }
                    }
                }
                else
                {
                    LogUtil.WriteLog(LogLevel.Message, "请求的数据为：无。");
                }
                result.Content = resultData;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog($"在处理数据数组时出错：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
            }
            return result;
        }

        /// <summary>
        /// 生成指标库数据域矩阵
        /// </summary>
        public Object[,] GenerateStdRangeData(ProDefine baDefine, proRespQuotaData qData, EVRIVOCfg EVRIVOSets, Boolean bUpdateXl = false)
        {
            // Same title and content building as GenerateStdDataArray, but titles and data are
            // joined into one array with the title rows on top.
            var arrayCfm = new ProExcelDataArray();
            // Stays null if an exception is thrown before the allocation below, and null is then
            // returned.
            Object[,] resultArr = null;
            String tempVal = string.Empty;
            NullType tempNilSet = EVRIVOSets.OptionNullType;
            NullAs tempSplmntWay = EVRIVOSets.OptionNullAs;
            String tempCustCt = EVRIVOSets.OptionNullText;
            if (baDefine.nilSet != -1 && baDefine.splmntWay != -1)
            {
                tempNilSet = (NullType)baDefine.nilSet;
                tempSplmntWay = (NullAs)baDefine.splmntWay;
                tempCustCt = baDefine.custContent;
            }
            switch (tempNilSet)
            {
                case NullType.ShowLine:
                    tempVal = CnConst.EMPTY_LINE_EXCEL;
                    break;
                case NullType.CustomContent:
                    tempVal = tempCustCt;
                    break;
                case NullType.Original:
                default:
                    tempVal = string.Empty;
                    break;
            }

            try
            {
                // Title selection, outHeads and the detail merge follow GenerateStdDataArray step
                // for step.
                List<TitleInfo> checkTitles = baDefine.titles.Where(only => only.checkState).ToList();
                int hCount = checkTitles.Count;
                int dataCount = qData.Heads.Count();
                // cCount is 0 for null or empty Content, so the result then holds only the title
                // rows.
                int cCount = qData.Content != null && qData.Content.Count > 0 ? qData.Content.Count() : 0;
                // hCount + cCount rows by dataCount columns; 2 checked titles, 10 content lines
                // and 4 heads give 12 by 4.
                resultArr = new Object[hCount + cCount, dataCount];
                Object[,] outHeads = new Object[hCount, dataCount];

                int indexCount = 0;
                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();
                foreach (ProQuotaDataHead ent in qData.Heads)
                {
                    if (!bUpdateXl)
                    {
                        int titleIndex = 0;
                        foreach (TitleInfo tt in checkTitles)
                        {
                            if (tt.checkState)
                            {
                                if (indexCount == 0)
                                {
                                    outHeads[titleIndex, indexCount] = GetTitleText(tt);
                                }
                                else
                                {
                                    outHeads[titleIndex, indexCount] = GetTitleValue(ent, tt);
                                }
                                titleIndex++;
                            }
                        }
                    }

                    var temp = ToDefineDetail(ent, indexCount);
                    if (baDefine.requestParam != null)
                    {
                        proReqQuotaIdMore quota = baDefine.requestParam.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.ReferType = quota.dataType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    if (baDefine.quotaInfo != null)
                    {
                        proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.quotaName = quota.quotaName;
                            temp.ReferType = quota.ReferType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    lsDetailEnt.Add(temp);
                    indexCount++;
                }
                arrayCfm.Heads = outHeads;

                if (qData.Content != null && qData.Content.Count > 0)
                {
                    Object[,] resultData = new Object[qData.Content.Count(), dataCount];
                    int count = 0;

                    // Fill-up reverses qData.Content in place before filling, as in
                    // GenerateStdDataArray.
                    if (tempSplmntWay == NullAs.FillUp)
                    {
                        qData.Content.Reverse();
                        foreach (List<String> line in qData.Content)
                        {
                            int col = 0;
                            foreach (String iStr in line)
                            {
                                resultData[count, col] = iStr ?? resultData[count - 1 < 0 ? count : count - 1, col] ?? tempVal;
                                col++;
                            }
                            count++;
                        }
                        arrayCfm.Content = baDefine.dataSort == SortType.Down ? ArrayExt.Reverse(resultData) : resultData;
                    }
                    else
                    {
                        if (baDefine.dataSort == SortType.Up)
                        {
                            qData.Content.Reverse();
                        }
                        foreach (List<String> line in qData.Content)
                        {
                            int col = 0;
                            foreach (String iStr in line)
                            {
                                resultData[count, col] = iStr ?? tempVal;
                                col++;
                            }
                            count++;
                        }
                        arrayCfm.Content = resultData;
                    }
                }
                else
                {
                    LogUtil.WriteLog(LogLevel.Message, "请求的数据为：无。");
                }

                // Array.Copy reads both rank-2 arrays in row-major order. Since they share
                // dataCount columns, the flat offset Heads.Length is the first row after the
                // titles: with 2 title rows and 4 columns, content starts at flat index 8, which
                // is row 2.
                Array.Copy(arrayCfm.Heads, 0, resultArr, 0, arrayCfm.Heads.Length);
                // With no content only the title rows are copied and the remaining rows stay null.
                if (arrayCfm.Content != null)
                    Array.Copy(arrayCfm.Content, 0, resultArr, arrayCfm.Heads.Length, arrayCfm.Content.Length);

            }
            catch (Exception ex)
            {
                LogUtil.WriteLog($"在处理数据数组时出错：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content?.Count},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
            }
            return resultArr;
        }
        /// <summary>
        /// 生成企业库数据域矩阵
        /// </summary>

        public Object[,] GenerateMmdRangeData(ProDefine baDefine, ProRespEntQuotaData qData, EVRIVOCfg EVRIVOSets, Boolean bUpdateXl = false)
        {
            // Enterprise range version. Unlike GenerateMmdDataArray, it ignores the define's
            // titles and writes every response column in response order.
            var tempArr = new ProExcelEntDataArray();
            List<proEntQuotaDataHead> lsDataHead = qData.Heads.ToList();
            var cEntCount = qData.Content?.Count() ?? 0;
            var colEntCount = qData.Heads.Count();
            // One header row plus one row per content line; the column count is the number of
            // heads.
            var resultArr = new Object[1 + cEntCount, colEntCount];
            try
            {
                Object[,] outHeads = new Object[1, colEntCount];
                int indexC = 0;

                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();

                // In update mode the header row stays null.
                if (!bUpdateXl)
                {
                    int colIndex = 0;
                    for (int indextt = 0; indextt < lsDataHead.Count; indextt++)
                    {
                        proEntQuotaDataHead ent = lsDataHead[indextt];
                        outHeads[indexC, colIndex] = ent.columnShow;
                        colIndex++;
                    }
                }

                proDefineDetail entAdd = ToDefineDetail(qData, 0);
                if (baDefine.quotaInfo != null)
                {
                    proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == qData.BaseInfo.quotaId);
                    if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                    {
                        entAdd.quotaName = quota.quotaName;
                        entAdd.ReferType = quota.ReferType;
                        entAdd.referInfo = quota.referInfo;
                    }
                }
                lsDetailEnt.Add(entAdd);
                tempArr.Heads = outHeads;

                // Lines are copied as they come, nulls included. A line with more entries than
                // there are heads throws and is logged.
                Object[,] resultData = new Object[cEntCount, colEntCount];
                if (qData.Content != null && qData.Content.Count > 0)
                {
                    int iCon = 0;
                    // SortType.Up writes the first line into the last row, reversing the order
                    // without touching qData.Content.
                    if (baDefine.dataSort == SortType.Up)
                    {
                        iCon = cEntCount - 1;
                        foreach (List<String> line in qData.Content)
                        {
                            int iCol = 0;
                            foreach (String temp in line)
                            {
                                resultData[iCon, iCol] = temp;
                                iCol++;
                            }
                            iCon--;
                        }

                    }
                    else
                    {
                        foreach (List<String> line in qData.Content)
                        {
                            int iCol = 0;
                            foreach (String temp in line)
                            {
                                resultData[iCon, iCol] = temp;
                                iCol++;
                            }
                            iCon++;
                        }
                    }
                }
                else
                {
                    LogUtil.WriteLog(LogLevel.Message, "请求的数据为：无。");
                }
                tempArr.Content = resultData;
                // Header row first, then content from flat index Heads.Length, which equals
                // colEntCount, so the content starts at row 1.
                Array.Copy(tempArr.Heads, 0, resultArr, 0, tempArr.Heads.Length);
                Array.Copy(tempArr.Content, 0, resultArr, tempArr.Heads.Length, tempArr.Content.Length);
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog($"在处理数据数组时出错：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
            }

            // Returns resultArr even after an exception, so the caller may get a partly filled
            // array.
            return resultArr;
        }

        /// <summary>
        /// 生成指标库工作表
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <param name="iStartRow">开始行</param>
        /// <param name="iStartCol">开始列</param>
        /// <param name="isOnlyData">只刷新数据</param>
        public void VWriteToXlStd(ProDefine baDefine, proRespQuotaData qData, EVRIVOCfg AddinCfg, int iStartRow, int iStartCol, Boolean isOnlyData, Boolean bUpdateXl = false)
        {
            // Writes Std data into sheet: a title block at the start cell with one row per checked
            // title, then the content rows directly below, then the base info unless isOnlyData is
            // set.
            var arrayCfm = new ProExcelDataArray();
            String tempVal = string.Empty;
            NullType tempNilSet = AddinCfg.OptionNullType;
            NullAs tempSplmntWay = AddinCfg.OptionNullAs;
            String tempCustCt = AddinCfg.OptionNullText;
            // Same placeholder choice as GenerateStdDataArray: the define's settings win only when
            // neither nilSet nor splmntWay is -1.
            if (baDefine.nilSet != -1 && baDefine.splmntWay != -1)
            {
                tempNilSet = (NullType)baDefine.nilSet;
                tempSplmntWay = (NullAs)baDefine.splmntWay;
                tempCustCt = baDefine.custContent;
            }
            switch (tempNilSet)
            {
                case NullType.ShowLine:
                    tempVal = CnConst.EMPTY_LINE_EXCEL;
                    break;
                case NullType.CustomContent:
                    tempVal = tempCustCt;
                    break;
                case NullType.Original:
                default:
                    tempVal = string.Empty;
                    break;
            }

            try
            {
                List<TitleInfo> checkTitles = baDefine.titles.Where(only => only.checkState).ToList();

                // Positions are 1-based Excel row and column numbers.
                Range TopLeft = sheet.Cells[iStartRow, iStartCol];
                int hCount = checkTitles.Count;
                int dataCount = qData.Heads.Count();
                // Last written column; for iStartCol 2 and 4 heads it is 5, column E.
                int colLast = iStartCol + dataCount - 1;
                Object[,] outHeads = new Object[hCount, dataCount];//总输出行列阵列，对应标题

                int indexCount = 0;
                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();
                foreach (ProQuotaDataHead ent in qData.Heads)
                {
                    // Titles and column formats are built on the first write, and in update mode
                    // only when OptionTitleRefresh is on. This matches the condition used when
                    // writing outHeads below, so a null block is never written over existing
                    // titles.
                    if (!bUpdateXl || AddinCfg.OptionTitleRefresh)
                    {
                        int titleIndex = 0;
                        foreach (TitleInfo tt in checkTitles)
                        {
                            if (tt.checkState)
                            {
                                if (indexCount == 0)
                                {
                                    outHeads[titleIndex, indexCount] = GetTitleText(tt);
                                }
                                else
                                {
                                    outHeads[titleIndex, indexCount] = GetTitleValue(ent, tt);
                                }
                                titleIndex++;
                            }
                        }
                        #region 处理格式化
                        // A head with an empty QuotaId gets a string format using the define's
                        // timeFormat. A head whose ValueType is "Numeric" gets a numeric format
                        // with its precision, and other heads are left unformatted.
                        if (string.IsNullOrEmpty(ent.QuotaId))
                        {
                            // The sheet column is iStartCol + indexCount, one column per head.
                            ProXlUtils.FormatExcelColumn(sheet, iStartCol + indexCount, 0, ProValueType.String, baDefine.timeFormat);
                        }
                        else
                        {
                            if (ent.ValueType == "Numeric")
                            {
                                ProXlUtils.FormatExcelColumn(sheet, iStartCol + indexCount, ent.Precision, ProValueType.Numeric, TimeFmtType.Normal);
                            }
                        }
                        #endregion
                    }
                    // Details are merged per head with the same override order as
                    // GenerateStdComment: requestParam first, then stored quotaInfo.
                    var temp = ToDefineDetail(ent, indexCount);
                    if (baDefine.requestParam != null)
                    {
                        proReqQuotaIdMore quota = baDefine.requestParam.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.ReferType = quota.dataType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    if (baDefine.quotaInfo != null)
                    {
                        proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == ent.QuotaId);
                        if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                        {
                            temp.quotaName = quota.quotaName;
                            temp.ReferType = quota.ReferType;
                            temp.referInfo = quota.referInfo;
                        }
                    }
                    lsDetailEnt.Add(temp);
                    indexCount++;
                }

                if (!bUpdateXl)
                {
                    // The title block spans iStartRow to iStartRow + hCount - 1; 3 titles starting
                    // at row 1 cover rows 1 to 3.
                    Range titleTar = sheet.Cells[iStartRow + hCount - 1, colLast];
                    sheet.Range(TopLeft, titleTar).Value2 = outHeads;//生成标题
                }
                else
                {
                    if (AddinCfg.OptionTitleRefresh)
                    {
                        Range titleTar = sheet.Cells[iStartRow + hCount - 1, colLast];
                        sheet.Range(TopLeft, titleTar).Value2 = outHeads;//生成标题
                    }
                }

                // Data starts on the row after the title block even when titles are not rewritten
                // in update mode, so the data keeps its place under them.
                int rowTgS = iStartRow + hCount;
                int colTgS = iStartCol;
                int colTgE = colTgS + dataCount - 1;
                if (qData.Content != null && qData.Content.Count > 0)
                {
                    int hTgCount = qData.Content.Count();
                    // For example, data starting at row 4 with 10 lines ends at row 13.
                    int rowTgE = rowTgS + hTgCount - 1;
                    Object[,] resultData = new Object[hTgCount, dataCount];
                    int count = 0;

                    // Same fill-up and sort handling as GenerateStdDataArray, and Content is
                    // reversed in place here too.
                    if (tempSplmntWay == NullAs.FillUp)
                    {
                        qData.Content.Reverse();
                        foreach (List<String> line in qData.Content)
                        {
                            int col = 0;
                            foreach (String iStr in line)
                            {
                                resultData[count, col] = iStr ?? resultData[count - 1 < 0 ? count : count - 1, col] ?? tempVal;
                                col++;
                            }
                            count++;
                        }
                        arrayCfm.Content = baDefine.dataSort == SortType.Down ? ArrayExt.Reverse(resultData) : resultData;
                    }
                    else
                    {
                        if (baDefine.dataSort == SortType.Up)
                        {
                            qData.Content.Reverse();
                        }
                        foreach (List<String> line in qData.Content)
                        {
                            int col = 0;
                            foreach (String iStr in line)
                            {
                                resultData[count, col] = iStr ?? tempVal;
                                col++;
                            }
                            count++;
                        }
                        arrayCfm.Content = resultData;
                    }

                    Range TopLeftG = sheet.Cells[rowTgS, colTgS];
                    Range BtmRight = sheet.Cells[rowTgE, colTgE];
                    // Range.Address gives an absolute address by default. Stripping the dollar
                    // signs stores, for example, E13 instead of $E$13 as the define's rowcol, the
                    // bottom-right data cell.
                    String fullTgAddr = BtmRight.Address;
                    baDefine.rowcol = fullTgAddr.Replace("$", "");//防呆
                    // The whole data block is written in one Value2 assignment sized to
                    // resultData's rows and columns.
                    sheet.Range(TopLeftG, BtmRight).Value2 = arrayCfm.Content;
                }
                else
                {
                    LogUtil.WriteLog(LogLevel.Message, "请求的数据为：无。");
                }
                // isOnlyData returns right after the data write. rowcol has already been set, but
                // quotaInfo, latestUpdate and the base info are left unchanged.
                if (isOnlyData)
                {
                    return;
                }
                else
                {
                    // Replaces quotaInfo with the details merged above and writes the base info
                    // anchored at the start cell.
                    baDefine.latestUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    baDefine.quotaInfo = lsDetailEnt;
                    ProXlUtils.WriteProBaseInfo(sheet, iStartRow, iStartCol, 0, baDefine, baDefine.lang, true);
                }
            }
            catch (Exception ex)
            {
                // Outside update mode, errors are only logged and the method returns normally,
                // leaving whatever was already written on the sheet.
                LogUtil.WriteLog($"在操作数据表格时错误：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},行{iStartRow},列{iStartCol},更新{bUpdateXl}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
                if (bUpdateXl) throw;//更新时写入失败交由调用方报告
            }

        }
        /// <summary>
        /// 生成企业库工作表
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <param name="iStartRow">开始行</param>
        /// <param name="iStartCol">开始列</param>
        /// <param name="isOnlydata">是否仅数据更正</param>
        public void VWriteToXlMmd(ProDefine baDefine, ProRespEntQuotaData qData, int iStartRow, int iStartCol, Boolean isOnlydata, Boolean isUpdate = false)
        {
            try
            {
                // Writes enterprise data: one header row of matched display names at the start
                // cell, then content rows below it, each column taken from its matched response
                // column.
                List<proEntQuotaDataHead> lsDataHead = qData.Heads.ToList();
                Range TopLeft = sheet.Cells[iStartRow, iStartCol];
                // All define titles become columns, checked or not.
                var hCount = baDefine.titles.Count();
                List<int> matchIndex = new List<int>();
                var colLast = iStartCol + hCount - 1;
                Object[,] outHeads = new Object[1, hCount];//总输出行列阵列，对应标题
                int indexC = 0;

                int colIndex = 0;
                // Same title-to-column matching as GenerateMmdDataArray, but the header text is
                // always filled; only the sheet write below depends on isUpdate.
                for (int indextt = 0; indextt < hCount; indextt++)
                {
                    TitleInfo tt = baDefine.titles[indextt];
                    for (int i = 0; i < lsDataHead.Count; i++)
                    {
                        proEntQuotaDataHead ent = lsDataHead[i];
                        if (tt.titleId == ent.columnName && tt.titleName == ent.columnShow)
                        {
                            outHeads[indexC, colIndex] = ent.columnShow;
                            matchIndex.Add(i);
                        }
                    }
                    if (matchIndex.Count == indextt) matchIndex.Add(-1);//无对应列：该列留空
                    colIndex++;
                }

                List<proDefineDetail> lsDetailEnt = new List<proDefineDetail>();
                proDefineDetail entAdd = ToDefineDetail(qData, 0);
                if (baDefine.quotaInfo != null)
                {
                    proDefineDetail quota = baDefine.quotaInfo.FirstOrDefault(only => only.quotaId == qData.BaseInfo.quotaId);
                    if (quota != null && !string.IsNullOrEmpty(quota.referInfo))
                    {
                        entAdd.quotaName = quota.quotaName;
                        entAdd.ReferType = quota.ReferType;
                        entAdd.referInfo = quota.referInfo;
                    }
                }
                lsDetailEnt.Add(entAdd);
                // In update mode the existing header row is left untouched.
                if (!isUpdate)
                {
                    Range titleTar = sheet.Cells[iStartRow, colLast];
                    sheet.Range(TopLeft, titleTar).Value2 = outHeads;

                }
                // Data always starts one row below iStartRow.
                int rowChangeIndex = iStartRow + 1;
                int colChangeIndex = iStartCol;
                int colChangeIndexL = colChangeIndex + hCount - 1;
                if (qData.Content != null && qData.Content.Count > 0)
                {
                    var cCount = qData.Content.Count();
                    var rowChanged = rowChangeIndex + cCount - 1;
                    Object[,] resultData = new Object[cCount, hCount];
                    int iCon = 0;
                    // SortType.Up places the first line in the bottom row without reordering
                    // qData.Content.
                    if (baDefine.dataSort == SortType.Up)
                    {
                        iCon = cCount - 1;
                        foreach (List<String> line in qData.Content)
                        {
                            int iCol = 0;
                            foreach (Int32 j in matchIndex)
                            {
                                // Unmatched titles (-1) give null cells, and no placeholder is
                                // applied in this method.
                                resultData[iCon, iCol] = j < 0 ? null : line[j];
                                iCol++;
                            }
                            iCon--;
                        }

                    }
                    else
                    {
                        foreach (List<String> line in qData.Content)
                        {
                            int iCol = 0;
                            foreach (Int32 j in matchIndex)
                            {
                                resultData[iCon, iCol] = j < 0 ? null : line[j];
                                iCol++;
                            }
                            iCon++;
                        }
                    }
                    // The target runs from row iStartRow + 1 to iStartRow + cCount across hCount
                    // columns; 5 titles from column 1 with 20 lines and start row 1 fill A2:E21.
                    Range TopLeftT = sheet.Cells[rowChangeIndex, colChangeIndex];
                    Range BtmRight = sheet.Cells[rowChanged, colChangeIndexL];
                    String fullTgAddr = BtmRight.Address;
                    // Stores the bottom-right data cell without dollar signs, as in VWriteToXlStd.
                    baDefine.rowcol = fullTgAddr.Replace("$", "");//防呆
                    sheet.Range(TopLeftT, BtmRight).Value2 = resultData;//生成数值
                }
                else
                {
                    LogUtil.WriteLog(LogLevel.Message, "请求的数据为：无。");
                }
                // With isOnlydata the define keeps its old quotaInfo and latestUpdate.
                if (isOnlydata)
                {
                    return;
                }
                else
                {
                    baDefine.latestUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    baDefine.quotaInfo = lsDetailEnt;
                    // Passes false where VWriteToXlStd passes true.
                    ProXlUtils.WriteProBaseInfo(sheet, iStartRow, iStartCol, 0, baDefine, baDefine.lang, false);

                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the define as JSON and the call parameters; outside
                // update mode the method then returns normally.
                LogUtil.WriteLog($"在操作数据表格时错误：{baDefine.uniqueName}", ex);
                var json = JsonConvert.SerializeObject(baDefine);
                LogUtil.WriteLog($"请求定义为:\r\n{baDefine.uniqueName}", json);
                var param = $"操作参数:标题{qData.Heads.Count},内容{qData.Content.Count},行{iStartRow},列{iStartCol},只刷新数据{isUpdate}";
                LogUtil.WriteLog($"发生异常时的参数:{baDefine.uniqueName}", param);
                if (isUpdate) throw;//更新时写入失败交由调用方报告
            }

        }


        /// <summary>
        /// 更新写入数据(无批注,无格式)
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <param name="iStartRow">开始行</param>
        /// <param name="iStartCol">开始列</param>
        /// <returns>成功返回空字符串,失败返回提示信息(写入表格出错时抛出异常)</returns>
        public String UpdateDataToXlStd(ProDefine baDefine, proRespQuotaData qData, int iStartRow, int iStartCol)
        {
            // A null define or response is not written, and the translated UPDATE_LEAK message is
            // returned.
            if (baDefine == null || qData == null)
            {
                LogUtil.WriteLog(LogLevel.Warning, CnConst.SDK_ERR_CONTENT_NULL);
                return Translate(CnConst.UPDATE_LEAK);
            }
            // Only non-empty content is written, so an update never clears cells. The call uses
            // the add-in config from Basis.AddinCfg, isOnlyData false so the base info is
            // rewritten, and update mode so titles are kept unless OptionTitleRefresh is on and
            // write errors reach the caller.
            if (qData.Content != null && qData.Content.Count > 0)
            {
                VWriteToXlStd(baDefine, qData, Basis.AddinCfg, iStartRow, iStartCol, false, true);
            }
            else
            {
                LogUtil.WriteLog(LogLevel.Warning, baDefine.uniqueName + ":在补数时该元素的请求数据为空");
                return Translate(CnConst.UPDATE_ABNORMAL);
            }
            // CnConst.BLANK_STR signals success; any other return value is a translated message.
            return CnConst.BLANK_STR;
        }

        /// <summary>
        /// 更新写入数据(无批注,无格式)
        /// </summary>
        /// <param name="baDefine">完整定义</param>
        /// <param name="qData">请求得到的数据集</param>
        /// <param name="iStartRow">开始行</param>
        /// <param name="iStartCol">开始列</param>
        /// <returns>成功返回空字符串,失败返回提示信息(写入表格出错时抛出异常)</returns>
        public String UpdateDataToXlMmd(ProDefine baDefine, ProRespEntQuotaData qData, int iStartRow, int iStartCol)
        {
            // Same checks as UpdateDataToXlStd, but logged at Error level instead of Warning.
            if (baDefine == null || qData == null)
            {
                LogUtil.WriteLog(LogLevel.Error, CnConst.SDK_ERR_CONTENT_NULL);
                return Translate(CnConst.UPDATE_LEAK);
            }
            if (qData.Content != null && qData.Content.Count > 0)
            {
                // Update mode keeps the existing header row, and isOnlydata false rewrites the
                // base info and quotaInfo. Write errors from VWriteToXlMmd propagate to the
                // caller.
                VWriteToXlMmd(baDefine, qData, iStartRow, iStartCol, false, true);
            }
            else
            {
                LogUtil.WriteLog(LogLevel.Error, baDefine.uniqueName + ":在补数时该元素的请求数据为空");
                return Translate(CnConst.UPDATE_ABNORMAL);
            }
            return CnConst.BLANK_STR;
        }

    }
}
