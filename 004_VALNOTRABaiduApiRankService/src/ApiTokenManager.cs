/*
 * Keeps one token per account and decides which token serves each request. A request's own account
 * is preferred if its token is valid and its IntervalTime has passed since LastUsedTime. Otherwise
 * the first other valid token with IsAssistValid set and an elapsed interval is used. Choosing a
 * token stamps its LastUsedTime, which spaces out calls across all worker threads. LogRequestOnce
 * passes each outcome to the token so its interval can adapt. Every access locks the dictionary.
 */
using System;
using System.Collections.Generic;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// 百度Api token管理器
    /// </summary>
    static class ApiTokenManager
    {
        /// <summary>
        /// 获得当前账户token的方法
        /// </summary>
        public static Func<long, ApiTokenInfo> GetCurrentApiTokenHandler;

        /// <summary>
        /// 账户--token信息集
        /// </summary>
        private static Dictionary<long, ApiTokenInfo> dicApiTokens = new Dictionary<long, ApiTokenInfo>();

        /// <summary>
        /// 添加Token
        /// </summary>
        /// <param name="tokenInfo"></param>
        public static void Add(ApiTokenInfo tokenInfo)
        {
            lock (dicApiTokens)
            {
                // Only one token is kept per account, keyed by AccountId.
                if (!dicApiTokens.ContainsKey(tokenInfo.AccountId))
                {
                    // MinValue makes a new token usable right away, because its elapsed time is
                    // far beyond any interval.
                    tokenInfo.LastUsedTime = DateTime.MinValue;
                    tokenInfo.IntervalTime = GetApiIntervalTime(tokenInfo);
                    dicApiTokens.Add(tokenInfo.AccountId, tokenInfo);
                }
                else
                {
                    //尊重目前账户的状态
                    tokenInfo.LastUsedTime = dicApiTokens[tokenInfo.AccountId].LastUsedTime;
                    // The replacement keeps the old pacing time. Its IntervalTime is reset to 8000
                    // ms, and its success and failure history starts empty on the new object.
                    tokenInfo.IntervalTime = GetApiIntervalTime(tokenInfo);
                    dicApiTokens[tokenInfo.AccountId] = tokenInfo;
                }
            }
        }

        /// <summary>
        /// 移除token
        /// </summary>
        /// <param name="accountId"></param>
        public static void Remove(long accountId)
        {
            lock (dicApiTokens)
            {
                if (dicApiTokens.ContainsKey(accountId))
                {
                    dicApiTokens.Remove(accountId);
                }
            }
        }

        /// <summary>
        /// 获得可用的token
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        public static ApiTokenInfo GetValidTokenInfo(long accountId)
        {
            lock (dicApiTokens)
            {
                ApiTokenInfo resultInfo = null;

                #region
                // For an unknown account, the host handler is asked first, and any token it
                // returns is stored here for later lookups.
                if (!dicApiTokens.ContainsKey(accountId))
                {
                    //优先取用当前账户的token
                    if (GetCurrentApiTokenHandler != null)
                    {
                        resultInfo = GetCurrentApiTokenHandler.Invoke(accountId);
                        //初始状态为可用
                        if (resultInfo != null)
                        {
                            resultInfo.LastUsedTime = DateTime.MinValue;
                            resultInfo.IntervalTime = GetApiIntervalTime(resultInfo);
                            dicApiTokens.Add(resultInfo.AccountId, resultInfo);
                        }
                    }

                    //如果当前账户token无可用，则取可用token
                    if (resultInfo == null)
                    {
                        // IsAssistValid is not set by the ApiTokenInfo constructor, so a token
                        // helps other accounts only if the host sets it to true.
                        foreach (var kvp in dicApiTokens)
                        {
                            if (kvp.Value.IsValid && kvp.Value.IsAssistValid)
                            {
                                var ts = DateTime.Now - kvp.Value.LastUsedTime;
                                // Example: with IntervalTime 8000 and a last use 5 s ago, 5000 <
                                // 8000, so this token is skipped.
                                if (ts.TotalMilliseconds >= kvp.Value.IntervalTime)
                                {
                                    resultInfo = kvp.Value;
                                    break;
                                }
                            }
                        }
                    }

                }
                else
                {
                    //优先取用当前账户的token
                    var ts = DateTime.Now - dicApiTokens[accountId].LastUsedTime;
                    var tsTotalMilliseconds = ts.TotalMilliseconds;
                    // The account's own token does not need IsAssistValid; only IsValid and the
                    // elapsed interval are checked.
                    if (dicApiTokens[accountId].IsValid && tsTotalMilliseconds >= dicApiTokens[accountId].IntervalTime)
                    {
                        resultInfo = dicApiTokens[accountId];
                    }
                    else
                    {
                        //如果当前账户token无可用，则取可用token
                        foreach (var kvp in dicApiTokens)
                        {
                            // The requesting account is excluded here because it has just failed
                            // the checks above.
                            if (kvp.Value.IsValid && kvp.Value.IsAssistValid && kvp.Value.AccountId != accountId)
                            {
                                var assistTs = DateTime.Now - kvp.Value.LastUsedTime;
                                var assistTsTotalMilliseconds = assistTs.TotalMilliseconds;
                                if (assistTsTotalMilliseconds >= kvp.Value.IntervalTime)
                                {
                                    resultInfo = kvp.Value;
                                    break;
                                }
                            }
                        }
                    }
                }

                #endregion

                if (resultInfo != null)
                {
                    // Stamping the time here blocks this token for IntervalTime ms from any other
                    // worker until it becomes eligible again.
                    resultInfo.LastUsedTime = DateTime.Now;
                }

                // Null means every candidate is invalid or still waiting out its interval; the
                // worker keeps its request and tries again after its sleep.
                return resultInfo;

            }
        }

        /// <summary>
        /// 根据Token得到请求间隔时间
        /// </summary>
        /// <param name="tokenInfo"></param>
        /// <returns></returns>
        private static int GetApiIntervalTime(ApiTokenInfo tokenInfo)
        {
            // Every token starts at 8000 ms, whatever its contents; RequestHistory then adjusts
            // this per token.
            return 8000;
        }

        /// <summary>
        /// 所请求的结果
        /// </summary>
        /// <param name="usedTokenAccountId"></param>
        /// <param name="isSuccess"></param>
        internal static void LogRequestOnce(long usedTokenAccountId, bool isSuccess)
        {
            lock (dicApiTokens)
            {
                // Outcomes for accounts removed in the meantime are dropped.
                if (dicApiTokens.ContainsKey(usedTokenAccountId))
                {
                    // This adds the outcome to the token's history and replaces its IntervalTime
                    // with the adjusted value.
                    dicApiTokens[usedTokenAccountId].SetRequestOnce(isSuccess);
                }
            }
        }

    }
}
