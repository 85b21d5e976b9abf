/*
 * Wraps HttpClient for blocking REST calls that exchange JSON. Each method creates its own client,
 * builds a URL from the instance host or the shared static JavaHost, waits on the task's Result,
 * deserializes the body with Json.NET and passes it to a callback instead of returning it. The
 * static JavaUri list and JavaHost are shared by every instance; GetFile and the stream-based Post
 * send any API listed in JavaUri to JavaHost for that one call. Failure handling differs by
 * method: the file downloads report through an ActionResult callback, some Post overloads throw,
 * and others stay silent. The JSON Post methods may also show a dialog, then restart or end the
 * process.
 */
namespace BrabeLia
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Windows.Forms;
    using Newtonsoft.Json;

    public class WebApiClient
    {
        /// <summary>
        /// API strings are matched with ==, so "/x" and "x" are different entries; fill it before
        /// the calls that consult it.
        /// </summary>
        public static List<string> JavaUri = new List<string>();
        private static string _javaHost;
        private string _host;
        /// <summary>
        /// When null or empty, requests go out without an Authorization header.
        /// </summary>
        private string _token;

        /// <summary>
        /// Shared by all instances. Post4Java calls TrimEnd on it, so it must be set before that
        /// method runs, or a NullReferenceException follows.
        /// </summary>
        public static string JavaHost
        {
            get
            {
                return _javaHost;
            }
            set
            {
                _javaHost = value;
            }
        }

        public WebApiClient(string host)
        {
            this._host = host;
        }

        public WebApiClient(string host, string token)
        {
            this._host = host;
            this._token = token;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <typeparam name="TResult">调用结果类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="callback">回调操作</param>
        public void Get<TResult>(string api, Action<TResult> callback)
        {
            // The status code is not inspected, so the body of an error response is handed to the
            // deserializer as it is.
            using (var httpClient = CreateHttpClient())
            {
                var response = httpClient.GetAsync(ApiUri(api)).Result;
                callback(JsonConvert.DeserializeObject<TResult>(response.Content.ReadAsStringAsync().Result));
            }
        }

        public void Get<TResult>(string api, Guid id, Action<TResult> callback)
        {
            using (var httpClient = CreateHttpClient())
            {
                var response = httpClient.GetAsync(ApiUri(api) + id).Result;
                callback(JsonConvert.DeserializeObject<TResult>(response.Content.ReadAsStringAsync().Result));
            }
        }

        public void GetFile<TResult>(string fileName, string api, Guid id, Action<ActionResult<TResult>> callback)
        {
            try
            {
                using (var httpClient = CreateHttpClient())
                {
                    string host = this._host;
                    // Routing to JavaHost applies only to this call; the instance host is left
                    // unchanged.
                    if (JavaUri.Any(a => a == api))
                    {
                        host = JavaHost;//仅本次调用
                    }
                    string url = this.ApiUri(api, host);
                    // The download segment and the id are appended after the normalized API path
                    // without any slash being added, so the API and the segment must carry their
                    // own separators.
                    url = url + frmAttachments.ApiGetAttactDownload + id;
                    var response = httpClient.GetAsync(url).Result;
                    if (response == null)
                        throw new Exception(frmAttachments.ApiError);

                    if (response.IsSuccessStatusCode)
                    {
                        var resultStream = response.Content.ReadAsStreamAsync().Result;
                        // Any existing file at the target path is removed before a new one is
                        // created for the downloaded bytes.
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                        var tofile = File.Create(fileName);
                        // The using block disposes the file stream once the copy finishes; the
                        // Close and Dispose calls after it act on objects already released or
                        // released once more.
                        using (tofile) resultStream.CopyTo(tofile);
                        tofile.Close();
                        resultStream.Close();
                        tofile.Dispose();
                        resultStream.Dispose();
                        // The result carries only Success and Message; no data is set on it.
                        callback(new ActionResult<TResult>() { Success = true, Message = frmAttachments.ApiSuccess });
                    }
                    else
                    {
                        callback(new ActionResult<TResult>() { Success = false, Message = frmConfigureCommInfo.DownAttachmentFail });
                    }
                }
            }
            catch (Exception ex)
            {
                callback(new ActionResult<TResult>() { Success = false, Message = ex.Message });
            }
        }

        /// <summary>
        /// FullFileName is the local destination, and fileName is appended unencoded to the URL.
        /// Unlike GetFile, this method always uses the instance host and never consults JavaUri.
        /// </summary>
        public void GetTemplateFile<TResult>(string FullFileName, string api, string fileName, Action<ActionResult<TResult>> callback)
        {
            try
            {
                using (var httpClient = CreateHttpClient())
                {
                    string url = this.ApiUri(api);
                    url = url + frmConfigureCommInfo.CommUrl + fileName;
                    var response = httpClient.GetAsync(url).Result;
                    if (response == null)
                        throw new Exception(frmAttachments.ApiError);

                    if (response.IsSuccessStatusCode)
                    {
                        var resultStream = response.Content.ReadAsStreamAsync().Result;
                        if (File.Exists(FullFileName))
                        {
                            File.Delete(FullFileName);
                        }
                        var tofile = File.Create(FullFileName);
                        using (tofile) resultStream.CopyTo(tofile);
                        tofile.Close();
                        resultStream.Close();
                        tofile.Dispose();
                        resultStream.Dispose();
                        callback(new ActionResult<TResult>() { Success = true, Message = frmAttachments.ApiSuccess });
                    }
                    else
                    {
                        callback(new ActionResult<TResult>() { Success = false, Message = frmConfigureCommInfo.DownAttachmentFail });
                    }
                }
            }
            catch (Exception ex)
            {
                callback(new ActionResult<TResult>() { Success = false, Message = ex.Message });
            }
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <typeparam name="TResult">调用结果类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="parameters">参数</param>
        /// <param name="callback">回调操作</param>
        public void Post<TResult>(string api, Dictionary<string, string> parameters, Stream content, Action<TResult> callback)
        {
            // A null stream is rejected before any request is made.
            if (content == null) throw new Exception("");

            using (var httpClient = CreateHttpClient())
            {
                string host = this._host;
                if (JavaUri.Any(a => a == api))
                {
                    host = JavaHost;//仅本次调用
                }
                // Builds the query string from the dictionary. Only the values are URL-encoded,
                // and the trailing "&" is removed afterwards. For example, {a:"1 2", b:"x"} gives
                // "?a=1+2&b=x".
                var sb = new StringBuilder();
                sb.Append(this.ApiUri(api, host));
                if (parameters != null && parameters.Count > 0)
                {
                    sb.Append("?");
                    foreach (var parameter in parameters)
                    {
                        sb.Append(parameter.Key);
                        sb.Append("=");
                        sb.Append(WebUtility.UrlEncode(parameter.Value));
                        sb.Append("&");
                    }
                    sb.Remove(sb.Length - 1, 1);
                }
                // The caller's stream is sent as the raw request body, with no content type set
                // here.
                var fileContent = new StreamContent(content);

                var response = httpClient.PostAsync(sb.ToString(), fileContent).Result;
                if (response == null)
                    throw new Exception(frmAttachments.ApiError);
                // A non-success status ends the call quietly: the callback is not invoked and
                // nothing is thrown.
                if (response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    if (responseContent != null)
                        callback(JsonConvert.DeserializeObject<TResult>(responseContent));


                }
            }
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <typeparam name="TResult">调用结果类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="parameters">参数</param>
        /// <param name="callback">回调操作</param>
        public void Post<TResult>(string api, Dictionary<string, string> parameters, Action<TResult> callback)
        {
            using (var httpClient = CreateHttpClient())
            {
                var sb = new StringBuilder();
                sb.Append(this.ApiUri(api));

                if (parameters != null && parameters.Count > 0)
                {
                    sb.Append("?");
                    foreach (var parameter in parameters)
                    {
                        sb.Append(parameter.Key);
                        sb.Append("=");
                        sb.Append(WebUtility.UrlEncode(parameter.Value));
                        sb.Append("&");
                    }
                    sb.Remove(sb.Length - 1, 1);
                }

                // The request has no body; all data travels in the query string. As with the
                // stream overload, a failed status neither calls back nor throws.
                var response = httpClient.PostAsync(sb.ToString(), null).Result;
                if (response == null)
                    throw new Exception(frmAttachments.ApiError);

                if (response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    if (responseContent != null)
                        callback(JsonConvert.DeserializeObject<TResult>(responseContent));
                }
            }
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <typeparam name="TResult">调用结果类型</typeparam>
        /// <typeparam name="TParameters">参数类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="parameters">参数</param>
        /// <param name="data">数据</param>
        /// <param name="callback">回调操作</param>
        public void Post<TResult, TParameters>(string api, Dictionary<string, string> parameters, TParameters data, Action<TResult> callback)
        {
            using (var httpClient = CreateHttpClient())
            {
                var sb = new StringBuilder();
                sb.Append(this.ApiUri(api));

                if (parameters != null && parameters.Count > 0)
                {
                    sb.Append("?");
                    foreach (var parameter in parameters)
                    {
                        sb.Append(parameter.Key);
                        sb.Append("=");
                        sb.Append(WebUtility.UrlEncode(parameter.Value));
                        sb.Append("&");
                    }
                    sb.Remove(sb.Length - 1, 1);
                }

                // The data is serialized as the JSON request body, while parameters go in the
                // query string.
                var response = httpClient.PostAsJsonAsync(sb.ToString(), data).Result;
                if (response == null)
                    throw new Exception(frmAttachments.ApiError);

                if (response.IsSuccessStatusCode)
                {
                    var responseContent = response.Content.ReadAsStringAsync().Result;
                    if (responseContent != null)
                        callback(JsonConvert.DeserializeObject<TResult>(responseContent));
                }
                else
                {
                    // Unlike the two overloads above, a failed status here raises an exception
                    // carrying the reason phrase.
                    throw new Exception(response.ReasonPhrase);
                }
            }
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <typeparam name="TResult">调用结果类型</typeparam>
        /// <typeparam name="TParameters">参数类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="data">数据</param>
        /// <param name="callback">回调操作</param>
        public void Post<TResult, TParameters>(string api, TParameters data, Action<TResult> callback)
        {
            try
            {
                using (var httpClient = CreateHttpClient())
                {
                    // The URL comes from the instance host through ApiUri; JavaUri is not
                    // consulted here.
                    var response = httpClient.PostAsJsonAsync(this.ApiUri(api), data).Result;
                    if (response == null)
                        throw new Exception(frmAttachments.ApiError);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = response.Content.ReadAsStringAsync().Result;
                        if (responseContent != null)
                        {
                            TResult result = JsonConvert.DeserializeObject<TResult>(responseContent);//Json转换
                            // This is a plain substring test on the raw text, so the word
                            // appearing anywhere, even inside a value, triggers the second parse
                            // as ActionResult. Its Success flag and Status then decide the path.
                            if (responseContent.Contains("Success"))//包含判断是否成功，不成功跳出提示
                            {
                                ActionResult actionResult = JsonConvert.DeserializeObject<ActionResult>(responseContent);
                                if (!actionResult.Success)//如果标志为不成功
                                {
                                    switch (actionResult.Status)
                                    {
                                        // A status of "X-APP-Cookie-Fail" hands the request to the
                                        // private four-argument overload with type "Token".
                                        case "X-APP-Cookie-Fail"://Token返回过期
                                            Post<TResult, TParameters>(api, data, callback, "Token");
                                            break;
                                        case "Error-UpredictedError":
                                            // OK hands the request to the private overload with
                                            // type "Token". Cancel ends the process at once with
                                            // exit code 0.
                                            if (MessageBox.Show(BrabeLia.Properties.Resources.gy_tokenfail, BrabeLia.Properties.Resources.gy_tip,
                                             MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)//弹出提示
                                            {
                                                Post<TResult, TParameters>(api, data, callback, "Token");
                                            }
                                            else
                                            {
                                                System.Environment.Exit(0);
                                            }
                                            break;
                                        default://其他失败交给调用方
                                            // Any other failure status still reaches the caller
                                            // with the deserialized result, so callers must check
                                            // its own flags.
                                            callback(result);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Before the callback runs, SessionByJson may rewrite the
                                    // result's Session property.
                                    SessionByJson(result);
                                    callback(result);
                                }
                            }
                            else
                            {
                                SessionByJson(result);
                                callback(result);
                            }
                        }
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)//Token无效
                    {
                        // A 401 response does not show a dialog; the request goes straight to the
                        // private overload.
                        Post<TResult, TParameters>(api, data, callback, "Token");
                    }
                    else if (response.StatusCode == HttpStatusCode.Forbidden)//跳转首页
                    {
                        // On a 403, OK starts a new instance of the executable and then ends this
                        // one. Cancel returns without a callback or an exception.
                        if (MessageBox.Show(BrabeLia.Properties.Resources.gy_tokenfail, BrabeLia.Properties.Resources.gy_tip,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                        {
                            Process.Start(Application.ExecutablePath);
                            System.Environment.Exit(0);
                        }
                    }
                    else
                    {
                        throw new Exception(response.ReasonPhrase);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception from this method, including reason-phrase failures, reaches the
                // caller.
                throw ex;
            }
        }

        private void Post<TResult, TParameters>(string api, TParameters data, Action<TResult> callback, string type)
        {
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <typeparam name="TResult">调用结果类型</typeparam>
        /// <typeparam name="TParameters">参数类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="data">数据</param>
        /// <param name="callback">回调操作</param>
        public void Post4Java<TResult, TParameters>(string api, TParameters data, Action<TResult> callback)
        {
            try
            {
                using (var httpClient = CreateHttpClient())
                {
                    var url = string.Format("{0}/{1}", JavaHost.TrimEnd('/'), api.TrimStart('/'));

                    var response = httpClient.PostAsJsonAsync(url, data).Result;
                    if (response == null)
                        throw new Exception(frmAttachments.ApiError);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseContent = response.Content.ReadAsStringAsync().Result;
                        if (responseContent != null)
                            callback(JsonConvert.DeserializeObject<TResult>(responseContent));
                    }
                    else if (response.StatusCode == HttpStatusCode.Unauthorized)//Token无效
                    {
                        // Unlike Post, a 401 here shows a dialog: OK restarts the application, and
                        // Cancel returns without calling back.
                        if (MessageBox.Show(BrabeLia.Properties.Resources.asys_loginPWDfail, BrabeLia.Properties.Resources.gy_tip,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                        {
                            Process.Start(Application.ExecutablePath);
                            System.Environment.Exit(0);
                        }
                    }
                    else if (response.StatusCode == HttpStatusCode.Forbidden)//跳转首页
                    {
                        if (MessageBox.Show(BrabeLia.Properties.Resources.gy_tokenfail, BrabeLia.Properties.Resources.gy_tip,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                        {
                            Process.Start(Application.ExecutablePath);
                            System.Environment.Exit(0);
                        }
                    }
                    else
                    {
                        throw new Exception(response.ReasonPhrase);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <typeparam name="TParameters">参数类型</typeparam>
        /// <param name="api">API</param>
        /// <param name="id">主键ID</param>
        /// <param name="data">数据</param>
        /// <param name="callback">回调操作</param>
        public void Put<TParameters>(string api, Guid id, TParameters data, Action<string> callback)
        {
            using (var httpClient = CreateHttpClient())
            {
                // The id is appended to the path with no separator. A non-success status means no
                // callback and no exception.
                var response = httpClient.PutAsJsonAsync(ApiUri(api) + id, data).Result;
                if (response.IsSuccessStatusCode)
                {
                    callback(response.Content.ReadAsStringAsync().Result);
                }
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="api">API</param>
        /// <param name="id">主键ID</param>
        /// <param name="callback">回调操作</param>
        public void Delete(string api, Guid id, Action<string> callback)
        {
            try
            {
                using (var httpClient = CreateHttpClient())
                {
                    var response = httpClient.DeleteAsync(ApiUri(api) + id).Result;
                    // The body goes to the callback whatever the status code, so callers must
                    // recognize an error body themselves.
                    callback(response.Content.ReadAsStringAsync().Result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据Session状态修改
        /// </summary>
        /// <param name="json"></param>
        private void SessionByJson(object json)
        {
            // Reflection looks up a public property named Session on the object's runtime type. If
            // the property is absent or its value is null, nothing changes. A Session property
            // that is not a string makes the cast throw.
            var property = json.GetType().GetProperty("Session");
            var session = (string)property?.GetValue(json, null);
            if (session == null)
                return;
            // Only the exact spellings "Temp" and "temp" match; the checks run in order and the
            // first match replaces the value and returns.
            if (session.Contains("Temp") || session.Contains("temp"))
            {
                property.SetValue(json, "临时解密", null);
                return;
            }
            if (session.Contains("结束"))
            {
                property.SetValue(json, "SS解密成功！", null);
                return;
            }
        }

        /// <summary>
        /// 创建HTTP客户端对象
        /// </summary>
        /// <returns></returns>
        private HttpClient CreateHttpClient()
        {
            
             // Each call gets a new client with its own handler, which its using block disposes;
             // only gzip responses are decompressed automatically.
             var httpClient = new HttpClient(new HttpClientHandler()
             {
                 AutomaticDecompression = System.Net.DecompressionMethods.GZip,
             });
            
            // The timeout is ten minutes, so a stalled request blocks its caller for that long
            // before failing.
            httpClient.Timeout = new TimeSpan(0, 10, 0);
            if (!string.IsNullOrEmpty(_token))
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("X-APP-Cookie", _token);
            return httpClient;
        }

        /// <summary>
        /// 获取API完整路径
        /// </summary>
        /// <param name="api">相对路径</param>
        /// <param name="host">主机, 为空时用实例的主机</param>
        private string ApiUri(string api, string host = null)
        {
            // Any API containing "Signin" (case-sensitive) skips the host. The value, with its
            // leading slashes trimmed, is used as the whole URL, so it must itself be an absolute
            // URL for HttpClient to accept it.
            if (api.Contains("Signin"))
            {
                return api.TrimStart('/');
            }
            return string.Format("{0}/{1}", (host ?? _host).TrimEnd('/'), api.TrimStart('/'));
        }

    }
}
