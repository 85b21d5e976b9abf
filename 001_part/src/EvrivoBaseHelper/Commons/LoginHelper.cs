/*
 * Signs an account in by posting account, password and language name to the login URL and turning
 * the answer into a LoginInfo. A rejected answer or a thrown error comes back inside that object
 * as resMessage rather than as an exception.
 */
using System;
using System.Collections.Generic;
using BrabeLia;
using DataProCommon;
using GalmeDor;

namespace EvrivoBaseHelper.Commons
{
    /// <summary>
    /// 账号登录：成功时 loginState=1 并带回 token，失败时 resMessage 为原因
    /// </summary>
    public static class LoginHelper
    {
        public static LoginInfo Login(bool autoLogin, string account, string password, LangString lang)
        {
            // Created before the request so that a rejected answer or an exception still returns
            // an object, with loginState not set to 1 by this method.
            var info = new LoginInfo();
            try
            {
                var postdata = new Dictionary<string, string>
                {
                    { "account", account },
                    { "password", password },
                    { "lang", new LangMan(lang).GetLangName() }
                };
                HttpWebResponseUtility.PostHttpsReq<ActionResultEVRIVOPro<LoginInfo>>(new UrlInfo(lang).GetLoginUrl(), postdata,
                    ret =>
                    {
                        // Both 0 and 200 count as success, the two success values of ResponseCode.
                        // A success code with null Data is still treated as a failure.
                        if ((ret.Code == 0 || ret.Code == 200) && ret.Data != null)
                        {
                            info = ret.Data;
                            info.loginState = 1;
                        }
                        else
                        {
                            info.resMessage = ret.Msg;
                        }
                    });
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("登录", ex);
                info.resMessage = ex.Message;
            }
            // Set on whichever object info holds at this point, so an object that replaced info in
            // the callback also carries the caller's credentials and autoLogin flag.
            info.account = account;
            info.password = password;
            info.autoLogin = autoLogin;
            return info;
        }
    }
}
