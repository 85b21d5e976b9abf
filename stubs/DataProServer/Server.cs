// Stand-in for the product's HTTP API (DataPro server): HttpListener on 127.0.0.1:<port>, StringLib's routes, every answer computed from the data file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DataProServer
{
    public class Server : IDisposable
    {
        readonly HttpListener _http = new HttpListener();
        readonly JObject _d;
        readonly Dictionary<string, JObject> _tokens = new Dictionary<string, JObject>(); // 登录令牌 → 用户(仅在内存)
        int _gid = 100;
        public string Host { get; }

        // DataProServer.exe <port> [dataFile]
        static void Main(string[] a)
        {
            using (Start(int.Parse(a[0]), a.Length > 1 ? a[1] : null))
            {
                Console.WriteLine($"DataProServer: http://127.0.0.1:{a[0]}/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        Server(int port, string dataFile)
        {
            _d = JObject.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json")));
            Host = $"http://127.0.0.1:{port}/";
            _http.Prefixes.Add(Host);
        }

        public static Server Start(int port, string dataFile = null)
        {
            var s = new Server(port, dataFile);
            s._http.Start();
            new Thread(s.Loop) { IsBackground = true }.Start();
            return s;
        }

        public void Dispose() => _http.Close();

        void Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = _http.GetContext(); } catch { return; }
                object ans;
                try
                {
                    var raw = c.Request.RawUrl.Split(new[] { '?' }, 2);
                    var q = new NameValueCollection();
                    var body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    if (body.StartsWith("{")) foreach (var p in JObject.Parse(body).Properties()) q[p.Name] = p.Value.ToString();
                    else raw = raw.Concat(new[] { body }).ToArray();
                    // 查询串与表单: 不用 System.Web 的 HttpUtility (Mono 上它会换掉本进程的 ConfigurationManager)
                    foreach (var kv in raw.Skip(1).SelectMany(x => x.Split('&')).Where(x => x != "").Select(x => x.Split(new[] { '=' }, 2)))
                        q.Add(WebUtility.UrlDecode(kv[0]), WebUtility.UrlDecode(kv.Length > 1 ? kv[1] : ""));
                    q["accessToken"] = q["accessToken"] ?? q["token"] ?? c.Request.Headers["Authorization"]?.Split(' ').Last(); // WebApiClient: "X-APP-Cookie <token>"
                    ans = Answer(WebUtility.UrlDecode(raw[0]).Trim('/'), q);
                }
                catch (Exception e) { ans = R(500, e.Message); }
                if (ans == null) c.Response.StatusCode = 404;
                var b = Encoding.UTF8.GetBytes(ans as string ?? JsonConvert.SerializeObject(ans));
                c.Response.ContentType = ans is string ? "text/csv; charset=utf-8" : "application/json; charset=utf-8";
                try { c.Response.OutputStream.Write(b, 0, b.Length); c.Response.Close(); } catch { }
            }
        }

        static object R(int code, string msg, object data = null) => new { code, msg, data };
        static string S(JToken t) => t is JValue v ? v.ToString(CultureInfo.InvariantCulture) : t?.ToString() ?? "";
        static JToken K(JObject c, params string[] ks) => ks.Select(k => c?.GetValue(k, StringComparison.OrdinalIgnoreCase)).FirstOrDefault(t => t != null);
        static string Id(JObject c) => S(K(c, "quotaId", "quota_id"));
        static int CT(JObject c) => (int?)K(c, "calcType", "data_type", "ReferType") ?? 0;
        static Version V(string s) => Version.TryParse(s, out var v) ? v : new Version();
        static string Day(string s, string dflt) =>
            DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ||
            DateTime.TryParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d.ToString("yyyy-MM-dd") : dflt;

        IEnumerable<JObject> L(string k) => _d[k].Children<JObject>();
        JObject Q(string id) => L("quotas").Concat(L("mtd")).FirstOrDefault(x => S(x["id"]) == id.Trim());
        static int Auth(JObject u, JObject x) => (int)u["level"] >= (int)x["auth"] ? 1 : 0;
        static List<string> Dates(JObject x) =>
            (x["values"] is JObject v ? v.Properties().Select(p => p.Name) : x["rows"].Select(r => S(r[0]))).Distinct().OrderBy(d => d).ToList();
        // 公式/指标ID里出现的目录指标
        IEnumerable<JObject> Toks(JObject c) =>
            (CT(c) == 0 ? new[] { Id(c) } : Regex.Matches(S(K(c, "referInfo", "refer_info")), @"\w+").Cast<Match>().Select(m => m.Value)).Select(Q).Where(x => x != null);

        // 请求里的指标串: GetRequestJs 拼出的 {..},{..}, 或 AddMyGroup 再 UrlEncode 过一次的 JSON 数组
        static List<JObject> Calcs(string s)
        {
            if (s.StartsWith("%")) s = WebUtility.UrlDecode(s);
            if (s == "") return new List<JObject>();
            if (!s.StartsWith("[")) s = "[" + s + "]";
            return JArray.Parse(s).OfType<JObject>().ToList();
        }

        JObject Info(JObject x, JObject u, JObject c = null)
        {
            var ds = Dates(x);
            var cat = L("categories").FirstOrDefault(k => S(k["code"]) == S(x["type"]));
            var o = new JObject();
            foreach (var k in "mark,mark_en,tags,area,area_en,spec,spec_en,data_state,resp_state,resp_desc,option_str".Split(',')) o[k] = "";
            o["quota_id"] = x["id"]; o["quota_name"] = x["name"]; o["quota_name_en"] = x["nameEn"];
            o["unit"] = x["unit"]; o["unit_en"] = o["en_unit"] = x["unitEn"]; o["source"] = x["src"]; o["source_en"] = x["srcEn"];
            o["frequency"] = x["freq"]; o["frequency_en"] = o["en_frequency"] = x["freqEn"];
            o["type_all"] = o["typeall"] = cat?["name"]; o["type_all_en"] = cat?["nameEn"]; o["type_code"] = o["type_all_code"] = x["type"];
            o["value_type"] = "Numeric"; o["data_start"] = ds.FirstOrDefault(); o["data_end"] = ds.LastOrDefault();
            o["has_auth"] = Auth(u, x); o["auth_finish"] = u["authFinish"]; o["auth_level"] = x["auth"];
            o["list_order"] = L("quotas").Concat(L("mtd")).ToList().IndexOf(x); o["status"] = 1; o["disabled"] = 0; o["res_state"] = 0;
            o["precision"] = K(c, "precision") ?? x["prec"]; o["refer_type"] = CT(c); o["refer_info"] = K(c, "referInfo", "refer_info") ?? "";
            if (CT(c) != 0) { o["quota_id"] = Id(c); o["quota_name"] = o["quota_name_en"] = K(c, "quotaName", "quota_name"); }
            return o;
        }

        // 一个日期上的值: 直接取数, 或按 referInfo 的算式(指标ID代入该日的值)计算并按精度取整
        string Val(JObject c, string dt, JObject u, int prec)
        {
            string V1(string id) { var x = Q(id); var v = x == null || Auth(u, x) == 0 ? null : x["values"]?[dt]; return v == null ? null : S(v); }
            if (CT(c) == 0) return V1(Id(c));
            try
            {
                var ex = Regex.Replace(S(K(c, "referInfo", "refer_info")), @"\w+", m => Q(m.Value) == null ? m.Value : "(" + (V1(m.Value) ?? throw new KeyNotFoundException()) + ")");
                return Math.Round(Convert.ToDouble(new DataTable().Compute(ex, ""), CultureInfo.InvariantCulture), prec).ToString(CultureInfo.InvariantCulture);
            }
            catch { return null; }
        }

        object Answer(string p, NameValueCollection q)
        {
            string F(string k) => q[k] ?? "";
            bool en = F("lang") == "英文" || F("lang").StartsWith("en", StringComparison.OrdinalIgnoreCase);
            string N(JObject x, string k) => S(x?[en ? k + "En" : k]);
            var rel = L("releases").OrderByDescending(r => V(S(r["version"]))).ToList();
            if (p == "api/login")
            {
                var u = L("users").FirstOrDefault(x => S(x["account"]) == F("account"));
                if (u == null || S(u["password"]) != F("password")) return R(10101, en ? "Wrong account or password" : "账号或密码错误");
                var t = Guid.NewGuid().ToString("N");
                _tokens[t] = u;
                return R(200, en ? "Signed in" : "登录成功", new { token = t, email_verify = u["email"] });
            }
            if (p == "api/addin/upgrade") // 只列出比请求的 version 新的版本, 最新在前
            {
                rel = rel.Where(r => V(F("version")) < V(S(r["version"]))).ToList();
                return R(200, rel.Count > 0 ? "有新版本" : "已是最新版本", new
                {
                    host = Host, release = rel,
                    pfiles = rel.Take(1).SelectMany(r => r["files"].Select(f => new { fileName = f, fileVersion = r["version"], subDir = "" }))
                });
            }
            _tokens.TryGetValue(F("accessToken"), out var user);
            if (user == null) return R(10003, en ? "Invalid token, please sign in again" : "TOKEN无效, 请重新登录");
            if ((bool?)user["registered"] == false) return R(10066, en ? "Token must be registered" : "需要注册TOKEN");
            var groups = (JArray)user["groups"];
            var g = groups.Children<JObject>().FirstOrDefault(x => S(x["id"]) == (p.StartsWith("api/group/get/") ? p.Substring(14) : F("groupId")));
            var (start, end) = (Day(F("start"), "0000"), Day(F("end"), "9999"));
            if (p.Contains("/template/")) // WebApiClient.GetTemplateFile: <指标ID>.csv, 指标的日期和值
            {
                var x = Q(Path.GetFileNameWithoutExtension(p));
                return x?["values"] is JObject v && Auth(user, x) == 1 ? "date," + x["id"] + "\r\n" + string.Join("\r\n", v.Properties().Select(d => d.Name + "," + S(d.Value))) : null;
            }
            bool In(string d) => string.CompareOrdinal(d, start) >= 0 && string.CompareOrdinal(d, end) <= 0;
            switch (p)
            {
                case "api/quota/stdlist":
                case "api/quota/mylist": // quotaKindCode 10 = 企业(期末)指标
                    var qs = L(F("quotaKindCode") == "10" ? "mtd" : "quotas").ToList();
                    var cats = L("categories").Where(k => qs.Any(x => S(x["type"]) == S(k["code"]))).ToList();
                    var list = cats.Select((k, i) => new { type_code = S(k["code"]), type_name = k["name"], type_name_en = k["nameEn"], parent_code = "", type_level = 1, type_all = k["name"], list_order = i, is_quota = 0, auth_level = 0, data_origin = "" })
                        .Concat(qs.Select((x, i) => new { type_code = S(x["id"]), type_name = x["name"], type_name_en = x["nameEn"], parent_code = S(x["type"]), type_level = 2, type_all = cats.First(k => S(k["code"]) == S(x["type"]))["name"], list_order = i, is_quota = 1, auth_level = (int)x["auth"], data_origin = S(x["src"]) })).ToList();
                    return R(200, "", new { page_info = new { total = list.Count, page_size = list.Count, current_page = 1, total_page = 1 }, my_quota_list = list });
                case "api/quota/info":
                    var xs = F("quotaIds").Split(',').Select(Q).Where(x => x != null).ToList();
                    return xs.Count == 0 ? R(10020003, en ? "No such quota" : "指标不存在") : R(200, "", xs.Select(x => Info(x, user)));
                case "api/data/std":
                    var cs = Calcs(F("quotaIds"));
                    var dates = cs.SelectMany(Toks).SelectMany(Dates).Distinct().Where(In).OrderByDescending(d => d).ToList();
                    var heads = new List<object> { new { quota_id = "", quota_name = en ? "Date" : "日期", value_type = "Date" } };
                    var precs = new List<int>();
                    foreach (var c in cs)
                    {
                        var x = Toks(c).FirstOrDefault();
                        var ds = x == null ? new List<string>() : Dates(x);
                        var ct = CT(c);
                        precs.Add((int?)(ct != 0 ? K(c, "precision") : null) ?? (int?)x?["prec"] ?? 2);
                        heads.Add(new
                        {
                            quota_id = Id(c), quota_name = ct != 0 && S(K(c, "quotaName")) != "" ? S(K(c, "quotaName")) : N(x, "name"), unit = N(x, "unit"), frequency = N(x, "freq"),
                            value_type = "Numeric", permission_state = x == null ? 0 : Auth(user, x), tags = "", data_start = ds.FirstOrDefault(), data_latest = ds.LastOrDefault(),
                            mark = "", source = N(x, "src"), list_order = heads.Count, country = "", currency = "", precision = precs.Last(), calc_type = ct, last_update = ds.LastOrDefault()
                        });
                    }
                    return R(200, "", new { field = heads, content = dates.Select(d => new[] { d }.Concat(cs.Select((c, i) => Val(c, d, user, precs[i])))) });
                case "api/data/mtd":
                    var m = L("mtd").FirstOrDefault(x => S(x["id"]) == F("quotaIds").Trim(',', ' '));
                    if (m == null) return R(10020003, en ? "No such quota" : "指标不存在");
                    var ok = Auth(user, m) == 1;
                    var all = Dates(m);
                    return R(200, "", new
                    {
                        field = m["columns"].Select((k, i) => new { column_name = k["id"], column_show = k[en ? "nameEn" : "name"], list_order = i, unit = k["unit"], value_type = k["type"] }),
                        content = m["rows"].Where(r => ok && In(S(r[0]))).OrderByDescending(r => S(r[0])),
                        base_info = new { quota_id = m["id"], quota_name = N(m, "name"), data_start = all.First(), data_latest = all.Last(), permission_state = ok ? "1" : "0" }
                    });
                case "api/group/list":
                    return R(200, "", new { group_info_list = groups.Select((k, i) => new { group_id = k["id"], g_name = k["name"], g_name_en = k["name"], parent_code = "", user_id = user["account"], lang = F("lang"), list_order = i, auth_level = 0, status = 1, final_g = "1" }) });
                case "api/group/add":
                    if (F("groupName") == "" || groups.Any(k => S(k["name"]) == F("groupName"))) return R(10020001, en ? "Empty or duplicate group name" : "分组名称为空或已存在");
                    groups.Add(g = new JObject { ["id"] = (++_gid).ToString(), ["name"] = F("groupName"), ["quotas"] = new JArray(Calcs(F("quotaIdList"))) });
                    return R(200, en ? "Added" : "添加成功", new { group_id = g["id"] });
                case "api/addin/commitlog":
                    return R(200, "", rel);
                case "api/group/update":
                case "api/group/update2":
                case "api/group/delete":
                    if (g == null) break;
                    if (p.EndsWith("delete")) g.Remove();
                    else if (F("groupName") != "") g["name"] = F("groupName");
                    if (p.EndsWith("2")) g["quotas"] = new JArray(Calcs(F("quotaIdList")));
                    return R(200, en ? "Done" : "操作成功");
                default:
                    if (!p.StartsWith("api/group/get/")) return R(404, "Unknown route " + p);
                    if (g == null) break;
                    return R(200, "", g["quotas"].Cast<JObject>().Select(c => (c, x: Toks(c).FirstOrDefault())).Where(t => t.x != null).Select(t => Info(t.x, user, t.c)));
            }
            return R(10020002, en ? "No such group" : "分组不存在");
        }
    }
}
