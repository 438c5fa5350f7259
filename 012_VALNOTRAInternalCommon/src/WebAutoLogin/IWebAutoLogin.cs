using System.Collections.Generic;
using VALNOTRA.CrawlerComm;

namespace VALNOTRA.WebAutoLogin
{
    /// <summary>
    /// 百度账户网页登录
    /// </summary>
    public interface IWebAutoLogin
    {
        /// <summary>
        /// 登录医疗推广账户。成功时 Key 为 true，cookie 为登录会话的 Cookie；
        /// 失败时 Key 为 false，Value 的 Message（和 InnerException.Message）为失败原因，cookie 为 null。
        /// </summary>
        KeyValuePair<bool, CrawlException> LoginMedical(string userName, string password, string secretQuestion, string secretAnswer, out string cookie);
    }
}
