/*
 * Carries only a group's id and name from JSON. It reads the same group_id and g_name keys as
 * proMyGroupList, so the same JSON can fill either type.
 */
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proMyGroupBase
    {
        private string _groupId;
        private string _groupName;

        [JsonProperty("group_id")]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        [JsonProperty("g_name")]
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
    }
}
