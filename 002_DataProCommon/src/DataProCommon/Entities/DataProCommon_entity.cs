/*
 * Plain data holders for JSON payloads: Newtonsoft reads and writes each property under its
 * snake_case JsonProperty name, and the private fields behind the properties carry no logic.
 */
using Newtonsoft.Json;

namespace DataProCommon.Entities {
    public class ProSMS {
        private int countDown;

        [JsonProperty("count_down")]
        public int CountDown {
            get => countDown;
            set => countDown = value;
        }
    }

    public class ProCaptcha {
        private int countDown;
        private bool needImageCode;
        private string captcha;

        [JsonProperty("count_down")]
        public int CountDown {
            get => countDown;
            set => countDown = value;
        }

        /// <summary>
        /// Deserializing JSON that lacks need_image_code leaves this property at false, its
        /// default.
        /// </summary>
        [JsonProperty("need_image_code")]
        public bool NeedImageCode {
            get => needImageCode;
            set => needImageCode = value;
        }

        [JsonProperty("captcha")]
        public string Captcha {
            get => captcha;
            set => captcha = value;
        }
    }
}
