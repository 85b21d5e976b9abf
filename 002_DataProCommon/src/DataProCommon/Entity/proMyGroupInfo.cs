/*
 * Holds one quota's full description as read from JSON: names, notes, units, source and type path
 * in two languages, the data date range, status and permission numbers, reference details, and
 * area and spec text. Every property only reads and writes its own backing field, so values arrive
 * exactly as the JSON gives them, with no parsing of dates, codes or flags. The JSON keys do not
 * follow a single pattern, so each attribute has to be checked rather than the key inferred from
 * the property name.
 */
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proMyGroupInfo
    {
        private string _quotaid;
        private string _quotaName;
        private string _enQuotaName;
        private string _mark;
        private string _enMark;
        private string _unit;
        private string _enUnit;
        private string _valueType;
        private string _source;
        private string _enSource;
        /// <summary>
        /// The int fields (listOrder, status, disabled, precision, authLevel, hasAuth, referType,
        /// resState) stay 0 when their key is absent, so a missing value looks the same as an
        /// explicit 0. A JSON value that Newtonsoft cannot convert to an integer makes
        /// deserialization throw.
        /// </summary>
        private int _listOrder;
        private string _dataStart;
        private string _dataEnd;
        private int _status;
        private int _disabled;
        private int _precision;
        private int _authLevel;
        private string _authFinish;
        private int _hasAuth;
        private string _frequency;
        private string _enFrequency;
        private string _typeCode;
        private string _typeAllCode;
        private string _typeAll;
        private string _enTypeAll;
        private string _tags;
        private string _option;
        private int _referType;
        private string _referInfo;
        private int _resState;
        private string _area;
        private string _areaEn;
        private string _spec;
        private string _specEn;
        private string _dataState;


        [JsonProperty("quota_id")]
        public string QuotaId
        {
            get { return _quotaid; }
            set { _quotaid = value; }
        }
        [JsonProperty("quota_name")]
        public string QuotaName
        {
            get { return _quotaName; }
            set { _quotaName = value; }
        }
        [JsonProperty("quota_name_en")]
        public string EnQuotaName
        {
            get { return _enQuotaName; }
            set { _enQuotaName = value; }
        }
        [JsonProperty("mark")]
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
        [JsonProperty("mark_en")]
        public string EnMark
        {
            get { return _enMark; }
            set { _enMark = value; }
        }

        [JsonProperty("unit")]
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// The English variants of unit and frequency use an en_ prefix (en_unit, en_frequency),
        /// while the other English fields use an _en suffix, such as quota_name_en or mark_en, so
        /// the keys cannot be derived from one rule.
        /// </summary>
        [JsonProperty("en_unit")]
        public string EnUnit
        {
            get { return _enUnit; }
            set { _enUnit = value; }
        }

        [JsonProperty("value_type")]
        public string ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        [JsonProperty("source")]
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        [JsonProperty("source_en")]
        public string EnSource
        {
            get { return _enSource; }
            set { _enSource = value; }
        }

        [JsonProperty("list_order")]
        public int ListOrder
        {
            get { return _listOrder; }
            set { _listOrder = value; }
        }
        [JsonProperty("data_start")]
        public string DataStart
        {
            get { return _dataStart; }
            set { _dataStart = value; }
        }

        /// <summary>
        /// DataStart and DataEnd are kept as strings and never parsed here. The end comes from
        /// data_end, whereas proEntQuotaDataBaseInfo reads its end date from data_latest.
        /// </summary>
        [JsonProperty("data_end")]
        public string DataEnd
        {
            get { return _dataEnd; }
            set { _dataEnd = value; }
        }

        /// <summary>
        /// Status, Disabled, HasAuth and ResState are separate ints with no checks among them, so
        /// nothing here keeps them consistent with one another or with the string DataState.
        /// </summary>
        [JsonProperty("status")]
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [JsonProperty("disabled")]
        public int Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        [JsonProperty("precision")]
        public int Precision
        {
            get { return _precision; }
            set { _precision = value; }
        }

        [JsonProperty("auth_level")]
        public int AuthLevel
        {
            get { return _authLevel; }
            set { _authLevel = value; }
        }

        /// <summary>
        /// AuthFinish is a string while AuthLevel and HasAuth are ints; all three are stored
        /// independently as received.
        /// </summary>
        [JsonProperty("auth_finish")]
        public string AuthFinish
        {
            get { return _authFinish; }
            set { _authFinish = value; }
        }

        [JsonProperty("has_auth")]
        public int HasAuth
        {
            get { return _hasAuth; }
            set { _hasAuth = value; }
        }

        [JsonProperty("frequency")]
        public string Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        [JsonProperty("en_frequency")]
        public string EnFrequency
        {
            get { return _enFrequency; }
            set { _enFrequency = value; }
        }

        [JsonProperty("type_code")]
        public string TypeCode 
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }

        [JsonProperty("type_all_code")]
        public string TypeAllCode
        {
            get { return _typeAllCode; }
            set { _typeAllCode = value; }
        }

        /// <summary>
        /// AllType binds to the key typeall, written with no underscore, while its neighbours use
        /// type_all_code and type_all_en. The attribute must match the incoming JSON key,
        /// underscores included, for the value to be filled.
        /// </summary>
        [JsonProperty("typeall")]
        public string AllType
        {
            get { return _typeAll; }
            set { _typeAll = value; }
        }

        [JsonProperty("type_all_en")]
        public string EnTypeAll
        {
            get { return _enTypeAll; }
            set { _enTypeAll = value; }
        }

        [JsonProperty("tags")]
        public string Tags
        {
            get { return _tags; }
            set { _tags = value; }
        }

        /// <summary>
        /// Option is filled from option_str and holds that string unparsed.
        /// </summary>
        [JsonProperty("option_str")]
        public string Option
        {
            get { return _option; }
            set { _option = value; }
        }

        [JsonProperty("refer_type")]
        public int ReferType
        {
            get { return _referType; }
            set { _referType = value; }
        }

        [JsonProperty("refer_info")]
        public string ReferInfo
        {
            get { return _referInfo; }
            set { _referInfo = value; }
        }

        [JsonProperty("res_state")]
        public int ResState
        {
            get { return _resState; }
            set { _resState = value; }
        }

        /// <summary>
        /// Only the last five properties, Area through DataState, are virtual, so only those can be
        /// overridden in a subclass.
        /// </summary>
        [JsonProperty("area")]
        public virtual string Area
        {
            get { return _area; }
            set { _area = value; }
        }

        [JsonProperty("area_en")]
        public virtual string AreaEn
        {
            get { return _areaEn; }
            set { _areaEn = value; }
        }

        [JsonProperty("spec")]
        public virtual string Spec
        {
            get { return _spec; }
            set { _spec = value; }
        }

        [JsonProperty("spec_en")]
        public virtual string SpecEn
        {
            get { return _specEn; }
            set { _specEn = value; }
        }

        [JsonProperty("data_state")]
        public virtual string DataState
        {
            get { return _dataState; }
            set { _dataState = value; }
        }
    }
}
