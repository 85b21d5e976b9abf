/*
 * Describes one column of a quota data table as read from JSON: its name, the column_show text, a
 * sort position, a unit and a value type, all stored exactly as given.
 */
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proEntQuotaDataHead
    {
        private string _columnName;
        private string _columnShow;
        private int _listOrder;
        private string _unit;
        private string _valueType;

        [JsonProperty("column_name")]
        public virtual string columnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        [JsonProperty("column_show")]
        public virtual string columnShow
        {
            get { return _columnShow; }
            set { _columnShow = value; }
        }

        /// <summary>
        /// listOrder is an int, so a list_order key absent from the JSON leaves it at 0, which
        /// cannot be told apart from an explicit 0.
        /// </summary>
        [JsonProperty("list_order")]
        public virtual int listOrder
        {
            get { return _listOrder; }
            set { _listOrder = value; }
        }

        [JsonProperty("unit")]
        public virtual string unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        [JsonProperty("value_type")]
        public virtual string valueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }
    }
}
