/*
 * Cache-related message texts and file names, plus langMan.LS, which returns whatever key it is
 * given.
 */
namespace DataProCommon
{
    /// <summary>
    /// 公共文本键（缓存部分）；其余键在同名分部类的其他文件中
    /// </summary>
    public static partial class LangEvrivoProCommon
    {
        public const string ChCacheFileDirName = "Temp";
        public const string ReadCache = "读取缓存";
        public const string ChCache = "写入缓存";
        public const string FailWriteCache = "写入缓存失败";
        public const string EndChCache = "写入缓存结束";
        // 校验文件、数据文件的后缀
        public const string FileExtensionCache = ".chk";
        /// <summary>
        /// Both suffixes include the leading dot, so they append directly to a base name: quota
        /// plus .cjs gives quota.cjs.
        /// </summary>
        public const string CacheJs = ".cjs";
    }

    /// <summary>
    /// 文本键取值（与语言无关，取出后再由 LangMan.TransText 翻译）
    /// </summary>
    public static class langMan
    {
        public static string LS(string key) => key;
    }
}
