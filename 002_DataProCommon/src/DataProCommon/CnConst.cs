/*
 * Constants for writing data to sheets: title ids, their Chinese header texts, placeholder signs
 * and error messages.
 */
namespace DataProCommon
{
    /// <summary>
    /// 写表用的常量：标题ID（与 Strings.TitleIdN 同值）、标题文本、占位文本与提示
    /// </summary>
    public static class CnConst
    {
        public const string BLANK_STR = "";

        /// <summary>
        /// Title ids pair in order with the *_DESC header texts below; for example, CI_UNIT goes
        /// with TAB_UNIT_DESC.
        /// </summary>
        public const string CI_ID = "id";
        public const string CI_NAME = "name";
        public const string CI_UNIT = "unit";
        public const string CI_FRE = "frequency";
        public const string CI_TPE = "timerange";
        public const string CI_FROM = "source";
        public const string CI_UPDATE = "update";

        /// <summary>
        /// These are static readonly rather than const, so they are read at run time instead of
        /// being copied into callers.
        /// </summary>
        public static readonly string TAB_ID_DESC = "指标ID";
        public static readonly string TAB_NAME_DESC = "指标名称";
        public static readonly string TAB_UNIT_DESC = "单位";
        public static readonly string TAB_FRE_DESC = "频率";
        public static readonly string TAB_TIMERANGE_DESC = "时间区间";
        public static readonly string TAB_SRC_DESC = "来源";
        public static readonly string TAB_LASTUPD_DESC = "更新时间";

        // 开始日期与最新日期之间
        public static readonly string SIGN_UPDOWNLINE = "~";
        // 空值显示为线
        public static readonly string EMPTY_LINE_EXCEL = "--";

        public static readonly string SDK_ERR_CONTENT_NULL = "请求的数据为空";
        public static readonly string UPDATE_LEAK = "更新的数据为空";
        public static readonly string UPDATE_ABNORMAL = "更新数据时出错";
    }
}
