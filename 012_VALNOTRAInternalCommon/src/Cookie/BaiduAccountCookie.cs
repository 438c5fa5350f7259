using System;
using System.Collections.Generic;
using VALNOTRA.Common;
using VALNOTRA.CrawlerComm;
using VALNOTRA.Medical.Material;
using VALNOTRA.WebAutoLogin;

namespace VALNOTRA.Internal.Common.Cookie
{
    /// <summary>
    /// 一个账户的登录会话 Cookie（健康推广 health.baidu.com 用）
    /// </summary>
    public class BaiduAccountCookie
    {
        public BaiduAccountCookie(VALNOTRAAccountData account)
        {
            Account = account;
        }

        public VALNOTRAAccountData Account { get; internal set; }

        /// <summary>
        /// 登录会话的 Cookie；未登录或登录失败为 null
        /// </summary>
        public string Cookie { get; private set; }

        /// <summary>
        /// 用账户保存的用户名、密码和密保重新登录，取得新的 Cookie；之后通知 CookieManager.AfterRefreshCookie
        /// </summary>
        public bool AutoRefresh()
        {
            string cookie;
            KeyValuePair<bool, CrawlException> result = WebAutoLoginFactory.GetBaiduTGAutoLoginService()
                .LoginMedical(Account.Name, Account.Password, Account.SecretQuestion, Account.SecretAnwser, out cookie);
            // Cleared on failure, so a stale session is not reused and CookieManager.GetCookie
            // returns null for this account.
            Cookie = result.Key ? cookie : null;
            if (!result.Key)
            {
                LogHandlerService.DefaultLogger.WriteLog(Account.Name + "：自动登录失败，" + result.Value.Message);
            }
            // Raised after both success and failure, on the calling thread.
            CookieManager.OnAfterRefreshCookie(this);
            return result.Key;
        }

        /// <summary>
        /// 检查 Cookie 是否仍然有效：用它读取一次健康推广的账户信息，会话失效或访问失败都为无效
        /// </summary>
        public bool CheckCookie()
        {
            // Reads Cookie once, so a concurrent AutoRefresh can't change the value in the middle
            // of this check.
            string cookie = Cookie;
            if (string.IsNullOrEmpty(cookie))
            {
                return false;
            }
            try
            {
                // Any exception, including a network error, counts as an invalid cookie, not only
                // an expired session.
                new OnlineAccountProvider(cookie).GetAccountInfo();
                return true;
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                return false;
            }
        }
    }
}
