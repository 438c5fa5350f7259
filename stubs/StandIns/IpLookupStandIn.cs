// Stand-in for the public IP lookup page (http://1111.ip138.com/ic.asp) that 002's
// PermissionConnector.RecordLogin reads: answers with the caller's own address as this server
// sees it, in the GB2312 page layout the caller parses.
using System.Net;
using System.Text;

namespace StandIns
{
    public class IpLookupStandIn : IStandIn
    {
        public IpLookupStandIn(StandInServer server)
        {
        }

        public bool Serve(HttpListenerContext context)
        {
            if (context.Request.Url.Host != "1111.ip138.com")
            {
                return false;
            }
            string page = string.Format("<html><head><title>您的IP地址</title></head><body><center>您的IP是：[{0}] 来自：本机</center></body></html>",
                context.Request.RemoteEndPoint.Address);
            StandInServer.Reply(context, 200, "text/html; charset=gb2312", page, Encoding.GetEncoding("GB2312"));
            return true;
        }
    }
}
