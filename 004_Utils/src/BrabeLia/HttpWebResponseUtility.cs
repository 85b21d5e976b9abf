/*
 * Sends a form-encoded POST or a query-string GET through Flurl with a 30-second timeout, blocks
 * the calling thread until the body arrives as a string, deserializes it with Json.NET into the
 * caller's type and passes it to the callback. A null or empty body skips the callback, so callers
 * get no signal in that case.
 */
using System;
using System.Collections.Generic;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;

namespace BrabeLia
{
    public class HttpWebResponseUtility
    {
        public static void PostHttpsReq<TResult>(
            string urlStr, IDictionary<string, string> parameter, Action<TResult> callback, bool isService=false, bool hasHeader = false)
        {
            var task = urlStr.WithTimeout(30).PostUrlEncodedAsync(parameter).ReceiveString();
            // The blocking wait rethrows any exception from the request here, so the callback
            // never runs for a failed call.
            task.GetAwaiter().GetResult();
            var resStr = task.Result;

            if (string.IsNullOrEmpty(resStr))
            {
                return;
            }
            callback(JsonConvert.DeserializeObject<TResult>(resStr));

           
        }

        public static void GetHttpsReq<TResult>(
            string urlStr, IDictionary<string, string> parameter, Action<TResult> callback, bool hasHeader = false)
        {
            var task = urlStr.SetQueryParams(parameter)
                .WithTimeout(30).GetAsync().ReceiveString();
            task.GetAwaiter().GetResult();

            var resStr = task.Result;
            if (!string.IsNullOrEmpty(resStr))
            {
                callback(JsonConvert.DeserializeObject<TResult>(resStr));
            }
        }

        public static void GetHttpsReqNew<TResult>(
            string urlStr, IDictionary<string, string> parameter, Action<TResult> callback, bool hasHeader = false)
        {
            // Forwards unchanged to GetHttpsReq.
            GetHttpsReq(urlStr, parameter, callback, hasHeader);
        }
    }
}
