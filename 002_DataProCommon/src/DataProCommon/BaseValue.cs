/*
 * Log texts and name parts for the JSON cache files: suffixes for the type tree, detail and
 * unattached detail files, a temporary marker, the .json extension and the directory separator.
 */
using System.IO;

namespace DataProCommon
{
    /// <summary>
    /// JSON 缓存文件的名称与日志文本
    /// </summary>
    public static class BaseValue
    {
        public static string ClearCacheError() => "清除缓存出错";
        public static string BeginExportJsonFile() => "开始导出缓存文件";
        public static string ExportJsonFileError() => "导出缓存文件出错";
        public static string EndExportJsonFile() => "结束导出缓存文件";

        // 分类树、明细、无上级明细文件的后缀
        public static string TypeExt() => "_type";
        public static string DetailExt() => "_detail";
        public static string UndefinedExt() => "_undefined";

        /// <summary>
        /// Uses Path.DirectorySeparatorChar, so it is '\' on Windows and '/' on Unix-like systems.
        /// </summary>
        public static string Separator() => Path.DirectorySeparatorChar.ToString();
        // 写入中标记文件的后缀
        public static string Tmp() => ".tmp";
        public static string JsonExt() => ".json";
    }
}
