/*
 * Queries the upgrade-check web service for the given add-in version. CheckUpgradeAndResponse
 * sends the token, version, build, release time, commit and a language value as form fields to the
 * URL from UrlInfo. It returns the upgradeInfo from a successful response, or null when the
 * response code, the response data or the request itself fails.
 */
using DataProRespCommon;
using GalmeDor;
using BrabeLia;
using System;
using System.Collections.Generic;

namespace DataProCommon
{
    public class ProUpgrade
    {
        /// <summary>
        /// Built from the same language value that is passed to the constructor; it supplies the
        /// upgrade-check URL.
        /// </summary>
        private UrlInfo _urlInfo;
        private readonly LangString _curLang;
        public ProUpgrade(LangString lang)
        {
            _curLang = lang;
            _urlInfo = new UrlInfo(lang);
        }

        public upgradeInfo CheckUpgradeAndResponse(string _token, string version, string build, string reTime, string reCommit)
        {
            string chPos = langMan.LS(LangEvrivoProCommon.upgradeProcess);
            upgradeInfo upData = null;
            try
            {
                LogUtil.WriteLog(chPos, langMan.LS(LangEvrivoProCommon.upGradeProNow));
                Dictionary<string, string> formvalue = new Dictionary<string, string>();
                formvalue.Add(langMan.LS(LangEvrivoProCommon.token), _token);
                formvalue.Add(langMan.LS(LangEvrivoProCommon.dVer), version);
                formvalue.Add(langMan.LS(LangEvrivoProCommon.dBuild), build);
                formvalue.Add(langMan.LS(LangEvrivoProCommon.dRCommit), reCommit);
                formvalue.Add(langMan.LS(LangEvrivoProCommon.dRtime), reTime);
                // Only LangString.EN sends the dLangSpc value; every other language sends
                // dLangCommon.
                if(_curLang == LangString.EN)
                {
                    formvalue.Add(langMan.LS(LangEvrivoProCommon.dLang), langMan.LS(LangEvrivoProCommon.dLangSpc));
                }
                else
                {
                    formvalue.Add(langMan.LS(LangEvrivoProCommon.dLang), langMan.LS(LangEvrivoProCommon.dLangCommon));
                }
                    // upData is set only inside this callback, and only when the code is
                    // GetDefSuccess or Successful and Data is not null. Any other response is
                    // logged with its message and leaves upData null.
                    HttpWebResponseUtility.GetHttpsReq<ActionResultEVRIVOPro<upgradeInfo>>(_urlInfo.GetUpgradeCheckUrl(), formvalue, (act) =>
                    {
                        if (act.Code == (int)ResponseCode.GetDefSuccess || act.Code == (int)ResponseCode.Successful)
                        {
                            if (act.Data != null)
                            {
                                upData = act.Data;
                                return;
                            }
                        }
                        LogUtil.WriteLog(chPos, langMan.LS(LangEvrivoProCommon.failUpGrade) + act.Msg);
                    }, false);
            }
            catch (Exception ex)
            {
                // Any exception is logged with its full text, and the method returns null instead
                // of throwing.
                LogUtil.WriteLog(chPos, langMan.LS(LangEvrivoProCommon.FailUpgradeOwn) + ex.ToString());
            }
            return upData;
        }

    }
 
}
