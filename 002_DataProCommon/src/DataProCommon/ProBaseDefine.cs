/*
 * Title keys that identify the fields of a data definition.
 */
namespace DataProCommon
{
    /// <summary>
    /// 数据定义中标题的ID（与 Strings.TitleIdN、CnConst.CI_* 同值；地区、数据类型两项不在七个标准标题中）
    /// </summary>
    public static class ProBaseDefine
    {
        /// <summary>
        /// source, name, unit and id equal Strings.TitleId6, TitleId1, TitleId3 and TitleId2, while
        /// region and referinfo have no TitleIdN counterpart.
        /// </summary>
        public const string Title_SrcKey = "source";
        public const string Title_QuotaKey = "name";
        public const string Title_RegionKey = "region";
        public const string Title_UnitKey = "unit";
        public const string Title_UniqueNmKey = "id";
        public const string Title_ReferInfo = "referinfo";
    }
}
