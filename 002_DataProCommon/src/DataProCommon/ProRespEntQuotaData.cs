using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProCommon
{
    /// <summary>
    /// 租户指标取值的返回包裹函数
    /// </summary>
    public class ProRespEntQuotaData
    {
        /// <summary>
        /// 指标名称
        /// </summary>
        [JsonProperty("field")]
        public virtual List<proEntQuotaDataHead> Heads { get; set; }
        /// <summary>
        /// 指标内容
        /// </summary>
        [JsonProperty("content")]
        public virtual List<List<string>> Content { get; set; }
        /// <summary>
        /// 指标查询条件
        /// </summary>
        [JsonProperty("base_info")]
        public virtual proEntQuotaDataBaseInfo BaseInfo { get; set; }
    }
}
