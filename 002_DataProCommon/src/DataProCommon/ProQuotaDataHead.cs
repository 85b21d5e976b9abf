/*
 * Maps one indicator header record from snake_case JSON keys onto PascalCase properties through
 * Newtonsoft JsonProperty attributes. Each property only stores and returns its backing field. The
 * nullable members ListOrder, Precision and DataType stay null when their key is absent, so a
 * reader can tell a missing value from zero.
 */
using Newtonsoft.Json;
using System;

namespace DataProCommon {
        /// <summary>
        /// 封装指标信息
        /// </summary>
    public class ProQuotaDataHead {
        private string _quotaId;
        private string _quotaName;
        private string _unit;
        private string _frequency;
        private string _valueType;
        /// <summary>
        /// Not nullable, so a missing permission_state key leaves it at 0. A JSON null there cannot
        /// be converted to Int32 by Newtonsoft and makes deserialization fail.
        /// </summary>
        private int _permissionState;
        /// <summary>
        /// Tags arrive and are kept as one string; nothing here splits them.
        /// </summary>
        private string _tags;
        private string _dataStart;
        private string _dataLatest;
        private string _mark;
        private String _source;
        /// <summary>
        /// Null when list_order is absent or null, so code that sorts by it has to place nulls
        /// itself.
        /// </summary>
        private Int32? _listOrder;
        private String _country;
        private String _currency;
        private Int32? _precision;
        /// <summary>
        /// Backs DataType, which is read from the calc_type key rather than from a key named after
        /// the property.
        /// </summary>
        private Int32? _dataType;
        /// <summary>
        /// Filled from last_update; stays null when that key is absent.
        /// </summary>
        private String _lastUpdate;

        /// <summary>
        /// The strings in these attributes are the JSON keys. Renaming a C# property leaves the
        /// wire format unchanged, but changing a string here stops that key from being read or
        /// written.
        /// </summary>
        [JsonProperty("quota_id")]
        public virtual String QuotaId {
            get { return _quotaId; }
            set { _quotaId = value; }
        }

        [JsonProperty("quota_name")]
        public virtual String QuotaName {
            get { return _quotaName; }
            set { _quotaName = value; }
        }

        [JsonProperty("unit")]
        public virtual String Unit {
            get { return _unit; }
            set { _unit = value; }
        }

        [JsonProperty("frequency")]
        public virtual String Frequency {
            get { return _frequency; }
            set { _frequency = value; }
        }

        [JsonProperty("value_type")]
        public virtual String ValueType {
            get { return _valueType; }
            set { _valueType = value; }
        }

        [JsonProperty("permission_state")]
        public virtual Int32 PermissionState {
            get { return _permissionState; }
            set { _permissionState = value; }
        }

        [JsonProperty("tags")]
        public virtual String Tags {
            get { return _tags; }
            set { _tags = value; }
        }

        [JsonProperty("data_start")]
        public virtual String DataStart {
            get { return _dataStart; }
            set { _dataStart = value; }
        }

        [JsonProperty("data_latest")]
        public virtual String DataLatest {
            get { return _dataLatest; }
            set { _dataLatest = value; }
        }

        [JsonProperty("mark")]
        public virtual String Mark {
            get { return _mark; }
            set { _mark = value; }
        }

        [JsonProperty("source")]
        public virtual String Source {
            get { return _source; }
            set { _source = value; }
        }

        [JsonProperty("list_order")]
        public virtual Int32? ListOrder {
            get { return _listOrder; }
            set { _listOrder = value; }
        }

        [JsonProperty("country")]
        public virtual String Country {
            get { return _country; }
            set { _country = value; }
        }

        [JsonProperty("currency")]
        public virtual String Currency {
            get { return _currency; }
            set { _currency = value; }
        }

        [JsonProperty("precision")]
        public virtual Int32? Precision {
            get { return _precision; }
            set { _precision = value; }
        }

        /// <summary>
        /// 1 —— 原始数
        /// 2 —— 派算数
        /// </summary>
        [JsonProperty("calc_type")]
        public virtual Int32? DataType {
            get { return _dataType; }
            set { _dataType = value; }
        }

        /// <summary>
        /// v2接口专用
        /// </summary>
        [JsonProperty("last_update")]
        public virtual String LastUpdate {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
    }
}
