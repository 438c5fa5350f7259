// Stand-in (not product code) for health.baidu.com's "biz" JSON endpoints that part 014 calls
// (POST http://health.baidu.com/biz/<area>/<call>, fixed in 014's OnlineProviderBase; the program
// reaches it through system.net/defaultProxy). It serves the demo medical account of
// stubs/data/health/account.json through HealthData, so an update shows in every later answer.
// - Session: the Cookie header must hold __cas__st__3=<session> and __cas__id__3=<userId> (what the
//   sign-in stand-in hands out); else the answer is the portal's redirect to the sign-in page as a
//   JSON body ({"status":302,"redirectURL":"http://cas.baidu.com/?action=login&u=http://health.baidu.com/"}),
//   which 014's HttpWebUtility reports as an invalid session (urn:network:003).
// - Lists (plan/getPlanList, unit/getUnitList, word/getWordList): navLevel user = all, plan = those of
//   planId, unit = those of planId and unitId; paged by page/pageSize:
//   {"status":0,"data":{"total":N,"listData":[...]}}. Units carry their plan's planName.
// - Infos: account/getUserInfo (userName, stat, pregion), hospital/getHospitalInfo, plan/getPlanInfo
//   (planId), unit/getUnitInfo (unitId): {"status":0,"data":{...}}, or
//   {"status":1,"statusInfo":{"errorDesc":"plan is not found"}} (likewise "unit is not found").
// - Updates word/modWordBid (bid), word/modWordWmatch (wmatch), word/modWordStat (pauseStat; stat
//   follows: 2 paused, back to 1 on resume) set the value on every winfoId of the comma list and
//   answer {"status":0}; an unknown id ("word is not found") or a value that is no number changes nothing.
// startTime/endTime, precise, search and stat are not used: the data holds no daily figures.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class HealthStandIn : IStandIn
    {
        private const string Host = "health.baidu.com";
        private const string Prefix = "/biz/";
        private readonly StandInServer server;

        public HealthStandIn(StandInServer server)
        {
            this.server = server;
        }

        public bool Serve(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            if (url.Host != Host || !url.AbsolutePath.StartsWith(Prefix, StringComparison.Ordinal))
            {
                return false;
            }
            NameValueCollection form = HttpUtility.ParseQueryString(StandInServer.ReadBody(context));
            HealthData data = HealthData.For(server);
            string body;
            lock (data.SyncRoot)
            {
                JObject answer = HasSession(context.Request.Headers["Cookie"], data.Root)
                    ? Answer(data.Root, url.AbsolutePath.Substring(Prefix.Length), form)
                    : new JObject { ["status"] = 302, ["redirectURL"] = "http://cas.baidu.com/?action=login&u=http://health.baidu.com/" };
                body = answer == null ? null : answer.ToString(Formatting.None);
            }
            if (body == null)
            {
                StandInServer.Reply(context, 404, "text/plain", "not found: " + url.AbsolutePath);
            }
            else
            {
                StandInServer.Reply(context, 200, "application/json; charset=utf-8", body);
            }
            return true;
        }

        internal static bool HasSession(string cookie, JObject root)
        {
            string[] pairs = (cookie ?? string.Empty).Split(';').Select(p => p.Trim()).ToArray();
            return pairs.Contains("__cas__st__3=" + (string)root["session"]) && pairs.Contains("__cas__id__3=" + (string)root["userId"]);
        }

        private static JObject Answer(JObject root, string call, NameValueCollection form)
        {
            switch (call)
            {
                case "account/getUserInfo":
                    return Data(new JObject { ["userName"] = root["userName"], ["stat"] = root["stat"], ["pregion"] = root["pregion"] });
                case "hospital/getHospitalInfo":
                    return Data(root["hospital"]);
                case "plan/getPlanList":
                    return List(root, "plans", form);
                case "plan/getPlanInfo":
                    return Info(root, "plans", "planId", form, "plan is not found");
                case "unit/getUnitList":
                    return List(root, "units", form);
                case "unit/getUnitInfo":
                    return Info(root, "units", "unitId", form, "unit is not found");
                case "word/getWordList":
                    return List(root, "words", form);
                case "word/modWordBid":
                    return Update(root, form, "bid");
                case "word/modWordWmatch":
                    return Update(root, form, "wmatch");
                case "word/modWordStat":
                    return Update(root, form, "pauseStat");
                default:
                    return null;
            }
        }

        private static JObject Data(JToken data)
        {
            return new JObject { ["status"] = 0, ["data"] = data.DeepClone() };
        }

        internal static JObject Failure(string errorDesc)
        {
            return new JObject { ["status"] = 1, ["statusInfo"] = new JObject { ["errorDesc"] = errorDesc } };
        }

        private static JObject List(JObject root, string name, NameValueCollection form)
        {
            string level = form["navLevel"];
            List<JObject> items = root[name].OfType<JObject>()
                .Where(i => (level != "plan" && level != "unit") || (string)i["planId"] == form["planId"])
                .Where(i => level != "unit" || (string)i["unitId"] == form["unitId"])
                .ToList();
            int page = int.Parse(form["page"] ?? "1"), pageSize = int.Parse(form["pageSize"] ?? "100");
            JArray listData = new JArray();
            foreach (JObject item in items.Skip((page - 1) * pageSize).Take(pageSize))
            {
                JObject copy = (JObject)item.DeepClone();
                if (name == "units")
                {
                    copy["planName"] = root["plans"].First(p => (string)p["planId"] == (string)item["planId"])["planName"];
                }
                listData.Add(copy);
            }
            return Data(new JObject { ["total"] = items.Count, ["listData"] = listData });
        }

        private static JObject Info(JObject root, string name, string key, NameValueCollection form, string notFound)
        {
            JObject item = root[name].OfType<JObject>().FirstOrDefault(i => (string)i[key] == form[key]);
            return item == null ? Failure(notFound) : Data(item);
        }

        internal static JObject Update(JObject root, NameValueCollection form, string field)
        {
            List<JObject> words = (form["winfoId"] ?? string.Empty).Split(',')
                .Select(id => root["words"].OfType<JObject>().FirstOrDefault(w => (string)w["winfoId"] == id))
                .ToList();
            decimal value;
            if (words.Contains(null))
            {
                return Failure("word is not found");
            }
            if (!decimal.TryParse(form[field], NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return Failure(field + " is invalid");
            }
            foreach (JObject word in words)
            {
                if (field == "bid")
                {
                    word[field] = value;
                }
                else
                {
                    word[field] = (int)value;
                }
                if (field == "pauseStat")
                {
                    word["stat"] = value == 1 ? 2 : ((int)word["stat"] == 2 ? 1 : (int)word["stat"]);
                }
            }
            return new JObject { ["status"] = 0 };
        }
    }
}
