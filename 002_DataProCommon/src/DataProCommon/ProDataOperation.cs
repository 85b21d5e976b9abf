/*
 * Client-side access layer for a remote quota data service. It reads quota type trees and quota
 * details from local caches, and fetches them over HTTPS when the cache is empty or when asked;
 * data requests post a JSON-like quota list built by GetRequestJs. Every request carries the
 * instance's access token, and a callback maps the response code onto captured locals, which the
 * method returns as a (data, message, code) tuple, with -1 as the code when nothing specific was
 * set. Some paths record auth failures in the shared Basis fields while others throw
 * UnAuthException or ApplicationException, so callers must handle both styles. Remote lists are
 * split into types and quotas and written back to the caches, and raw responses can be turned into
 * DataTables; group methods report success as an empty string and failure as a message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Flurl.Http;
using Newtonsoft.Json;
using SharpRaven.Data;
using GalmeDor;
using BrabeLia;
using DataProRespCommon;

namespace DataProCommon
{
    /// <summary>
    /// Each instance keeps one access token and one language for its whole life. Every request
    /// method copies _token into the post data as accessToken, and most of them send _lang's name
    /// as the lang parameter.
    /// </summary>
    public class ProDataOperation
    {
        /// <summary>
        /// Sent unchanged as accessToken. The ProDefine overload of GetStdData refuses to send
        /// anything when it is null or empty; the other methods send it as is.
        /// </summary>
        private readonly string _token;
        /// <summary>
        /// Supplies every endpoint URL. It is built with the language only by the two-argument
        /// constructor and uses UrlInfo's defaults otherwise.
        /// </summary>
        private readonly UrlInfo _urlInfo;
        /// <summary>
        /// GetLangName feeds request bodies, GetLang drives cache lookups, title lists and the
        /// English/default field choice in ToQuotaInfoShows, and TransText backs TransMsg.
        /// </summary>
        private readonly LangMan _lang;
        /// <summary>
        /// JSON cache for the standard quota type tree. BuildQuotaTypeAndInfo writes it, and
        /// GetLocalTypeTreeList, GetLocalDetailTreeList and GetLocalUndefinedDetailTreeList read
        /// it.
        /// </summary>
        private readonly ProCacheJs _cacheJs = new ProCacheJs(ConstCommon.LocalQuotaCacheJsName);
        /// <summary>
        /// Separate JSON cache for the Mtd quota tree. BuildMtdDataType writes it, and
        /// GetLocalMtdDataType and GetLocalEntTreeList read it, so the two trees never mix.
        /// </summary>
        private readonly ProCacheJs _cacheMtdJs = new ProCacheJs(ConstCommon.LocalQuotaMtdCacheJsName);
        /// <summary>
        /// Per-quota detail cache. It is written whenever GetMyGroupInfo or GetProQuotaInfo
        /// receives data, and it is read by GetLocalQuotaInfo together with the current language.
        /// </summary>
        private readonly ProCache _proCache = new ProCache(ConstCommon.LocalQuotaCacheDbName, ProUtils.CacheSqliteFileName);

        /// <summary>
        /// Without a LangMan, both UrlInfo and LangMan are created with their parameterless
        /// defaults.
        /// </summary>
        public ProDataOperation(string token)
        {
            this._token = token;
            this._urlInfo = new UrlInfo();
            this._lang = new LangMan();
        }

        /// <summary>
        /// lang must not be null, because GetLang is called on it right away to build the UrlInfo.
        /// </summary>
        public ProDataOperation(string token, LangMan lang)
        {
            this._token = token;
            this._urlInfo = new UrlInfo(lang.GetLang());
            this._lang = lang;
        }

        #region 获取数据接口

        public (proQuotaTypeAndInfo, string, int) GetLocalTypeTreeList()
        {
            // Cache-first: a null or empty cached list sends the call on to the server, which also
            // refills this cache on success.
            var lstProRespQuotaType = _cacheJs.QueryTypeTreeInfo<ProRespQuotaType>();
            if (lstProRespQuotaType == null || lstProRespQuotaType.Count <= 0)
            {
                return GetRemoteTypeTreeList();
            }

            // A cache hit fills only QuotaTypes; QuotaInfos and QuotaUndefinedInfos stay unset.
            // The code -1 also comes back from a remote success, so callers must tell a hit from a
            // failure by the non-null result, not by the code.
            return (new proQuotaTypeAndInfo { QuotaTypes = lstProRespQuotaType }, CommonStr.EmptyStr, -1);
        }

        public List<ProRespQuotaType> GetLocalDetailTreeList()
        {
            // Returns the detail entries stored by BuildQuotaTypeAndInfo. Unlike
            // GetLocalTypeTreeList, it never falls back to the server when the cache is empty.
            return _cacheJs.QueryDetailTreeInfo<ProRespQuotaType>();
        }

        public List<ProRespQuotaType> GetLocalUndefinedDetailTreeList()
        {
            // Returns the cached quotas that had no parent code when BuildQuotaTypeAndInfo last
            // ran. It has no remote fallback.
            return _cacheJs.QueryDetailTreeInfoUndefined<ProRespQuotaType>();
        }

        public (proQuotaTypeAndInfo, string, int) GetRemoteTypeTreeList()
        {
            // GetProQuotaType leaves the code at -1 on success, so only the list tells whether the
            // fetch worked.
            var (lstProRespQuotaType, msg, msgCode) = GetProQuotaType();
            if (lstProRespQuotaType != null && lstProRespQuotaType.Count > 0)
            {
                // A non-empty list is split into types, quotas and parentless quotas and cached
                // before it is returned.
                return (BuildQuotaTypeAndInfo(lstProRespQuotaType), msg, msgCode);
            }

            // An empty or null list gives a null result, but the server message and code are still
            // passed on so callers can show why.
            return (null, msg, msgCode);
        }

        /// <summary>
        /// 获取指标指定numberIds的信息
        /// </summary>
        /// <param name="quotaIds"></param>
        /// <param name="localFirst"></param>
        /// <returns></returns>
        public (List<ProQuotaInfoShow>, string, int) GetQuotaInfo(string quotaIds, bool localFirst = false)
        {
            // Ids still to be requested, collected as ",id1,id2" with a leading comma, which
            // GetProQuotaInfo trims. Example: for "A,B,C", where the cache holds A with a name and
            // B with an empty name, this becomes ",B,C" and "B,C" is sent.
            string quotaIdsToFetch = CommonStr.EmptyStr;
            var lstInfo = new List<ProQuotaInfoShow>();
            string msg = CommonStr.EmptyStr;
            // Stays -1 with an empty message when nothing is fetched, for example when every id
            // was found locally with a name.
            int msgCode = -1;
            if (localFirst)
            {
                lstInfo = GetLocalQuotaInfo(quotaIds); //找不到会是空集合
                // Each requested id is matched back against the cached rows. The ?. allows
                // GetLocalQuotaInfo to return null here.
                var ssIds = quotaIds.Split(',');
                foreach (var qid in ssIds)
                {
                    var onequotaInfo = lstInfo?.FirstOrDefault(m => m.QuotaId == qid);
                    // An id counts as found only when its row has a non-empty QuotaName. A
                    // nameless cached row is requested again but stays in lstInfo, next to the
                    // entry appended from the server.
                    if (onequotaInfo == null || string.IsNullOrEmpty(onequotaInfo.QuotaName))
                    {
                        quotaIdsToFetch += (CommonStr.Comma + qid);
                    }
                }
            }
            else
            {
                // Without localFirst, every id goes to the server and the cache is not read at
                // all.
                quotaIdsToFetch = quotaIds;
            }

            // Skips the request when all ids were found. The server's message and code replace the
            // defaults only when a request was actually made.
            if (!string.IsNullOrWhiteSpace(quotaIdsToFetch))
            {
                var (getQuotaInfo, msgItem, msgCodeItem) = GetProQuotaInfo(quotaIdsToFetch);
                msg = msgItem;
                msgCode = msgCodeItem;
                // Server entries are converted to display form in the current language and
                // appended after any local ones, so local results come first.
                var lstItemInfo = ToQuotaInfoShows(getQuotaInfo);
                lstInfo.AddRange(lstItemInfo); //更新集合
            }

            return (lstInfo, msg, msgCode);
        }

        /// <summary>
        /// 获取本地缓存指标信息
        /// </summary>
        /// <param name="quotaIds"></param>
        /// <returns></returns>
        public List<ProQuotaInfoShow> GetLocalQuotaInfo(string quotaIds)
        {
            // The raw comma-separated id string and the current language are passed through; which
            // rows come back is decided by ProCache.
            return _proCache.QueryQuotaFullInfo(quotaIds, this._lang.GetLang());
        }

        /// <summary>
        /// 获取报表历史数据
        /// </summary>
        /// <returns></returns>
        public (proRespQuotaData, string, int) GetStdData(List<proReqQuotaIdMore> quotaIds, string start, string end, SortType sort, LangString lang)
        {
            // Request ids are turned into calc entries first, then the private list overload
            // builds and sends the request.
            var quotaCalc = ProXlUtils.quotaIdToCalc(quotaIds);
            return GetStdData(quotaCalc, start, end, sort, lang);
        }

        public (ProRespEntQuotaData, string, int) RefreshMtdData(string quotaIds, string start, string end)
        {
            // Thin public entry point; the ids and the date strings go through unchanged.
            return GetMtdData(quotaIds, start, end);
        }

        /// <summary>
        /// 刷新报表数据
        /// </summary>
        /// <returns></returns>
        public (proRespQuotaData, string, int) RefreshStdData(ProDefine proDefine)
        {
            // The refresh path uses the ProDefine overload. It checks login state first and
            // records token errors in Basis instead of throwing them.
            return GetStdData(proDefine);
        }

        /// <summary>
        /// Posts a data request for the quotas in proDefine and returns (data, message, code).
        /// Token failures are recorded in the shared Basis fields (TokenSource cleared, OnceErrMsg,
        /// AuthCode) rather than thrown, while an unrecognised response code is thrown to the
        /// caller as ApplicationException. Successful is returned only when non-null data came
        /// back; -1 with a message means a failure caught here.
        /// </summary>
        private (proRespQuotaData, string, int) GetStdData(ProDefine proDefine)
        {
            string _msg = ConstCommon.ExpReturnsEmpty;
            string msgToUse = string.Empty;
            int msgCodeToUse = -1;
            proRespQuotaData proRespQuotaDataToUse = new proRespQuotaData();
            // Both the shared Basis.TokenSource and this instance's token must be set. Once an
            // earlier auth failure has cleared TokenSource, every later call returns here without
            // contacting the server.
            if (string.IsNullOrEmpty(Basis.TokenSource) || string.IsNullOrEmpty(_token))
            {
                return (proRespQuotaDataToUse, "无效用户,请确认已经登录", msgCodeToUse);
            }

            // Calc entries come from proDefine, and GetRequestJs turns them into the quotaIds
            // text.
            var quotaIdsCalc = ProXlUtils.DealQuotaIdToCalc(proDefine);
            try
            {
                var postdata = new Dictionary<string, string>();
                var quotaId = GetRequestJs(quotaIdsCalc);
                // An empty string means there were no entries, so nothing is sent and code -1 is
                // returned with a fixed message.
                if (string.IsNullOrEmpty(quotaId))
                {
                    LogUtil.WriteLog(_msg, "指标为空");
                    return (proRespQuotaDataToUse, "指标为空", msgCodeToUse);
                }

                postdata.Add("accessToken", this._token);
                postdata.Add("quotaIds", quotaId);
                // start and end are taken straight from proDefine as strings; groupId is always 0
                // on this request.
                postdata.Add("start", proDefine.startDate);
                postdata.Add("end", proDefine.endDate);
                postdata.Add("groupId", "0");
                postdata.Add("lang", _lang.GetLangName());
                // The callback assigns the captured locals, and the tuple at the end reads them
                // after PostHttpsReq returns.
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<proRespQuotaData>>(_urlInfo.GetStdDataWithCalcUrl(), postdata,
                    ret =>
                    {
                        switch (ret.Code)
                        {
                            case (int)ResponseCode.GetDefSuccess:
                            case (int)ResponseCode.Successful:
                                // Success with null data leaves the code at -1 and returns the
                                // empty default data.
                                if (ret.Data != null)
                                {
                                    msgCodeToUse = (int)ResponseCode.Successful;
                                    proRespQuotaDataToUse = ret.Data;
                                }

                                break;
                            // The token-expiry code and 20003 are handled alike: IsOnceErr is set,
                            // TokenSource is cleared so the check at the top blocks further
                            // requests, and AuthCode is stored with the 10003_ prefix and the
                            // server message.
                            case (int)ResponseCode.RefreshDefTokenTimeOut:
                            case 20003:
                                Basis.IsOnceErr = true;
                                Basis.OnceErrMsg = ret.Msg;
                                Basis.TokenSource = string.Empty;
                                Basis.AuthCode = "10003_" + @" 用户授权出错 :" + ret.Msg;
                                msgCodeToUse = (int)ResponseCode.RefreshDefTokenTimeOut;
                                msgToUse = ret.Msg;
                                break;
                            // Unlike the case above, IsOnceErr is not set here, and the AuthCode
                            // prefix is 10066_.
                            case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                                Basis.TokenSource = string.Empty;
                                Basis.OnceErrMsg = ret.Msg;
                                Basis.AuthCode = "10066_" + "需要注册TOKEN :" + ret.Msg;
                                msgCodeToUse = (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere;
                                msgToUse = ret.Msg;

                                break;
                            // Over-limit only flags IsOnceErr. TokenSource is kept, so the login
                            // check still lets later requests through.
                            case (int)ResponseCode.RequestOverLimitation:
                                Basis.IsOnceErr = true;
                                msgCodeToUse = (int)ResponseCode.RequestOverLimitation;
                                msgToUse = ret.Msg;
                                break;
                            // Any other code is logged and thrown. The ApplicationException catch
                            // below rethrows it, so it reaches the caller, whereas Flurl and other
                            // errors are turned into the returned message.
                            default:
                                LogUtil.WriteLog(_msg, "数据请求出错：" + ret.Msg);
                                msgToUse = ret.Msg;
                                throw new ApplicationException(ret.Msg);
                        }
                    },false,false);
            }
            catch (ApplicationException e)
            {
                // Rethrown with the message only, so ApplicationException is not absorbed by the
                // general catch further down.
                throw new ApplicationException(e.Message);
            }
            catch (FlurlHttpTimeoutException e)
            {
                // A timeout returns the translated timeout text, the empty default data and code
                // -1.
                msgToUse = TransMsg(ConstCommon.ExpHttpTimeOutStr);
                LogUtil.WriteLog("数据请求超时。", e.Message);
            }
            catch (FlurlHttpException e)
            {
                // Other Flurl errors are only logged; the message and code keep whatever the
                // callback had set, else empty and -1.
                LogUtil.WriteLog("数据请求出错。", e.Message);
            }
            catch (Exception e)
            {
                msgToUse = _msg + e.Message;
                // A Flurl timeout wrapped as an inner exception also writes a warning with the
                // user name. In both branches the returned message is _msg followed by the raw
                // exception text.
                if (e.InnerException?.GetType() == typeof(FlurlHttpTimeoutException))
                {
                    LogUtil.WriteLog(_msg, "请求时间稍长，请重试或检查网络。");
                    LogUtil.WriteLog(string.Format("用户：{0} {1}", Basis.UName, "请求网络数据超时"), ErrorLevel.Warning);
                }
                else
                {
                    LogUtil.WriteLog(_msg, e.Message);
                }
            }

            return (proRespQuotaDataToUse, msgToUse, msgCodeToUse);
        }

        /// <summary>
        /// Builds the quotaIds value as comma-joined JSON objects without surrounding brackets.
        /// Entries of the external calc type carry only calcType and quotaId; all others also carry
        /// quotaName, precision and referInfo. Example: if 3 is not the external type, an entry
        /// with dataType 3, id "9", name "N", precision 2 and referInfo "R" gives {"calcType":3,
        /// "quotaId":"9", "quotaName":"N", "precision":2, "referInfo":"R"}.
        /// </summary>
        public string GetRequestJs(List<proReqQuotaCalc> qCalcInfo)
        {
            StringBuilder sb = new StringBuilder();
            // Doubled braces are literal braces in string.Format. Each object ends with a comma,
            // and only the final one is trimmed below.
            string strFormatCal = "{{\"calcType\":{0}, \"quotaId\":\"{1}\"}},";
            string strFormatStn = "{{\"calcType\":{0}, \"quotaId\":\"{1}\", \"quotaName\":\"{2}\", \"precision\":{3}, \"referInfo\":\"{4}\"}},";
            foreach (var qq in qCalcInfo)
            {
                // dataType is compared with the numeric value EnumHelper gives for the external
                // calc type, so the same integer form must be used on both sides.
                if (qq.dataType != EnumHelper.GetEnumCalcType(DataCalcType.CALCTYPEEXTERNAL))
                {
                    sb.Append(string.Format(strFormatStn, qq.dataType, qq.quotaId, qq.quotaName, qq.precision, qq.referInfo));
                }
                else
                {
                    sb.Append(string.Format(strFormatCal, qq.dataType, qq.quotaId));
                }
            }

            string ret = sb.ToString();
            // An empty list yields an empty builder, so callers get the empty string and treat it
            // as "no quotas". Any real output holds at least one whole object.
            if (ret.Length > 1)
                return ret.TrimEnd(',');
            return CommonStr.EmptyStr;
        }

        /// <summary>
        /// Same request as the ProDefine overload, but it does not touch Basis and does not check
        /// login state first. Token errors are thrown as UnAuthException so the caller can
        /// re-authorise, and unknown codes are thrown as ApplicationException. Timeouts return
        /// HttpRequestTimeOut, other Flurl errors return a translated HTTP-issue text, and any
        /// other exception is only logged.
        /// </summary>
        private (proRespQuotaData, string, int) GetStdData(List<proReqQuotaCalc> qCalcInfo, string start, string end, SortType sort, LangString lang)
        {
            string _msg = ConstCommon.ExpReturnsEmpty;
            string msgToUse = string.Empty;
            int msgCodeToUse = -1;
            proRespQuotaData proRespQuotaDataToUse = new proRespQuotaData();
            try
            {
                LogUtil.WriteLog(_msg, "开始");
                var postdata = new Dictionary<string, string>();
                var quotaId = GetRequestJs(qCalcInfo);
                if (string.IsNullOrEmpty(quotaId))
                {
                    LogUtil.WriteLog(_msg, "指标为空，指标ID没检测到，请重新添加指标");
                    // Returns early with code -1, so no request is made for an empty quota list.
                    return (proRespQuotaDataToUse, "指标为空，指标ID没检测到，请重新添加指标", msgCodeToUse);
                }

                postdata.Add("accessToken", this._token);
                postdata.Add("quotaIds", quotaId);
                postdata.Add("start", start);
                postdata.Add("end", end);
                postdata.Add("groupId", "0");
                postdata.Add("lang", _lang.GetLangName());

                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<proRespQuotaData>>(_urlInfo.GetStdDataWithCalcUrl(), postdata,
                    ret =>
                    {
                        switch (ret.Code)
                        {
                            case (int)ResponseCode.GetDefSuccess:
                            case (int)ResponseCode.Successful:
                                // Unlike the ProDefine overload, the success code is set before
                                // the null check, so a success with null data returns Successful
                                // with the empty default data.
                                msgCodeToUse = (int)ResponseCode.Successful;
                                if (ret.Data != null)
                                {
                                    proRespQuotaDataToUse = ret.Data;
                                }
                                break;
                            case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                                LogUtil.WriteLog(_msg, "授权出错 " + ret.Msg);
                                msgCodeToUse = (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere;
                                msgToUse = ret.Msg;
                                // Thrown inside the callback and rethrown by the UnAuthException
                                // catch below, so the code assigned just above never reaches a
                                // return value.
                                throw new UnAuthException("需要注册TOKEN :" + msgToUse);
                            case (int)ResponseCode.RefreshDefTokenTimeOut:
                            case 20003:
                                // Both the token-expiry code and 20003 end in UnAuthException with
                                // the server message attached.
                                LogUtil.WriteLog(_msg, "TOKEN无效 " + ret.Msg);
                                msgCodeToUse = (int)ResponseCode.RefreshDefTokenTimeOut;
                                msgToUse = ret.Msg;
                                throw new UnAuthException(@" 用户授权出错 :" + msgToUse);
                            // Over-limit is returned rather than thrown, with the server message
                            // and the RequestOverLimitation code.
                            case (int)ResponseCode.RequestOverLimitation:
                                LogUtil.WriteLog(_msg, "请注册登录" + ret.Msg);
                                msgCodeToUse = (int)ResponseCode.RequestOverLimitation;
                                msgToUse = ret.Msg;
                                break;
                            default:
                                LogUtil.WriteLog(_msg, "数据请求出错：" + ret.Msg);
                                msgToUse = ret.Msg;
                                throw new ApplicationException(msgToUse);
                        }
                    }, false, false);
            }
            catch (FlurlHttpTimeoutException e)
            {
                // Timeouts are the only path that returns the HttpRequestTimeOut code.
                msgCodeToUse = (int)ResponseCode.HttpRequestTimeOut;
                msgToUse = TransMsg(ConstCommon.ExpHttpTimeOutStr);
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }
            catch (FlurlHttpException e)
            {
                // Other Flurl failures get a translated generic text, and the code keeps its
                // callback value or -1.
                msgToUse = TransMsg(ConstCommon.ExpHttpIssue);
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }
            catch (UnAuthException e)
            {
                // Rethrown so that auth failures escape the final catch-all and reach the caller.
                throw new UnAuthException(e.Message); //重新授权
            }
            catch (ApplicationException e)
            {
                // Kept ahead of the catch-all so that unknown response codes thrown by the
                // callback still reach the caller.
                throw new ApplicationException(e.Message);
            }
            catch (Exception e)
            {
                // Anything else is only logged, and the defaults, or whatever the callback had
                // set, are returned.
                LogUtil.WriteLog(_msg, e);
            }

            return (proRespQuotaDataToUse, msgToUse, msgCodeToUse);
        }

        #endregion 获取数据接口

        #region 期末数据

        /// <summary>
        /// 可显示指标取本地数据
        /// </summary>
        /// <returns></returns>
        public ProMtdDataType GetLocalMtdDataType()
        {
            // Cache-first read of the Mtd tree. A null or empty type list triggers the remote
            // load, which can itself return null. On a hit, the items and the details come from
            // two separate cache queries.
            var _msg = ConstCommon.ExpReturnsEmpty;
            LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
            var lstMtdItems = _cacheMtdJs.QueryTypeTreeInfo<ProMtdQuotaType>();
            if (lstMtdItems == null || lstMtdItems.Count == 0)
            {
                // The exit log below is written only on the cache-hit path.
                return GetRemoteEntInfoTreeList();
            }

            LogUtil.WriteLog(_msg, ConstCommon.ExpExitDone);
            return new ProMtdDataType
            {
                MtdDataItems = lstMtdItems,
                MtdDataInfos = GetLocalEntTreeList()
            };
        }

        /// <summary>
        /// 取本地指标缓存信息
        /// </summary>
        /// <returns></returns>
        public List<ProMtdQuotaType> GetLocalEntTreeList()
        {
            // Returns the detail entries stored by BuildMtdDataType, with no remote fallback.
            return _cacheMtdJs.QueryDetailTreeInfo<ProMtdQuotaType>();
        }

        /// <summary>
        /// 从远程获取期末数据指标
        /// </summary>
        /// <returns></returns>
        public ProMtdDataType GetRemoteEntInfoTreeList()
        {
            var _msg = ConstCommon.ExpReturnsEmpty;
            LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
            // The message is discarded, so callers only see a null result on failure.
            var (lstProMtdQuotaTypes, _) = GetProMtdQuotaInfo();
            LogUtil.WriteLog(ConstCommon.ExpEnter, ConstCommon.ExpExitDone);
            if (lstProMtdQuotaTypes != null && lstProMtdQuotaTypes.Count > 0)
            {
                // The list is split and cached only when the server returned entries.
                return BuildMtdDataType(lstProMtdQuotaTypes);
            }

            // A null here is passed straight through by GetLocalMtdDataType.
            return null;
        }

        /// <summary>
        /// 获取我的分组列表
        /// </summary>
        /// <returns></returns>
        public List<proMyGroupList> GetMyGroupList()
        {
            // Starts as an empty list, so a failed or thrown request returns this list instead of
            // null.
            List<proMyGroupList> Lists = new List<proMyGroupList>();
            string _msg = ConstCommon.ExpReturnsEmpty;

            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                // GET request whose only parameter is the token.
                HttpWebResponseUtility.GetHttpsReq<ActionResultEVRIVOPro<proMyGroupData>>(_urlInfo.GetMyCustomGroupUrl(), postdata,
                    ret =>
                    {
                        if (ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful)
                        {
                            if (ret.Data != null)
                            {

                                // Replaced by the server's list, which may itself be null if the
                                // response held none.
                                Lists = ret.Data.ProMyGroupLists;
                                // Returning leaves only the callback, which skips the failure log
                                // below.
                                return;
                            }
                        }

                        // Reached on a non-success code or on a success without data; both are
                        // only logged, and the caller gets the empty list.
                        LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                    },true);
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }

            return Lists;
        }

        /// <summary>
        /// 获取分组信息
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public List<proMyGroupInfo> GetMyGroupInfo(string groupId)
        {
            // Same pattern as GetMyGroupList: the result starts empty and failures are only
            // logged.
            List<proMyGroupInfo> Lists = new List<proMyGroupInfo>();
            string _msg = ConstCommon.ExpReturnsEmpty;

            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                // The group id goes into the URL, not into the request parameters.
                HttpWebResponseUtility.GetHttpsReq<ActionResultEVRIVOPro<List<proMyGroupInfo>>>(_urlInfo.GetMyCustomGroupUrl(groupId), postdata,
                    ret =>
                    {
                        if (ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful)
                        {
                            if (ret.Data != null)
                            {
                                Lists = ret.Data;
                                if (_proCache != null)
                                {
                                    // The group's quota details are also written to the per-quota
                                    // cache, so GetLocalQuotaInfo can find them later without a
                                    // request.
                                    _proCache.CacheQuotaInfo(ret.Data);
                                }

                                return;
                            }
                        }

                        LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                    },true);
            }
            catch (Exception e)
            {
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }

            return Lists;
        }

        /// <summary>
        /// 新增分组
        /// </summary>
        /// <param name="groupName">分组名称</param>
        ///  <returns></returns>
        public string AddMyGroup(string groupName)
        {
            // Returns an empty string on success and the server or exception message on failure,
            // so callers test for emptiness.
            string msg = string.Empty;
            string _msg = ConstCommon.ExpReturnsEmpty;
            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                postdata.Add("groupName", groupName);
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<object>>(_urlInfo.AddMyCustomGroupUrl(), postdata,
                    ret =>
                    {
                        // Only the code matters for success; the response data is ignored.
                        if (!(ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful))
                        {
                            msg = ret.Msg;
                            LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                            return;
                        }
                    },false,false);
            }
            catch (Exception e)
            {
                msg = e.Message;
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }

            return msg;
        }

        /// <summary>
        /// 新增分组
        /// </summary>
        /// <param name="groupName">分组名称</param>
        /// <param name="obj">传入的指标列表obj</param>
        ///  <returns></returns>
        public string AddMyGroup(string groupName, object obj)
        {
            string msg = string.Empty;
            string _msg = ConstCommon.ExpReturnsEmpty;
            try
            {
                var postdata = new Dictionary<string, string>();
                // The object is serialised with JSON.NET and then edited as plain text. The mark
                // pair with that fixed value is removed both with and without a trailing comma,
                // and every occurrence of frequency is renamed; for example, a key "frequencyEn"
                // becomes "quotaFrequencyEn".
                string quotaList = JsonConvert.SerializeObject(obj);
                //替换展望对接口的一些影响因素
                quotaList = quotaList.Replace(@"""mark"":""（已停更）"",", "").Replace(@"""mark"":""（已停更）""", "").Replace("frequency", "quotaFrequency");
                // URL-encoded before it is added as quotaIdList to the post data.
                quotaList = HttpUtility.UrlEncode(quotaList);

                postdata.Add("accessToken", this._token);
                postdata.Add("groupName", groupName);
                // Same empty-string-on-success contract as the one-argument AddMyGroup.
                postdata.Add("quotaIdList", quotaList);

                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<object>>(_urlInfo.AddMyCustomGroupUrl(), postdata,
                    ret =>
                    {
                        if (!(ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful))
                        {
                            msg = ret.Msg;
                            LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                            return;
                        }
                    },false,false);
            }
            catch (Exception e)
            {
                msg = e.Message;
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }

            return msg;
        }

        /// <summary>
        /// 删除分组
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public string DeleteMyGroup(string groupId)
        {
            // Same empty-means-success contract as AddMyGroup. A thrown exception's message is
            // returned as the failure text.
            string msg = string.Empty;
            string _msg = ConstCommon.ExpReturnsEmpty;
            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                postdata.Add("groupId", groupId);
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<object>>(_urlInfo.DeleteMyCustomGroupUrl(), postdata,
                    ret =>
                    {
                        if (!(ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful))
                        {
                            msg = ret.Msg;
                            LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                            return;
                        }
                    },false,false);
            }
            catch (Exception e)
            {
                msg = e.Message;
                LogUtil.WriteLog(_msg, "请求出错：" + e);
            }

            return msg;
        }

        /// <summary>
        /// 更新分组名称
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public string UpdateMyGroup(string groupId, string groupName)
        {
            // Changes only the name. Failures are logged with the ExpHttpRequestFail prefix and
            // returned as their message.
            string msg = string.Empty;
            string _msg = ConstCommon.ExpReturnsEmpty;
            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                postdata.Add("groupId", groupId);
                postdata.Add("groupName", groupName);
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<object>>(_urlInfo.UpdateMyCustomGroupUrl(), postdata,
                    ret =>
                    {
                        if (!(ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful))
                        {
                            msg = ret.Msg;
                            LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                            return;
                        }
                    },false,false);
            }
            catch (Exception e)
            {
                msg = e.Message;
                LogUtil.WriteLog(_msg, ConstCommon.ExpHttpRequestFail + e);
            }

            return msg;
        }

        /// <summary>
        /// 更新分组名称和指标
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="groupName"></param>
        ///  <param name="quotaIdInfo"></param>
        /// <returns></returns>
        public string UpdateMyGroup(string groupId, string groupName, List<proReqQuotaCalc> quotaIdInfo)
        {
            string msg = string.Empty;
            string _msg = ConstCommon.ExpReturnsEmpty;
            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                var quotaIds = GetRequestJs(quotaIdInfo);
                // An empty quota list is only logged here. Unlike GetStdData, the request is still
                // sent, with an empty quotaIdList.
                if (string.IsNullOrEmpty(quotaIds))
                {
                    LogUtil.WriteLog(_msg, "指标为空，指标ID没检测到，请重新添加指标");
                }

                postdata.Add("accessToken", this._token);
                postdata.Add("groupId", groupId);
                postdata.Add("groupName", groupName);
                postdata.Add("quotaIdList", quotaIds);

                // Posts to UpdateMyCustomGroupUrl2 rather than the URL used by the two-argument
                // overload, and the quota list is built by GetRequestJs.
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<object>>(_urlInfo.UpdateMyCustomGroupUrl2(), postdata,
                    ret =>
                    {
                        if (!(ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful))
                        {
                            msg = ret.Msg;
                            LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + ret.Msg);
                        }
                    }, false, false);
            }
            catch (Exception e)
            {
                msg = e.Message;
                LogUtil.WriteLog(_msg, ConstCommon.ExpHttpRequestFail + e);
            }

            return msg;
        }
        #endregion 期末数据

        #region 公用处理

        /// <summary>
        /// 将源翻译为当前模板语言的文本
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string TransMsg(string text)
        {
            // Falls back to the untranslated text when no LangMan is set.
            if (_lang!=null)
            {
                return _lang.TransText(text);
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// 生成标题列表
        /// </summary>
        /// <returns></returns>
        public List<TitleInfo> GetTitles()
        {
            // Titles for the current language, as ProUtils builds them.
            return ProUtils.GetTitles(this._lang.GetLang());
        }
        
        public List<TitleInfo> GetTitles(string[] optionTitle)
        {
            // optionTitle is passed to ProUtils along with the current language.
            return ProUtils.GetTitles(this._lang.GetLang(), optionTitle);
        }
        public List<TitleInfo> GetDefaultTitles()
        {
            // Keeps only checked titles, ordered by showOrder. The ?. passes a null from ProUtils
            // through as null.
            return GetTitles()?.Where(m => m.checkState).OrderBy(m => m.showOrder).ToList();
        }

        /// <summary>
        /// 将原始指标数据转表
        /// </summary>
        /// <param name="rawData"></param>
        /// <param name="sortType"></param>
        /// <returns></returns>
        public DataTable TransStdDataTable(proRespQuotaData rawData, SortType sortType)
        {
            // Columns are named by HeadName (title prefix plus quota id) and captioned with the
            // quota name, so column order follows Heads order.
            DataTable dtProRespQuotaData = new DataTable();
            if (rawData == null || rawData.Heads == null) //指标数据不检测呢
            {
                return dtProRespQuotaData;
            }

            foreach (var head in rawData.Heads)
            {
                var txtHead = HeadName(head.QuotaId);
                var col = dtProRespQuotaData.Columns.Add(txtHead);
                col.Caption = head.QuotaName;
            }

            if (rawData.Content != null)
            {
                // Only SortType.Oldest triggers the Reverse call; other sort types leave Content
                // in the order received.
                if (sortType == SortType.Oldest)
                {
                    rawData.Content.Reverse();
                }

                foreach (var rowData in rawData.Content)
                {
                    var row = dtProRespQuotaData.NewRow();
                    int col = 0;
                    // Cells are copied by position, one index per head, so every row needs at
                    // least as many cells as there are heads.
                    foreach (var head in rawData.Heads)
                    {
                        row[col] = rowData[col];
                        col++;
                    }

                    dtProRespQuotaData.Rows.Add(row);
                }
            }

            return dtProRespQuotaData;
        }

        /// <summary>
        /// 将原始期末指标数据转表
        /// </summary>
        /// <param name="rawData"></param>
        /// <param name="entTitles"></param>
        /// <returns></returns>
        public DataTable TransMtdDataTable(ProRespEntQuotaData rawData, List<TitleInfo> entTitles)
        {
            // Builds Mtd columns from columnName and columnShow, fills the rows, then drops the
            // columns for titles the user has unchecked.
            DataTable dtProRespQuotaData = new DataTable();
            if (rawData == null || rawData.Heads == null) //指标数据不检测呢
            {
                return dtProRespQuotaData;
            }

            foreach (var head in rawData.Heads)
            {
                // Column names come from columnName; the titleId removal below must match these
                // names.
                var col = dtProRespQuotaData.Columns.Add(head.columnName);
                col.Caption = head.columnShow;
            }

            if (rawData.Content != null)
            {
                foreach (var rowData in rawData.Content)
                {
                    var row = dtProRespQuotaData.NewRow();
                    int col = 0;
                    foreach (var head in rawData.Heads)
                    {
                        // Short rows are allowed: copying stops at the row's length and the
                        // remaining cells stay DBNull. Example: with 4 heads and a 2-cell row,
                        // columns 2 and 3 are left empty.
                        if (col >= rowData.Count())
                        {
                            break;
                        }

                        row[col] = rowData[col];
                        col++;
                    }

                    dtProRespQuotaData.Rows.Add(row);
                }
            }

            // Runs after the rows are filled. entTitles must not be null, and each unchecked
            // titleId must name an existing column, because DataColumnCollection.Remove(string)
            // throws for an unknown name.
            foreach (var titleInfo in entTitles)
            {
                if (!titleInfo.checkState)
                {
                    dtProRespQuotaData.Columns.Remove(titleInfo.titleId);
                }
            }

            return dtProRespQuotaData;
        }

        #endregion 公用处理

        /// <summary>
        /// 拆分分类与指标并写入缓存
        /// </summary>
        /// <param name="lstProRespQuotaType"></param>
        /// <returns></returns>
        private proQuotaTypeAndInfo BuildQuotaTypeAndInfo(List<ProRespQuotaType> lstProRespQuotaType)
        {
            // IsQuota 0 marks type nodes and 1 marks quotas. Entries with any other value land in
            // neither list but stay in the full list that gets cached.
            List<ProRespQuotaType> lstProRespQuotaTypeOnly = lstProRespQuotaType.Where(m => m.IsQuota == 0).ToList();
            var proQuotaInfos = lstProRespQuotaType.Where(m => m.IsQuota == 1).ToList();
            // Parentless quotas are a subset of proQuotaInfos, so the same objects appear in both
            // lists.
            var proQuotaUndefinedInfos = lstProRespQuotaType.Where(m => string.IsNullOrEmpty(m.ParentCode) && m.IsQuota == 1).ToList();
            if (proQuotaUndefinedInfos != null && proQuotaUndefinedInfos.Count > 0) //把没有爸爸的孩子们放在最后一条数据的节点下
            {
                // The synthetic type gets the other-items code and a ListOrder of 99999999, so
                // sorting by order puts it after every type with a smaller value.
                lstProRespQuotaTypeOnly.Add(new ProRespQuotaType()
                {
                    TypeName = ConstCommon.ExpOtherItems,
                    TypeNameEn = ConstCommon.ExpOtherItemsEn,
                    TypeCode = ConstCommon.ExpOtherItemsCode,
                    ParentCode = CommonStr.EmptyStr,
                    ListOrder = 99999999
                });
                foreach (var defqi in proQuotaUndefinedInfos) //可能出现叶子节点的父代码没有定义的情况，优先保证数据不丢失
                {
                    // This changes the shared objects, so the same entries in proQuotaInfos and in
                    // the full list now carry the synthetic parent code, and the cache write below
                    // stores that code.
                    defqi.ParentCode = ConstCommon.ExpOtherItemsCode;
                }
            }

            // The cache is written before returning, so the next GetLocalTypeTreeList call is
            // served locally.
            _cacheJs.CacheQuotaInfo(lstProRespQuotaType, lstProRespQuotaTypeOnly, proQuotaInfos, proQuotaUndefinedInfos);
            return new proQuotaTypeAndInfo()
            {
                QuotaTypes = lstProRespQuotaTypeOnly,
                QuotaInfos = proQuotaInfos,
                QuotaUndefinedInfos = proQuotaUndefinedInfos
            };
        }

        /// <summary>
        /// Same isQuota 0/1 split as BuildQuotaTypeAndInfo but without the parentless-quota node.
        /// The full list, the types and the quotas are cached in the Mtd JSON cache before they are
        /// returned.
        /// </summary>
        private ProMtdDataType BuildMtdDataType(List<ProMtdQuotaType> lstProRespQuotaType)
        {
            List<ProMtdQuotaType> lstProRespQuotaTypeOnly = lstProRespQuotaType.Where(m => m.isQuota == 0).ToList();
            var proQuotaInfos = lstProRespQuotaType.Where(m => m.isQuota == 1).ToList();
            _cacheMtdJs.CacheQuotaInfo(lstProRespQuotaType, lstProRespQuotaTypeOnly, proQuotaInfos);
            return new ProMtdDataType
            {
                MtdDataItems = lstProRespQuotaTypeOnly,
                MtdDataInfos = proQuotaInfos
            };
        }

        private List<ProRespQuotaType>[] SplitTypesAndQuotas(List<ProRespQuotaType> proRespQuotaTypes)
        {
            // Index 0 holds IsQuota 0 entries and index 1 holds everything else, so unlike the
            // Where filters above, values other than 0 and 1 go to index 1.
            List<ProRespQuotaType>[] typesAndQuotas = new List<ProRespQuotaType>[2];
            List<ProRespQuotaType> lstTypeOnly = new List<ProRespQuotaType>();
            List<ProRespQuotaType> lstInfo = new List<ProRespQuotaType>();
            foreach (var rt in proRespQuotaTypes)
            {
                if (rt.IsQuota == 0)
                {
                    lstTypeOnly.Add(rt);
                }
                else
                {
                    lstInfo.Add(rt);
                }
            }

            typesAndQuotas[0] = lstTypeOnly;
            typesAndQuotas[1] = lstInfo;
            return typesAndQuotas;
        }

        /// <summary>
        /// 抬头名处理，以$开头
        /// </summary>
        /// <param name="quotaId"></param>
        /// <returns></returns>
        private string HeadName(string quotaId)
        {
            // TransStdDataTable uses this same prefix-plus-id form to name its columns, so it is
            // also the key for finding a quota's column.
            return CommonStr.TitlePrefix + quotaId;
        }

        /// <summary>
        /// 封装http请求
        /// </summary>
        /// <returns></returns>
        private (List<ProRespQuotaType>, string, int) GetProQuotaType()
        {
            // Fetches the whole standard quota list with every filter parameter set to 0. Success
            // leaves the code at -1, and only failures set msgFinalCode, so callers judge success
            // by a non-empty list.
            string _msg = ConstCommon.ExpReturnsEmpty;
            List<ProRespQuotaType> proRespQuotaTypesToUse = new List<ProRespQuotaType>();
            string msgToUse = string.Empty;
            int msgFinalCode = -1;

            try
            {
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                postdata.Add("language", "0");
                postdata.Add("lang", _lang.GetLangName());
                postdata.Add("lastQueryTime", "0");
                postdata.Add("quotaKindCode", "0");
                postdata.Add("groupId", "0");
                postdata.Add("quotaFrequency", "0");
                // Uses GetHttpsReqNew, unlike the other list requests.
                HttpWebResponseUtility.GetHttpsReqNew<ActionResultEVRIVOPro<ProRespMyQuota>>(_urlInfo.GetStdQuotaListUrl(), postdata,
                    ret =>
                    {
                        switch (ret.Code)
                        {
                            case (int)ResponseCode.GetDefSuccess:
                            case (int)ResponseCode.Successful:
                                if (ret.Data != null)
                                {
                                    // MyQuotaList may itself be null; GetRemoteTypeTreeList checks
                                    // for that.
                                    proRespQuotaTypesToUse = ret.Data.MyQuotaList;
                                }

                                break;
                            // 10101 is passed back with the server message and is not logged.
                            case 10101:
                                msgFinalCode = 10101;
                                msgToUse = ret.Msg;
                                break;
                            case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                                LogUtil.WriteLog(_msg, "授权出错 " + ret.Msg);
                                msgFinalCode = (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere;
                                msgToUse = ret.Msg;
                                break;
                            case (int)ResponseCode.RefreshDefTokenTimeOut:
                            case 20003:
                                LogUtil.WriteLog(_msg, "TOKEN无效 " + ret.Msg);
                                msgFinalCode = (int)ResponseCode.RefreshDefTokenTimeOut;
                                msgToUse = ret.Msg;
                                break;
                            case (int)ResponseCode.RequestOverLimitation:
                                LogUtil.WriteLog(_msg, "请注册登录" + ret.Msg);
                                msgFinalCode = (int)ResponseCode.RequestOverLimitation;
                                msgToUse = ret.Msg;
                                break;
                            // 10020005 is logged and passed back with its own code, like the
                            // over-limit case.
                            case 10020005:
                                LogUtil.WriteLog(_msg, "请注册登录" + ret.Msg);
                                msgFinalCode = 10020005;
                                msgToUse = ret.Msg;
                                break;
                            // Codes not listed are ignored, leaving an empty list, an empty
                            // message and -1.
                            default:
                                break;
                        }

                    });
            }
            catch (WebException e)
            {
                // Timeouts and other web errors each produce a translated message and two log
                // lines, one of them with the user name; the code keeps its callback value or -1.
                if (e.Status == WebExceptionStatus.Timeout)
                {
                    msgToUse = TransMsg(ConstCommon.ExpHttpTimeOutStr);
                    LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + msgToUse);
                    LogUtil.WriteLog(string.Format(ConstCommon.ExpUserLog, Basis.UName, msgToUse, e.Message), ErrorLevel.Error);
                }
                else
                {
                    msgToUse = TransMsg(ConstCommon.ExpHttpIssue);
                    LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + msgToUse);
                    LogUtil.WriteLog(string.Format(ConstCommon.ExpUserLog, Basis.UName, msgToUse, e.Message), ErrorLevel.Error);
                }
            }
            catch (Exception e)
            {
                // A wrapped Flurl timeout gets the timeout text. Otherwise the message joins a
                // fixed prefix, the exception text and a suffix, and the whole string goes through
                // TransMsg.
                if (e.InnerException?.GetType() == typeof(FlurlHttpTimeoutException))
                {
                    msgToUse = TransMsg(ConstCommon.ExpHttpTimeOutStr);
                    LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + msgToUse);
                    LogUtil.WriteLog(string.Format(ConstCommon.ExpUserTimeoutLog, Basis.UName, msgToUse, e.Message), ErrorLevel.Error);
                }
                else
                {
                    msgToUse = TransMsg(ConstCommon.ExpGetServerDataFail + e.Message + ConstCommon.ExpPossibleTokenNotExisted);
                    LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + e.Message);
                    LogUtil.WriteLog(string.Format(ConstCommon.ExpUserErrorLog, Basis.UName, msgToUse, e.Message), ErrorLevel.Error);
                }
            }

            return (proRespQuotaTypesToUse, msgToUse, msgFinalCode);
        }

        /// <summary>
        /// 获取期末数据指标
        /// </summary>
        /// <returns></returns>
        private (List<ProMtdQuotaType>, string) GetProMtdQuotaInfo()
        {
            // Same parameters as GetProQuotaType except quotaKindCode 10 and the list URL. The
            // list is empty rather than null on failure, unless the server returned a null list.
            string _msg = ConstCommon.ExpReturnsEmpty;
            List<ProMtdQuotaType> proRespQuotaTypesToUse = new List<ProMtdQuotaType>();
            string msgToUse = string.Empty;
            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                postdata.Add("language", @"0");
                postdata.Add("lang", _lang.GetLangName());
                postdata.Add("lastQueryTime", @"0");
                postdata.Add("quotaKindCode", @"10");
                postdata.Add("groupId", @"0");
                postdata.Add("quotaFrequency", @"0"); //不做筛选

                HttpWebResponseUtility.GetHttpsReq<ActionResultEVRIVOPro<proRespEntQuota>>(_urlInfo.GetMyQuotaListUrl(), postdata,
                    ret =>
                    {
                        if (ret.Code == (int)ResponseCode.GetDefSuccess || ret.Code == (int)ResponseCode.Successful)
                        {
                            if (ret.Data != null)
                            {
                                proRespQuotaTypesToUse = ret.Data.myQuotaList;
                                // Returning leaves only the callback, which skips the code
                                // handling below.
                                return;
                            }
                        }

                        // Only 10101 brings its message back; other failures are logged, and the
                        // message stays empty.
                        if (ret.Code == 10101)
                        {
                            msgToUse = ret.Msg;
                        }
                        else
                        {
                            LogUtil.WriteLog(_msg, "数据请求出错：" + ret.Msg);
                        }
                    },true);
            }
            catch (Exception e)
            {
                // Exceptions are only logged; whatever the callback set before the failure is
                // returned.
                LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + e);
            }

            return (proRespQuotaTypesToUse, msgToUse);
        }

        /// <summary>
        /// 获取指标ID指标信息
        /// </summary>
        /// <returns></returns>
        private (List<proQuotaInfo>, string, int) GetProQuotaInfo(string quotaIds)
        {
            string _msg = ConstCommon.ExpReturnsEmpty;
            List<proQuotaInfo> proQuotaInfos = new List<proQuotaInfo>();
            string msgToUse = string.Empty;
            int msgFinalCode = -1;
            try
            {
                // Strips leading and trailing commas; for example, ",B,C" from GetQuotaInfo
                // becomes "B,C".
                quotaIds = quotaIds.Trim(',');
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                var postdata = new Dictionary<string, string>();
                postdata.Add("accessToken", this._token);
                postdata.Add("quotaIds", quotaIds);
                // lang is sent as the literal "0" rather than the language name. ToQuotaInfoShows
                // later picks the English or default fields.
                postdata.Add("lang", "0");
                HttpWebResponseUtility.GetHttpsReq<ActionResultEVRIVOPro<List<proQuotaInfo>>>(_urlInfo.GetQuotaInfoUrl(), postdata,
                    ret =>
                    {
                        switch (ret.Code)
                        {
                            case (int)ResponseCode.GetDefSuccess:
                            case (int)ResponseCode.Successful:
                                if (ret.Data != null)
                                {
                                    msgFinalCode = (int)ResponseCode.Successful;
                                    proQuotaInfos = ret.Data;
                                    if (_proCache != null)
                                    {
                                        // Successful results also go into the per-quota cache,
                                        // which GetLocalQuotaInfo reads.
                                        _proCache.CacheQuotaInfo(ret.Data);
                                    }
                                }

                                break;
                            // Thrown from the callback, but the catch below logs it and returns
                            // the values set just above, so the caller gets code 10020003, the
                            // message and an empty list.
                            case 10020003:
                                msgFinalCode = 10020003;
                                msgToUse = ret.Msg;
                                throw new ApplicationException(ret.Msg);
                            case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                                msgFinalCode = (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere;
                                msgToUse = ret.Msg;
                                break;
                            case (int)ResponseCode.RequestOverLimitation:
                                // Over-limit also sets the shared IsOnceErr flag.
                                Basis.IsOnceErr = true;
                                msgFinalCode = (int)ResponseCode.RequestOverLimitation;
                                msgToUse = ret.Msg;
                                break;
                            case (int)ResponseCode.RefreshDefTokenTimeOut:
                            case 20003:
                                msgFinalCode = (int)ResponseCode.RefreshDefTokenTimeOut;
                                msgToUse = ret.Msg;
                                break;
                            // Unlisted codes are logged, and their message is returned with code
                            // -1.
                            default:
                                LogUtil.WriteLog(_msg, "数据请求出错：" + ret.Msg);
                                msgToUse = ret.Msg;
                                break;
                        }
                    }, true);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and the values collected so far are
                // returned.
                LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + e.Message);
            }

            return (proQuotaInfos, msgToUse, msgFinalCode);
        }

        /// <summary>
        /// 期末请求
        /// </summary>
        /// <param name="quotaIds"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private (ProRespEntQuotaData, string, int) GetMtdData(string quotaIds, string start, string end)
        {
            string _msg = ConstCommon.ExpReturnsEmpty;
            string msgToUse = string.Empty;
            int msgFinalCode = -1;
            ProRespEntQuotaData proRespQuotaDataToUse = new ProRespEntQuotaData();
            try
            {
                LogUtil.WriteLog(_msg, ConstCommon.ExpEnter);
                // Unlike the std data requests, no groupId is sent.
                var postdata = new Dictionary<string, string>
                {
                    { "accessToken", this._token },
                    { "quotaIds", quotaIds },
                    { "start", start },
                    { "end", end },
                    { "lang", _lang.GetLangName() }
                };
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<ProRespEntQuotaData>>(_urlInfo.GetMtdDataUrl(), postdata,
                    ret =>
                    {
                        switch (ret.Code)
                        {
                            case (int)ResponseCode.GetDefSuccess:
                            case (int)ResponseCode.Successful:
                                // The success code is set even when Data is null; the empty
                                // default data is then returned.
                                msgFinalCode = (int)ResponseCode.Successful;
                                if (ret.Data != null)
                                {
                                    proRespQuotaDataToUse = ret.Data;
                                }

                                break;
                            // Clears TokenSource and stores the message in Basis, so the ProDefine
                            // GetStdData check blocks later requests. No AuthCode is set here, and
                            // IsOnceErr is left unchanged.
                            case (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere:
                                LogUtil.WriteLog(_msg, "授权出错 " + ret.Msg);
                                msgFinalCode = (int)ResponseCode.RefreshDefTokenTimeOutOrLogonElseWhere;
                                msgToUse = ret.Msg;
                                Basis.TokenSource = string.Empty;
                                Basis.OnceErrMsg = ret.Msg;
                                break;
                            case (int)ResponseCode.RefreshDefTokenTimeOut:
                            case 20003:
                                // The token-expiry code and 20003 also set IsOnceErr, and both
                                // return the RefreshDefTokenTimeOut code.
                                LogUtil.WriteLog(_msg, "TOKEN无效 " + ret.Msg);
                                Basis.IsOnceErr = true;
                                Basis.OnceErrMsg = ret.Msg;
                                Basis.TokenSource = string.Empty;
                                msgFinalCode = (int)ResponseCode.RefreshDefTokenTimeOut;
                                msgToUse = ret.Msg;
                                break;
                            case (int)ResponseCode.RequestOverLimitation:
                                LogUtil.WriteLog(_msg, "请注册登录" + ret.Msg);
                                // Over-limit flags IsOnceErr but keeps TokenSource.
                                Basis.IsOnceErr = true;
                                msgFinalCode = (int)ResponseCode.RequestOverLimitation;
                                msgToUse = ret.Msg;
                                break;
                            default:
                                // Unknown codes are only logged, so the message stays empty and
                                // the code stays -1.
                                LogUtil.WriteLog(_msg, "数据请求出错：" + ret.Msg);
                                break;
                        }
                    }, false, true);
            }
            catch (UnAuthException e)
            {
                // Rethrown so auth exceptions from the request reach the caller instead of being
                // logged below.
                throw new UnAuthException(e.Message); //重新授权
            }
            catch (Exception e)
            {
                // Other exceptions are logged, and the values collected so far are returned.
                LogUtil.WriteLog(_msg, ConstCommon.ExpWebToServerFail + e);
            }

            return (proRespQuotaDataToUse, msgToUse, msgFinalCode);
        }

        /// <summary>
        /// 从ShowList采集指标信息
        /// </summary>
        /// <param name="proList"></param>
        /// <returns></returns>
        private List<ProQuotaInfoShow> ToQuotaInfoShows(List<proQuotaInfo> proList)
        {
            // Maps server entries to display entries. For English, the En-suffixed fields are
            // copied; otherwise the plain ones are. Every entry starts checked, and proList must
            // not be null.
            List<ProQuotaInfoShow> proInfoShow = new List<ProQuotaInfoShow>();
            var defaultCheck = true;
            // The language is tested once, outside the loops. Both branches set the same
            // properties, differing only in which localized source field they read.
            if (_lang.GetLang() == LangString.EN)
            {
                foreach (var pl in proList)
                {
                    ProQuotaInfoShow proQuotaInfoShowToAdd = new ProQuotaInfoShow()
                    {
                        AuthDesc = GetAuthDesc(pl.HasAuth, pl.AuthLevel, pl.AuthFinish),
                        AuthFinish = pl.AuthFinish,
                        AuthLevel = pl.AuthLevel,
                        checkState = defaultCheck,
                        DataLatest = pl.DataLatest,
                        DataStart = pl.DataStart,
                        Frequency = pl.FrequencyEn,
                        HasAuth = pl.HasAuth,
                        ListOrder = pl.ListOrder,
                        Mark = pl.MarkEn,
                        Precision = pl.Precision,
                        QuotaId = pl.QuotaId,
                        QuotaName = pl.QuotaNameEn,
                        Source = pl.SourceEn,
                        Tags = pl.Tags,
                        TypeAllName = pl.TypeAllNameEn,
                        TypeCode = pl.TypeCode,
                        Unit = pl.UnitEn,
                        ValueType = pl.ValueType,
                        ReferInfo = pl.ReferInfo
                    };
                    proInfoShow.Add(proQuotaInfoShowToAdd);
                }
            }
            else
            {
                foreach (var pl in proList)
                {
                    var proQuotaInfoShowToAdd = new ProQuotaInfoShow()
                    {
                        AuthDesc = GetAuthDesc(pl.HasAuth, pl.AuthLevel, pl.AuthFinish),
                        AuthFinish = pl.AuthFinish,
                        AuthLevel = pl.AuthLevel,
                        checkState = defaultCheck,
                        DataLatest = pl.DataLatest,
                        DataStart = pl.DataStart,
                        Frequency = pl.Frequency,
                        HasAuth = pl.HasAuth,
                        ListOrder = pl.ListOrder,
                        Mark = pl.Mark,
                        Precision = pl.Precision,
                        QuotaId = pl.QuotaId,
                        QuotaName = pl.QuotaName,
                        ReferInfo = pl.ReferInfo,
                        Source = pl.Source,
                        Tags = pl.Tags,
                        TypeAllName = pl.TypeAllName,
                        TypeCode = pl.TypeCode,
                        Unit = pl.Unit,
                        ValueType = pl.ValueType
                    };
                    proInfoShow.Add(proQuotaInfoShowToAdd);
                }
            }

            return proInfoShow;
        }

        /// <summary>
        /// 根据授权状态返回授权说明文案
        /// </summary>
        /// <param name="hasAuth"></param>
        /// <param name="authLevel"></param>
        /// <param name="authFinish"></param>
        /// <returns></returns>
        public string GetAuthDesc(int hasAuth, int authLevel, string authFinish)
        {
            // Checks run in order. authLevel 0 gives CommonStr.Debug untranslated, any level up to
            // 20 (negatives included) gives the free-edition text, and above 20 the authorised
            // text plus colon and authFinish is used only when hasAuth is 1; otherwise the unknown
            // text stays. Example: level 30, hasAuth 1 and finish "X" give the authorised text, a
            // colon and "X", while level 30 with hasAuth 0 gives the unknown text.
            string authDesc = TransMsg(ConstCommon.UnKnowStr);
            if (authLevel == 0)
            {
                authDesc = CommonStr.Debug;
            }
            else if (authLevel <= 20)
            {
                authDesc = TransMsg(ConstCommon.EditionFree);
            }
            else if (hasAuth == 1)
            {
                authDesc = TransMsg(ConstCommon.EditionAuth) + CommonStr.Colon + authFinish; //过期时间
            }

            return authDesc;
        }
    }
}
