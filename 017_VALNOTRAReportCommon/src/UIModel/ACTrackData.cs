using System;

namespace VALNOTRA.Report.Common.UIModel
{
    /// <summary>
    /// 一条搜索词点击跟踪数据（报表的原始数据行）
    /// </summary>
    public class ACTrackData
    {
        public string UserName { get; set; }
        public long UserId { get; set; }
        public string CampaignName { get; set; }
        public long CampaignId { get; set; }
        public string AdGroupName { get; set; }
        public long AdGroupId { get; set; }
        public string KeywordName { get; set; }
        public long KeywordId { get; set; }
        public string SearchKeyword { get; set; }
        public float Price { get; set; }

        /// <summary>
        /// 百度的匹配类型：1 精确，2 短语，3 广泛
        /// </summary>
        public int MatchType { get; set; }

        private string _matchTypeText;
        /// <summary>
        /// 匹配类型文字：360 的数据直接保存文字，百度的数据由 MatchType 得到
        /// </summary>
        public string MatchTypeText
        {
            get
            {
                // Any set value, even an empty string, overrides MatchType; setting null goes back
                // to deriving it.
                if (_matchTypeText != null)
                {
                    return _matchTypeText;
                }
                switch (MatchType)
                {
                    case 1: return "精确";
                    case 2: return "短语";
                    case 3: return "广泛";
                    // Other values, including the default 0, give null.
                    default: return null;
                }
            }
            set { _matchTypeText = value; }
        }

        public int Impression { get; set; }
        public int Clicks { get; set; }
        public double Cost { get; set; }
        public float CPC { get; set; }
        public DateTime ClickTime { get; set; }

        /// <summary>
        /// 来路页面
        /// </summary>
        public string RefUrl { get; set; }

        /// <summary>
        /// 来路页面的域名；RefUrl 为空时为 null，无法解析时为 RefUrl 本身
        /// </summary>
        public string RefUrlDomain
        {
            get
            {
                if (string.IsNullOrEmpty(RefUrl))
                {
                    return null;
                }
                Uri uri;
                string url = RefUrl.Contains("://") ? RefUrl : "http://" + RefUrl;
                return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : RefUrl;
            }
        }

        public string RedirectUrl { get; set; }
        public string ClientIp { get; set; }

        /// <summary>
        /// IP 段：IPv4 地址的前三段加“*”，例如 1.2.3.4 为 1.2.3.*；其他形式为 ClientIp 本身
        /// </summary>
        public string IpRange
        {
            get
            {
                if (ClientIp == null)
                {
                    return null;
                }
                // Only the number of dots is checked, not digits, so "a.b.c.d" gives "a.b.c.*"; an
                // IPv6 address is returned unchanged.
                string[] parts = ClientIp.Trim().Split('.');
                // The IPv4 case uses the trimmed value, while the fallback returns ClientIp
                // untrimmed.
                return parts.Length == 4 ? string.Join(".", parts[0], parts[1], parts[2], "*") : ClientIp;
            }
        }

        public string Province { get; set; }
        public string City { get; set; }
        public string BrowserType { get; set; }
    }
}
