/*
 * Describes one group entry as read from JSON: its ids, names in two languages, parent code, user
 * id, language, order, permission level, status and the final_g value. Its group_id and g_name
 * keys match proMyGroupBase, and proMyGroupData holds a list of these entries under
 * group_info_list.
 */
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proMyGroupList
    {
        private string _groupId;
        private string _gName;
        private string _enGName;
        private string _parentCode;
        private string _userId;
        private string _lang;
        private int _listOrder;
        private int _authLevel;
        private int _status;
        private string _finalGroup;


        [JsonProperty("group_id")]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }

        [JsonProperty("g_name")]
        public string gName
        {
            get { return _gName; }
            set { _gName = value; }
        }

        [JsonProperty("g_name_en")]
        public string enGName
        {
            get { return _enGName; }
            set { _enGName = value; }
        }

        /// <summary>
        /// parentCode is held as a plain string, and nothing in this type resolves it to another
        /// group.
        /// </summary>
        [JsonProperty("parent_code")]
        public string parentCode
        {
            get { return _parentCode; }
            set { _parentCode = value; }
        }

        [JsonProperty("user_id")]
        public string userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        [JsonProperty("lang")]
        public string Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }

        /// <summary>
        /// The int fields listOrder, authLevel and Status stay 0 when their keys are missing, the
        /// same as an explicit 0.
        /// </summary>
        [JsonProperty("list_order")]
        public int listOrder
        {
            get { return _listOrder; }
            set { _listOrder = value; }
        }

        [JsonProperty("auth_level")]
        public int authLevel
        {
            get { return _authLevel; }
            set { _authLevel = value; }
        }

        [JsonProperty("status")]
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// finalGroup keeps final_g as a string rather than a bool or an int, so any test on it
        /// compares text.
        /// </summary>
        [JsonProperty("final_g")]
        public string finalGroup
        {
            get { return _finalGroup; }
            set { _finalGroup = value; }
        }


    }
}
