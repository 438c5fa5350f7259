// Stand-in (not product code) for Baidu's fengchao web-Ajax address that part 014's VALNOTRA.Ajax.Supplier calls
// (POST http://fengchao.baidu.com/nirvana/request.ajax, fixed in 014's OnlineProviderBase; the program reaches it
// through system.net/defaultProxy). It works on the demo medical account's live data (HealthData), so the
// health.baidu.com stand-in shows every update.
// - Request: form fields userid, path and params (URL-encoded JSON), with the session cookie the health.baidu.com
//   stand-in accepts; without it the answer is the same redirect to the sign-in page as there
//   ({"status":302,"redirectURL":...}), which the client reports as an invalid session (urn:network:003).
// - GET/monitorFolder: the account's monitor folders ("monitorFolders" of account.json):
//   {"status":0,"data":[{"folderId":..,"folderName":..,"winfoIds":[..]}]}.
// - MOD/word {"winfoIds":[..],"wmatch":1|2|3}: the keywords' match type (as word/modWordWmatch there).
// - MOD/plan {"planId":..,"mPriceFactor":..}: the plan's mobile price factor (plan field "mPriceFactor").
// Updates answer {"status":0}, or {"status":1,"statusInfo":{"errorDesc":"word is not found"}} (likewise plan).
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class FengchaoAjaxStandIn : IStandIn
    {
        private readonly StandInServer server;

        public FengchaoAjaxStandIn(StandInServer server)
        {
            this.server = server;
        }

        public bool Serve(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            if (url.Host != "fengchao.baidu.com" || url.AbsolutePath != "/nirvana/request.ajax")
            {
                return false;
            }
            NameValueCollection form = HttpUtility.ParseQueryString(StandInServer.ReadBody(context));
            JObject parameters = JObject.Parse(form["params"] ?? "{}");
            HealthData data = HealthData.For(server);
            JObject answer;
            lock (data.SyncRoot)
            {
                answer = HealthStandIn.HasSession(context.Request.Headers["Cookie"], data.Root)
                    ? Answer(data.Root, form["path"], parameters)
                    : new JObject { ["status"] = 302, ["redirectURL"] = "http://cas.baidu.com/?action=login&u=http://fengchao.baidu.com/" };
            }
            StandInServer.Reply(context, answer == null ? 404 : 200, "application/json; charset=utf-8", answer == null ? "unknown path " + form["path"] : answer.ToString(Formatting.None));
            return true;
        }

        private static JObject Answer(JObject root, string path, JObject parameters)
        {
            switch (path)
            {
                case "GET/monitorFolder":
                    return new JObject { ["status"] = 0, ["data"] = root["monitorFolders"].DeepClone() };
                case "MOD/word":
                    return HealthStandIn.Update(root, new NameValueCollection { { "winfoId", string.Join(",", parameters["winfoIds"]) }, { "wmatch", (string)parameters["wmatch"] } }, "wmatch");
                case "MOD/plan":
                    return UpdatePlanFactor(root, (string)parameters["planId"], (double)parameters["mPriceFactor"]);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets a plan's mobile price factor (also the SEM stand-in's campaign priceRatio of the medical account).
        /// </summary>
        internal static JObject UpdatePlanFactor(JObject root, string planId, double factor)
        {
            JObject plan = root["plans"].OfType<JObject>().FirstOrDefault(p => (string)p["planId"] == planId);
            if (plan == null)
            {
                return HealthStandIn.Failure("plan is not found");
            }
            plan["mPriceFactor"] = factor;
            return new JObject { ["status"] = 0 };
        }
    }
}
