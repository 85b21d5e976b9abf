using GalmeDor;
using System.Collections.Generic;

namespace DataProCommon
{
    /// <summary>
    /// 퀘타 데이터 로딩 네트워크 데이터 모델
    /// </summary>
    public class proReqExportQuotaData
    {
        /// <summary>
        /// 로딩할 퀘타그룹, 퀘타아이디들
        /// </summary>
        public virtual string quotaIds { get; set; }

        /// <summary>
        /// 퀘타 정보
        /// </summary>
        public virtual List<proReqQuotaIdMore> quotaMores { get; set; }

        /// <summary>
        /// 시작날짜: "임의 연도" -> 자료 최초 날짜, 요일과 연도 지표는 모두 자료 최초날짜 검색
        /// </summary>
        public virtual string startDt { get; set; }

        /// <summary>
        /// 종료날짜 "임의 연도" -> 자료 최신 날짜, 요일과 연도 지표는 모두 자료 최초날짜 검색
        /// </summary>
        public virtual string endDt { get; set; }

        /// <summary>
        /// 자료 정렬화
        /// </summary>
        public virtual SortType dataSort { get; set; }

        /// <summary>
        /// 데이터 내부로 불러오는지, 외부로 불러오는지
        /// </summary>
        public virtual ExportPosition dataExportTo { get; set; }

        /// <summary>
        /// 언어
        /// </summary>
        public virtual LangString lang { get; set; }

        /// <summary>
        /// 기간 타입
        /// </summary>
        public virtual TimeCondType timeType { get; set; }

        /// <summary>
        /// 시간포멧
        /// </summary>
        public virtual TimeFmtType timeFmt { get; set; }

        /// <summary>
        /// 자료종류
        /// </summary>
        public virtual DataSrcType srcType { get; set; }

        /// <summary>
        /// 지표 보간방법
        /// </summary>
        public virtual int splmntWay { get; set; } = -1;

        /// <summary>
        /// NilSet 방법
        /// 1: NilSet 선명하게, 2: NilSet 1개월만 예측
        /// </summary>
        public virtual int nilSet { get; set; } = -1;

        /// <summary>
        /// 사용자 지정 에러 멧시지 내용
        /// </summary>
        public virtual string custContent { get; set; } = string.Empty;
    }
}
