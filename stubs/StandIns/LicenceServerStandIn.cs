// Stand-in for the licence server (http://licensing.example/api/...) that 009's PermissionService
// calls. It ALWAYS refuses: every verifypermission answer is status 1, so no account is licensed
// through it. recordpermission (the login record) is accepted and written to the console.
using System;
using System.Net;

namespace StandIns
{
    public class LicenceServerStandIn : IStandIn
    {
        public LicenceServerStandIn(StandInServer server)
        {
        }

        public bool Serve(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            if (url.Host != "licensing.example")
            {
                return false;
            }
            string body = StandInServer.ReadBody(context);
            if (url.AbsolutePath == "/api/recordpermission")
            {
                Console.WriteLine("licence: login recorded: " + body);
                StandInServer.Reply(context, 200, "application/json", "{\"status\":0,\"errmsg\":\"\"}");
            }
            else
            {
                StandInServer.Reply(context, 200, "application/json", "{\"status\":1,\"errmsg\":\"该账户未获得授权\"}");
            }
            return true;
        }
    }
}
