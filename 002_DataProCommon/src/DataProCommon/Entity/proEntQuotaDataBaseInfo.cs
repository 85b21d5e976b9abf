/*
 * Holds the basic facts about one quota as read from JSON: its id, its name, its data date range
 * and its permission state, each kept as a plain string with no parsing.
 */
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proEntQuotaDataBaseInfo
    {
        private string _quotaId;
        private string _quotaName;
        private string _startdate;
        private string _enddate;
        private string _permissionState;

        [JsonProperty("quota_id")] 
        public  virtual string quotaId
        {
            get { return _quotaId; }
            set { _quotaId = value; }
        }
        [JsonProperty("quota_name")]
        public virtual string quotaName
        {
            get { return _quotaName; }
            set { _quotaName = value; }
        }
        /// <summary>
        /// The JSON keys differ from the property names: data_start fills startdate and data_latest
        /// fills enddate, and both stay unparsed strings.
        /// </summary>
        [JsonProperty("data_start")]
        public virtual string startdate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }
        [JsonProperty("data_latest")]
        public virtual string enddate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }

        [JsonProperty("permission_state")]
        public virtual string permissionState
        {
            get { return _permissionState; }
            set { _permissionState = value; }
        }
    }
}
