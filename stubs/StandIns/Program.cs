// Stand-in plumbing (not product code): starts the local stand-ins.
// Usage: StandIns.exe [port, default 8600] [data folder, default stubs/data]
using System;
using System.Threading;

namespace StandIns
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8600;
            string data = args.Length > 1 ? args[1] : "stubs/data";
            using (StandInServer server = new StandInServer(data))
            {
                server.Start(port);
                Console.WriteLine("Stand-ins listening on {0} (data: {1})", server.BaseUrl, server.DataFolder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
