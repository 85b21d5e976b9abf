namespace zenvorix.office.data
{
    /// <summary>
    /// 本地数据库位置
    /// </summary>
    public static class ConstAddinMacro
    {
        // 与 ProCache 的 DataStore/quotaInfo.db 为同一文件
        public const string DbFolder = "DataStore";
        /// <summary>
        /// Must stay equal to Strings.CacheFolder() and Strings.CacheFileName().
        /// </summary>
        public const string DbName = "quotaInfo.db";
    }
}
