/*
 * Decides whether a project definition needs a data upgrade and, if so, marks all of its quota
 * entries as checked and stamps it with the version given to the constructor. upgrade compares
 * versions through CompVer, which orders three-part dotted numbers field by field.
 * Upgrade2CurrentVersion runs only for data at or below 1.2.1 that is also older than that
 * version.
 */
using GalmeDor;

namespace DataProCommon
{
    /// <summary>
    /// 数据定义表版本升级
    /// </summary>
    public class ProDefUpgrade
    {
        private string _version;
        private const string _curVer = "1.0.6";
        private const string _Ver121 = "1.2.1";
        public ProDefUpgrade(string version)
        {
            _version = version;
        }

        public bool upgrade(ProDefine src)
        {
            if (string.IsNullOrEmpty(_version) || string.IsNullOrEmpty(src.dataVersion))
                return false;
            // Example: constructed with "1.3.0" and given data "1.0.6", the two comparisons give 1
            // and -1, so the definition is upgraded. Data "1.2.2" fails the second test and is
            // left alone. The method returns true in both cases.
            if (CompVer(_version, src.dataVersion) > 0 && CompVer(src.dataVersion, _Ver121) <= 0)
            {
                Upgrade2CurrentVersion(src);
            }
            return true;
        }

        /// <summary>
        ///  比较版本
        /// </summary>
        /// <param name="ver1"></param>
        /// <param name="ver2"></param>
        /// <returns>0相等 1 ver1 > ver2 -1 ver1&lt;ver2</returns>
        private int CompVer(string ver1, string ver2)
        {
            int iRet = 0;
            try
            {
                // Strings that are equal after trimming and lower-casing return 0 without being
                // parsed.
                if (ver1.ToLower().Trim() != ver2.ToLower().Trim())
                {
                    string[] s1 = ver1.ToLower().Trim().Split('.');
                    string[] s2 = ver2.ToLower().Trim().Split('.');
                    if (s1.Length == 3 && s2.Length == 3)
                    {
                        // Parts are compared as integers, not as text, so "1.10.0" is greater than
                        // "1.9.0".
                        int v1 = int.Parse(s1[0]);
                        int d1 = int.Parse(s2[0]);
                        if (v1 > d1)
                        {
                            iRet = 1;
                        }
                        else if (v1 < d1)
                        {
                            iRet = -1;
                        }
                        else
                        {
                            int v2 = int.Parse(s1[1]);
                            int d2 = int.Parse(s2[1]);
                            if (v2 > d2)
                            {
                                iRet = 1;
                            }
                            else if (v2 < d2)
                            {
                                iRet = -1;
                            }
                            else
                            {
                                int v3 = int.Parse(s1[2]);
                                int d3 = int.Parse(s2[2]);
                                if (v3 > d3)
                                {
                                    iRet = 1;
                                }
                                else if (v3 < d3)
                                {
                                    iRet = -1;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A part that is not a number throws before iRet is set at that level, so after
                // logging the method returns 0.
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.DataUpgrade), string.Format(langMan.LS(LangEvrivoProCommon.DataUpgradeComp), ver1, ver2), ex);
            }
            return iRet;
        }

        /// <summary>
        /// 项目定义文档数据版本升级到当前版本
        /// </summary>
        /// <param name="src"></param>
        private void Upgrade2CurrentVersion(ProDefine src)
        {
            LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.DataUpgrade), string.Format(langMan.LS(LangEvrivoProCommon.DataUpgradeVer), _version, src.dataVersion));
            //将指标状态都改为true并更新为当前版本信息
            foreach (var item in src.quotaInfo)
            {
                // Every quota entry is set to checked, whatever its earlier state.
                item.checkState = true;
            }
            // After this version stamp, a later upgrade call compares equal and skips this step.
            src.dataVersion = _version;
        }
    }
}
