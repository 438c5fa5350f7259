/*
 * Pulls plan, unit and keyword material for a Baidu medical account from online providers built on
 * a login cookie and writes it through the DataAccessFactory DALs. It also reads bids, statuses
 * and regions back for bid sync, and uploads keyword prices. DownloadBaiduVALNOTRAMaterial spreads
 * the requested plan ids over ten background threads that share one id list under a lock; each
 * plan is deleted locally and then saved anew, and the calling thread polls until all ten done
 * flags are set. ConvertTime turns a PerformanceTimeRange into the date strings the providers
 * take, and DoFunctionCall wraps provider calls with up to three attempts. The class is reached
 * through the lazily created Instance, so the download arrays and the upload properties are shared
 * by all callers.
 */
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Medical.Model;
using VALNOTRA.MaterialDataAccess;
using VALNOTRA.Medical.Material;
using VALNOTRA.Medical.Material.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace VALNOTRA.Baidu.Medical.Business
{
    public sealed class MedicalMaterialInterface
    {
        public static MedicalMaterialInterface _instance;
        public static object lockHelper = new object();

        /// <summary>
        /// Takes the lock on every read, not only the first, so two threads racing on first use
        /// still get the same object.
        /// </summary>
        public static MedicalMaterialInterface Instance
        {
            get
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                    {
                        _instance = new MedicalMaterialInterface();
                    }
                }
                return _instance;
            }
        }

        #region 线程池相关方法
        /// <summary>
        /// One event and one done flag per worker thread. The count of 10 must match both loops in
        /// DownloadBaiduVALNOTRAMaterial, because each thread indexes these arrays with its loop
        /// number.
        /// </summary>
        readonly ManualResetEvent[] _downloadHandles = new ManualResetEvent[10];
        readonly bool[] _isDownloadEnd = new bool[10];
        readonly object _downloadLockObj = new object();
        readonly List<Thread> _dowloadhreadList = new List<Thread>();
        /// <summary>
        /// Number of attempts DoFunctionCall makes before giving up.
        /// </summary>
        private const int AjaxRetryTimes = 3;

        public void DownloadBaiduVALNOTRAMaterial(bool isAllAccount, long accountId, string cookie, List<long> planIds,
            PerformanceTimeRange timeRange, Action<PlanEntity> PlanCompleted = null, Action<long> PlanFail = null)
        {
            try
            {
                // The copy is taken before the workers run, because they remove ids from planIds
                // until that list is empty. This also empties the caller's list, and
                // ClearNotExitPlan needs the full requested set afterwards.
                var planids = new List<long>();
                planids.AddRange(planIds);

                if (planIds == null || !planIds.Any())
                    return;
                // Reset on every call so that flags left true by a previous download do not end
                // the wait below at once.
                for (var i = 0; i < 10; i++)
                {
                    _downloadHandles[i] = new ManualResetEvent(false);
                    _isDownloadEnd[i] = false;
                }
                for (var i = 0; i < 10; i++)
                {
                    // Each worker receives its index i as the thread argument and uses it only in
                    // the finally block to mark its own slot.
                    var thread = new Thread((id) =>
                    {
                        try
                        {
                            var documentParser = true;
                            while (documentParser)
                            {
                                var planId = (long)0;
                                // Taking and removing the id under _downloadLockObj hands each
                                // plan id to exactly one worker. A worker stops once it finds the
                                // list empty.
                                lock (_downloadLockObj)
                                {
                                    if (planIds.Any())
                                    {
                                        planId = planIds[0];
                                        planIds.RemoveAt(0);
                                    }
                                    else
                                    {
                                        documentParser = false;
                                    }
                                }
                                if (!documentParser)
                                {
                                    break;
                                }
                                try
                                {
                                    var plans = new List<PlanEntity>();
                                    var units = new List<UnitProperty>();
                                    var keywords = new List<KeywordProperty>();
                                    var onlineUnitProvider = new OnlineUnitProvider(cookie);//每回合新建，避免中途掉线
                                    var onlineKeywordProvider = new OnlineKeywordProvider(cookie);
                                    var onlinePlanProvider = new OnlinePlanProvider(cookie);

                                    var startTime = "";
                                    var endTime = "";
                                    // Recomputed for every plan, so the dates reflect the moment
                                    // that plan is processed.
                                    ConvertTime(ref startTime, ref endTime, timeRange);
                                    plans.AddRange(onlinePlanProvider.GetPlanInfo(new List<long> { planId }, out var isnotExitPlan));

                                    units.AddRange(onlineUnitProvider.GetUnits(startTime, endTime, planId.ToString()));

                                    keywords.AddRange(onlineKeywordProvider.GetKeywords(startTime, endTime, planId.ToString(), ""));

                                    // The plan's name is replaced by the name carried on its first
                                    // unit, but only when both lists are non-empty.
                                    if (units.Count > 0 && plans.Count > 0)
                                    {
                                        foreach (var entity in plans)
                                        {
                                            entity.PlanName = units[0].PlanName;
                                        }
                                    }

                                    // Deleting first clears the stored plan before its freshly
                                    // fetched plan, units and keywords are written.
                                    DataAccessFactory.GetISyncMaterialDal().DelPlan(accountId, planId);
                                    DataAccessFactory.GetISyncMaterialDal().SavePlan(accountId, plans);
                                    DataAccessFactory.GetISyncMaterialDal().SaveUnit(accountId, planId, units);
                                    DataAccessFactory.GetISyncMaterialDal().SaveKeywords(accountId, keywords);
                                    if (PlanCompleted != null)
                                    {
                                        // If GetPlanInfo returned no plans, this index throws,
                                        // which sends the plan to the catch below and on to
                                        // PlanFail.
                                        PlanCompleted(plans[0]);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure here affects only this plan: the worker logs it,
                                    // reports the id through PlanFail and moves on to the next id.
                                    LogHandlerService.DefaultLogger.WriteLog(ex);
                                    if (PlanFail != null)
                                    {
                                        PlanFail(planId);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHandlerService.DefaultLogger.WriteLog(ex);
                        }
                        finally
                        {
                            // Runs however the worker ends, so the polling loop below sees this
                            // slot become true even after an exception.
                            _downloadHandles[(int)id].Set();
                            _isDownloadEnd[(int)id] = true;
                        }
                    })
                    { IsBackground = true };
                    _dowloadhreadList.Add(thread);
                    thread.Start(i);
                }
                // Blocks the caller, checking once a second, until all ten workers have set their
                // flags.
                while (_isDownloadEnd.Any(d => !d))
                {
                    Thread.Sleep(1000);
                }


                // Local plans outside the requested list are removed only when the whole account
                // was requested.
                if (isAllAccount)
                {
                    ClearNotExitPlan(planids, accountId);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 清除线上不存在的计划
        /// </summary>
        public void ClearNotExitPlan(List<long> planIds, long accountId)
        {
            // Example: stored plans 1, 2 and 3 with requested ids 1 and 3 delete only plan 2. An
            // empty requested list deletes every stored plan.
            var dbPlanIds = DataAccessFactory.GetIMaterialDal().GetAllPlan(accountId).Select(p => p.ID).ToList();
            foreach (var dbPlanId in dbPlanIds)
            {
                if (!planIds.Contains(dbPlanId))
                {
                    DataAccessFactory.GetISyncMaterialDal().DelPlan(accountId, dbPlanId);
                }
            }
        }

        #endregion

        #region 获取基础信息
        /// <summary>
        /// 专用方法
        /// </summary>
        public void ConvertTime(ref string startTime, ref string endTime, PerformanceTimeRange timeRange)
        {
            // Dates use local time in yyyy-MM-dd form. Every range except CustomTime ends
            // yesterday, and Today also starts yesterday, so the current day is not requested.
            var nowTime = DateTime.Now;
            switch (timeRange)
            {
                case PerformanceTimeRange.Today:
                    startTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    endTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                case PerformanceTimeRange.LastWeek:
                    startTime = nowTime.AddDays(-7).ToString("yyyy-MM-dd");
                    endTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                case PerformanceTimeRange.LastMonth:
                    // LastMonth and LastThreeMonth start on the same day of the month one or three
                    // months back, as DateTime.AddMonths computes it.
                    startTime = nowTime.AddMonths(-1).ToString("yyyy-MM-dd");
                    endTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                case PerformanceTimeRange.LastThreeMonth:
                    startTime = nowTime.AddMonths(-3).ToString("yyyy-MM-dd");
                    endTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
                case PerformanceTimeRange.CustomTime:
                    // CustomTime yields empty strings, which the callers pass on to the providers
                    // unchanged.
                    startTime = "";
                    endTime = "";
                    break;
                default:
                    startTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    endTime = nowTime.AddDays(-1).ToString("yyyy-MM-dd");
                    break;
            }
        }
        #endregion
        #region
        /// <summary>
        /// Fills the four caller-supplied dictionaries from online data and returns the ids
        /// reported as missing, under the keys plan, unit and keyword. A key is present only when
        /// its list is non-empty. The dictionaries are filled with Add, so they must not already
        /// hold any of the returned ids.
        /// </summary>
        public IDictionary<string, IEnumerable<long>> SyncAutoBidInfo(string cookie, long[] campaignIds, long[] adgroupIds,
            IDictionary<long, long> adgroupAndCampId, long[] keywordIds, ref IDictionary<long, float[]> planInfo,
            ref IDictionary<long, float[]> unitInfo, ref IDictionary<long, float[]> keywordInfo, ref IDictionary<long, string[]> campaignArea)
        {
            var stringBuilder = new StringBuilder();
            var isnotExitDictArr = new Dictionary<string, IEnumerable<long>>();
            #region plan
            if (campaignIds != null && campaignIds.Any())
            {
                var isnotExitPlan = new List<long>();
                var onlinePlanProvider = new OnlinePlanProvider(cookie);
                // The out list is assigned inside the lambda and lands in the captured local
                // isnotExitPlan. If DoFunctionCall retries, the list from the last attempt is the
                // one used.
                var planInfoTemp = DoFunctionCall(() => onlinePlanProvider.GetPlanInfo(campaignIds.ToList(), out isnotExitPlan));

                foreach (var p in planInfoTemp)
                {
                    // Plan array layout: status, then pause status, then two fixed values of 1.
                    planInfo.Add(p.PlanID,
                        new[] { (float)p.Stat, (float)Convert.ToSingle(p.PauseStatus), 1, 1 });
                    // ExtendRegion 1 stores null. Otherwise Pregion is split on commas, so a value
                    // holding two comma-separated entries gives a two-element array.
                    campaignArea.Add(p.PlanID,p.ExtendRegion ==1? null:p.Pregion.Split(','));
                }
                if (isnotExitPlan.Any())
                {
                    isnotExitDictArr.Add("plan", isnotExitPlan);
                }
            }
            #endregion
            #region unit
            if (adgroupIds != null && adgroupIds.Any())
            {
                var unitInfoTemp = new List<UnitInfoProperty>();
                var isnotExitUnit = new List<long>();
                var onlineUnitProvider = new OnlineUnitProvider(cookie);

                unitInfoTemp.AddRange(DoFunctionCall(() => onlineUnitProvider.GetUnitInfo(adgroupIds.ToList(), out isnotExitUnit)));
                foreach (var u in unitInfoTemp)
                {
                    // Unit array layout: bid, then the unit status written twice, once by cast and
                    // once through Convert.ToSingle.
                    unitInfo.Add(u.UnitID,
                        new[] { Convert.ToSingle(u.Bid), (float)u.Stat, Convert.ToSingle(u.Stat) });
                }
                if (isnotExitUnit.Any())
                {
                    isnotExitDictArr.Add("unit", isnotExitUnit);
                }
            }
            #endregion
            #region keyword
            if (keywordIds != null && keywordIds.Any())
            {
                // Keywords are fetched once for each entry of adgroupAndCampId, not by keywordIds,
                // so the result can include keywords that were not requested.
                var keywordInfoTemp = GetKeywordBaseInfo(cookie, campaignIds.ToList(), adgroupAndCampId,
                    keywordIds.ToList());
                if (keywordInfoTemp.Count > 0)
                {
                    foreach (var k in keywordInfoTemp)
                    {
                        // Only the first keyword with a given WinfoId is kept. Array layout: bid,
                        // status, pause status, match type, PcQScore or 0 when it has no value,
                        // ExactPhrase, then MQScore.
                        if (!keywordInfo.Keys.Contains(k.WinfoId))
                        {
                            keywordInfo.Add(k.WinfoId,
                                new[]
                                { Convert.ToSingle(k.Bid), k.Status, Convert.ToSingle(k.PauseStatus), k.MatchType,k.PcQScore.HasValue ? k.PcQScore.Value: 0,k.ExactPhrase,k.MQScore });
                        }
                    }
                    // Example: requested ids 1, 2, 3 and fetched WinfoIds 1, 3, 7 give an
                    // intersection of two, which is less than three, so Except reports id 2. The
                    // extra fetched id 7 is ignored.
                    if (keywordIds.Count() > keywordInfoTemp.Select(p => p.WinfoId).Intersect(keywordIds).Count())
                    {
                        var isnotExitKeyword = keywordIds.Except(keywordInfoTemp.Select(p => p.WinfoId));
                        {
                            if (isnotExitKeyword != null && isnotExitKeyword.Any())
                            {
                                isnotExitDictArr.Add("keyword", isnotExitKeyword.ToList());
                            }
                        }
                    }
                }
            }
            #endregion
            return isnotExitDictArr;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取所有计划名称
        /// </summary>
        public List<PlanEntity> GetAllCampaigns(long accountId, string cookie, PerformanceTimeRange timeRange)
        {
            var strStartTime = "";
            var strEndTime = "";
            ConvertTime(ref strStartTime, ref strEndTime, timeRange);
            var onlinePlanProvider = new OnlinePlanProvider(cookie);
            return onlinePlanProvider.GetAllPlanInfo(strStartTime, strEndTime);
        }


        private List<KeywordProperty> GetKeywordBaseInfo(string cookie, List<long> planIdList, IDictionary<long, long> adgroupAndCampId, List<long> keywrodIdList)
        {
            var onlineKeywordProvider = new OnlineKeywordProvider(cookie);
            var keywordInfoTemp = new List<KeywordProperty>();
            // Each pair's value goes in the argument where the download passes a plan id. Its key
            // goes in the fourth argument, which the download leaves empty. Both dates are passed
            // empty.
            foreach (KeyValuePair<long, long> o in adgroupAndCampId)
            {
                keywordInfoTemp.AddRange(onlineKeywordProvider.GetKeywords("", "", o.Value.ToString(), o.Key.ToString()));
            }
            return keywordInfoTemp;
        }

        /// <summary>
        /// Calls function up to AjaxRetryTimes times, logging each exception and sleeping one
        /// second before the next attempt. After three failed attempts the loop exits and
        /// default(T) is returned instead of an exception, which is null for the list results used
        /// here.
        /// </summary>
        internal T DoFunctionCall<T>(Func<T> function)
        {
            var retryTime = 0;
            while (retryTime < AjaxRetryTimes)
            {
                try
                {
                    return function();
                }
                catch (Exception ex)
                {
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    if (retryTime < AjaxRetryTimes)
                    {
                        retryTime++;
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// 获取医院信息
        /// </summary>
        public HospitalInfoProperty GetHospitalInfo(string cookie)
        {
            var onlineHospitalInfoProvider = new OnlineHospitalInfoProvider(cookie);
            return onlineHospitalInfoProvider.GetHospitalInfo();
        }

        public AccountProperty GetBaiduHealthAccountInfo(long accountId, string cookie)
        {
            var onlineAccount = new OnlineAccountProvider(cookie);
            return onlineAccount.GetAccountInfo();
        }

        #endregion

        #region 上传关键词
        /// <summary>
        /// These upload settings live on the singleton, so every caller of Instance reads and
        /// writes the same values.
        /// </summary>
        public bool IsOverWrite { get; set; }

        public bool IsCancel { get; set; }

        public string SqlConnectionString { get; set; }

        public long accountId { get; set; }

        /// <summary>
        /// Sets IsCancel to true. Calling it again has no further effect.
        /// </summary>
        public void Cancel()
        {
            if (!IsCancel)
            {
                IsCancel = true;
            }
        }

        /// <summary>
        /// 上传关键词价格
        /// </summary>
        public IDictionary<long, int> UploadPrice(VALNOTRAAccountData account, string cookie, IDictionary<long, float> keyworPriceDictionary, out List<long> errorIdList)
        {
            // Returns 1 for each submitted keyword id that is missing from the provider's
            // response. Example: prices for ids 10, 11 and 12 with a response keyed only by 11
            // give {10: 1, 12: 1}. An empty price dictionary skips the provider call and returns
            // an empty result.
            IDictionary<long, int> dict = new Dictionary<long, int>();
            errorIdList = new List<long>();
            try
            {
                IDictionary<long, string> dict2 = new Dictionary<long, string>();
                if (keyworPriceDictionary.Any())
                {
                    var keywordProvider = new OnlineKeywordProvider(cookie);
                    var ids = keywordProvider.UploadKeywordBid(
                        keyworPriceDictionary.ToDictionary(p => p.Key, p => p.Value));
                    foreach (var item in ids)
                    {
                        dict2.Add(item.Key, item.Value);
                    }

                    foreach (var k in keyworPriceDictionary)
                    {
                        if (!dict2.Keys.Contains(k.Key))
                            dict.Add(k.Key, 1);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return dict;
        }

        public IDictionary<long, int> GetPlanStatus(string cookie, IList<long> planIds)
        {
            // Maps each plan id the provider returns to its Stat. Ids reported as missing are left
            // out, and the call goes through the same retry wrapper that SyncAutoBidInfo uses.
            var dict =new Dictionary<long, int>();
            var isnotExitPlan = new List<long>();
            var onlinePlanProvider = new OnlinePlanProvider(cookie);
            var planInfoTemp = DoFunctionCall(() => onlinePlanProvider.GetPlanInfo(planIds.ToList(), out isnotExitPlan));

            foreach (var p in planInfoTemp)
            {
                dict.Add(p.PlanID,p.Stat);
            }
            return dict;
        }
        #endregion
    }
}
