// Stand-in (not product code) for the 360 ad platform API (api.e.360.cn, versions 1.0 and 2.0)
// that part 015 calls: form POSTs answered with JSON bodies and the quotaCost/quotaRemain/resultCode
// headers that QihuHttpRequestHelper reads. The program reaches it through the appSettings key
// QihuApiUrl = http://127.0.0.1:<port>/qihu (015 puts it in place of https://api.e.360.cn).
// Data: stubs/data/qihu/accounts.json (accounts with apiKey/apiSecret, campaigns > groups >
// keywords, creatives, and optional daily perf rows). Read once per server; changes stay in memory.
// clientLogin checks the password as the API defines it: AES-128-CBC of md5(password) with the
// account's apiSecret (first 16 characters key, next 16 IV), hex.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class QihuAdStandIn : IStandIn
    {
        private const string Prefix = "/qihu/";
        private const int PageSize = 500;

        private readonly StandInServer server;
        private readonly object sync = new object();
        private JObject data;
        private long lastId;
        private readonly Dictionary<string, JObject> tokens = new Dictionary<string, JObject>();
        private readonly ConcurrentDictionary<string, byte[]> files = new ConcurrentDictionary<string, byte[]>();

        public QihuAdStandIn(StandInServer server)
        {
            this.server = server;
        }

        public bool Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (!path.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            byte[] file;
            if (files.TryGetValue(path.Substring(Prefix.Length), out file))
            {
                StandInServer.Reply(context, 200, "text/csv", file);
                return true;
            }
            NameValueCollection form = HttpUtility.ParseQueryString(StandInServer.ReadBody(context));
            JObject answer;
            JObject account;
            lock (sync)
            {
                Load();
                string apiKey = context.Request.Headers["apiKey"];
                string method = path.Substring(Prefix.Length).ToLowerInvariant();
                if (method == "account/clientlogin")
                {
                    account = data["accounts"].OfType<JObject>().FirstOrDefault(a => (string)a["apiKey"] == apiKey && (string)a["username"] == form["username"]);
                    answer = account != null && form["passwd"] == Encrypt((string)account["password"], (string)account["apiSecret"])
                        ? Login(account) : Failure(80105, "用户名或密码错误");
                }
                else if (!tokens.TryGetValue(context.Request.Headers["accessToken"] ?? string.Empty, out account) || (string)account["apiKey"] != apiKey)
                {
                    answer = Failure(80102, "AccessToken 无效或已过期");
                }
                else
                {
                    answer = Answer(account, method, form);
                }
                if (account != null)
                {
                    account["quota"] = (long?)account["quota"] - 1 ?? 0;
                }
            }
            context.Response.Headers.Add("quotaCost", "1");
            context.Response.Headers.Add("quotaRemain", account == null ? "0" : (string)account["quota"]);
            context.Response.Headers.Add("resultCode", answer["failures"] == null ? "0" : (string)answer["failures"][0]["code"]);
            StandInServer.Reply(context, 200, "application/json; charset=utf-8", answer.ToString(Formatting.None));
            return true;
        }

        private void Load()
        {
            if (data == null)
            {
                string file = Path.Combine(server.DataFolder, "qihu", "accounts.json");
                data = (JObject)JsonConvert.DeserializeObject(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                lastId = data.Descendants().OfType<JProperty>().Where(p => p.Name == "id").Select(p => (long)p.Value).DefaultIfEmpty(0).Max();
            }
        }

        private JObject Login(JObject account)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = account;
            return new JObject { { "accessToken", token }, { "sessionToken", Guid.NewGuid().ToString("N") } };
        }

        private JObject Answer(JObject account, string method, NameValueCollection form)
        {
            var campaigns = (JArray)account["campaigns"];
            switch (method)
            {
                case "1.0/account/getinfo":
                    return new JObject { { "uid", account["uid"] }, { "userName", account["username"] }, { "balance", account["balance"] }, { "budget", account["budget"] },
                        { "resources", account["resources"] }, { "allowDomain", account["allowDomain"] } };
                case "1.0/account/getcampaignidlist":
                    return new JObject { { "campaignIdList", new JArray(campaigns.Select(c => c["id"])) } };
                case "1.0/campaign/getinfobyidlist":
                    var ids = JArray.Parse(form["idList"]).Select(i => (string)i).ToList();
                    return new JObject { { "campaignList", new JArray(campaigns.Where(c => ids.Contains((string)c["id"])).Select(c => Without((JObject)c, "groups"))) } };
                case "2.0/account/getexcludeip":
                    return new JObject { { "excludeIpList", account["excludeIp"] ?? new JArray() } };
                case "2.0/account/updatebudget":
                    account["budget"] = double.Parse(form["budget"]);
                    return Affected(1);
                case "2.0/account/updateexcludeip":
                    account["excludeIp"] = JArray.Parse(form["excludeIp"]);
                    return Affected(1);
                case "2.0/creative/getidlistbygroupid":
                    var group = Find(account, "groups", form["groupId"]);
                    return new JObject { { "creativeIdList", new JArray(group == null ? Enumerable.Empty<JToken>() : group["creatives"].Select(c => c["id"])) } };
                case "2.0/creative/getinfobyidlist":
                    var creativeIds = JArray.Parse(form["idList"]).Select(i => (string)i).ToList();
                    return new JObject { { "creativeList", new JArray(Items(account, "creatives").Where(c => creativeIds.Contains((string)c["id"])).Select(c =>
                        { var copy = Without(c, "perf"); copy["groupId"] = Parent(c)["id"]; copy["campaignId"] = Parent(Parent(c))["id"]; return copy; })) } };
                case "1.0/account/getallobjects":
                    return new JObject { { "fileId", BuildMaterialFile(account, form["idList"]) } };
                case "1.0/account/getfilestate":
                    bool built = files.ContainsKey(form["fileId"] + ".csv");
                    return new JObject { { "isGenerated", built ? "success" : "fail" }, { "filePath", built ? server.BaseUrl + "qihu/" + form["fileId"] + ".csv" : string.Empty }, { "fileMd5", string.Empty } };
                case "2.0/report/keywordcount":
                case "2.0/report/creativecount":
                    int count = PerfRows(account, method.Contains("keyword"), form).Count;
                    return new JObject { { "totalNumber", count }, { "totalPage", (count + PageSize - 1) / PageSize } };
                case "2.0/report/keyword":
                case "2.0/report/creative":
                    var page = PerfRows(account, method.EndsWith("keyword"), form).Skip((int.Parse(form["page"]) - 1) * PageSize).Take(PageSize);
                    return new JObject { { method.EndsWith("keyword") ? "keywordList" : "creativeList", new JArray(page) } };
            }
            // 物料的增、改、删：2.0/<campaign|group|keyword|creative>/<add|update|deleteById|deleteByIdList>
            string[] parts = method.Split('/');
            var levels = new Dictionary<string, string[]> { { "campaign", new[] { "campaigns", null } }, { "group", new[] { "groups", "campaignId" } }, { "keyword", new[] { "keywords", "groupId" } }, { "creative", new[] { "creatives", "groupId" } } };
            if (parts.Length != 3 || !levels.ContainsKey(parts[1]))
            {
                return Failure(90101, "不支持的方法 " + method);
            }
            string list = levels[parts[1]][0], parentField = levels[parts[1]][1];
            var failures = new JArray();
            if (parts[2].StartsWith("delete"))
            {
                var deleteIds = form["id"] != null ? new List<string> { form["id"] } : JArray.Parse(form["idList"]).Select(i => (string)i).ToList();
                for (int i = 0; i < deleteIds.Count; i++)
                {
                    JObject item = Find(account, list, deleteIds[i]);
                    if (item == null)
                    {
                        failures.Add(FailureItem(90003, "对象不存在 " + deleteIds[i], i));
                    }
                    else
                    {
                        item.Remove();
                    }
                }
                return failures.Count == 0 ? Affected(deleteIds.Count) : new JObject { { "failures", failures } };
            }
            var items = JArray.Parse(form[list]).OfType<JObject>().ToList();
            var newIds = new JArray();
            var failIds = new JArray();
            for (int i = 0; i < items.Count; i++)
            {
                JObject target = parts[2] == "update" ? Find(account, list, (string)items[i]["id"]) : null;
                JObject parent = parentField == null ? account : Find(account, parentField == "campaignId" ? "campaigns" : "groups", (string)items[i][parentField]);
                if (parts[2] == "update" && target != null)
                {
                    foreach (JProperty change in items[i].Properties().Where(p => p.Name != parentField))
                    {
                        target[change.Name] = change.Value;
                    }
                }
                else if (parts[2] == "add" && parent != null)
                {
                    target = Without(items[i], parentField);
                    target["id"] = ++lastId;
                    ((JArray)(parent[list] ?? (parent[list] = new JArray()))).Add(target);
                }
                if (target == null)
                {
                    failures.Add(FailureItem(90003, "对象或其上级不存在", i));
                    failIds.Add(items[i]["id"] ?? 0);
                }
                newIds.Add(target == null ? 0 : target["id"]);
            }
            var result = parts[2] == "add" ? new JObject { { parts[1] + "IdList", newIds } } : Affected(items.Count - failIds.Count);
            if (parts[1] == "keyword" && parts[2] == "update")
            {
                result["failKeywordIds"] = failIds;
            }
            if (failures.Count > 0)
            {
                result["failures"] = failures;
            }
            return result;
        }

        private static JObject Affected(int count)
        {
            return new JObject { { "affectedRecords", count } };
        }

        private static JObject Failure(int code, string message)
        {
            return new JObject { { "failures", new JArray(FailureItem(code, message, 0)) } };
        }

        private static JObject FailureItem(int code, string message, int position)
        {
            return new JObject { { "code", code.ToString() }, { "message", message }, { "Position", position } };
        }

        private static JObject Without(JObject item, params string[] names)
        {
            var copy = (JObject)item.DeepClone();
            foreach (string name in names.Where(n => n != null))
            {
                copy.Remove(name);
            }
            return copy;
        }

        private static IEnumerable<JObject> Items(JObject account, string list)
        {
            return account.Descendants().OfType<JProperty>().Where(p => p.Name == list).SelectMany(p => p.Value.OfType<JObject>());
        }

        private static JObject Find(JObject account, string list, string id)
        {
            return Items(account, list).FirstOrDefault(o => (string)o["id"] == id);
        }

        private static JObject Parent(JObject item)
        {
            // item > JArray > JProperty > parent object
            return (JObject)item.Parent.Parent.Parent;
        }

        /// <summary>
        /// 报告行：数据中关键词或创意的 perf（date、views、clicks、totalCost、avgPosition），按日期范围筛选。
        /// </summary>
        private static List<JObject> PerfRows(JObject account, bool keyword, NameValueCollection form)
        {
            string first = form["startDate"], last = form["endDate"];
            return (from item in Items(account, keyword ? "keywords" : "creatives")
                    from perf in (item["perf"] ?? new JArray()).OfType<JObject>()
                    where string.CompareOrdinal((string)perf["date"], first) >= 0 && string.CompareOrdinal((string)perf["date"], last) <= 0
                    select new JObject(perf.Properties()) { { keyword ? "keywordId" : "creativeId", item["id"] }, { "groupId", Parent(item)["id"] }, { "campaignId", Parent(Parent(item))["id"] } }).ToList();
        }

        /// <summary>
        /// 批量物料CSV：每个计划一行(物料类型1)，其下每组一行(2)，组下关键词(4)、创意(3)、否定词(5)，列名同QihuMaterialDownloader的读取。
        /// </summary>
        private string BuildMaterialFile(JObject account, string idList)
        {
            var ids = string.IsNullOrEmpty(idList) ? null : JArray.Parse(idList).Select(i => (string)i).ToList();
            string[] columns = { "物料类型", "ID", "推广计划名称", "推广计划系统状态", "推广计划状态", "推广计划每日预算", "推广计划推广地域", "推广计划开始时间", "推广计划结束时间", "推广计划推广时段",
                "推广组名称", "推广组系统状态", "推广组出价", "推广组状态", "关键词", "关键词匹配模式", "关键词出价", "关键词系统状态", "关键词质量度", "链接网址", "关键词状态",
                "创意标题", "创意系统状态", "创意状态", "创意描述", "显示网址", "创建时间", "修改时间", "否定关键词" };
            var rows = new List<Dictionary<string, string>>();
            Func<JToken, string> pause = s => (string)s == "pause" ? "暂停" : "启用";
            var matchTypes = new Dictionary<string, string> { { "exact", "精确" }, { "phrase", "短语" }, { "broad", "广泛" } };
            foreach (JObject c in account["campaigns"].OfType<JObject>().Where(c => ids == null || ids.Contains((string)c["id"])))
            {
                rows.Add(new Dictionary<string, string> { { "物料类型", "1" }, { "ID", (string)c["id"] }, { "推广计划名称", (string)c["name"] }, { "推广计划系统状态", "有效" }, { "推广计划状态", pause(c["status"]) },
                    { "推广计划每日预算", (string)c["budget"] }, { "推广计划开始时间", (string)c["startDate"] }, { "推广计划结束时间", (string)c["endDate"] } });
                foreach (JObject g in (c["groups"] ?? new JArray()).OfType<JObject>())
                {
                    rows.Add(new Dictionary<string, string> { { "物料类型", "2" }, { "ID", (string)g["id"] }, { "推广组名称", (string)g["name"] }, { "推广组系统状态", "有效" }, { "推广组出价", (string)g["price"] }, { "推广组状态", pause(g["status"]) } });
                    rows.AddRange((g["keywords"] ?? new JArray()).Select(k => new Dictionary<string, string> { { "物料类型", "4" }, { "ID", (string)k["id"] }, { "关键词", (string)k["word"] },
                        { "关键词匹配模式", matchTypes[(string)k["matchType"]] }, { "关键词出价", (string)k["price"] }, { "关键词系统状态", "有效" }, { "关键词质量度", (string)k["qualityScore"] ?? "0" }, { "链接网址", (string)k["url"] }, { "关键词状态", pause(k["status"]) } }));
                    rows.AddRange((g["creatives"] ?? new JArray()).Select(a => new Dictionary<string, string> { { "物料类型", "3" }, { "ID", (string)a["id"] }, { "创意标题", (string)a["title"] }, { "创意系统状态", "有效" },
                        { "创意状态", pause(a["status"]) }, { "创意描述", (string)a["description1"] }, { "显示网址", (string)a["displayUrl"] }, { "链接网址", (string)a["destinationUrl"] }, { "创建时间", (string)a["addTime"] }, { "修改时间", (string)a["updateTime"] } }));
                    rows.AddRange((g["negativeWords"] ?? new JArray()).Select(w => new Dictionary<string, string> { { "物料类型", "5" }, { "关键词匹配模式", "短语" }, { "否定关键词", (string)w } }));
                    rows.AddRange((g["exactNegativeWords"] ?? new JArray()).Select(w => new Dictionary<string, string> { { "物料类型", "5" }, { "关键词匹配模式", "精确" }, { "否定关键词", (string)w } }));
                }
            }
            var text = new StringBuilder(string.Join(",", columns) + "\r\n");
            foreach (var row in rows)
            {
                text.Append(string.Join(",", columns.Select(col => "\"" + (row.ContainsKey(col) ? row[col] ?? string.Empty : string.Empty).Replace("\"", "\"\"") + "\""))).Append("\r\n");
            }
            string fileId = Guid.NewGuid().ToString("N");
            files[fileId + ".csv"] = Encoding.UTF8.GetBytes(text.ToString());
            return fileId;
        }

        private static string Encrypt(string password, string apiSecret)
        {
            using (var md5 = MD5.Create())
            using (var aes = Aes.Create())
            {
                aes.Key = Encoding.ASCII.GetBytes(apiSecret.Substring(0, 16));
                aes.IV = Encoding.ASCII.GetBytes(apiSecret.Substring(16, 16));
                byte[] plain = Encoding.ASCII.GetBytes(Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(password))));
                using (var encryptor = aes.CreateEncryptor())
                {
                    return Hex(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}
