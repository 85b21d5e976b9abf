/*
 * Supplies the remaining fixed texts for ProUtils: cache and upgrade paths, ini section and key
 * names with their defaults, sort and export captions, time formats, copy-range log texts, and the
 * seven title IDs with their display names.
 */
namespace DataProCommon.Texts
{
    /// <summary>
    /// 字符串表：ProUtils 使用的其余成员
    /// </summary>
    public static partial class Strings
    {
        /// <summary>
        /// Equals CacheFolder() and CacheFileName() joined with a forward slash.
        /// </summary>
        public static string CacheSqliteFile() => "DataStore/quotaInfo.db";

        // 升级程序
        public static string UpgradeExe() => "Upgrader.exe";
        public static string UpgradeFolder() => "Upgrade";
        public static string UpgradeRelativePath() => "..";

        // addinver.ini [Version]
        public static string DataVersionKey() => "DataVersion";
        /// <summary>
        /// Three dotted numbers, a form that System.Version.Parse accepts.
        /// </summary>
        public static string DefaultDataVersion() => "1.0.0";

        // 语言设置：节与键同名，缺省为中文(0)，与 StringTable.ConstLanguage()/ConstLangChs() 一致
        public static string LangKey() => "Language";
        public static string DefaultLang() => "0";

        // 标题
        public static string SortCaptionChs() => "排序";
        /// <summary>
        /// Each ...Chs method has a ...Cht twin, and SortCaption and TargetExport return the same
        /// text in both.
        /// </summary>
        public static string SortCaptionCht() => "排序";
        public static string TargetCaptionChs() => "导出到";
        public static string TargetCaptionCht() => "導出到";
        /// <summary>
        /// These are ASCII parentheses, not the full-width forms.
        /// </summary>
        public static string OpenBracket() => "(";
        public static string CloseBracket() => ")";
        public static string Empty() => "";
        public static string SortExportChs() => "导出顺序";
        public static string SortExportCht() => "導出順序";
        public static string SortOtherChs() => "日期顺序";
        public static string SortOtherCht() => "日期順序";
        public static string TargetExportChs() => "新工作表";
        public static string TargetExportCht() => "新工作表";
        public static string TargetOtherChs() => "当前工作表";
        public static string TargetOtherCht() => "當前工作表";

        // 时间
        public static string TimeSeparator() => "~";
        public static string UntilNow() => "至今";
        public static string AllTime() => "全部";
        /// <summary>
        /// HH gives a 24-hour clock, and MM is the month while mm is the minute.
        /// </summary>
        public static string TimeDateFormat() => "yyyy-MM-dd HH:mm:ss";
        public static string DateFormat() => "yyyy-MM-dd";

        // 分组编号（ini）
        public static string GroupSection() => "Group";
        public static string GroupIdKey() => "GroupId";

        // 复制区域日志
        public static string CopyRangeError() => "复制区域出错";
        public static string CopyRangeArgs() => "复制区域参数";
        /// <summary>
        /// Takes four placeholders in the order start row, row count, start column, end column, so
        /// formatting 3, 10, 1, 5 gives 起始行:3 行数:10 起始列:1 结束列:5.
        /// </summary>
        public static string CopyRangeArgsFormat() => "起始行:{0} 行数:{1} 起始列:{2} 结束列:{3}";

        // 标题行：编号与名称（编号与 CnConst.CI_* 相同）
        public static string TitleId1() => "name";
        /// <summary>
        /// TitleIdN and TitleNameN pair by number: TitleId1 name goes with 指标名称, and TitleId7
        /// update goes with 更新时间.
        /// </summary>
        public static string TitleId2() => "id";
        public static string TitleId3() => "unit";
        public static string TitleId4() => "frequency";
        public static string TitleId5() => "timerange";
        public static string TitleId6() => "source";
        public static string TitleId7() => "update";
        public static string TitleName1() => "指标名称";
        public static string TitleName2() => "指标ID";
        public static string TitleName3() => "单位";
        public static string TitleName4() => "频率";
        public static string TitleName5() => "时间区间";
        public static string TitleName6() => "来源";
        public static string TitleName7() => "更新时间";
    }
}
