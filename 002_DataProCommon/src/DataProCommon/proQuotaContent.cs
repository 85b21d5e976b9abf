/*
 * Maps one indicator value record from snake_case JSON keys, keeping quantity and date as raw
 * strings.
 */
using Newtonsoft.Json;

namespace DataProCommon {

	public class proQuotaContent {
		[JsonProperty("quota_id")]
		public string quotaId { get; set; }

		[JsonProperty("quota_quantity")]
		public string quotaQuantity { get; set; }

		[JsonProperty("quota_date")]
		public string quotaDate { get; set; }

		[JsonProperty("quota_comment")]
		public string quotaComment { get; set; }
	}
}
