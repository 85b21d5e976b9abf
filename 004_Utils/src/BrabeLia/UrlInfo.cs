/*
 * Builds endpoint URLs by joining a host and a StringLib route. Login hosts serve the sign-in,
 * SMS, captcha and admin routes, and service hosts serve the log, quota, group, type, data and
 * release routes. Each kind has a Chinese and an English host, chosen by the LangString given at
 * construction: en selects English, and any other value, including null, selects Chinese. Each
 * host lookup prefers a non-empty entry in a per-instance copy of the app settings and falls back
 * to a default field.
 */
using GalmeDor;
using System.Configuration;

namespace BrabeLia
{
    public class UrlInfo
    {
        private string ZH_HOST = StringLib.DefaultLoginHost;
        private string EN_HOST = StringLib.DefaultLoginHostEn;
        private string TS_HOST = StringLib.DefaultServiceHost;
        /// <summary>
        /// Unlike the other three defaults, this host is a literal, and its settings key is the
        /// literal EnServiceHost rather than a StringLib constant.
        /// </summary>
        private string EN_TS_HOST = "https://service-en.example/";

        LangString hostType;
        /// <summary>
        /// The copy belongs to this instance, so Set*Host changes never reach ConfigurationManager
        /// or other UrlInfo objects.
        /// </summary>
        System.Collections.Specialized.NameValueCollection appSettings = new System.Collections.Specialized.NameValueCollection(ConfigurationManager.AppSettings); // 可写副本（AppSettings 运行时只读）

        public UrlInfo(LangString? lang)
        {
            if (lang != null)
            {
                this.hostType = (LangString)lang;
            }
            else
            {
                this.hostType = LangString.zh_CN;
            }
        }

        /// <summary>
        /// The cast makes the null argument pick the nullable-LangString constructor; a bare null
        /// would be ambiguous with the string overload.
        /// </summary>
        public UrlInfo() : this((LangString?)null)
        {
        }

        /// <summary>
        /// Points both Chinese hosts at the same string under zh_CN, so GetHost and GetLoginHost
        /// return the same host. The English hosts are left untouched.
        /// </summary>
        public UrlInfo(string host)
        {
            this.hostType = LangString.zh_CN;
            // The settings copy must be written, not just the field, because Get*Host reads the
            // copy first; a configured value would otherwise shadow the new host.
            SetTsHost(host);
            SetZhHost(host);
        }

        


        string GetZhHost()
        {
            string retStr = appSettings[StringLib.LoginHostKey];
            // An empty configured value counts as absent, so the default field is used.
            if(!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return ZH_HOST;
        }

        void SetZhHost(string host)
        {
            appSettings[StringLib.LoginHostKey] = host;
            ZH_HOST = host;
        }

        string GetTsHost()
        {
            string retStr = appSettings[StringLib.ServiceHostKey];
            if (!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return TS_HOST;
        }

        void SetTsHost(string host)
        {
            appSettings[StringLib.ServiceHostKey] = host;
            TS_HOST = host;
        }

        string GetEnHost()
        {
            string retStr = appSettings[StringLib.LoginHostEnKey];
            if (!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return EN_HOST;
        }

        void SetEnHost(string host)
        {
            appSettings[StringLib.LoginHostEnKey] = host;
            EN_HOST = host;
        }

        string GetEnTsHost()
        {
            string retStr = appSettings["EnServiceHost"];
            if (!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return EN_TS_HOST;
        }

        void SetEnTsHost(string host)
        {
            appSettings["EnServiceHost"] = host;
            EN_TS_HOST = host;
        }

        public string GetLoginHost()
        {
            string retStr = string.Empty;
            // Only en picks the English login host; every other LangString value falls to the
            // Chinese one.
            switch(hostType)
            {
                case LangString.en:
                    retStr = GetEnHost();
                    break;
                default:
                    retStr = GetZhHost();
                    break;
            }
            return retStr;
        }

        public string GetHost()
        {
            string retStr = string.Empty;
            switch (hostType)
            {
                case LangString.en:
                    retStr = GetEnTsHost();
                    break;
                default:
                    retStr = GetTsHost();
                    break;
            }
            return retStr;
        }

        public string GetCommitLogUrl()
        {
            // No separator is inserted, so the host and the route must supply the slash between
            // them.
            return (GetHost() + StringLib.CommitLogRoute);
        }

        public string GetAddInCheckLogUrl()
        {
            return (GetHost() + StringLib.CheckLogRoute);
        }

        public string GetAddInUpdateLogUrl()
        {
            return (GetHost() + StringLib.UpdateLogRoute);
        }

        public string GetLoginUrl()
        {
            return (GetLoginHost() + StringLib.LoginRoute);
        }

        public string GetLoginSMSUrl()
        {
            return (GetLoginHost() + StringLib.LoginSmsRoute);
        }

        public string GetLoginSMSVerfyUrl()
        {
            // Uses the same route as GetLoginSMSUrl, so both methods return the same URL.
            return (GetLoginHost() + StringLib.LoginSmsRoute);
        }

        public string GetCaptchaUrl()
        {
            return (GetLoginHost() + StringLib.CaptchaRoute);
        }

        public string GetAdminLoginUrl()
        {
            return (GetLoginHost() + StringLib.AdminLoginRoute);
        }

        public string GetAdminVerifyUrl()
        {
            return (GetLoginHost() + StringLib.AdminVerifyRoute);
        }

        public string GetAdminReMailUrl()
        {
            return (GetLoginHost() + StringLib.AdminReMailRoute);
        }


        public string GetMyQuotaTreeListUrl()
        {
            return (GetHost() + StringLib.MyQuotaTreeRoute);
        }

        public string GetMyQuotaListUrl()
        {
            return (GetHost() + StringLib.MyQuotaListRoute);
        }

        public string GetStdQuotaListUrl()
        {
            return (GetHost() + StringLib.StdQuotaListRoute);
        }

        public string GetQuotaInfoUrl()
        {
            return (GetHost() + StringLib.QuotaInfoRoute);
        }

        public string GetMyCustomGroupUrl()
        {
            return (GetHost() + StringLib.GroupListRoute);
        }

        public string AddMyCustomGroupUrl()
        {
            return (GetHost() + StringLib.GroupAddRoute);
        }

        public string UpdateMyCustomGroupUrl()
        {
            return (GetHost() + StringLib.GroupUpdateRoute);
        }

        public string UpdateMyCustomGroupUrl2()
        {
            return (GetHost() + StringLib.GroupUpdate2Route);
        }

        public string DeleteMyCustomGroupUrl()
        {
            return (GetHost() + StringLib.GroupDeleteRoute);
        }

        public string GetMyCustomGroupUrl(string groupId)
        {
            // groupId is appended after the route as-is, with no escaping.
            return (GetHost() + StringLib.GroupGetRoute + groupId);
        }

        public string GetFirstTypeUrl()
        {
            return (GetHost() + StringLib.FirstTypeRoute);
        }

        public string GetFirstChildTypeUrl()
        {
            return (GetHost() + StringLib.ChildTypeRoute);
        }


        public string GetStdDataWithCalcUrl()
        {
            return (GetHost() + StringLib.StdDataRoute);
        }


        public string GetMtdDataUrl()
        {
            return (GetHost() + StringLib.MtdDataRoute);
        }

        public string GetUpgradeCheckUrl()
        {
            return (GetHost() + StringLib.UpgradeRoute);
        }

        public string GetAddinReleaseUrl()
        {
            return (GetHost() + StringLib.ReleaseRoute);
        }

        public string GetAddinReleaseUndoUrl()
        {
            return (GetHost() + StringLib.ReleaseUndoRoute);
        }

        public string GetAddinReleaseReloadUrl()
        {
            return (GetHost() + StringLib.ReleaseReloadRoute);
        }
    }
}
