using System;

namespace DataProCommon
{
    /// <summary>
    /// 完整的指标内容
    /// </summary>
    public class quotaContentForService
    {
        /// <summary>
        ///指标编号 指标编号
        /// </summary>
        public string quotaid { get; set; }
        /// <summary>
        ///日期 日期
        /// </summary>
        public string quotadate { get; set; }
        /// <summary>
        ///指标取值 指标取值
        /// </summary>
        public string quotaquantity { get; set; }
        /// <summary>
        ///备注 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        ///创建时间 创建时间
        /// </summary>
        public DateTime createTime { get; set; }
    }

}
