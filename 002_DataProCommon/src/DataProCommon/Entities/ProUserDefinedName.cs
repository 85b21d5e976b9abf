namespace DataProCommon.Entities
{
    /// <summary>
    /// Has no table or column attributes. price and dataTime are held as strings, so nothing here
    /// parses them as numbers or dates. The members are virtual and can be overridden.
    /// </summary>
    public class ProUserDefinedName
    {
        #region User-Defined Properties
        /// <summary>
        /// Desc:數據編號 Default: Nullable:False
        /// </summary>
        public virtual string quotaId { get; set; }
        /// <summary>
        /// Desc:數據名稱 Default: Nullable:False
        /// </summary>
        public virtual string quotaName { get; set; }
        /// <summary>
        /// Desc:最近值 Default: Nullable:False
        /// </summary>
        public virtual string price { get; set; }
        /// <summary>
        /// Desc:最近數據時間 Default: Nullable:False
        /// </summary>
        public virtual string dataTime { get; set; }
        /// <summary>
        /// Desc:序列 Default: Nullable:False
        /// </summary>
        public virtual int myIndex { get; set; }
        #endregion
    }
}
