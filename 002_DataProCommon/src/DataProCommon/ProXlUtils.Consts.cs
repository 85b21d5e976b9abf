/*
 * Defines the error codes returned when reading a cell's definition comment, along with the
 * private labels ProXlUtils uses. ErrCode turns a code into the Chinese message shown to the user.
 */
namespace DataProCommon
{
    /// <summary>
    /// 读取批注的错误码（ProXlUtils.ErrCode 取其文本）
    /// </summary>
    public enum ExcelErrCode
    {
        /// <summary>
        /// Success is the first member, with value 0, so an unassigned ExcelErrCode reads as
        /// Success.
        /// </summary>
        Success,
        NocommentInThisCell,
        ERROR005,
        /// <summary>
        /// CommonError has no case in ErrCode and gets the default text, as does any integer cast
        /// to this enum that lies outside the named members.
        /// </summary>
        CommonError,
        DataAbnormal
    }

    /// <summary>
    /// Excel表格操作公共方法：日志类别、语言标志等常量
    /// </summary>
    public static partial class ProXlUtils
    {
        private static readonly string ReadFormToText = "读取公式定义";
        private static readonly string Common_PROBASE = "解析数据定义";
        // 13 位批注键的末两位：语言
        private static readonly string ReadLang_Ch = "CH";
        private static readonly string ReadLang_En = "EN";
        private static readonly string ReadLangReturn_Ch = "中文";
        private static readonly string ReadLangReturn_En = "英文";
        // 记录标题行的工作表 Name
        private static readonly string SysinfoTitleRowKey = "SYSINFO_TITLEROW";
        // 指标ID之间的分隔符
        private static readonly string ProUserSign = ",";

        /// <summary>
        /// 错误码的提示文本（成功为空）
        /// </summary>
        public static string ErrCode(ExcelErrCode code)
        {
            switch (code)
            {
                case ExcelErrCode.Success:
                    // Success maps to an empty string, not to null.
                    return "";
                case ExcelErrCode.NocommentInThisCell:
                    return "该单元格没有数据定义";
                case ExcelErrCode.ERROR005:
                    return "该单元格的批注为空";
                case ExcelErrCode.DataAbnormal:
                    return "数据定义无法解析";
                default:
                    return "该单元格不是数据定义单元格";
            }
        }
    }
}
