/*
 * Constants for the data service: cache names, log templates, user messages, the fallback node for
 * parentless indicators and edition labels. CommonStr adds shared single-character and short
 * strings.
 */
namespace DataProCommon
{
    /// <summary>
    /// 数据服务常量（缓存名、日志与提示文本）
    /// </summary>
    public static class ConstCommon
    {
        // 缓存标识：退出登录时 DataPro.CleanCache 按同样的名字清除
        public const string LocalQuotaCacheJsName = "quota";
        public const string LocalQuotaMtdCacheJsName = "quota_mtd";
        public const string LocalQuotaCacheDbName = "quotaInfo";

        // 日志
        public const string ExpReturnsEmpty = "ProDataOperation";
        public const string ExpEnter = "进入";
        public const string ExpExitDone = "完成";
        public const string ExpWebToServerFail = "请求服务器失败：";
        public const string ExpHttpRequestFail = "网络请求失败：";
        /// <summary>
        /// Each log template takes three arguments, {0} to {2}, and the first is the user.
        /// </summary>
        public const string ExpUserLog = "用户：{0} {1} {2}";
        public const string ExpUserTimeoutLog = "用户：{0} 请求超时 {1} {2}";
        public const string ExpUserErrorLog = "用户：{0} 请求出错 {1} {2}";

        // 提示（经 TransMsg 翻译）
        public const string ExpHttpTimeOutStr = "请求时间稍长，请重试或检查网络。";
        public const string ExpHttpIssue = "网络请求出错，请检查网络。";
        public const string ExpGetServerDataFail = "获取服务器数据失败：";
        /// <summary>
        /// Starts with a comma so it can be appended to another message.
        /// </summary>
        public const string ExpPossibleTokenNotExisted = "，登录可能已失效，请重新登录。";

        // 无上级分类的指标归入“其他”节点
        public const string ExpOtherItems = "其他";
        public const string ExpOtherItemsEn = "Others";
        public const string ExpOtherItemsCode = "OTHERS";

        // 授权说明
        public const string UnKnowStr = "未知";
        public const string EditionFree = "免费";
        public const string EditionAuth = "已授权";
    }

    /// <summary>
    /// 通用字符
    /// </summary>
    public static class CommonStr
    {
        /// <summary>
        /// Kept beside CnConst.BLANK_STR, which has the same empty value.
        /// </summary>
        public const string EmptyStr = "";
        public const string Comma = ",";
        public const string TitlePrefix = "$";
        public const string Debug = "Debug";
        public const string Colon = ":";
    }
}
