using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VALNOTRA.Internal.Common.Cookie
{
    /// <summary>
    /// 各账户的登录 Cookie（按账户Id，进程内）
    /// </summary>
    public static class CookieManager
    {
        private static readonly object locker = new object();
        private static readonly Dictionary<long, BaiduAccountCookie> cookies = new Dictionary<long, BaiduAccountCookie>();

        /// <summary>
        /// 每次登录（成功或失败）之后
        /// </summary>
        public static event Action<BaiduAccountCookie> AfterRefreshCookie;

        internal static void OnAfterRefreshCookie(BaiduAccountCookie cookie)
        {
            // Copied to a local first, so a handler that unsubscribes between the check and the
            // call can't leave a null to invoke.
            Action<BaiduAccountCookie> handler = AfterRefreshCookie;
            if (handler != null)
            {
                handler(cookie);
            }
        }

        private static BaiduAccountCookie GetOrAdd(VALNOTRAAccountData account)
        {
            lock (locker)
            {
                BaiduAccountCookie cookie;
                // One BaiduAccountCookie per account ID; later calls return the same object.
                if (!cookies.TryGetValue(account.ID, out cookie))
                {
                    cookie = new BaiduAccountCookie(account);
                    cookies.Add(account.ID, cookie);
                }
                // Replaced with the latest account data, so changed login details are used at the
                // next login.
                cookie.Account = account;
                return cookie;
            }
        }

        /// <summary>
        /// 程序启动时：依次登录这些账户
        /// </summary>
        public static void AutoLoadCookie(IEnumerable<VALNOTRAAccountData> accounts)
        {
            // Copied to a list first. The logins run one after another, and each blocks until it
            // finishes.
            foreach (VALNOTRAAccountData account in accounts.ToList())
            {
                GetOrAdd(account).AutoRefresh();
            }
        }

        /// <summary>
        /// 账户已登录的 Cookie；未登录或登录失败为 null
        /// </summary>
        public static BaiduAccountCookie GetCookie(long accountId)
        {
            lock (locker)
            {
                BaiduAccountCookie cookie;
                // An account whose last login failed also gives null, because its Cookie is null.
                return cookies.TryGetValue(accountId, out cookie) && cookie.Cookie != null ? cookie : null;
            }
        }

        /// <summary>
        /// 按 Cookie 文本查找；找不到为 null
        /// </summary>
        public static BaiduAccountCookie FindCookie(string cookie)
        {
            lock (locker)
            {
                // The null check keeps a null search from matching accounts whose login failed.
                return cookies.Values.FirstOrDefault(c => c.Cookie != null && c.Cookie == cookie);
            }
        }

        /// <summary>
        /// 账户的 Cookie 是否仍然有效（不登录）
        /// </summary>
        public static bool CheckAnyCookieValid(long accountId)
        {
            BaiduAccountCookie cookie = GetCookie(accountId);
            return cookie != null && cookie.CheckCookie();
        }

        /// <summary>
        /// 确保账户有有效的 Cookie：现有的仍有效则用它，否则重新登录。owner 为提示的所属窗口
        /// </summary>
        public static bool EnsureCookie(VALNOTRAAccountData account, Control owner = null)
        {
            // Checking first avoids a new login while the session still works, but the check
            // itself makes a request to the server.
            BaiduAccountCookie cookie = GetOrAdd(account);
            if (cookie.CheckCookie())
            {
                return true;
            }
            return cookie.AutoRefresh();
        }

        /// <summary>
        /// 自动登录失败后的手动登录：用账户保存的密码再登录一次
        /// </summary>
        public static bool ManualLogin(BaiduAccountCookie cookie, Control owner)
        {
            return cookie.AutoRefresh();
        }

        /// <summary>
        /// 让账户可用：已有 Cookie 即可，否则（有效账户）登录一次
        /// </summary>
        public static bool ForceSetCookieEnable(long accountId)
        {
            // Only checks that cookie text exists, not that the session is still valid.
            if (GetCookie(accountId) != null)
            {
                return true;
            }
            VALNOTRAAccountData account = AccountCacheManager.GetAccount(accountId);
            // An account not found in the cache gives false without a login attempt.
            return account != null && GetOrAdd(account).AutoRefresh();
        }
    }
}
