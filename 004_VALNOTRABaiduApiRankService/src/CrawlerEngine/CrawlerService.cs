using System;
using VALNOTRA.Internal.Common.Cookie;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using VALNOTRA.AdParser;
using VALNOTRA.BaiduApiRank;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.CrawlerEngine.Service
{
    /// <summary>
    /// 爬虫服务：用账户的Cookie抓取百度搜索结果页（医疗版式），解析广告（008），按域名（医疗为医院名称）定位账户的广告（003）。
    /// 错误代码：20001 网络异常，20003 Cookie无效（未登录或跳转到登录页），10001 其他抓取异常。
    /// </summary>
    public class CrawlerService
    {
        /// <summary>
        /// 百度搜索地址：{0} 关键词，{1} 地域代码
        /// </summary>
        private const string PcSearchUrl = "http://www.baidu.com/s?wd={0}&area={1}";
        private const string MobileSearchUrl = "http://m.baidu.com/s?word={0}&area={1}";

        private static readonly CrawlerService Instance = new CrawlerService();

        private int pendingCount;
        private int completedCount;

        private CrawlerService()
        {
        }

        public static CrawlerService GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Cookie失效时调用：传入失效的Cookie，返回重新登录后的Cookie；null 为登录失败
        /// </summary>
        public Func<string, string> GetNewCookieHandler { get; set; }

        /// <summary>
        /// 账户没有Cookie时调用：让账户可用（登录），成功时其Cookie在 CookieManager 里
        /// </summary>
        public Func<long, bool> GetCookieHandler { get; set; }

        /// <summary>
        /// 更新解析规则（远程配置）
        /// </summary>
        public void UpdateConfigInfo(Dictionary<string, string> configInfo)
        {
            AdParserFactory.GetInstance().UpdateParseRegular(configInfo);
        }

        /// <summary>
        /// 抓取统计：Key 已完成的请求数，Value 等待或进行中的请求数
        /// </summary>
        public KeyValuePair<int, int> CrawlerStateStatistics()
        {
            return new KeyValuePair<int, int>(completedCount, pendingCount);
        }

        /// <summary>
        /// 后台抓取，完成后以 CrawlerItem 调用 callback（在后台线程上）
        /// </summary>
        public void CrawlAsync(Action<object> callback, BaiduCrawlerRequest request)
        {
            // Counted before queuing, so a request still waiting for a pool thread shows as
            // pending.
            Interlocked.Increment(ref pendingCount);
            ThreadPool.QueueUserWorkItem(state =>
            {
                CrawlerItem item = new CrawlerItem { Request = request };
                // Every exception is turned into a CrawlException, so the callback always gets an
                // item with either Result or Error set. Unexpected ones get code 10001.
                try
                {
                    item.Result = Crawl(request);
                }
                catch (CrawlException ex)
                {
                    item.Error = ex;
                }
                catch (Exception ex)
                {
                    item.Error = new CrawlException("10001", ex.Message, ex);
                }
                // Counters change before the callback runs, so statistics already count this item
                // as completed while the callback works.
                Interlocked.Decrement(ref pendingCount);
                Interlocked.Increment(ref completedCount);
                // Runs on a thread-pool thread. The item carries the request so the caller can
                // match results to requests.
                callback(item);
            });
        }

        public CrawlerResultBase GetCrawlerResult(CrawlerItem item)
        {
            return item.Result;
        }

        /// <summary>
        /// 取结果页的Html（实况）；失败时抛出 CrawlException
        /// </summary>
        public string GetRealTimeHtml(BaiduCrawlerRequest request)
        {
            string cookie = GetCookie(request.AccountId);
            string html = Download(request, cookie);
            // A null result means the response was a redirect, which is treated as the login page.
            if (html == null)
            {
                // 跳转到登录页：Cookie失效，重新登录一次
                string newCookie = GetNewCookieHandler == null ? null : GetNewCookieHandler(cookie);
                if (newCookie != null)
                {
                    html = Download(request, newCookie);
                }
                if (html == null)
                {
                    throw new CrawlException("20003", "账户登录已失效");
                }
            }
            return html;
        }

        private string GetCookie(long accountId)
        {
            BaiduAccountCookie cookie = CookieManager.GetCookie(accountId);
            // The handler is called only when no cookie is stored. On success the cookie is read
            // again from CookieManager.
            if (cookie == null && GetCookieHandler != null && GetCookieHandler(accountId))
            {
                cookie = CookieManager.GetCookie(accountId);
            }
            if (cookie == null)
            {
                throw new CrawlException("20003", "账户未登录");
            }
            return cookie.Cookie;
        }

        /// <summary>
        /// 下载结果页；跳转（到登录页）时返回 null
        /// </summary>
        private static string Download(BaiduCrawlerRequest request, string cookie)
        {
            // The keyword is URL-escaped and the area code is inserted as-is. The PC URL uses wd
            // and the mobile URL uses word.
            string url = string.Format(request.DeviceType == DeviceType.Pc ? PcSearchUrl : MobileSearchUrl, Uri.EscapeDataString(request.Keyword), request.AreaCode);
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            // Redirects are not followed, so a 3xx comes back as a response and can be read as an
            // expired cookie.
            webRequest.AllowAutoRedirect = false;
            webRequest.Headers[HttpRequestHeader.Cookie] = cookie;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse())
                {
                    // Any 3xx status counts, e.g. 302.
                    if ((int)response.StatusCode / 100 == 3)
                    {
                        return null;
                    }
                    // The body is always decoded as UTF-8, whatever charset the response declares.
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (WebException ex)
            {
                // Error statuses (4xx/5xx) also arrive here as WebException, so they are reported
                // as 20001 too.
                throw new CrawlException("20001", "网络异常：" + ex.Message, ex);
            }
        }

        /// <summary>
        /// 抓取并解析（按设备取医疗PC或医疗移动版式），定位账户的广告
        /// </summary>
        private BaiduCrawlerResult Crawl(BaiduCrawlerRequest request)
        {
            // 20003 and 20001 from here propagate unchanged to CrawlAsync.
            string html = GetRealTimeHtml(request);
            AdParserType parserType = request.DeviceType == DeviceType.Pc ? AdParserType.BaiduPcMedical : AdParserType.BaiduMobileMedical;
            List<AdInformation> ads = AdParserFactory.GetInstance().GetParserResult(parserType, request.Keyword, html).AdList;
            BaiduCrawlerResult result = new BaiduCrawlerResult
            {
                CrawlerRequest = request,
                Html = html,
                AllAdItems = ads,
                GroupAdItems = ApiAdExtracter.GetMatchedGroupItem(ads, request.GroupDomainList),
                ResponseDateTime = DateTime.Now
            };
            // AdPositionItem stays unset when the request has no domains.
            if (request.DomainList != null && request.DomainList.Any())
            {
                result.AdPositionItem = ApiAdExtracter.GetMatchedItem(ads, request.DomainList, request.MacthType);
            }
            int topCount, leftCount, rightCount;
            ApiAdExtracter.GetAdCount(ads, out topCount, out leftCount, out rightCount);
            result.TopCount = topCount;
            result.LeftCount = leftCount;
            result.RightCount = rightCount;
            return result;
        }
    }
}
