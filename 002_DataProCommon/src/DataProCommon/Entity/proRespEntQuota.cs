/*
 * Wraps the my_quota_list array as ProMtdQuotaType items, which List.Sort orders by listOrder and
 * then by TypeName.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proRespEntQuota
    {
        private List<ProMtdQuotaType> _myQuotaList;

        [JsonProperty("my_quota_list")]
        public virtual List<ProMtdQuotaType> myQuotaList { get { return _myQuotaList; } set { _myQuotaList = value; } }
    }

}
