/*
 * Maps a quota query reply from JSON, pairing column heads under "field" with rows of string
 * cells.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DataProCommon
{
    public class proRespQuotaData
    {
        [JsonProperty("field")]
        public virtual List<ProQuotaDataHead> Heads { get; set; }
        [JsonProperty("content")]
        public virtual List<List<string>> Content { get; set; }
    }
}
