using Newtonsoft.Json;
using GalmeDor;
using System.Collections.Generic;

namespace DataProCommon
{
    /// <summary>
    /// 퀘타정보
    /// </summary>
    public class proQuotaInfo
    {
        /// <summary>
        /// 지표 ID
        /// </summary>
        [JsonProperty("quota_id")]
        public virtual string QuotaId { get; set; }

        /// <summary>
        /// 지표 이름
        /// </summary>
        [JsonProperty("quota_name")]
        public virtual string QuotaName { get; set; }

        /// <summary>
        /// 지표 이름(영문)
        /// </summary>
        [JsonProperty("quota_name_en")]
        public virtual string QuotaNameEn { get; set; }

        /// <summary>
        /// 약어(지표인덱스명)
        /// </summary>
        [JsonProperty("mark")]
        public virtual string Mark { get; set; }

        /// <summary>
        /// 약어(영문, 지표인덱스명)
        /// </summary>
        [JsonProperty("mark_en")]
        public virtual string MarkEn { get; set; }

        /// <summary>
        /// 단위
        /// </summary>
        [JsonProperty("unit")]
        public virtual string Unit { get; set; }

        /// <summary>
        /// 단위(영문)
        /// </summary>
        [JsonProperty("unit_en")]
        public virtual string UnitEn { get; set; }

        /// <summary>
        /// 출처
        /// </summary>
        [JsonProperty("source")]
        public virtual string Source { get; set; }

        /// <summary>
        /// 출처(영문)
        /// </summary>
        [JsonProperty("source_en")]
        public virtual string SourceEn { get; set; }

        /// <summary>
        /// 주기
        /// </summary>
        [JsonProperty("frequency")]
        public virtual string Frequency { get; set; }

        /// <summary>
        /// 주기(영문)
        /// </summary>
        [JsonProperty("frequency_en")]
        public virtual string FrequencyEn { get; set; }

        /// <summary>
        /// 지표분류
        /// </summary>
        [JsonProperty("type_all")]
        public virtual string TypeAllName { get; set; }

        /// <summary>
        /// 지표분류(영문)
        /// </summary>
        [JsonProperty("type_all_en")]
        public virtual string TypeAllNameEn { get; set; }

        /// <summary>
        /// 데이터 형태
        /// </summary>
        [JsonProperty("value_type")]
        public virtual string ValueType { get; set; }

        /// <summary>
        /// 시작 날짜
        /// </summary>
        [JsonProperty("data_start")]
        public virtual string DataStart { get; set; }

        /// <summary>
        /// 종료 날짜
        /// </summary>
        [JsonProperty("data_end")]
        public virtual string DataLatest { get; set; }

        /// <summary>
        /// 조회 권한: 0 - 회원지표(로그인후 조회가능), 1-유료지표, 2-공개지표
        /// </summary>
        [JsonProperty("has_auth")]
        public virtual int HasAuth { get; set; }

        /// <summary>
        /// Expiry of access as sent in "auth_finish", kept as a string, so no date parsing or range
        /// check happens here. An absent field leaves it null, not an empty string.
        /// </summary>
        [JsonProperty("auth_finish")]
        public virtual string AuthFinish { get; set; }

        /// <summary>
        /// 지표 목록 순서
        /// </summary>
        [JsonProperty("list_order")]
        public virtual int ListOrder { get; set; }

        /// <summary>
        /// 데이터 소수점 자리수
        /// </summary>
        [JsonProperty("precision")]
        public virtual int Precision { get; set; }

        /// <summary>
        /// 권한 설명
        /// </summary>
        [JsonProperty("auth_level")]
        public virtual int AuthLevel { get; set; }

        /// <summary>
        /// 지표Tag; ["태그1", "태그2", ...]
        /// </summary>
        [JsonProperty("tags")]
        public virtual string Tags { get; set; }

        /// <summary>
        /// 지표분류 code
        /// </summary>
        [JsonProperty("type_code")]
        public virtual string TypeCode { get; set; }

        /// <summary>
        /// 지표분류 all code
        /// </summary>
        [JsonProperty("type_all_code")]
        public virtual string TypeAllCode { get; set; }

        /// <summary>
        /// 참조자료구분: 0-기본코드자료, 1-자료뷰어, 2-외부자료참조
        /// </summary>
        [JsonProperty("refer_type")]
        public virtual int ReferType { get; set; }

        /// <summary>
        /// 참조자료 {달력 ID, 뷰ID} or 참조자료url
        /// </summary>
        [JsonProperty("refer_info")]
        public virtual string ReferInfo { get; set; }

        /// <summary>
        /// 지역
        /// </summary>
        [JsonProperty("area")]
        public virtual string Area { get; set; }

        /// <summary>
        /// 지역(영문)
        /// </summary>
        [JsonProperty("area_en")]
        public virtual string AreaEn { get; set; }

        /// <summary>
        /// 규격
        /// </summary>
        [JsonProperty("spec")]
        public virtual string Spec { get; set; }

        /// <summary>
        /// 규격(영문)
        /// </summary>
        [JsonProperty("spec_en")]
        public virtual string SpecEn { get; set; }

        /// <summary>
        /// 데이터 상태
        /// </summary>
        [JsonProperty("data_state")]
        public virtual string DataState { get; set; }

        /// <summary>
        /// 반환 상태
        /// </summary>
        [JsonProperty("resp_state")]
        public virtual string RespState { get; set; }

        /// <summary>
        /// 반환 상태 설명
        /// </summary>
        [JsonProperty("resp_desc")]
        public virtual string RespDesc { get; set; }
    }

    /// <summary>
    /// 아이템 추출 퀘타 정보 객체
    /// </summary>
    public class ProQuotaInfoShow
    {
        /// <summary>
        /// 선택 상태
        /// </summary>
        public virtual bool checkState { get; set; }

        /// <summary>
        /// 리스트에 나타나는 순서
        /// </summary>
        public virtual int orderValue { get; set; }

        /// <summary>
        /// 지표ID
        /// </summary>
        public virtual string QuotaId { get; set; }

        /// <summary>
        /// 지표명칭
        /// </summary>
        public virtual string QuotaName { get; set; }

        /// <summary>
        /// 약어
        /// </summary>
        public virtual string Mark { get; set; }

        /// <summary>
        /// 단위
        /// </summary>
        public virtual string Unit { get; set; }

        /// <summary>
        /// 출처
        /// </summary>
        public virtual string Source { get; set; }

        /// <summary>
        /// 주기
        /// </summary>
        public virtual string Frequency { get; set; }

        /// <summary>
        /// 지표분류
        /// </summary>
        public virtual string TypeAllName { get; set; }

        /// <summary>
        /// 데이터형태
        /// </summary>
        public virtual string ValueType { get; set; }

        /// <summary>
        /// 시작날짜
        /// </summary>
        public virtual string DataStart { get; set; }

        /// <summary>
        /// 종료날짜
        /// </summary>
        public virtual string DataLatest { get; set; }

        /// <summary>
        /// 조회권한: 0-회원지표, 1-유료지표, 2-공개지표
        /// </summary>
        public virtual int AuthLevel { get; set; }

        /// <summary>
        /// 활성화여부: 0-없음, 1-있음
        /// </summary>
        public virtual int HasAuth { get; set; }

        /// <summary>
        /// Counterpart of proQuotaInfo.AuthFinish, but this class carries no JsonProperty
        /// attributes, so Json.NET reads and writes it under the key "AuthFinish", not
        /// "auth_finish". Copy the value across by hand; the JSON of the two classes does not line
        /// up.
        /// </summary>
        public virtual string AuthFinish { get; set; }

        /// <summary>
        /// 지표 목록 순서
        /// </summary>
        public virtual int ListOrder { get; set; }

        /// <summary>
        /// 소수점 자리수
        /// </summary>
        public virtual int Precision { get; set; }

        /// <summary>
        /// 권한 설명
        /// </summary>
        public virtual string AuthDesc { get; set; }

        /// <summary>
        /// Like proQuotaInfo.Tags, the whole tag list sits in one string (for example ["태그1",
        /// "태그2"]). Callers must split or parse it themselves, and an empty or null value means the
        /// list was not given.
        /// </summary>
        public virtual string Tags { get; set; }

        /// <summary>
        /// 지표분류 코드
        /// </summary>
        public virtual string TypeCode { get; set; }

        /// <summary>
        /// 참조자료구분: 0-기본코드자료, 1-자료뷰어, 2-외부자료참조
        /// </summary>
        public virtual string referType { get; set; }

        /// <summary>
        /// 참조자료 {달력 ID, 뷰ID} or 참조자료url
        /// </summary>
        public virtual string ReferInfo { get; set; }

        /// <summary>
        /// 지표 데이터 유형: Daily/Monhtly/Quarterly/Yearly
        /// </summary>
        public virtual DataSrcType type { get; set; }
    }

    /// <summary>
    /// 지표 최신미리보기에 필요한 지표
    /// </summary>
    public class proQuotaLatest
    {
        /// <summary>
        /// 표시패턴 유형
        /// </summary>
        public virtual DataTypeMode latestType { get; set; }

        /// <summary>
        /// 선택된 그룹정보
        /// </summary>
        public virtual proMyGroupBase groupInfo { get; set; }

        /// <summary>
        /// 최신미리보기 필요한 지표들
        /// </summary>
        public virtual List<ProQuotaInfoShow> latestQuotaInfo { get; set; }
    }

    /// <summary>
    /// Groups two lists of the same element type, ProMtdQuotaType, so an entry's role comes only
    /// from which list holds it. Neither list has an initializer, so both are null until assigned.
    /// Check them before iterating.
    /// </summary>
    public class ProMtdDataType
    {
        /// <summary>
        /// 串接하는 지표종류
        /// </summary>
        public virtual List<ProMtdQuotaType> MtdDataItems { get; set; }

        /// <summary>
        /// 아이템처리하는 지표종류
        /// </summary>
        public virtual List<ProMtdQuotaType> MtdDataInfos { get; set; }
    }

    /// <summary>
    /// 지표 데이터 분석시 사용되는 지표메타정보
    /// </summary>
    public class proQuotaTypeAndInfo
    {
        /// <summary>
        /// 퀘타타입 - 계산식 bizRule
        /// </summary>
        public virtual List<ProRespQuotaType> QuotaTypes { get; set; }

        /// <summary>
        /// 지표정보 - 지표 DB 정보
        /// </summary>
        public virtual List<ProRespQuotaType> QuotaInfos { get; set; }

        /// <summary>
        /// 매타미정의 지표 정보
        /// </summary>
        public virtual List<ProRespQuotaType> QuotaUndefinedInfos { get; set; }
    }

}
