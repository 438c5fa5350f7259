/*
 * Plain data holder for one keyword search record: user, campaign, ad group and keyword names with
 * their ids, the search word, price and match types, click details such as time, referring and
 * redirect addresses, client IP and location, plus impressions, clicks and cost figures.
 */
using System;

namespace VALNOTRA.Report.Common.SearchKeyword
{
    public class SearckKeyword
    {
        public string UserName { get; set; }
        public long UserId { get; set; }
        public string CampaignName { get; set; }
        public long CampaignId { get; set; }

        public string AdgroupName { get; set; }
        public long AdgroupId { get; set; }

        public string KeywordName { get; set; }
        public long KeywordId { get; set; }
        public string SearchWord { get; set; }
        public float Price { get; set; }
        public int Matchtype { get; set; }
        public string QihuMatchType { get; set; }

        public DateTime ClickTime { get; set; }
        public string ReferUrl { get; set; }

        public string RedirectUrl { get; set; }
        public string ClientIP { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string BrowserType { get; set; }

        /// <summary>
        /// No property here derives ctr or cpc from clicks, impressions or cost, so whoever fills
        /// the object must set them.
        /// </summary>
        public int Impressions { get; set; }
        public int Clicks { get; set; }
        public float Cost { get; set; }
        public float ctr { get; set; }
        public float cpc { get; set; }
    }
}
