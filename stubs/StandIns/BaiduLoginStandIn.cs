// Stand-in for the Baidu sign-in (POST http://cas.baidu.com/?action=login) that 012's
// VALNOTRA.WebAutoLogin calls. Plain: it checks the user name and password against the demo
// medical account in stubs/data/health/account.json (root fields userName, password, userId,
// session) and hands out the session cookie that the health.baidu.com stand-in accepts.
// Answers (JSON): {"status":0,"cookie":"__cas__st__3=<session>; __cas__id__3=<userId>"} or
// {"status":4,"errorMsg":"用户名或密码错误"}.
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class BaiduLoginStandIn : IStandIn
    {
        private readonly string accountFile;

        public BaiduLoginStandIn(StandInServer server)
        {
            accountFile = Path.Combine(server.DataFolder, "health", "account.json");
        }

        public bool Serve(HttpListenerContext context)
        {
            if (context.Request.Url.Host != "cas.baidu.com")
            {
                return false;
            }
            NameValueCollection form = HttpUtility.ParseQueryString(StandInServer.ReadBody(context));
            JObject account = JObject.Parse(File.ReadAllText(accountFile));
            JObject answer;
            if (context.Request.QueryString["action"] == "login"
                && form["username"] == (string)account["userName"] && form["password"] == (string)account["password"])
            {
                answer = new JObject(new JProperty("status", 0),
                    new JProperty("cookie", string.Format("__cas__st__3={0}; __cas__id__3={1}", account["session"], account["userId"])));
            }
            else
            {
                answer = new JObject(new JProperty("status", 4), new JProperty("errorMsg", "用户名或密码错误"));
            }
            StandInServer.Reply(context, 200, "application/json; charset=utf-8", answer.ToString());
            return true;
        }
    }
}
