// Stand-in (not product code) for the Baidu SEM API v3 SOAP services that part 015 calls
// (AccountService, CampaignService, AdgroupService, KeywordService, CreativeService, BulkJobService,
// ReportService) and the keyword preview of part 003 (RankService.getPreview: for each keyword a result
// page built by ResultPageBuilder, listing the ads that bid on it, see Preview), answered in the
// XmlSerializer shapes of 015's and 003's proxies. Endpoints (from the
// program's .config, see stubs/data/baidu/client-endpoints.config):
//   http://127.0.0.1:<port>/baidu/sms/v3/<Service>      SOAP 1.1
//   http://127.0.0.1:<port>/baidu/files/<id>/<name>     bulk material files (gzip CSV) and report CSVs
// Data: stubs/data/baidu/accounts.json (accounts with their campaigns > adgroups > keywords, creatives),
// stubs/data/baidu/competitors.json (other advertisers of the preview: name, domain, description, bid per keyword).
// It is read once per server; adds, updates and deletes change the copy in memory only.
// The medical accounts (health-demo, whose userid is the userId of stubs/data/health/account.json, and health-zero,
// balance 0) hold no campaigns here: keyword and campaign updates of health-demo change the health.baidu.com
// stand-in's live data instead (see UpdateHealth).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class BaiduSemStandIn : IStandIn
    {
        private const string Prefix = "/baidu/";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace V3 = "https://api.baidu.com/valnotra/sms/v3";
        private static readonly XNamespace Common = "http://api.baidu.com/valnotra/common/v2";

        // Element order of each data type (the Order of 015's proxy types); arrays and nested types.
        private static readonly Dictionary<string, string[]> Fields = new Dictionary<string, string[]>
        {
            { "accountInfoType", new[] { "userid", "balance", "cost", "payment", "budgetType", "budget", "regionTarget", "excludeIp", "openDomains", "regDomain", "budgetOfflineTime", "weeklyBudget", "userStat" } },
            { "campaignTypes", new[] { "campaignId", "campaignName", "budget", "regionTarget", "excludeIp", "negativeWords", "exactNegativeWords", "schedule", "showProb", "priceRatio", "pause", "status" } },
            { "adgroupTypes", new[] { "adgroupId", "campaignId", "adgroupName", "maxPrice", "negativeWords", "exactNegativeWords", "pause", "status", "priceRatio" } },
            { "keywordTypes", new[] { "keywordId", "adgroupId", "keyword", "price", "pcDestinationUrl", "mobileDestinationUrl", "matchType", "phraseType", "pause", "status" } },
            { "creativeTypes", new[] { "creativeId", "adgroupId", "title", "description1", "description2", "pcDestinationUrl", "pcDisplayUrl", "mobileDestinationUrl", "mobileDisplayUrl", "pause", "status" } },
            { "schedule", new[] { "weekDay", "startHour", "endHour" } },
            { "budgetOfflineTime", new[] { "flag", "time" } },
        };
        private static readonly HashSet<string> ArrayFields = new HashSet<string> { "regionTarget", "excludeIp", "openDomains", "budgetOfflineTime", "weeklyBudget", "negativeWords", "exactNegativeWords", "schedule" };

        // Material levels: request element, id field, parent id field, child list in the data.
        private class Level
        {
            public string Element, Id, ParentId, List, ParentList;
        }

        private static readonly Dictionary<string, Level> Levels = new Dictionary<string, Level>
        {
            { "Campaign", new Level { Element = "campaignTypes", Id = "campaignId", List = "campaigns" } },
            { "Adgroup", new Level { Element = "adgroupTypes", Id = "adgroupId", ParentId = "campaignId", List = "adgroups", ParentList = "campaigns" } },
            { "Keyword", new Level { Element = "keywordTypes", Id = "keywordId", ParentId = "adgroupId", List = "keywords", ParentList = "adgroups" } },
            { "Creative", new Level { Element = "creativeTypes", Id = "creativeId", ParentId = "adgroupId", List = "creatives", ParentList = "adgroups" } },
        };

        private readonly StandInServer server;
        private readonly object sync = new object();
        private JObject data;
        private JObject competitors;
        private long lastId;

        /// <summary>
        /// 每个账户的预览配额（每个关键词用去1，ResHeader 的 rquota 为剩余）
        /// </summary>
        private const int PreviewQuota = 1000;
        private readonly ConcurrentDictionary<string, byte[]> files = new ConcurrentDictionary<string, byte[]>();

        public BaiduSemStandIn(StandInServer server)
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
            if (path.StartsWith(Prefix + "files/", StringComparison.OrdinalIgnoreCase))
            {
                byte[] file;
                if (files.TryGetValue(path.Substring(Prefix.Length + 6), out file))
                {
                    StandInServer.Reply(context, 200, "application/octet-stream", file);
                }
                else
                {
                    StandInServer.Reply(context, 404, "text/plain", "no such file");
                }
                return true;
            }
            XDocument request = XDocument.Parse(StandInServer.ReadBody(context));
            XElement body = request.Root.Element(Soap + "Body").Elements().First();
            XElement auth = request.Descendants().FirstOrDefault(e => e.Name.LocalName == "AuthHeader");
            string operation = body.Name.LocalName.Replace("Request", string.Empty);
            var failures = new List<XElement>();
            var answer = new List<XElement>();
            JObject account;
            lock (sync)
            {
                account = FindAccount(auth);
                if (account == null)
                {
                    failures.Add(Failure(8206, "用户名、密码或token错误", 0));
                }
                else
                {
                    Answer(account, operation, body, answer, failures);
                }
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName),
                new XElement(Soap + "Header", new XElement(Common + "ResHeader", new XAttribute("xmlns", Common.NamespaceName),
                    failures, new XElement(Common + "rquota", account == null ? 0 : (int?)account["rquota"] ?? PreviewQuota),
                    new XElement(Common + "status", failures.Count == 0 ? 0 : 2))),
                new XElement(Soap + "Body", new XElement(V3 + (operation + "Response"), new XAttribute("xmlns", V3.NamespaceName), answer)));
            StandInServer.Reply(context, 200, "text/xml; charset=utf-8", envelope.ToString(SaveOptions.DisableFormatting));
            return true;
        }

        private JObject FindAccount(XElement auth)
        {
            if (data == null)
            {
                string file = Path.Combine(server.DataFolder, "baidu", "accounts.json");
                data = (JObject)JsonConvert.DeserializeObject(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                lastId = data.Descendants().OfType<JProperty>().Where(p => p.Name.EndsWith("Id") || p.Name == "userid").Select(p => (long)p.Value).DefaultIfEmpty(0).Max();
            }
            if (auth == null)
            {
                return null;
            }
            Func<string, string> value = name => (string)auth.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return data["accounts"].OfType<JObject>().FirstOrDefault(a => (string)a["username"] == value("username")
                && (string)a["password"] == value("password") && (string)a["token"] == value("token"));
        }

        private void Answer(JObject account, string operation, XElement body, List<XElement> answer, List<XElement> failures)
        {
            Func<string, string> arg = name => (string)body.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            switch (operation)
            {
                case "getAccountInfo":
                    answer.Add(ToXml("accountInfoType", account, null, null));
                    return;
                case "updateAccountInfo":
                    Merge(account, FromXml(body.Elements().First(e => e.Name.LocalName == "accountInfoType")));
                    answer.Add(ToXml("accountInfoType", account, null, null));
                    return;
                case "getAllCampaign":
                    answer.AddRange(account["campaigns"].Select(c => ToXml("campaignTypes", (JObject)c, null, null)));
                    return;
                case "getAllObjects":
                    answer.Add(new XElement("fileId", BuildMaterialFiles(account, body.Elements().Where(e => e.Name.LocalName == "campaignIds").Select(e => (string)e).ToList())));
                    return;
                case "getFileState":
                case "getReportState":
                    // Files are built inside the call that asks for them, so a poll never finds
                    // one still being generated. The real service prepares them in the background.
                    answer.Add(new XElement("isGenerated", files.Keys.Any(k => k.StartsWith(arg(operation == "getFileState" ? "fileId" : "reportId") + "/")) ? 3 : 4));
                    return;
                case "getFilePath":
                    foreach (string name in new[] { "account", "campaign", "adgroup", "keyword", "creative" })
                    {
                        answer.Add(new XElement(name + "FilePath", server.BaseUrl + "baidu/files/" + arg("fileId") + "/" + name + ".csv.gz"));
                    }
                    return;
                case "getProfessionalReportId":
                    answer.Add(new XElement("reportId", BuildReport(account, body.Elements().First(e => e.Name.LocalName == "reportRequestType"))));
                    return;
                case "getReportFileUrl":
                    answer.Add(new XElement("reportFilePath", server.BaseUrl + "baidu/files/" + arg("reportId") + "/report.csv"));
                    return;
                case "getPreview":
                    Preview(account, body, answer, failures);
                    return;
            }
            if (UpdateHealth(account, operation, body, answer, failures))
            {
                return;
            }
            string verb = new[] { "add", "update", "delete" }.FirstOrDefault(v => operation.StartsWith(v));
            Level level;
            if (verb == null || !Levels.TryGetValue(operation.Substring(verb.Length), out level))
            {
                failures.Add(Failure(901, "不支持的操作 " + operation, 0));
                return;
            }
            if (verb == "delete")
            {
                var ids = body.Elements().Where(e => e.Name.LocalName.EndsWith("Ids")).Select(e => (string)e).ToList();
                for (int i = 0; i < ids.Count; i++)
                {
                    JObject item = Find(account, level.List, level.Id, ids[i]);
                    if (item == null)
                    {
                        failures.Add(Failure(902, "对象不存在 " + ids[i], i));
                    }
                    else
                    {
                        item.Remove();
                    }
                }
                answer.Add(new XElement("result", failures.Count == 0 ? 1 : 0));
                return;
            }
            var items = body.Elements().Where(e => e.Name.LocalName == level.Element).Select(FromXml).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                JObject target = verb == "update" ? Find(account, level.List, level.Id, (string)items[i][level.Id]) : null;
                JObject parent = level.ParentId == null ? account : Find(account, level.ParentList, level.ParentId, (string)items[i][level.ParentId]);
                if (verb == "update" && target != null)
                {
                    Merge(target, items[i]);
                }
                else if (verb == "add" && parent != null)
                {
                    target = items[i];
                    target[level.Id] = ++lastId;
                    target.Remove(level.ParentId);
                    ((JArray)(parent[level.List] ?? (parent[level.List] = new JArray()))).Add(target);
                }
                if (target == null)
                {
                    failures.Add(Failure(902, "对象或其上级不存在", i));
                    answer.Add(new XElement(level.Element));
                }
                else
                {
                    answer.Add(ToXml(level.Element, target, level.ParentId, ParentOf(target)));
                }
            }
        }

        /// <summary>
        /// 医疗账户（userid 同 health/account.json 的 userId）的关键词和计划修改落在 health.baidu.com 替身的数据上（HealthData）：
        /// keywordId 即 winfoId（matchType → wmatch，pause → pauseStat），campaignId 即 planId（priceRatio → mPriceFactor）。
        /// </summary>
        private bool UpdateHealth(JObject account, string operation, XElement body, List<XElement> answer, List<XElement> failures)
        {
            HealthData health = HealthData.For(server);
            lock (health.SyncRoot)
            {
                if ((operation != "updateKeyword" && operation != "updateCampaign") || (string)account["userid"] != (string)health.Root["userId"])
                {
                    return false;
                }
                string element = operation == "updateKeyword" ? "keywordTypes" : "campaignTypes";
                var items = body.Elements().Where(e => e.Name.LocalName == element).Select(FromXml).ToList();
                for (int i = 0; i < items.Count; i++)
                {
                    var results = new List<JObject>();
                    if (items[i]["priceRatio"] != null)
                    {
                        results.Add(FengchaoAjaxStandIn.UpdatePlanFactor(health.Root, (string)items[i]["campaignId"], (double)items[i]["priceRatio"]));
                    }
                    if (items[i]["matchType"] != null)
                    {
                        results.Add(HealthStandIn.Update(health.Root, new NameValueCollection { { "winfoId", (string)items[i]["keywordId"] }, { "wmatch", (string)items[i]["matchType"] } }, "wmatch"));
                    }
                    if (items[i]["pause"] != null)
                    {
                        results.Add(HealthStandIn.Update(health.Root, new NameValueCollection { { "winfoId", (string)items[i]["keywordId"] }, { "pauseStat", (bool)items[i]["pause"] ? "1" : "0" } }, "pauseStat"));
                    }
                    JObject failed = results.FirstOrDefault(r => (int)r["status"] != 0);
                    if (failed != null)
                    {
                        failures.Add(Failure(902, (string)failed["statusInfo"]["errorDesc"], i));
                    }
                    answer.Add(ToXml(element, items[i], null, null));
                }
            }
            return true;
        }

        /// <summary>
        /// 推广预览：每个关键词一页（device 0 PC、1 移动）。广告为各账户中与该词相同且未暂停的关键词
        /// （取其单元第一个未暂停的创意，显示账户的域名）和 competitors.json 中出价于该词的对手，按出价从高到低。
        /// </summary>
        private void Preview(JObject account, XElement body, List<XElement> answer, List<XElement> failures)
        {
            var keywords = body.Elements().Where(e => e.Name.LocalName == "keyWords").Select(e => (string)e).ToList();
            int device = (int)body.Elements().First(e => e.Name.LocalName == "device");
            if (keywords.Count == 0 || (device != 0 && device != 1))
            {
                failures.Add(keywords.Count == 0 ? Failure(90191801, "The request keyword number is zero", 0) : Failure(90191803, "The request device code is neither 0(PC) nor 1(MOBILE)", 0));
                return;
            }
            competitors = competitors ?? JObject.Parse(File.ReadAllText(Path.Combine(server.DataFolder, "baidu", "competitors.json")));
            Func<JToken, bool> live = t => !((bool?)t["pause"] ?? false);
            foreach (string keyword in keywords)
            {
                var own = from a in data["accounts"].OfType<JObject>()
                          from c in a["campaigns"].OfType<JObject>().Where(live)
                          from g in (c["adgroups"] ?? new JArray()).OfType<JObject>().Where(live)
                          from k in (g["keywords"] ?? new JArray()).OfType<JObject>().Where(live)
                          let creative = (g["creatives"] ?? new JArray()).OfType<JObject>().FirstOrDefault(live)
                          where (string)k["keyword"] == keyword && creative != null
                          select new { bid = (double)k["price"], ad = new PageAd { Title = Regex.Replace((string)creative["title"], "{[^}]*}", keyword),
                              Description = (string)creative["description1"] + (string)creative["description2"], Domain = (string)a["regDomain"] } };
                var others = from o in competitors["competitors"]
                             where o["bids"][keyword] != null
                             select new { bid = (double)o["bids"][keyword], ad = new PageAd { Title = (string)o["name"], Description = (string)o["description"], Domain = (string)o["domain"] } };
                var ads = own.Concat(others).OrderByDescending(x => x.bid).Select(x => x.ad).ToList();
                answer.Add(new XElement("previewInfos", new XElement("keyword", keyword), new XElement("html", ResultPageBuilder.Build(keyword, device == 1, ads))));
            }
            account["rquota"] = ((int?)account["rquota"] ?? PreviewQuota) - keywords.Count;
        }

        private static JObject Find(JObject account, string list, string idField, string id)
        {
            return account.Descendants().OfType<JProperty>().Where(p => p.Name == list).SelectMany(p => p.Value.OfType<JObject>())
                .FirstOrDefault(o => (string)o[idField] == id);
        }

        private static string ParentOf(JObject item)
        {
            // item > JArray > JProperty > parent object
            JObject parent = item.Parent == null ? null : item.Parent.Parent == null ? null : item.Parent.Parent.Parent as JObject;
            return parent == null ? null : (string)(parent["adgroupId"] ?? parent["campaignId"]);
        }

        private static void Merge(JObject target, JObject changes)
        {
            foreach (JProperty change in changes.Properties())
            {
                // "$" alone clears a list
                bool clear = change.Value is JArray && change.Value.Count() == 1 && change.Value[0].Type == JTokenType.String && (string)change.Value[0] == "$";
                target[change.Name] = clear ? new JArray() : change.Value;
            }
        }

        private static XElement Failure(int code, string message, int position)
        {
            return new XElement(Common + "failures", new XElement(Common + "code", code), new XElement(Common + "message", message), new XElement(Common + "position", position));
        }

        private static XElement ToXml(string name, JObject item, string parentField, string parentId)
        {
            var element = new XElement(name);
            foreach (string field in Fields[name])
            {
                JToken value = field == parentField ? parentId : item[field];
                if (value == null || value.Type == JTokenType.Null)
                {
                    continue;
                }
                foreach (JToken one in value is JArray ? value.Children().ToArray() : new[] { value })
                {
                    element.Add(one is JObject ? ToXml(field, (JObject)one, null, null) : new XElement(field, Text(one)));
                }
            }
            return element;
        }

        private static string Text(JToken value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value.Type == JTokenType.Boolean)
            {
                return (bool)value ? "true" : "false";
            }
            return value.Type == JTokenType.Float ? ((double)value).ToString(CultureInfo.InvariantCulture) : (string)value;
        }

        private static JObject FromXml(XElement element)
        {
            var item = new JObject();
            foreach (var group in element.Elements().GroupBy(e => e.Name.LocalName))
            {
                Func<XElement, JToken> read = e => e.HasElements ? (JToken)FromXml(e) : (string)e;
                item[group.Key] = ArrayFields.Contains(group.Key) ? new JArray(group.Select(read)) : read(group.First());
            }
            return item;
        }

        /// <summary>
        /// 五个gzip的CSV物料文件，列的位置同SyncMaterialDal的读取；返回文件ID。
        /// </summary>
        private string BuildMaterialFiles(JObject account, List<string> campaignIds)
        {
            string id = Guid.NewGuid().ToString("N");
            var campaigns = account["campaigns"].OfType<JObject>().Where(c => campaignIds.Count == 0 || campaignIds.Contains((string)c["campaignId"])).ToList();
            var adgroups = campaigns.SelectMany(c => (c["adgroups"] ?? new JArray()).OfType<JObject>().Select(g => new { c, g })).ToList();
            Func<JToken, string> list = t => t == null || !t.Any() ? "-" : string.Join("||", t.Select(v => v is JObject ? string.Join(",", ((JObject)v).Properties().Select(p => Text(p.Value))) : Text(v)));
            Func<JToken, string> b = t => t != null && (bool)t ? "True" : "False";
            files[id + "/account.csv.gz"] = Gzip(new[] { new[] { "userid", "balance", "budget" }, new[] { Text(account["userid"]), Text(account["balance"]), Text(account["budget"]) } });
            files[id + "/campaign.csv.gz"] = Gzip(Header(14).Concat(campaigns.Select(c => new[] { Text(c["campaignId"]), Text(c["campaignName"]), Text(c["budget"]), list(c["regionTarget"]), list(c["excludeIp"]),
                list(c["negativeWords"]), list(c["exactNegativeWords"]), list(c["schedule"]), "-", Text(c["showProb"]), "0", Text(c["priceRatio"]), b(c["pause"]), Text(c["status"]) })));
            files[id + "/adgroup.csv.gz"] = Gzip(Header(8).Concat(adgroups.Select(x => new[] { Text(x.c["campaignId"]), Text(x.g["adgroupId"]), Text(x.g["adgroupName"]), Text(x.g["maxPrice"]),
                list(x.g["negativeWords"]), list(x.g["exactNegativeWords"]), b(x.g["pause"]), Text(x.g["status"]) })));
            files[id + "/keyword.csv.gz"] = Gzip(Header(18).Concat(adgroups.SelectMany(x => (x.g["keywords"] ?? new JArray()).OfType<JObject>().Select(k => new[] { Text(x.c["campaignId"]), Text(x.g["adgroupId"]),
                Text(k["keywordId"]), Text(k["keyword"]), Text(k["price"]), Text(k["pcDestinationUrl"]), Text(k["mobileDestinationUrl"]), Text(k["matchType"]), b(k["pause"]), Text(k["status"]),
                Text(k["pcQuality"] ?? 0), "0", Text(k["mobileQuality"] ?? 0), Text(k["phraseType"] ?? 0), "0", "0", "0", "0" }))));
            files[id + "/creative.csv.gz"] = Gzip(Header(12).Concat(adgroups.SelectMany(x => (x.g["creatives"] ?? new JArray()).OfType<JObject>().Select(k => new[] { Text(x.c["campaignId"]), Text(x.g["adgroupId"]),
                Text(k["creativeId"]), Text(k["title"]), Text(k["description1"]), Text(k["description2"]), Text(k["pcDestinationUrl"]), Text(k["pcDisplayUrl"]), Text(k["mobileDestinationUrl"]),
                Text(k["mobileDisplayUrl"]), b(k["pause"]), Text(k["status"]) }))));
            return id;
        }

        /// <summary>
        /// 专业报告：按请求的日期范围和级别（reportType 2账户 10计划 11单元 14关键词 12创意），
        /// 汇总数据文件中关键词与创意的 perf（每天的 impression、click、cost、conversion）。返回报告ID。
        /// </summary>
        private string BuildReport(JObject account, XElement request)
        {
            Func<string, string> arg = name => (string)request.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            DateTime first = DateTime.Parse(arg("startDate")).Date, last = DateTime.Parse(arg("endDate")).Date;
            int reportType = int.Parse(arg("reportType"));
            string leaf = reportType == 12 ? "creatives" : "keywords", leafId = reportType == 12 ? "creativeId" : "keywordId";
            var rows = from c in account["campaigns"].OfType<JObject>()
                       from g in (c["adgroups"] ?? new JArray()).OfType<JObject>()
                       from k in (g[leaf] ?? new JArray()).OfType<JObject>()
                       from p in (k["perf"] ?? new JArray()).OfType<JObject>()
                       let date = DateTime.Parse((string)p["date"]).Date
                       where date >= first && date <= last
                       select new { date, ids = reportType == 2 ? new[] { Text(account["userid"]) } : reportType == 10 ? new[] { Text(c["campaignId"]) }
                           : reportType == 11 ? new[] { Text(c["campaignId"]), Text(g["adgroupId"]) } : new[] { Text(c["campaignId"]), Text(g["adgroupId"]), Text(k[leafId]) }, p };
            var lines = rows.GroupBy(r => r.date.ToString("yyyy-MM-dd") + "|" + string.Join("|", r.ids)).Select(grp =>
            {
                double shows = grp.Sum(r => (double)r.p["impression"]), clicks = grp.Sum(r => (double)r.p["click"]), cost = grp.Sum(r => (double)r.p["cost"]);
                var line = new List<string> { grp.First().date.ToString("yyyy-MM-dd") };
                line.AddRange(reportType == 2 ? grp.First().ids : new[] { Text(account["userid"]) }.Concat(grp.First().ids));
                if (reportType == 14)
                {
                    line.Add("-");
                }
                line.AddRange(new[] { shows, clicks, cost, shows == 0 ? 0 : clicks * 100 / shows, clicks == 0 ? 0 : cost / clicks, shows == 0 ? 0 : cost * 1000 / shows, grp.Sum(r => (double?)r.p["conversion"] ?? 0) }
                    .Select((v, i) => Math.Round(v, 2).ToString(CultureInfo.InvariantCulture) + (i == 3 ? "%" : string.Empty)));
                if (reportType == 14 || reportType == 12)
                {
                    line.Add(Math.Round(grp.Average(r => (double?)r.p["position"] ?? 0), 2).ToString(CultureInfo.InvariantCulture));
                }
                return line.ToArray();
            });
            string id = Guid.NewGuid().ToString("N");
            files[id + "/report.csv"] = Csv(new[] { new[] { "date", "ids" } }.Concat(lines));
            return id;
        }

        private static IEnumerable<string[]> Header(int columns)
        {
            return new[] { Enumerable.Range(0, columns).Select(i => "c" + i).ToArray() };
        }

        private static byte[] Csv(IEnumerable<string[]> rows)
        {
            var text = new StringBuilder();
            foreach (string[] row in rows)
            {
                text.AppendLine(string.Join(",", row.Select(v => "\"" + (v ?? string.Empty).Replace("\"", "\"\"") + "\"")));
            }
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private static byte[] Gzip(IEnumerable<string[]> rows)
        {
            byte[] csv = Csv(rows);
            using (var output = new MemoryStream())
            {
                using (var zip = new GZipStream(output, CompressionMode.Compress))
                {
                    zip.Write(csv, 0, csv.Length);
                }
                return output.ToArray();
            }
        }
    }
}
