/*
 * Wraps the group_info_list array of a JSON response as proMyGroupList entries. The list stays
 * null if that key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proMyGroupData
    {
        private List<proMyGroupList> proMyGroupLists;

        [JsonProperty("group_info_list")]
        public List<proMyGroupList> ProMyGroupLists
        {
            get { return proMyGroupLists; }
            set { proMyGroupLists = value; }
        }
    }
}
