namespace DataProCommon.Texts
{
    /// <summary>
    /// 字符串表（缓存、数据库部分），其余成员在同名分部类的其他文件中
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// SQLite 缓存库所在目录（与 ProCache 的 DataStore 一致）
        /// </summary>
        public static string CacheFolder() => "DataStore";

        /// <summary>
        /// SQLite 缓存库文件名（与 ProCache 的 quotaInfo.db 一致）
        /// </summary>
        public static string CacheFileName() => "quotaInfo.db";

        /// <summary>
        /// JSON 缓存目录，相对插件目录
        /// </summary>
        public static string CacheBaseDir() => "Cache";

        /// <summary>
        /// 内嵌资源名
        /// </summary>
        public static string ResourceKey1() => "StationIsm_def";

        /// <summary>
        /// Both keys equal the file stems Resource reads (StationIsm_def.db, EVRIVOClient_def.db);
        /// keep the two sides equal when renaming.
        /// </summary>
        public static string ResourceKey2() => "EVRIVOClient_def";
    }
}
