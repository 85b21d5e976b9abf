/*
 * Runs as a background job that refreshes the data of every project definition on a set of Excel
 * worksheets. run stores the BackgroundWorker and calls DataUpdateBackgroundWorker. That method
 * activates each sheet, reads its definitions, upgrades each one through ProDefUpgrade, and sends
 * it to UpdateMmdDataToSheet for meter sources or to UpdateDefDataToSheet for all others. Both
 * methods fetch data through ProDataOperation with the token and write it into the sheet at the
 * definition's start cell. Progress and the merged result text reach the worker through
 * ReportProgress, while web, over-limit and authorisation errors travel up to run as exceptions.
 */
using DataProRespCommon;
using NetOffice.ExcelApi;
using GalmeDor;
using BrabeLia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;

namespace DataProCommon
{
    /// <summary>
    /// 数据更新专用  任务
    /// </summary>
    public class ProSheetUpdate : IBackWork
    {
        private readonly Worksheet[] _updateSheets;
        private readonly LangMan _curLang;
     
        private readonly string _token;

        /// <summary>
        /// Created once in the constructor and shared by every definition refresh. Both update
        /// methods check it for null before using it.
        /// </summary>
        private readonly ProDataOperation m_proDataOperation;

        /// <summary>
        /// Built from the add-in version in the ini file. Its upgrade call may change a definition
        /// before that definition is refreshed.
        /// </summary>
        private readonly ProDefUpgrade _proDefUp;

        /// <summary>
        /// 数据更新专用优化重用result分析并为数据更新给予缓存
        /// </summary>
        /// <param name="updateSheets"></param>
        public ProSheetUpdate(Worksheet[] updateSheets, LangMan lang,string token)
        {
            
            _updateSheets = updateSheets;
            _token = token;
            _curLang = lang;
            m_proDataOperation = new ProDataOperation( _token,_curLang);
            //加载版本升级类
            string curVer = BrabeLia.IniHelper.ReadAddInVer(_curLang.LS(LangEvrivoProCommon.upgradeVer));
            _proDefUp = new ProDefUpgrade(curVer);
        }

        private string UpdateDefDataToSheet(ProDefine value, Worksheet sheet)
        {
            try
            {
                string retStr = string.Empty;
                string chPos = _curLang.LS(LangEvrivoProCommon.upDataProcess);                
                // A definition without quota entries gets a translated failure text and no request
                // is made.
                if (value == null || value.quotaInfo == null || value.quotaInfo.Count<=0)
                {
                    LogUtil.WriteLog(chPos, _curLang.LS(LangEvrivoProCommon.ErrorUpDefNoData));
                    retStr = TransText(_curLang.LS(LangEvrivoProCommon.UpDataFailed));
                    return retStr;
                }
                if (m_proDataOperation != null)
                {
                    ProXlOperation sheetData = new ProXlOperation(sheet, _curLang);
                    ProXlUtils.quotaIdToCalc(value.quotaInfo);
                    // Before the request, OnDate replaces both dates and Timezone replaces only
                    // the end date, each with a fixed condition string from the language table.
                    if (value.timeType == TimeCondType.OnDate || value.timeType == TimeCondType.Timezone)
                    {
                        if (value.timeType == TimeCondType.OnDate)
                        {
                            value.startDate = _curLang.LS(LangEvrivoProCommon.StatDateCond);
                        }
                        value.endDate = _curLang.LS(LangEvrivoProCommon.EndDateCond);
                    }
                    proRespQuotaData records = new proRespQuotaData();
                    int RetCode = -1;
                    (records, retStr, RetCode) = m_proDataOperation.RefreshStdData(value);
                    // A token timeout or a request timeout returns null, which ends processing of
                    // the rest of this sheet. An HTTP failure and the request limit become
                    // exceptions. Any other code counts as success.
                    switch (RetCode)
                    {
                        case (int)ResponseCode.RefreshDefTokenTimeOut:
                        case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                            return null;
                        case (int)ResponseCode.HttpRequestTimeOut:
                            return null;
                        case (int)ResponseCode.HttpResponseFailed:
                            throw new WebException();
                        case (int)ResponseCode.RequestOverLimitation:
                            throw new OverLimitException(retStr);
                        default:
                            LogUtil.WriteLog(chPos, $"success RefreshDefData:{value.uniqueName}");
                            if (sheetData != null && records != null)
                            {
                                // Records are written starting at the definition's start row and
                                // column.
                                sheetData.UpdateDataToXlStd(value, records, value.startPos.startRow, value.startPos.startCol);
                            }
                            LogUtil.WriteLog(chPos, $"success update DefData:{value.uniqueName}");
                            break;
                    }
                }
                else
                {
                    LogUtil.WriteLog(chPos, _curLang.LS(LangEvrivoProCommon.NoProDataOperation));
                    retStr = TransText(_curLang.LS(LangEvrivoProCommon.UpDataFailed));
                }
                return retStr;

            }
            catch (WebException)
            {
                // These three exception types are raised again so they reach run;
                // OverLimitException and UnAuthException keep their message.
                throw new WebException();
            }
            catch (OverLimitException e)
            {
                throw new OverLimitException(e.Message);
            }
            catch (UnAuthException e)
            {
                throw new UnAuthException(e.Message);
            }
            catch (Exception ex)
            {
                // Any other error affects only this definition. It is logged and returned as
                // failure text, so the caller's loop moves on.
                LogUtil.WriteLog(_curLang.LS(LangEvrivoProCommon.upDataProcess), ex);
                return TransText(_curLang.LS(LangEvrivoProCommon.UpDataFailed));
            }
        }

        /// <summary>
        /// Follows the same flow as UpdateDefDataToSheet, but for meter sources: one request with
        /// the definition's dates passed unchanged. There is no try block here, so every exception
        /// goes straight to the caller.
        /// </summary>
        private string UpdateMmdDataToSheet(ProDefine value, Worksheet sheet)
        {
            string retStr = _curLang.LS(LangEvrivoProCommon.UpDataSucceed);
            if (value == null || value.quotaInfo == null||value.quotaInfo .Count <=0)
            {
                LogUtil.WriteLog(_curLang.LS(LangEvrivoProCommon.upDataProcess), _curLang.LS(LangEvrivoProCommon.ErrorUpDefNoData));
                retStr = TransText(_curLang.LS(LangEvrivoProCommon.UpDataFailed));
                return retStr;
            }
            if (m_proDataOperation !=null)
            {
                ProXlOperation sheetData = new ProXlOperation(sheet, _curLang);
                // Only the first quota entry that has an id is requested; the other entries are
                // not sent.
                proDefineDetail firstQuota = value.quotaInfo.Where(m => !string.IsNullOrEmpty(m.quotaId)).FirstOrDefault();
                if (firstQuota == null)
                {
                    LogUtil.WriteLog(_curLang.LS(LangEvrivoProCommon.upMmdProcess), _curLang.LS(LangEvrivoProCommon.ErrProNoQuotaInfo));
                    return TransText(_curLang.LS(LangEvrivoProCommon.UpDataFailed));
                }
                ProRespEntQuotaData retMmd = new ProRespEntQuotaData();               
                string retMsg = string.Empty;
                int RetCode = -1;
                (retMmd, retMsg, RetCode) = m_proDataOperation.RefreshMtdData(firstQuota.quotaId, value.startDate, value.endDate);
                // Codes map the same way as in UpdateDefDataToSheet. On success this method
                // returns the success text set at its top, not retMsg.
                switch (RetCode)
                {
                    case (int)ResponseCode.RefreshDefTokenTimeOut:
                    case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                        return null;
                    case (int)ResponseCode.HttpRequestTimeOut:
                        return null;
                    case (int)ResponseCode.HttpResponseFailed:
                        throw new WebException();
                    case (int)ResponseCode.RequestOverLimitation:
                        throw new OverLimitException(retMsg);
                    default:
                        LogUtil.WriteLog(_curLang.LS(LangEvrivoProCommon.upMmdProcess), $"success RefreshDefData:{value.uniqueName}");                       
                        if (sheetData != null && retMmd != null)
                        {
                            sheetData.UpdateDataToXlMmd(value, retMmd, value.startPos.startRow, value.startPos.startCol);
                        }
                        LogUtil.WriteLog(_curLang.LS(LangEvrivoProCommon.upMmdProcess), $"success update DefData:{value.uniqueName}");
                        break;
                }
            }
            else
            {
                LogUtil.WriteLog(_curLang.LS(LangEvrivoProCommon.upMmdProcess), _curLang.LS(LangEvrivoProCommon.NoProDataOperation));
                retStr = TransText(_curLang.LS(LangEvrivoProCommon.UpDataFailed));
            }
            return retStr;
        }

        /// <summary>
        /// 许可验证后 更新所有项目数据数据更新异步执行BackgroundWorker
        /// </summary>
        /// <returns></returns>
        public string DataUpdateBackgroundWorker()
        {
            // Stays the success text unless some definition returns other text; see the merge
            // below.
            string retStr = _curLang.LS(LangEvrivoProCommon.UpDataSucceed);
            if (_updateSheets != null && _updateSheets.Count()>0)
            {
                
                foreach (Worksheet sheet in _updateSheets)
                {                    
                    // An empty Basis.TokenSource, checked before each sheet, stops all remaining
                    // sheets.
                    if (string.IsNullOrEmpty(Basis.TokenSource))
                        break;
                    ReportProgress(10, TransText(_curLang.LS(LangEvrivoProCommon.upProgress)) + _curLang.LS(LangEvrivoProCommon.procSheet) + sheet.Name);
                    sheet.Activate();
                    List<ProDefine> defines = ProXlUtils.ReadProBaseInfo(sheet);
                    if (defines != null && defines.Count>0)
                    {
                        int CurCount = 0;
                        // Integer share of the 90 points left after the start value of 10. With 4
                        // definitions each share is 22, so progress runs 32, 54, 76, 98. More than
                        // 90 definitions give 0, and the bar stays at 10.
                        int addProc = 90 / defines.Count;
                        foreach (ProDefine val in defines)
                        {                            
                            // The count rises before the quota check, so skipped definitions still
                            // advance the progress value.
                            CurCount++;
                            if (val.quotaInfo != null && val.quotaInfo.Count > 0)
                            {
                                // The progress label leaves out empty names, names equal to the
                                // Calc text, and names whose lower-cased form equals the wdNan
                                // text.
                                string quotaNames = string.Join(_curLang.LS(LangEvrivoProCommon.drSplit), val.quotaInfo.Where(m => !string.IsNullOrEmpty(m.quotaName) && m.quotaName != _curLang.LS(LangEvrivoProCommon.Calc) && m.quotaName.ToLower() != _curLang.LS(LangEvrivoProCommon.wdNan)).Select(x => x.quotaName).ToList());
                                // Labels over 30 characters are cut to their first 20 characters
                                // plus the omit marker; for example, 35 characters become 20 plus
                                // the marker.
                                if (quotaNames.Length >30)
                                {
                                    quotaNames = quotaNames.Substring(0, 20) + _curLang.LS(LangEvrivoProCommon.omit);
                                }
                                ReportProgress(10 + addProc * CurCount, TransText(_curLang.LS(LangEvrivoProCommon.upProcQuota)) + _curLang.LS(LangEvrivoProCommon.drSplit)+ quotaNames);
                                //根据创建版本和源文件数据大小是否假定版本升级
                                if (_proDefUp != null)
                                {
                                    // Runs before the update, so any changed definition is what
                                    // gets sent. Its return value is not checked.
                                    _proDefUp.upgrade(val);
                                }
                                string ret = _curLang.LS(LangEvrivoProCommon.upProgress);
                                if (val.SrcType == DataSrcType.Meter)
                                {
                                    ret = UpdateMmdDataToSheet(val, sheet);
                                }
                                else
                                {
                                    ret = UpdateDefDataToSheet(val, sheet);
                                }
                                if (ret == null)
                                {
                                    // null means a token or request timeout. It ends this sheet's
                                    // definition loop, but the outer loop still goes on to the
                                    // next sheet.
                                    break;
                                }
                                if (!string.IsNullOrEmpty(ret) && ret != _curLang.LS(LangEvrivoProCommon.UpDataSucceed))
                                {
                                    // The first message that is not the success text replaces it,
                                    // and later ones are appended: failures "A" then "B" give
                                    // "AB". Empty strings are ignored.
                                    retStr = (retStr == _curLang.LS(LangEvrivoProCommon.UpDataSucceed) ? string.Empty : retStr) + ret;
                                }
                            }
                        }
                        if (_bgworker != null)
                            ReportProgress(100, TransText(_curLang.LS(LangEvrivoProCommon.upProcFinished)) + _curLang.LS(LangEvrivoProCommon.procSheet) + sheet.Name);
                    }

                }
            }
            else
            {
                // With no sheets the result is the translated no-project text. It is reported at
                // 100 here and again by run.
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.upDataProcess), langMan.LS(LangEvrivoProCommon.noUpDateSheets));
                retStr = TransText(langMan.LS(LangEvrivoProCommon.UpDataNoPro));
                ReportProgress(100, retStr);
            }
            return retStr;
        }

        /// <summary>
        /// 单表翻译文本
        /// </summary>
        /// <param name="egStr"></param>
        /// <returns></returns>
        private string TransText(string egStr)
        {
            return _curLang.TransText(egStr);
        }

        /// <summary>
        /// 进度执行辅助
        /// </summary>
        /// <param name="text"></param>
        private void ReportProgress(int num, string text)
        {
            // Without a worker, as when DataUpdateBackgroundWorker is called before run, nothing
            // is reported or logged here.
            if (_bgworker != null)
            {
                _bgworker.ReportProgress(num, text);
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.upMmdProcess), text);
            }
        }

        /// <summary>
        /// Set only by run. It stays null if DataUpdateBackgroundWorker is called directly.
        /// </summary>
        private BackgroundWorker _bgworker = null;
        /// <summary>
        /// 数据更新异步
        /// </summary>
        /// <param name="bgworker"></param>
        public void run(BackgroundWorker bgworker)
        {
            try
            {
                _bgworker = bgworker;
                //更新所有的表的数据
                string result = DataUpdateBackgroundWorker();
                // run returns nothing, so this final progress report is how the merged result
                // reaches the worker.
                this.ReportProgress(100, result);
            }
            catch (WebException)
            {
                // A web failure ends the run with a translated message and is not raised further.
                this.ReportProgress(100, TransText(_curLang.LS(LangEvrivoProCommon.WebErrUpDateData)));
            }
            catch (OverLimitException ex)
            {
                this.ReportProgress(100, TransText(ex.Message));
                // Over-limit is reported first and then raised again to run's caller.
                throw new OverLimitException(ex.Message);
            }
            catch (UnAuthException ex)
            {                
                // An authorisation failure goes to the caller without any progress report.
                throw new UnAuthException(ex.Message);
            }
            catch(Exception ex)
            {
                // Any other error is logged and reported as a translated failure.
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.upDataProcess), ex);
                this.ReportProgress(100, TransText(langMan.LS(LangEvrivoProCommon.UpDataFailed)));
            }
        }
             
    }
}
