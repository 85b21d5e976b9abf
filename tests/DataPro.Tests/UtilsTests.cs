/*
 * Tests the add-in's helpers: IniHelper's ini file, UrlInfo's service URLs, EncodeCheck's UTF-8
 * test, Md5Helper's file hash and WebApiClient's callbacks. The WebApiClient tests run against the
 * shared stub server from ServerFixture and against short-lived HttpListener servers that give one
 * fixed answer. Tests that change shared state restore it in finally blocks. That state is the
 * test assembly's .config, WebApiClient.JavaHost and WebApiClient.JavaUri.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using BrabeLia;
using GalmeDor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DataPro.Tests
{
    public class IniHelperTests
    {
        [Fact]
        public void Written_value_is_read_back_and_a_missing_key_gives_the_default()
        {
            // A new section name on every run keeps old values from leaking in, and lets the
            // cleanup drop only this section.
            var section = "h1test-" + Guid.NewGuid().ToString("N");
            try
            {
                Assert.True(IniHelper.WriteIniData(section, "Lang", "中文 1"));
                Assert.True(IniHelper.WriteIniData(section, "Lang", "2"));
                // The second write replaces the first, and the key is found though it was written
                // as "Lang" and read as "lang".
                Assert.Equal("2", IniHelper.ReadIniData(section, "lang"));
                Assert.Equal("dflt", IniHelper.ReadIniData(section, "Missing", "dflt"));
                // A missing section with no default given reads as "".
                Assert.Equal("", IniHelper.ReadIniData(section + "x", "Lang"));
            }
            finally
            {
                // WritePrivateProfileString with a null key removes the whole section from
                // EvrivoSetup.ini under IniHelper.AppData.
                IniExternal.WritePrivateProfileString(section, null, null, IniHelper.AppData + "\\" + "EvrivoSetup.ini");
            }
        }
    }

    /// <summary>
    /// The tests in this collection rewrite the shared .config, so they run one at a time, not in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("AppSettings", DisableParallelization = true)]
    public class AppSettingsCollection
    {
    }

    // Writes appSettings of this test assembly's .config at run time (they are read-only through ConfigurationManager.AppSettings).
    [Collection("AppSettings")]
    public class UrlInfoTests
    {
        /// <summary>
        /// Rewrites one key in the file and then makes ConfigurationManager.AppSettings read the
        /// file again, so the next UrlInfo sees the new value.
        /// </summary>
        private static void SetAppSetting(string key, string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value ?? ""); // "" = no override (UrlInfo skips empty values)
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection keeps the loaded configuration: drop it so that AppSettings reads the file again
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(system, null);
        }

        [Fact]
        public void Service_url_comes_from_the_appSettings_override_or_else_the_default_host()
        {
            var key = StringLib.ServiceHostKey;
            // Keeps the key's current value, or null if the key is absent, so finally can put it
            // back. Null is written back as "".
            var old = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings[key]?.Value;
            try
            {
                SetAppSetting(key, "http://127.0.0.1:5999/");
                Assert.Equal("http://127.0.0.1:5999/api/data/std", new UrlInfo().GetStdDataWithCalcUrl());
                Assert.Equal("http://127.0.0.1:5999/api/group/get/42", new UrlInfo(LangString.chs).GetMyCustomGroupUrl("42"));
                // A host passed to the constructor wins over the appSettings override.
                Assert.Equal("http://given.example/api/quota/info", new UrlInfo("http://given.example/").GetQuotaInfoUrl());

                SetAppSetting(key, null);
                // With the value empty, UrlInfo falls back to its default host.
                Assert.Equal("https://service.datapro.example/api/data/std", new UrlInfo().GetStdDataWithCalcUrl());
            }
            finally
            {
                SetAppSetting(key, old);
            }
        }
    }

    public class EncodeCheckTests
    {
        [Fact]
        public void Utf8_bytes_pass_and_gbk_bytes_do_not()
        {
            var utf8 = Encoding.UTF8.GetBytes("{\"名称\":\"指标\"}");
            var gbk = new byte[] { 0xD6, 0xD0, 0xCE, 0xC4 }; // "中文" in GBK
            Assert.True(EncodeCheck.IsTextUTF8(ref utf8));
            Assert.False(EncodeCheck.IsTextUTF8(ref gbk));
        }
    }

    public class Md5HelperTests
    {
        [Fact]
        public void A_file_held_open_for_writing_is_hashed()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            try
            {
                // The test's own handle holds write access and shares only reading. For the hash
                // to succeed, Md5Helper must open the file in a way that allows another writer.
                // The expected value is the MD5 of the three bytes "abc".
                using (new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.Read))
                    Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Helper.GetMD5HashFromFile(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }

    public class WebApiClientTests
    {
        // a loopback HTTP server that answers every request with the given status and body, until disposed
        static HttpListener Serve(HttpStatusCode status, string body)
        {
            // A TcpListener on port 0 is given a free port by the system. It is stopped right away
            // so that HttpListener can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var http = new HttpListener();
            http.Prefixes.Add($"http://127.0.0.1:{((IPEndPoint)l.LocalEndpoint).Port}/");
            l.Stop();
            http.Start();
            new Thread(() =>
            {
                var b = Encoding.UTF8.GetBytes(body);
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request comes in. It throws once the listener
                        // is disposed, and the empty catch ends the loop. IsBackground keeps the
                        // thread from holding the process open.
                        var c = http.GetContext();
                        c.Response.StatusCode = (int)status;
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return http;
        }

        /// <summary>
        /// Serve adds exactly one prefix, so the first prefix is the server's base URL.
        /// </summary>
        static string Host(HttpListener http) => http.Prefixes.First();

        [Fact]
        public void Post_and_Delete_hand_the_answer_to_the_callback()
        {
            JObject r = null;
            // Runs against the stub server with a real token. The callback gets the parsed answer
            // even though the answer has no "Success" field.
            new WebApiClient(ServerFixture.Host, ServerFixture.Login()).Post<JObject, object>("api/quota/info", new { quotaIds = "M0001" }, x => r = x);
            Assert.Equal("M0001", (string)r["data"][0]["quota_id"]); // an answer without "Success"
            // Success true, or false with a status other than the two token ones
            foreach (var body in new[] { "{\"Success\":true,\"Status\":\"OK\"}", "{\"Success\":false,\"Status\":\"Error-Validation\"}" })
                using (var http = Serve(HttpStatusCode.OK, body))
                {
                    r = null;
                    string deleted = null;
                    // The client is built with no token. Post and Delete must both hand over the
                    // body unchanged, whether Success is true or false.
                    var api = new WebApiClient(Host(http));
                    api.Post<JObject, object>("api/save", new { id = 1 }, x => r = x);
                    api.Delete("api/item/", Guid.Empty, x => deleted = x);
                    Assert.Equal(body, r?.ToString(Formatting.None));
                    Assert.Equal(body, deleted);
                }
        }

        [Fact]
        public void Downloads_report_every_failure_to_the_callback_and_keep_the_client_host()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            var lost = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "M0002.csv"); // its folder does not exist
            var results = new List<bool>();
            // JavaHost and JavaUri are static and shared by every WebApiClient, so both are
            // restored in finally.
            var oldJava = WebApiClient.JavaHost;
            using (var java = Serve(HttpStatusCode.NotFound, ""))
                try
                {
                    WebApiClient.JavaHost = Host(java);
                    // Listing "api/attach" in JavaUri sends that route to JavaHost, here the
                    // server that always answers 404, instead of the stub server.
                    WebApiClient.JavaUri.Add("api/attach");
                    var api = new WebApiClient(ServerFixture.Host, ServerFixture.Login());
                    api.GetFile<object>(file, "api/attach", Guid.Empty, x => results.Add(x.Success)); // 404 from the Java host
                    api.GetTemplateFile<object>(lost, "api/quota", "M0002.csv", x => results.Add(x.Success));
                    api.GetTemplateFile<object>(file, "api/quota", "M0002.csv", x => results.Add(x.Success));
                    api.GetFile<object>(lost, "api/other", Guid.Empty, x => results.Add(x.Success));
                    // Traced: the Java route's 404 gives false, the first template call fails on
                    // the missing folder, the second succeeds from the stub server, and the last
                    // GetFile fails on the folder again.
                    Assert.Equal(new[] { false, false, true, false }, results);
                    Assert.StartsWith("date,M0002", File.ReadAllText(file));
                }
                finally
                {
                    // Removes the route added above, so later clients send "api/attach" to their
                    // own host again.
                    WebApiClient.JavaUri.Remove("api/attach");
                    WebApiClient.JavaHost = oldJava;
                    File.Delete(file);
                }
        }
    }
}
