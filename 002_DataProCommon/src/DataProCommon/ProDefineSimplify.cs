/*
 * A compact task-panel definition that is saved and read as JSON through Newtonsoft, with every
 * property mapped to a short key by JsonProperty. ProDefineSimplify carries settings shared by a
 * whole definition, such as titles, sort, language, time range and format, data source, and
 * row/column layout. It also holds a list of proDefineDetailSimplify entries, one per quota, each
 * with its type code, calculation kind, index, reference text and precision. Both classes only
 * store values and validate nothing.
 */
using Newtonsoft.Json;
using GalmeDor;
using System.Collections.Generic;

namespace DataProCommon
{
    public class ProDefineSimplify
    {
        /// <summary>
        /// quotaInfo and titles stay null when their keys are absent from the JSON, while an empty
        /// JSON array gives an empty list, so readers must handle both cases.
        /// </summary>
        private List<proDefineDetailSimplify> _quotaInfo;
        private List<titleInfoBa> _titles;
        private string _titleShow;
        private string _uniqueName;
        private string _dataVersion;
        private string _latestUpdate;
        private SortType _dataSort;
        private LangString _lang;
        private TimeCondType _timeType;
        private string _startDate;
        private string _endDate;
        private TimeFmtType _timeFormat;
        private string _srcTypeStr;
        private DataSrcType _srcType;
        private string _rowcol;
        //美化补全方式
        private int _splmntWay = -1;
        //无数据表述
        private int _nilSet = -1;
        //自定义表述
        private string _custContent = string.Empty;
        /// <summary>
        /// The short keys are the stored format. Renaming one makes existing saved JSON lose that
        /// value on read, because Newtonsoft skips unknown keys by default.
        /// </summary>
        [JsonProperty("qif")]
        public virtual List<proDefineDetailSimplify> quotaInfo
        {
            get { return this._quotaInfo; }
            set { this._quotaInfo = value; }
        }

        [JsonProperty("tit")]
        public virtual List<titleInfoBa> titles
        {
            get { return this._titles; }
            set { this._titles = value; }
        }

        [JsonProperty("stit")]
        public virtual string titleShow
        {
            get { return this._titleShow; }
            set { this._titleShow = value; }
        }

        [JsonProperty("unm")]
        public virtual string uniqueName
        {
            get { return this._uniqueName; }
            set { this._uniqueName = value; }
        }

        [JsonProperty("ver")]
        public virtual string dataVersion
        {
            get { return this._dataVersion; }
            set { this._dataVersion = value; }
        }

        [JsonProperty("lup")]
        public virtual string latestUpdate
        {
            get { return this._latestUpdate; }
            set { this._latestUpdate = value; }
        }

        /// <summary>
        /// With no converter on these properties, Newtonsoft writes enum values as numbers unless
        /// the enum type itself is configured otherwise. Reordering the members of SortType,
        /// TimeCondType or TimeFmtType could therefore change how saved definitions read back.
        /// </summary>
        [JsonProperty("sot")]
        public virtual SortType dataSort
        {
            get { return this._dataSort; }
            set { this._dataSort = value; }
        }

        [JsonProperty("lan")]
        public virtual LangString lang
        {
            get { return this._lang; }
            set { this._lang = value; }
        }

        [JsonProperty("tmt")]
        public virtual TimeCondType timeType
        {
            get { return this._timeType; }
            set { this._timeType = value; }
        }

        /// <summary>
        /// startDate and endDate are raw strings. Nothing here checks their format or that the
        /// start comes before the end.
        /// </summary>
        [JsonProperty("sdt")]
        public virtual string startDate
        {
            get { return this._startDate; }
            set { this._startDate = value; }
        }

        [JsonProperty("edt")]
        public virtual string endDate
        {
            get { return this._endDate; }
            set { this._endDate = value; }
        }

        [JsonProperty("tmf")]
        public virtual TimeFmtType timeFormat
        {
            get { return this._timeFormat; }
            set { this._timeFormat = value; }
        }
        /// <summary>
        /// 数据源
        /// </summary>
        [JsonProperty("typ")]
        public virtual string SrcTypeStr
        {
            // SrcTypeStr ("typ") and SrcType ("styp") are stored independently. Setting one does
            // not update the other, so callers must set both to keep them consistent.
            get { return this._srcTypeStr; }
            set { this._srcTypeStr = value; }
        }
        /// <summary>
        /// 数据源类型
        /// </summary>
        [JsonProperty("styp")]
        public virtual DataSrcType SrcType
        {
            get { return this._srcType; }
            set { this._srcType = value; }
        }
        /// <summary>
        /// 行列布局
        /// </summary>
        [JsonProperty("rc")]
        public virtual string rowcol
        {
            // rowcol is an unparsed string; its layout text is stored and serialized exactly as
            // given.
            get { return this._rowcol; }
            set { this._rowcol = value; }
        }
        /// <summary>
        /// 美化补全方式
        /// </summary>
        [JsonProperty("sw")]
        public virtual int splmntWay {
            get => _splmntWay; 
            set => _splmntWay = value; 
        }
        /// <summary>
        /// 无数据表述
        /// </summary>
        [JsonProperty("ns")]
        public virtual int nilSet {
            get => _nilSet;
            set => _nilSet = value; 
        }
        /// <summary>
        /// 自定义表述
        /// </summary>
        [JsonProperty("cc")]
        public virtual string custContent {
            get => _custContent; 
            set => _custContent = value; 
        }

    }
    /// <summary>
    /// 任务面板简化数据结构
    /// </summary>
    public class proDefineDetailSimplify
    {
        /// <summary>
        /// MyIndex and Precision are ints, so a missing "myi" or "pcs" key reads back as 0, which
        /// cannot be told apart from an explicit 0.
        /// </summary>
        private string _QuotaId;
        private string _TypeCode;
        private DataCalcType _DataType;
        private int _MyIndex;
        private string _ReferInfo;
        private int _Precision;
        [JsonProperty("qid")]
        public virtual string QuotaId
        {
            get { return this._QuotaId; }
            set { this._QuotaId = value; }
        }

        [JsonProperty("tyc")]
        public virtual string TypeCode
        {
            get { return this._TypeCode; }
            set { this._TypeCode = value; }
        }

        [JsonProperty("dtp")]
        public virtual DataCalcType DataType
        {
            get { return this._DataType; }
            set { this._DataType = value; }
        }

        /// <summary>
        /// MyIndex is a plain stored value; nothing keeps indexes unique or ordered within
        /// quotaInfo.
        /// </summary>
        [JsonProperty("myi")]
        public virtual int MyIndex
        {
            get { return this._MyIndex; }
            set { this._MyIndex = value; }
        }

        [JsonProperty("ref")]
        public virtual string ReferInfo
        {
            get { return this._ReferInfo; }
            set { this._ReferInfo = value; }
        }
        //计算之后保留的精度
        [JsonProperty("pcs")]
        public virtual int Precision
        {
            get { return this._Precision; }
            set { this._Precision = value; }
        }
    }
}
