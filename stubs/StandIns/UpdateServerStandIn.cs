// Stand-in for the update server of the VALNOTRA programs (the address in their UpdateUrl
// setting, default http://app.vendor.example/datareport/update/info). It serves, unchanged, the
// files under <data folder>/update/: GET http://127.0.0.1:<port>/update/<path> answers the
// file <data folder>/update/<path>, e.g. /update/info (the manifest that update.exe and the
// start-up checks read) and /update/files/<name> (the files the manifest names). Query strings
// (update.exe adds ?Guid=...) are ignored; a missing file answers 404.
using System;
using System.IO;
using System.Net;

namespace StandIns
{
    public class UpdateServerStandIn : IStandIn
    {
        private const string Prefix = "/update/";
        private readonly StandInServer server;

        public UpdateServerStandIn(StandInServer server)
        {
            this.server = server;
        }

        public bool Serve(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            bool local = url.Host == "127.0.0.1" || url.Host == "localhost";
            string path = Uri.UnescapeDataString(url.AbsolutePath);
            if (!local || !path.StartsWith(Prefix, StringComparison.Ordinal))
            {
                return false;
            }
            string root = Path.GetFullPath(Path.Combine(server.DataFolder, "update")) + Path.DirectorySeparatorChar;
            string file = Path.GetFullPath(Path.Combine(root, path.Substring(Prefix.Length)));
            if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file))
            {
                StandInServer.Reply(context, 404, "text/plain", "not found: " + path);
                return true;
            }
            StandInServer.Reply(context, 200, "application/octet-stream", File.ReadAllBytes(file));
            return true;
        }
    }
}
