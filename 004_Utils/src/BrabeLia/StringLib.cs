/*
 * Gathers the connection constants that the web client combines: a host taken from appSettings or
 * from a built-in default, followed by one of the relative routes. Every default host ends with a
 * slash and no route starts with one, so concatenating a default host with a route yields a single
 * slash at the joint.
 */
namespace BrabeLia
{
    /// <summary>
    /// 服务器地址、app.config 键名及各接口路由（路由接在以 "/" 结尾的主机地址后）
    /// </summary>
    public static class StringLib
    {
        // 缺省主机（app.config 无设置时使用）
        public const string DefaultLoginHost = "https://login.datapro.example/";        // 中文登录主机
        /// <summary>
        /// Login has separate Chinese and English hosts, while a single service host is shared.
        /// </summary>
        public const string DefaultLoginHostEn = "https://login-en.datapro.example/";      // 英文登录主机
        public const string DefaultServiceHost = "https://service.datapro.example/";  // 服务主机

        // app.config appSettings 键名
        public const string LoginHostKey = "DataProLoginHost";
        /// <summary>
        /// Each key pairs by name with a default: DataProLoginHost, DataProServiceHost and
        /// DataProLoginHostEn go with DefaultLoginHost, DefaultServiceHost and DefaultLoginHostEn.
        /// </summary>
        public const string ServiceHostKey = "DataProServiceHost";
        public const string LoginHostEnKey = "DataProLoginHostEn";

        // 登录
        public const string LoginRoute = "api/login";
        public const string LoginSmsRoute = "api/login/sms";
        public const string CaptchaRoute = "api/login/captcha";
        public const string AdminLoginRoute = "api/admin/login";
        public const string AdminVerifyRoute = "api/admin/verify";
        public const string AdminReMailRoute = "api/admin/remail";
        // 插件日志
        public const string CommitLogRoute = "api/addin/commitlog";
        public const string CheckLogRoute = "api/addin/checklog";
        public const string UpdateLogRoute = "api/addin/updatelog";
        // 指标
        public const string MyQuotaTreeRoute = "api/quota/mytree";
        public const string MyQuotaListRoute = "api/quota/mylist";
        public const string StdQuotaListRoute = "api/quota/stdlist";
        public const string QuotaInfoRoute = "api/quota/info";
        // 分组
        public const string GroupListRoute = "api/group/list";
        public const string GroupAddRoute = "api/group/add";
        public const string GroupUpdateRoute = "api/group/update";
        public const string GroupUpdate2Route = "api/group/update2";
        public const string GroupDeleteRoute = "api/group/delete";
        /// <summary>
        /// Ends with a slash so an identifier can follow: api/group/get/ plus 42 gives
        /// api/group/get/42.
        /// </summary>
        public const string GroupGetRoute = "api/group/get/";
        // 类型
        public const string FirstTypeRoute = "api/type/first";
        public const string ChildTypeRoute = "api/type/children";
        // 数据
        public const string StdDataRoute = "api/data/std";
        public const string MtdDataRoute = "api/data/mtd";
        // 升级与发布
        public const string UpgradeRoute = "api/addin/upgrade";
        public const string ReleaseRoute = "api/addin/release";
        /// <summary>
        /// The undo and reload routes extend ReleaseRoute by one more path segment.
        /// </summary>
        public const string ReleaseUndoRoute = "api/addin/release/undo";
        public const string ReleaseReloadRoute = "api/addin/release/reload";

        /// <summary>
        /// Ends with a full-width colon, and the error detail follows directly after it.
        /// </summary>
        public const string Md5ErrorPrefix = "MD5计算出错：";
    }
}
