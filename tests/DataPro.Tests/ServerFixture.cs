// Test helper: one stubs/DataProServer for the whole test run, in-process on a free loopback port, with the add-in's server settings pointed at it.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DataPro.Tests
{
    public class ServerFixture
    {
        /// <summary>
        /// Lazy is thread-safe by default, so Start runs once even when test classes start in
        /// parallel.
        /// </summary>
        static readonly Lazy<string> _host = new Lazy<string>(Start);

        /// <summary>http://127.0.0.1:&lt;port&gt;/ (starts the server and writes the test .config on first use)</summary>
        public static string Host => _host.Value;

        public ServerFixture() => _ = Host; // also usable as IClassFixture<ServerFixture>

        static string Start()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so that the server
            // can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            DataProServer.Server.Start(port); // data.json next to the test assembly; runs until the process ends
            var host = $"http://127.0.0.1:{port}/";
            var cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The Chinese and English hosts all point at the one stub.
            foreach (var k in new[] { "DataProLoginHost", "DataProServiceHost", "DataProLoginHostEn", "EnServiceHost" })
            {
                // Add on an existing key would append to its value, so the key is removed first.
                cfg.AppSettings.Settings.Remove(k);
                cfg.AppSettings.Settings.Add(k, host);
            }
            cfg.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono: RefreshSection does nothing, and the first use of System.Web (HttpUtility, in ProDataOperation.AddMyGroup)
            // swaps in a web config system without this .config's appSettings: let that happen now, then put a fresh client one back
            System.Web.HttpUtility.UrlEncode("a b");
            var sys = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            var client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
            // Skipped without error where the runtime has no such field or type.
            if (sys != null && client != null) sys.SetValue(null, Activator.CreateInstance(client, true));
            return host;
        }

        /// <summary>Signs in at the server's login route; the token, or null when refused. Users: see stubs/DataProServer/data.json.</summary>
        public static string Login(string account = "demo", string password = "demo123")
        {
            using (var c = new WebClient())
            {
                var r = c.UploadValues(Host + "api/login", new NameValueCollection { { "account", account }, { "password", password } });
                // A refused login has no object under "data", so the as-cast yields null and Login
                // returns null.
                return (string)(JObject.Parse(Encoding.UTF8.GetString(r))["data"] as JObject)?["token"];
            }
        }
    }
}
