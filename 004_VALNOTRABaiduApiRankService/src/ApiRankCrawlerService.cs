/*
 * Accepts rank requests into a shared pool and processes them on a fixed set of background worker
 * threads. Each worker takes one request, obtains an account token from ApiTokenManager, calls the
 * ad-preview API, and fills the request's Result. GetRankByApiCallBack then either completes the
 * request through its RequestCallBack or pushes it back into the pool for another attempt. The
 * static constructor points ApiTokenManager's token lookup at this class, so the host must assign
 * GetCurrentApiTokenHandler before tokens for unknown accounts can be found. Workers start on the
 * first IntoAysncApiCrawler call and loop for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// api方式抓取排名服务
    /// </summary>
    public static class ApiRankCrawlerService
    {
        /// <summary>
        /// 是否正在运行
        /// </summary>
        static bool isRunning = false;

        /// <summary>
        /// 请求线程数量
        /// </summary>
        static List<Thread> RequestThreads = new List<Thread>();

        /// <summary>
        /// 获得当前的API Token的方法
        /// </summary>
        public static Func<long, ApiTokenInfo> GetCurrentApiTokenHandler;

        /// <summary>
        /// 获得密码错误的API Token的方法
        /// </summary>
        public static Func<long, ApiTokenInfo> GetWrongPasswordApiTokenHandler;

        /// <summary>
        /// 构造函数
        /// </summary>
        static ApiRankCrawlerService()
        {
            // A static constructor runs before the first use of any static member, so the token
            // manager's lookup is wired up before any request can reach a worker.
            Initilize();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private static void Initilize()
        {
            // The manager calls this delegate only for accounts missing from its own dictionary.
            // Routing it through GetCurrentApiToken means the host can assign or replace
            // GetCurrentApiTokenHandler at any time, and the change takes effect on the next
            // lookup.
            ApiTokenManager.GetCurrentApiTokenHandler = GetCurrentApiToken;
        }

        /// <summary>
        /// 进入异步流程池
        /// </summary>
        /// <param name="apiRankRequest"></param>
        public static void IntoAysncApiCrawler(ApiRankRequest apiRankRequest)
        {
            // A fresh result resets every counter. Retries go straight back through
            // ApiRankRequestManager.PushRequest and do not pass through here, so the counters
            // accumulate across attempts of the same request.
            apiRankRequest.Result = new ApiRankCrawlerResult();

            // The request is queued before the workers start, so the first worker can pick it up
            // on its first pass.
            ApiRankRequestManager.PushRequest(apiRankRequest);

            // isRunning is set only here and never cleared, so the worker threads are created
            // once.
            if (!isRunning)
            {
                RunApiRankCrawler();
                isRunning = true;
            }
        }

        /// <summary>
        /// 运行排名抓取
        /// </summary>
        private static void RunApiRankCrawler()
        {
            RunRequestThread();
        }

        /// <summary>
        /// 运行请求线程
        /// </summary>
        private static void RunRequestThread()
        {
            // With RequestThreadCount = 3, this loop creates three workers that all share the same
            // request pool.
            for (int i = 1; i <= ApiRankCrawlerConfig.RequestThreadCount; i++)
            {
                Thread thread = new Thread(GetRankByApi);
                // Background threads do not keep the process alive once the foreground threads
                // end.
                thread.IsBackground = true;
                RequestThreads.Add(thread);
                thread.Start();
            }
        }

        /// <summary>
        /// 通过Api抓取排名
        /// </summary>
        private static void GetRankByApi()
        {
            // The request is held across loop passes. If no token is available, the same request
            // is tried again after the sleep instead of going back to the pool.
            ApiRankRequest rankRequest = null;

            while (true)
            {
                #region From Api
                if (rankRequest == null)
                {
                    // A null result means every task list is empty; the worker then just sleeps
                    // and polls again.
                    rankRequest = ApiRankRequestManager.PopNextRequest();
                }

                // When no token is free (GetValidTokenInfo returned null), none of the branches
                // below run, so rankRequest stays set for the next pass.
                if (rankRequest != null)
                {
                    //获取可用的TOKEN
                    var tokenInfo = ApiTokenManager.GetValidTokenInfo(rankRequest.AccountId);

                    //使用Token进行调用
                    if (tokenInfo != null)
                    {
                        // Both catch blocks still record which account and token were used,
                        // because the callback logs the outcome against UsedAccountId.
                        try
                        {
                            var authHead = new ApiAuthHeader();
                            authHead.UserName = tokenInfo.AccountName;
                            authHead.Password = tokenInfo.Password;
                            authHead.Token = tokenInfo.Token;

                            var apiRankService = new ApiRankService();

                            // rankRequest.AccountId only chooses which token is preferred. The
                            // token actually used may belong to another account that allows
                            // assisting.
                            CrawlerEngine.Entity.ApiPreviewRequest req = new CrawlerEngine.Entity.ApiPreviewRequest();
                            req.KeyWords = rankRequest.Keywords;
                            req.Region = rankRequest.RegionApiCode;
                            // ApiRankDevice values map straight to the API's device integer: PC
                            // gives 0 and Mobile gives 1.
                            req.Device = (int)rankRequest.DeviceCode;

                            //剩余流量 req.ReqRetryInterval
                            int reqRetryInterval = Int32.MinValue;
                            // The out value from GetAdList is stored as LeftQuota.
                            rankRequest.Result.ApiAdResults = apiRankService.GetAdList(req, authHead, out reqRetryInterval);

                            #region 赋值
                            rankRequest.Result.UsedAccountId = tokenInfo.AccountId;
                            rankRequest.Result.UsedToken = tokenInfo.Token;
                            rankRequest.Result.LeftQuota = reqRetryInterval;
                            // Error is cleared because a retried request may carry an exception
                            // from an earlier attempt, and the callback decides between success
                            // and failure by Error alone.
                            rankRequest.Result.Error = null;
                            #endregion
                        }
                        catch (BaiduApiException bex)
                        {
                            rankRequest.Result.UsedAccountId = tokenInfo.AccountId;
                            rankRequest.Result.UsedToken = tokenInfo.Token;
                            rankRequest.Result.Error = bex;
                            // Once IsValid is false, GetValidTokenInfo no longer hands out this
                            // token, either for its own account or as an assisting token.
                            if (bex.IsPasswordInvalid)
                            {
                                tokenInfo.IsValid = false;
                            }

                        }
                        catch (Exception ex)
                        {
                            rankRequest.Result.UsedAccountId = tokenInfo.AccountId;
                            rankRequest.Result.UsedToken = tokenInfo.Token;
                            rankRequest.Result.Error = ex;
                        }
                        finally
                        {
                            try
                            {
                                // The callback either completes or requeues the request. Any
                                // exception it throws, including one from the host's
                                // RequestCallBack, is discarded so the worker keeps looping.
                                GetRankByApiCallBack(rankRequest);
                            }
                            catch (Exception)
                            {
                            }
                            // Clearing the request makes the next pass pop a new request. A
                            // requeued request goes back to the end of its task's list.
                            rankRequest = null;
                        }
                    }

                }
                #endregion

                // Each worker waits 300 ms on every pass, whether it finished a request, found no
                // token, or found the pool empty.
                Thread.Sleep(ApiRankCrawlerConfig.RequestThreadIntervalTime);
            }
        }

        /// <summary>
        /// 通过API获得排名回调处理
        /// </summary>
        /// <param name="rankRequest"></param>
        private static void GetRankByApiCallBack(ApiRankRequest rankRequest)
        {
            //如果流程顺利
            if (rankRequest.Result.Error == null)
            {
                //如果排名结果中有排名
                if (rankRequest.Result.ApiAdResults != null && rankRequest.Result.ApiAdResults.Any())
                {
                    //记录使用账户的Token的请求正常
                    ApiTokenManager.LogRequestOnce(rankRequest.Result.UsedAccountId, true);

                    //记录本次请求正常
                    rankRequest.Result.RequestNormalTimes++;

                    //如果注册了回调方法，请稳完成后进行回调
                    if (rankRequest.RequestCallBack != null)
                    {
                        // A non-empty ad list counts as a success for UsedAccountId, which lets
                        // that token's interval shrink. The request then completes at once. An
                        // empty list and an exception are tracked by separate counters. Example
                        // with both limits at 2: an empty result, then an exception, then a third
                        // attempt that ends either way, since one of the counters reaches 2 on it.
                        rankRequest.RequestCallBack.Invoke(rankRequest);
                    }
                }
                else
                {
                    //记录使用账户的Token的请求异常
                    ApiTokenManager.LogRequestOnce(rankRequest.Result.UsedAccountId, false);
                    //记录本次请求异常
                    rankRequest.Result.RequestNullTimes++;

                    //请求和结果都正常，但是结果为空，
                    if (rankRequest.Result.RequestNullTimes >= ApiRankCrawlerConfig.RequestNullTryTimes)
                    {
                        //如果注册了回调方法，请稳完成后进行回调
                        if (rankRequest.RequestCallBack != null)
                        {
                            // An empty result is logged as a failure for the token. The request
                            // completes only once RequestNullTimes reaches RequestNullTryTimes;
                            // below that it is requeued.
                            rankRequest.RequestCallBack.Invoke(rankRequest);
                        }
                    }
                    else
                    {
                        //重新放入请求池中
                        ApiRankRequestManager.PushRequest(rankRequest);
                    }
                }
            }
            else
            {
                //记录使用账户的Token的请求异常
                ApiTokenManager.LogRequestOnce(rankRequest.Result.UsedAccountId, false);
                //记录本次请求异常
                rankRequest.Result.RequestExceptionTimes++;

                //出现异常，异常次数是否大于可接受的异常次数
                if (rankRequest.Result.RequestExceptionTimes >= ApiRankCrawlerConfig.RequestErrorTryTimes)
                {
                    //如果注册了回调方法，请稳完成后进行回调
                    if (rankRequest.RequestCallBack != null)
                    {
                        // With RequestErrorTryTimes = 2, the first exception requeues the request
                        // and the second completes it. Result.Error still holds the last exception
                        // when the callback runs.
                        rankRequest.RequestCallBack.Invoke(rankRequest);
                    }
                }
                else
                {
                    //重新放入请求池中
                    ApiRankRequestManager.PushRequest(rankRequest);
                }
            }
        }

        /// <summary>
        /// 得到当前待抓取的关键词数量
        /// </summary>
        /// <returns></returns>
        public static int GetPendingKeywordCount()
        {
            // Counts only requests waiting in the pool. Requests currently held by a worker are
            // not included.
            return ApiRankRequestManager.GetLeftCount();
        }

        /// <summary>
        /// 取消任务，返回剩余请求数量
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public static int Cancel(int taskId)
        {
            // Requests already taken by a worker are not in the pool, so they are not counted
            // here. A retry of one of them can still push it back under the same TaskId.
            return ApiRankRequestManager.CancelTask(taskId);
        }

        /// <summary>
        /// 增加有启用API的账户Token
        /// </summary>
        /// <param name="tokenInfo"></param>
        public static void AddAccountToken(ApiTokenInfo tokenInfo)
        {
            // If the account is already known, the entry is replaced but its LastUsedTime is kept.
            ApiTokenManager.Add(tokenInfo);
        }

        /// <summary>
        /// 移除有启用API的账户Token
        /// </summary>
        /// <param name="accountId"></param>
        public static void RemoveAccountToken(long accountId)
        {
            // Only the token entry is dropped. Queued requests for this account stay queued and
            // can be served by assisting tokens.
            ApiTokenManager.Remove(accountId);
        }

        /// <summary>
        /// 获得当前账户token
        /// </summary>
        /// <param name="accountId"></param>
        /// <returns></returns>
        private static ApiTokenInfo GetCurrentApiToken(long accountId)
        {
            // Returning null makes the token manager fall back to assisting tokens from other
            // accounts.
            if (GetCurrentApiTokenHandler != null)
            {
                // The returned token is stored in the manager and reused for later lookups, so the
                // handler is called again only after the account is removed.
                return GetCurrentApiTokenHandler.Invoke(accountId);
            }

            return null;
        }

    }


}
