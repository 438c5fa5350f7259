// Stand-in for the search-keyword data service that 016's SearchKeywordProvider reads
// (GET http://skapi-host.example/apisk/get/{accountId}/{yyyy-MM-dd}/{engine}, fixed in the code;
// it arrives here through the program's system.net/defaultProxy). It keeps no data of its own:
// it reads <data folder>/searchkeyword/records.json, a JSON array of search-term click records
// in the shape the provider parses (SearckKeyword: UserId, UserName, CampaignId, CampaignName,
// AdgroupId, AdgroupName, KeywordId, KeywordName, SearchWord, Price, Matchtype, QihuMatchType,
// ClickTime "yyyy-MM-dd HH:mm:ss", ReferUrl, RedirectUrl, ClientIP, Province, City, BrowserType,
// Impressions, Clicks, Cost, ctr, cpc) plus Engine (1 Baidu, 2 Qihu), and answers the records
// whose UserId is the asked account, whose Engine is the asked engine and whose ClickTime falls on
// the asked day. A day without records answers [] (what the provider takes as an empty day);
// an unreadable records file answers 500.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace StandIns
{
    public class SearchKeywordServiceStandIn : IStandIn
    {
        private const string Host = "skapi-host.example";
        private const string Prefix = "/apisk/get/";
        private readonly StandInServer server;

        public SearchKeywordServiceStandIn(StandInServer server)
        {
            this.server = server;
        }

        public bool Serve(HttpListenerContext context)
        {
            Uri url = context.Request.Url;
            if (url.Host != Host)
            {
                return false;
            }
            // {accountId}/{yyyy-MM-dd}/{engine}
            string[] parts = url.AbsolutePath.StartsWith(Prefix, StringComparison.Ordinal)
                ? url.AbsolutePath.Substring(Prefix.Length).Split('/') : new string[0];
            long accountId;
            int engine;
            if (parts.Length != 3 || !long.TryParse(parts[0], out accountId) || !int.TryParse(parts[2], out engine))
            {
                StandInServer.Reply(context, 404, "text/plain", "not found: " + url.AbsolutePath);
                return true;
            }
            string day = parts[1];

            List<SearchKeywordRecord> records;
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<SearchKeywordRecord>));
            string file = Path.Combine(Path.Combine(server.DataFolder, "searchkeyword"), "records.json");
            try
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    records = (List<SearchKeywordRecord>)serializer.ReadObject(stream);
                }
            }
            catch (Exception ex)
            {
                StandInServer.Reply(context, 500, "text/plain", "bad records file: " + ex.Message);
                return true;
            }

            List<SearchKeywordRecord> found = records
                .Where(r => r.UserId == accountId && r.Engine == engine && (r.ClickTime ?? string.Empty).StartsWith(day, StringComparison.Ordinal))
                .ToList();
            using (MemoryStream output = new MemoryStream())
            {
                serializer.WriteObject(output, found);
                StandInServer.Reply(context, 200, "application/json; charset=utf-8", output.ToArray());
            }
            return true;
        }

        [DataContract]
        public class SearchKeywordRecord
        {
            [DataMember] public long UserId { get; set; }
            [DataMember] public int Engine { get; set; }
            [DataMember] public string UserName { get; set; }
            [DataMember] public long CampaignId { get; set; }
            [DataMember] public string CampaignName { get; set; }
            [DataMember] public long AdgroupId { get; set; }
            [DataMember] public string AdgroupName { get; set; }
            [DataMember] public long KeywordId { get; set; }
            [DataMember] public string KeywordName { get; set; }
            [DataMember] public string SearchWord { get; set; }
            [DataMember] public float Price { get; set; }
            [DataMember] public int Matchtype { get; set; }
            [DataMember] public string QihuMatchType { get; set; }
            [DataMember] public string ClickTime { get; set; }
            [DataMember] public string ReferUrl { get; set; }
            [DataMember] public string RedirectUrl { get; set; }
            [DataMember] public string ClientIP { get; set; }
            [DataMember] public string Province { get; set; }
            [DataMember] public string City { get; set; }
            [DataMember] public string BrowserType { get; set; }
            [DataMember] public int Impressions { get; set; }
            [DataMember] public int Clicks { get; set; }
            [DataMember] public float Cost { get; set; }
            [DataMember] public float ctr { get; set; }
            [DataMember] public float cpc { get; set; }
        }
    }
}
