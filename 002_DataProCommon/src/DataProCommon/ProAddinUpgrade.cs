namespace DataProCommon
{
    /// <summary>
    /// 数据夹总装升级
    /// </summary>
    public class ProAddinUpgrade
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ProAddinUpgrade()
        {
        }
    }
}
