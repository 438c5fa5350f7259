// Stand-in (not product code) for the Baidu search result pages that the crawler (004's
// VALNOTRA.CrawlerEngine.Service.CrawlerService) fetches: GET http://www.baidu.com/s?wd=<keyword> (PC) and
// http://m.baidu.com/s?word=<keyword> (mobile), fixed in the crawler; the program reaches them through
// system.net/defaultProxy. The page is in 008's medical layout (ResultPageBuilder.BuildMedical) and lists the
// ads on the keyword, highest bid first:
// - the demo hospital of stubs/data/health/account.json (its hospitalName), with the live bid (through
//   HealthData) of its word equal to the keyword, unless that word, its unit or its plan is paused; so a bid
//   uploaded to the health.baidu.com stand-in moves the hospital's ad, and a keyword it doesn't bid on shows none;
// - the competitors of stubs/data/health/competitors.json ({"competitors":[{"name","description","bids":{keyword:bid}}]}).
// The area parameter is not used. Session as on health.baidu.com: the Cookie header must hold
// __cas__st__3=<session> and __cas__id__3=<userId>; else the answer is a redirect (302) to the sign-in page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class ResultPageStandIn : IStandIn
    {
        private readonly StandInServer server;
        private JObject competitors;

        public ResultPageStandIn(StandInServer server)
        {
            this.server = server;
        }

        public bool Serve(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            bool mobile = url.Host == "m.baidu.com";
            if ((!mobile && url.Host != "www.baidu.com") || url.AbsolutePath != "/s")
            {
                return false;
            }
            string keyword = HttpUtility.ParseQueryString(url.Query, Encoding.UTF8)[mobile ? "word" : "wd"] ?? string.Empty;
            string[] cookie = (context.Request.Headers["Cookie"] ?? string.Empty).Split(';').Select(p => p.Trim()).ToArray();
            HealthData data = HealthData.For(server);
            var ads = new List<Tuple<double, PageAd>>();
            lock (data.SyncRoot)
            {
                JObject root = data.Root;
                if (!cookie.Contains("__cas__st__3=" + (string)root["session"]) || !cookie.Contains("__cas__id__3=" + (string)root["userId"]))
                {
                    context.Response.RedirectLocation = "http://cas.baidu.com/?action=login&u=" + Uri.EscapeDataString(url.AbsoluteUri);
                    StandInServer.Reply(context, 302, "text/html", string.Empty);
                    return true;
                }
                Func<string, string, JToken, bool> live = (list, id, value) => root[list].Any(o => (string)o[id] == (string)value && (int)o["pauseStat"] == 0);
                ads.AddRange(from w in root["words"]
                             where (string)w["word"] == keyword && (int)w["pauseStat"] == 0 && live("units", "unitId", w["unitId"]) && live("plans", "planId", w["planId"])
                             select Tuple.Create((double)w["bid"], new PageAd { Title = (string)root["hospital"]["hospitalName"], Description = (string)root["hospital"]["address"] }));
            }
            competitors = competitors ?? JObject.Parse(File.ReadAllText(Path.Combine(server.DataFolder, "health", "competitors.json"), Encoding.UTF8));
            ads.AddRange(from o in competitors["competitors"]
                         where o["bids"][keyword] != null
                         select Tuple.Create((double)o["bids"][keyword], new PageAd { Title = (string)o["name"], Description = (string)o["description"] }));
            string page = ResultPageBuilder.BuildMedical(keyword, mobile, ads.OrderByDescending(a => a.Item1).Select(a => a.Item2).ToList());
            StandInServer.Reply(context, 200, "text/html; charset=utf-8", page);
            return true;
        }
    }
}
