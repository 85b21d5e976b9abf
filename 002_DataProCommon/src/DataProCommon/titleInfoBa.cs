/*
 * Carries a quota title's follow flag, id, name and follow order, the same fields as TitleInfo,
 * under the short JSON keys cks, tid, tnm and tod.
 */
using Newtonsoft.Json;

namespace DataProCommon
{
    public class titleInfoBa
    {
        /// <summary>
        /// 关注与否
        /// </summary>
        [JsonProperty("cks")]
        public virtual int  checkState { get; set; }
        /// <summary>
        /// 指标编号
        /// </summary>
        [JsonProperty("tid")]
        public virtual string  titleId { get; set; }
        /// <summary>
        /// 指标名称
        /// </summary>
        [JsonProperty("tnm")]
        public virtual string  titleName { get; set; }
        /// <summary>
        /// 指标被关注的顺序
        /// </summary>
        [JsonProperty("tod")]
        public virtual int showOrder { get; set; }
    }
}
