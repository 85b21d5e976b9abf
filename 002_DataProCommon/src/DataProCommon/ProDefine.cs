/*
 * Describes a data job as plain mutable objects. ProDefine holds the job-wide options, such as
 * sort order, export target, time condition and range, language, source type and row/column
 * setting. It owns a list of proDefineDetail entries for the indicators involved. Every property
 * is virtual and only reads or writes its backing field, so nothing validates the values or keeps
 * them consistent with each other. When a ProDefine goes through Newtonsoft.Json, the members
 * marked JsonIgnore stay out of the JSON. A round trip therefore brings back startPos, uniqueKey,
 * requestParam, splmntWay, nilSet and custContent at their initial values.
 */
using GalmeDor;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataProCommon {
    public class ProDefine {
		/// <summary>
		/// Starts null, as does _titles. A caller must assign a list before adding to it or
		/// enumerating it.
		/// </summary>
		private List<proDefineDetail> _quotaInfo;
		private List<TitleInfo> _titles;
		private String _uniqueName;
		private string _dataVersion;
		private string _latestUpdate;
		private SortType _dataSort;
		private ExportPosition _dataExportTo;
		private LangString _lang;
		private TimeCondType _timeType;
		/// <summary>
		/// Exposed as startDate, and _dataEnd as endDate. With no JsonProperty attribute,
		/// Newtonsoft writes these under the property names, not the field names.
		/// </summary>
		private string _dataStart;
		private string _dataEnd;
		private TimeFmtType _timeFormat;
		private DataSrcType _srcType;
		private String _rowcol;

        /// <summary>
        /// Both this and _nilSet start at -1, the value their comments mark as needing no handling.
        /// Their properties are JsonIgnore, so a ProDefine read from JSON is back at -1 here
        /// whatever was saved.
        /// </summary>
        private int _splmntWay = -1; //-1：不需要补充，0：单向补前，1：双向补全
		private int _nilSet = -1; //-1：不需要处理，0：保存过程中补需求空值，1：补需求空值
		/// <summary>
		/// Starts as an empty string rather than null, so callers can compare or concatenate it
		/// without a null check. It is also skipped by JSON, so it is empty again after
		/// deserialization.
		/// </summary>
		private string _custContent = string.Empty;
        private DataRange _startPos;
        /// <summary>
        /// Null until assigned; HasValue tells whether a key has been set.
        /// </summary>
        private Nullable<Guid> _uniqueKey;

        public virtual List<proDefineDetail> quotaInfo {
            get { return _quotaInfo; }
            set { this._quotaInfo = value; }                
        }

		public virtual List<TitleInfo> titles {
			get { return _titles; }
			set { _titles = value; }
		}

		public virtual string uniqueName {
			get { return _uniqueName; }
			set { _uniqueName = value; }
		}

		public virtual string dataVersion {
			get { return _dataVersion; }
			set { _dataVersion = value; }
		}

		public virtual string latestUpdate {
			get { return _latestUpdate; }
			set { _latestUpdate = value; }
		}

		public virtual SortType dataSort {
			get { return _dataSort; }
			set { _dataSort = value; }
		}

		public virtual ExportPosition dataExportTo {
			get { return _dataExportTo; }
			set { _dataExportTo = value; }
		}

		public virtual LangString lang {
			get { return _lang; }
			set { _lang = value; }
		}

		public virtual TimeCondType timeType {
			get { return _timeType; }
			set { _timeType = value; }
		}

		public virtual string startDate {
			get { return _dataStart; }
			set { _dataStart = value; }
		}

		public virtual string endDate {
			get { return _dataEnd; }
			set { _dataEnd = value; }
		}

		public virtual TimeFmtType timeFormat {
			get { return _timeFormat; }
			set { _timeFormat = value; }
		}

		public virtual DataSrcType SrcType {
			get { return _srcType; }
			set { _srcType = value; }
		}

		public virtual string rowcol {
			get { return _rowcol; }
			set { _rowcol = value; }
		}

        /// <summary>
        /// Skipped by JSON, so after deserialization it is left at its default and must be set
        /// again in code.
        /// </summary>
        [JsonIgnore]
        public virtual DataRange startPos {
            get { return _startPos; }
            set { _startPos = value; }
        }

        [JsonIgnore]
        public virtual Nullable<Guid> uniqueKey {
            get { return _uniqueKey; }
            set { _uniqueKey = value; }
        }

        /// <summary>
        /// Auto-property with no initial value, so it is null until assigned. It is also kept out
        /// of JSON.
        /// </summary>
        [JsonIgnore]
        public virtual List<proReqQuotaIdMore> requestParam {
            get; 
            set; 
        }

        [JsonIgnore]
        public virtual int splmntWay {
            get { return _splmntWay; }
            set { _splmntWay = value; }
        }

        [JsonIgnore]
        public virtual int nilSet {
            get { return _nilSet; }
            set { _nilSet = value; }
        }

        [JsonIgnore]
        public virtual string custContent {
            get { return _custContent; }
            set { this._custContent = value; }
        }
	}

	/// <summary>
	/// Entry type for ProDefine.quotaInfo. Unlike ProDefine it has no JsonIgnore members, so every
	/// property below round-trips through JSON under its own property name.
	/// </summary>
	public class proDefineDetail {
		private String _quotaId;
		private String _quotaName;
		private String _unit;
		private String _source;
		private String _frequency;
		private String _valueType;
		private String _dataStart;
		private String _dataLatest;
		/// <summary>
		/// Stays 0 when never set.
		/// </summary>
		private Int32 _precision;
        private String _TypeCode;
        /// <summary>
        /// Backs the property referInfo, and _refType backs ReferType. JSON uses those property
        /// names, not these field names.
        /// </summary>
        private string _refInfo;
        private DataCalcType _refType;
        private string _latestData;
        private int _myIndex;
        /// <summary>
        /// Starts false, so an entry is unselected until a caller sets it.
        /// </summary>
        private bool _checkState = false;

        public virtual String quotaId {
            get { return _quotaId; }
            set { this._quotaId = value; }
        }

        /// <summary>
        /// 指标名称 非 Unicode 编码
        /// </summary>
        public virtual String quotaName {
            get { return _quotaName; }
            set { _quotaName = value; }
        }

        public virtual String unit {
            get { return _unit; }
            set { _unit = value; }
        }

        public virtual String source {
            get { return _source; }
            set { _source = value; }
        }

        public virtual String frequency {
            get { return _frequency; }
            set { _frequency = value; }
        }

        public virtual String valueType {
            get { return _valueType; }
            set { _valueType = value; }
        }

        /// <summary>
        /// 采集起始时间
        /// </summary>
        public virtual String dataStart {
            get { return _dataStart; }
            set { _dataStart = value; }
        }

        /// <summary>
        /// 最近更新时间
        /// </summary>
        public virtual String dataLatest {
            get { return _dataLatest; }
            set { _dataLatest = value; }
        }

        /// <summary>
        /// 小数位数
        /// </summary>
        public virtual Int32 precision {
            get { return _precision; }
            set { _precision = value; }
        }

        /// <summary>
        /// 1 —— 原始数
        /// 2 —— 派算数
        /// </summary>
        public virtual string TypeCode {
            get { return _TypeCode; }
            set { _TypeCode = value; }
        }

        /// <summary>
        /// 加工公式计算方法
        /// </summary>
        public virtual string referInfo {
            get { return _refInfo; }
            set { _refInfo = value; }
        }

        /// <summary>
        /// 公式计算类型
        /// </summary>
        public virtual DataCalcType ReferType {
            get { return _refType; }
            set { _refType = value; }
        }

        /// <summary>
        /// 指标名一样，可能取数时候勾选的数据有变化，作为一个属性值记录下来
        /// </summary>
        public virtual string latestData {
            get { return _latestData; }
            set { _latestData = value; }
        }

        /// <summary>
        /// 当该指标的序列号变化时候，标记该指标需要刷新
        /// </summary>
        public virtual int myIndex {
            get { return _myIndex; }
            set { _myIndex = value; }
        }

        /// <summary>
        /// 选定标记，以便作为刷新条件
        /// </summary>
        public virtual bool checkState {
            get { return _checkState; }
            set { _checkState = value; }
        }
    }
}
