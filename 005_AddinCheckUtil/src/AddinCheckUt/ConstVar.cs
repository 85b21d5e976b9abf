/*
 * Holds add-in kind values, the checkItem keys tagging each check result, and a find-or-delete
 * choice for disabled items.
 */
namespace AddinCheckUt
{
    public enum AddinType
    {
        VSTO = 0,
        RAW_COM = 1,
        NET_OFFICE = 2,
        EXCEL_DNA = 3
    }

    public static class ConstVar
    {
        /// <summary>
        /// fixIt matches results to repairs by exact string equality on these keys.
        /// </summary>
        public const string osInfoVar = "os_info";
        public const string officeVar = "office";
        public const string vstoRuntimeVar = "vsto_runtime";
        public const string netframeworkVar = "netframework";
        public const string installVar = "install";
        public const string loadVar = "load";
        public const string disableVar = "disable";
        public const string wpsVar = "wps";
        
    }

    public enum EnumDisabledType
    {
        Find,
        Delete,
    }
}
