using GalmeDor;
using System.Configuration;

namespace BrabeLia
{
    public class UrlInfo
    {
        private string ZH_HOST = StringLib._ground;
        private string EN_HOST = StringLib._floor;
        private string TS_HOST = StringLib._underfloor;
        private string EN_TS_HOST = "https://service-en.example/";

        LangString hostType;
        System.Collections.Specialized.NameValueCollection appSettings = new System.Collections.Specialized.NameValueCollection(ConfigurationManager.AppSettings); // 可写副本（AppSettings 运行时只读）

        public UrlInfo(LangString? lang)
        {
            if (lang != null)
            {
                this.hostType = (LangString)lang;
            }
            else
            {
                this.hostType = default(LangString);
            }
        }

        public UrlInfo() : this((LangString?)null)
        {
        }

        public UrlInfo(string host)
        {
            this.hostType = default(LangString);
            SetTsHost(host);
            SetZhHost(host);
        }

        


        string GetZhHost()
        {
            string key = StringLib.Language_Info_3799f45947fb44449c7dc19b2eceabcd;
            string retStr = appSettings[key];
            if(!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return ZH_HOST;
        }

        void SetZhHost(string host)
        {
            string key = StringLib.Language_Info_3799f45947fb44449c7dc19b2eceabcd;
            appSettings[key] = host;
            ZH_HOST = host;
        }

        string GetTsHost()
        {
            string key = StringLib.Language_Info_6ab4cf3f90dc440d802fa6b9b9ffe2b7;
            string retStr = appSettings[key];
            if (!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return TS_HOST;
        }

        void SetTsHost(string host)
        {
            string key = StringLib.Language_Info_6ab4cf3f90dc440d802fa6b9b9ffe2b7;
            appSettings[key] = host;
            TS_HOST = host;
        }

        string GetEnHost()
        {
            string key = StringLib.Language_Info_e1d0c05154824041b3e5bde513799bd9;
            string retStr = appSettings[key];
            if (!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return EN_HOST;
        }

        void SetEnHost(string host)
        {
            string key = StringLib.Language_Info_e1d0c05154824041b3e5bde513799bd9;
            appSettings[key] = host;
            EN_HOST = host;
        }

        string GetEnTsHost()
        {
            string key = "EnServiceHost";
            string retStr = appSettings[key];
            if (!string.IsNullOrEmpty(retStr))
            {
                return retStr;
            }
            return EN_TS_HOST;
        }

        void SetEnTsHost(string host)
        {
            string key = "EnServiceHost";
            appSettings[key] = host;
            EN_TS_HOST = host;
        }

        public string GetLoginHost()
        {
            string retStr = string.Empty;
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
            return (GetHost() + StringLib._stage);
        }

        public string GetAddInCheckLogUrl()
        {
            return (GetHost() + StringLib._colonel);
        }

        public string GetAddInUpdateLogUrl()
        {
            return (GetHost() + StringLib._flag);
        }

        public string GetLoginUrl()
        {
            return (GetLoginHost() + StringLib._captain);
        }

        public string GetLoginSMSUrl()
        {
            return (GetLoginHost() + StringLib._major);
        }

        public string GetLoginSMSVerfyUrl()
        {
            return (GetLoginHost() + StringLib._major);
        }

        public string GetCaptchaUrl()
        {
            return (GetLoginHost() + StringLib._crops);
        }

        public string GetAdminLoginUrl()
        {
            return (GetLoginHost() + StringLib._intimate);
        }

        public string GetAdminVerifyUrl()
        {
            return (GetLoginHost() + StringLib._dough);
        }

        public string GetAdminReMailUrl()
        {
            return (GetLoginHost() + StringLib._apart);
        }


        public string GetMyQuotaTreeListUrl()
        {
            return (GetHost() + StringLib._closeup);
        }

        public string GetMyQuotaListUrl()
        {
            return (GetHost() + StringLib._heap);
        }

        public string GetStdQuotaListUrl()
        {
            return (GetHost() + StringLib._flank);
        }

        public string GetQuotaInfoUrl()
        {
            return (GetHost() + StringLib._chapel);
        }

        public string GetMyCustomGroupUrl()
        {
            return (GetHost() + StringLib._canal);
        }

        public string AddMyCustomGroupUrl()
        {
            return (GetHost() + StringLib._echo);
        }

        public string UpdateMyCustomGroupUrl()
        {
            return (GetHost() + StringLib._lash);
        }

        public string UpdateMyCustomGroupUrl2()
        {
            return (GetHost() + StringLib._plaster);
        }

        public string DeleteMyCustomGroupUrl()
        {
            return (GetHost() + StringLib._dart);
        }

        public string GetMyCustomGroupUrl(string groupId)
        {
            return (GetHost() + StringLib._cannon + groupId);
        }

        public string GetFirstTypeUrl()
        {
            return (GetHost() + StringLib._shelf);
        }

        public string GetFirstChildTypeUrl()
        {
            return (GetHost() + StringLib._casual);
        }


        public string GetStdDataWithCalcUrl()
        {
            return (GetHost() + StringLib._orphan);
        }


        public string GetMtdDataUrl()
        {
            return (GetHost() + StringLib._child);
        }

        public string GetUpgradeCheckUrl()
        {
            return (GetHost() + StringLib._hammer);
        }

        public string GetAddinReleaseUrl()
        {
            return (GetHost() + StringLib._crossing);
        }

        public string GetAddinReleaseUndoUrl()
        {
            return (GetHost() + StringLib._lunch);
        }

        public string GetAddinReleaseReloadUrl()
        {
            return (GetHost() + StringLib._ahead);
        }
    }
}
