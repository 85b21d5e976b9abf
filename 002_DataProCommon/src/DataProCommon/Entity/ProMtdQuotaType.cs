/*
 * Maps one quota classification record to and from JSON through Newtonsoft key names, with each
 * property only reading and writing its own backing field and no checks on the values. Instances
 * order themselves through CompareTo, first by listOrder and then by TypeName. A List of them,
 * such as the one proRespEntQuota holds, can therefore be put in that order with Sort().
 */
using System;
using Newtonsoft.Json;

namespace DataProCommon
{
    /// <summary>
    /// 指标分类
    /// </summary>
    public class ProMtdQuotaType:IComparable<ProMtdQuotaType>
    {
        private string _typeCode;
        private string _typeName;
        private string _typeNameEn;
        private string _parentCode;
        private int _typeLevel;
        private string _typeAll;
        private int _listOrder;
        private int _isQuota;
        private int _authLevel;
        private string _dataOrigin;

        [JsonProperty("type_code")]
        public virtual string TypeCode
        {
            get { return _typeCode; }
            set { _typeCode = value; }
        }

        [JsonProperty("type_name")]
        public virtual string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        [JsonProperty("type_name_en")]
        public virtual string TypeNameEn
        {
            get { return _typeNameEn; }
            set { _typeNameEn = value; }
        }

        [JsonProperty("parent_code")]
        public virtual string ParentCode
        {
            get { return _parentCode; }
            set { _parentCode = value; }
        }

        [JsonProperty("type_level")]
        public virtual int TypeLevel
        {
            get { return _typeLevel; }
            set { _typeLevel = value; }
        }

        [JsonProperty("type_all")]
        public virtual string TypeAll
        {
            get { return _typeAll; }
            set { _typeAll = value; }
        }

        [JsonProperty("list_order")]
        public virtual int listOrder
        {
            get { return _listOrder; }
            set { _listOrder = value; }
        }

        [JsonProperty("is_quota")]
        public virtual int isQuota
        {
            get { return _isQuota; }
            set { _isQuota = value; }
        }

        [JsonProperty("auth_level")]
        public virtual int authLevel
        {
            get { return _authLevel; }
            set { _authLevel = value; }
        }

        [JsonProperty("data_origin")]
        public virtual string dataOrigin
        {
            get { return _dataOrigin; }
            set { _dataOrigin = value; }
        }

      
        public int CompareTo(ProMtdQuotaType other)
        {
            // A null other counts as smaller, so in an ascending sort null entries come before
            // every real one.
            if (other == null)
            {
                return 1;
            }

            // Ascending listOrder decides first. For example, 2 against 5 gives a negative result,
            // so the entry with 2 goes first.
            int result = this.listOrder.CompareTo(other.listOrder);

            if (result == 0)
            {
                // Names break the tie only when listOrder is equal, using the culture-sensitive
                // string CompareTo. This instance's TypeName must then be non-null, since the
                // method is called on it, while a null other.TypeName makes this entry sort after
                // the other.
                return this.TypeName.CompareTo(other.TypeName);
            }
            else
            {
                return result;
            }

        }
    }
}
