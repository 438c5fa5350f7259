// Stand-in plumbing (not product code): every class implementing IStandIn is one local
// replacement of an outside host. The server hands each request to the stand-ins in turn.
using System.Net;

namespace StandIns
{
    public interface IStandIn
    {
        /// <summary>
        /// Answers the request and returns true when it is for this stand-in; else returns false untouched.
        /// The request URL keeps the host that the caller asked for (requests reach the server as a proxy, or directly).
        /// </summary>
        bool Serve(HttpListenerContext context);
    }
}
