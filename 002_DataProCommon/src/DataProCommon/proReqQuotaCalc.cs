using Newtonsoft.Json;
using System.Collections.Generic;

namespace DataProCommon
{
    /// <summary>
    /// 지표 데이터 분석 작업을 위해서 데이터 모델 객체
    /// </summary>
    public class proReqQuotaCalc
    {
        /// <summary>
        /// 데이터 타입
        /// ReqDataType
        /// </summary>
        [JsonProperty("data_type")]
        public virtual int dataType { get; set; }

        /// <summary>
        /// 공식에 채워지는 변수 숫자
        /// </summary>
        [JsonProperty("quota_id")]
        public virtual string quotaId { get; set; }

        /// <summary>
        /// 지표이름
        /// </summary>
        [JsonProperty("quota_name")]
        public virtual string quotaName { get; set; }

        /// <summary>
        /// 지표단위
        /// </summary>
        [JsonProperty("unit")]
        public virtual string unit { get; set; }

        /// <summary>
        /// 지표 정밀도
        /// </summary>
        [JsonProperty("precision")]
        public virtual int precision { get; set; }

        /// <summary>
        /// 참조자료
        /// </summary>
        [JsonProperty("refer_info")]
        public virtual string referInfo { get; set; }

    }

    /// <summary>
    /// 퀘타 데이터를 계산하기위한 객체
    /// </summary>
    public class proReqQuotaWithIds
    {
        /// <summary>
        /// 타입, 비우면 폼식계산에 필요한 지표는 자동 추출됨
        /// </summary>
        public virtual string quotaIds { get; set; }

        /// <summary>
        /// 지표분석을 위한 지표 ID
        /// </summary>
        public virtual List<proReqQuotaCalc> quotaInfo { get; set; }
    }
}
