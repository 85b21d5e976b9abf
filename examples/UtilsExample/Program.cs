// Example program for 004_Utils' helpers that nothing in the add-in calls: WebApiClient (against stubs/DataProServer), Md5Helper and ObCompare.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrabeLia;
using Newtonsoft.Json.Linq;

namespace UtilsExample
{
    internal static class Program
    {
        // UtilsExample.exe [host]   (host of a running DataProServer, default http://127.0.0.1:5080/)
        private static void Main(string[] args)
        {
            var host = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
            // Each call below hands its parsed answer to a callback that stores it in r, and the
            // lines after each call read r straight away, so they depend on the callback having
            // already run.
            JObject r = null;
            WebApiClient.JavaHost = host;
            // The token comes from the answer's data.token, and the calls that follow send it.
            new WebApiClient(host).Post4Java<JObject, object>("api/login", new { account = "demo", password = "demo123" }, x => r = x);
            var token = (string)r["data"]["token"];
            Console.WriteLine($"Post4Java api/login: {r["msg"]}, token {token}");

            var api = new WebApiClient(host, token); // token in the Authorization header
            api.Get<JObject>("api/quota/stdlist?quotaKindCode=0", x => r = x);
            // Only entries with is_quota 1 are printed, and those are quotas; entries with 0 are
            // their categories.
            Console.WriteLine("Get api/quota/stdlist: " + string.Join(", ", r["data"]["my_quota_list"].Where(q => (int)q["is_quota"] == 1).Select(q => q["type_code"])));
            // Adding the current ticks gives each run a new group name, because a name already in
            // the list is refused. A refusal carries no data, which is why the next line uses ?.
            api.Post<JObject>("api/group/add", new Dictionary<string, string> { { "groupName", "Example" + DateTime.Now.Ticks } }, x => r = x);
            Console.WriteLine($"Post api/group/add: {r["code"]} {r["msg"]} group {r["data"]?["group_id"]}");
            var file = Path.Combine(Path.GetTempPath(), "M0002.csv");
            // The template is saved into the temp folder, and the next line prints its first four
            // lines.
            api.GetTemplateFile<object>(file, "api/quota", "M0002.csv", x => Console.WriteLine($"GetTemplateFile M0002.csv: {x.Success} {x.Message}"));
            Console.WriteLine(string.Join(" | ", File.ReadAllLines(file).Take(4)));

            Console.WriteLine("Md5Helper.CreateMD5Hash(\"demo123\") = " + Md5Helper.CreateMD5Hash("demo123"));
            Console.WriteLine("Md5Helper.GetMD5HashFromFile(M0002.csv) = " + Md5Helper.GetMD5HashFromFile(file));

            var ids = new List<string> { "M0002", "F0001", "M0002", "M0001" };
            Console.WriteLine("Distinct with ObCompare: " + string.Join(",", ids.Distinct(new ObCompare<string>((x, y) => x == y))));
            // Passing the arguments to CompareOrdinal as (y, x) reverses the order, so the
            // untouched list comes out as M0002,M0002,M0001,F0001.
            ids.Sort(new ObCompareComm<string>((x, y) => string.CompareOrdinal(y, x)));
            Console.WriteLine("Sort with ObCompareComm (descending): " + string.Join(",", ids));
        }
    }
}
