/*
 * Holds the Chinese message texts and request parameter names used while refreshing sheet data and
 * checking for upgrades, plus an LS extension on LangMan. The constants are compile-time literals
 * that callers read directly, and LS hands a key back through langMan.LS, which returns it
 * unchanged.
 */
using GalmeDor;

namespace DataProCommon
{
    /// <summary>
    /// 公共文本键（刷新、升级部分）
    /// </summary>
    public static partial class LangEvrivoProCommon
    {
        // ProSheetUpdate
        public const string upgradeVer = "DataVersion";
        public const string upDataProcess = "更新数据";
        public const string ErrorUpDefNoData = "数据定义中没有指标";
        public const string UpDataFailed = "数据更新失败";
        public const string StatDateCond = "开始日期";
        public const string EndDateCond = "结束日期";
        public const string NoProDataOperation = "数据服务不可用";
        public const string UpDataSucceed = "数据更新成功";
        public const string upMmdProcess = "更新企业数据";
        public const string ErrProNoQuotaInfo = "没有指标信息";
        public const string upProgress = "正在更新";
        /// <summary>
        /// procSheet and drSplit are the full-width colon and comma, not their ASCII forms.
        /// </summary>
        public const string procSheet = "：";
        public const string drSplit = "，";
        public const string Calc = "计算";
        public const string wdNan = "nan";
        /// <summary>
        /// A single ellipsis character, not three dots.
        /// </summary>
        public const string omit = "…";
        public const string upProcQuota = "正在更新指标";
        public const string upProcFinished = "更新完成";
        public const string noUpDateSheets = "没有要更新的工作表";
        public const string UpDataNoPro = "没有要更新的数据";
        public const string WebErrUpDateData = "网络错误，数据更新失败";
        // ProUpgrade：请求参数名与取值
        public const string upgradeProcess = "检查升级";
        public const string upGradeProNow = "正在检查新版本";
        public const string token = "token";
        public const string dVer = "version";
        public const string dBuild = "build";
        public const string dRCommit = "commit";
        public const string dRtime = "time";
        public const string dLang = "lang";
        /// <summary>
        /// dLangSpc and dLangCommon are the two values sent under the dLang parameter name.
        /// </summary>
        public const string dLangSpc = "en";
        public const string dLangCommon = "zh";
        /// <summary>
        /// Both prefixes end with a full-width colon, so the failure detail is appended straight
        /// after it.
        /// </summary>
        public const string failUpGrade = "检查升级失败：";
        public const string FailUpgradeOwn = "检查升级出错：";
        // ProDefUpgrade
        public const string DataUpgrade = "数据定义升级";
        public const string DataUpgradeComp = "比较版本出错：{0} {1}";
        /// <summary>
        /// {0} is the new version and {1} the old one: formatting with "2.0" and "1.0" gives
        /// 数据定义升级到 2.0（原版本 1.0）.
        /// </summary>
        public const string DataUpgradeVer = "数据定义升级到 {0}（原版本 {1}）";
    }

    /// <summary>
    /// LangMan 实例上的文本键取值（同 langMan.LS）
    /// </summary>
    public static class LangManLs
    {
        /// <summary>
        /// The result depends only on key, because the LangMan instance is never read, so
        /// lang.LS(k) equals k.
        /// </summary>
        public static string LS(this LangMan lang, string key) => langMan.LS(key);
    }
}
