// Stand-in data (not product code): the demo medical account of <data folder>/health/account.json
// (user name, password, token, userId and session at the root, then the account's stat/pregion,
// "hospital", "plans", "units" and "words" under 014's JSON names). Loaded once per stand-in server
// and kept in memory: the health.baidu.com stand-in changes it and other stand-ins read it, every
// read and update under SyncRoot. The file itself is never written.
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    public class HealthData
    {
        private static readonly ConditionalWeakTable<StandInServer, HealthData> instances = new ConditionalWeakTable<StandInServer, HealthData>();

        private HealthData(string file)
        {
            Root = JObject.Parse(File.ReadAllText(file, Encoding.UTF8));
        }

        /// <summary>
        /// The live data of this server's data folder.
        /// </summary>
        public static HealthData For(StandInServer server)
        {
            return instances.GetValue(server, s => new HealthData(Path.Combine(s.DataFolder, "health", "account.json")));
        }

        public JObject Root { get; private set; }

        public object SyncRoot { get; } = new object();
    }
}
