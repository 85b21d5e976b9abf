namespace DataProCommon
{
    /// <summary>
    /// Same fields as titleInfoBa, except checkState, which is bool here and int there.
    /// </summary>
    public class TitleInfo
    {
        /// <summary>
        /// 关注与否
        /// </summary>
        public virtual bool checkState { get; set; }
        /// <summary>
        /// 指标编号
        /// </summary>
        public virtual string titleId { get; set; }
        /// <summary>
        /// 指标名称
        /// </summary>
        public virtual string titleName { get; set; }
        /// <summary>
        /// 指标被关注的顺序
        /// </summary>
        public virtual int showOrder { get; set; }

    }
}
