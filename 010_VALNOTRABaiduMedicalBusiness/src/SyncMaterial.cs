/*
 * Synchronises an account's material into local storage. GetAllPlan fetches plan entities through
 * MedicalMaterialInterface. DownloadBaiduValnotraMaterial hands a list of plan ids to ten
 * background threads that take ids from the shared list under a lock, delete and re-save each
 * plan's plan, unit and keyword rows, and report each plan's success or failure through callbacks.
 * The calling thread polls completion flags until every worker finishes, and on a whole-account
 * run it then deletes stored plans that were not in the list. DownloadMonitorFolder replaces the
 * stored monitor folders in the same delete-then-save way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VALNOTRA.Ajax.Supplier;
using VALNOTRA.Ajax.Supplier.AjaxModel;
using VALNOTRA.Common;
using VALNOTRA.Medical.Material;
using VALNOTRA.Medical.Material.Entity;
using VALNOTRA.MaterialDataAccess;

namespace VALNOTRA.Baidu.Medical.Business
{
    public class SyncMaterial
    {

        #region fileds

        /// <summary>
        /// This single instance is returned by Default, so every caller of Default shares the
        /// handle, thread-list and flag fields below.
        /// </summary>
        private static readonly SyncMaterial Service = new SyncMaterial();

        public static SyncMaterial Default
        {
            get
            {
                return Service;
            }
        }

        #endregion

        /// <summary>
        /// TNSP获取计划
        /// </summary>
        public List<PlanEntity> GetAllPlan(long accountId, string cookie, PerformanceTimeRange timeRange)
        {
            MedicalMaterialInterface accountDataAdatper = new MedicalMaterialInterface();
            List<PlanEntity> getPlanInfoResponse = accountDataAdatper.GetAllCampaigns(accountId, cookie, timeRange);
            return getPlanInfoResponse;
        }

        /// <summary>
        /// One slot per worker. The size 10 must match the loop bounds in DownloadBaiduValnotraMaterial.
        /// </summary>
        private readonly ManualResetEvent[] _downloadHandles = new ManualResetEvent[10];
        private readonly List<Thread> _dowloadhreadList = new List<Thread>();
        private readonly object _downloadLockObj = new object();
        /// <summary>
        /// These are completion flags polled by the calling thread. Slot i belongs to the worker
        /// started with argument i.
        /// </summary>
        private readonly bool[] _isDownloadEnd = new bool[10];
        /// <summary>
        /// 多线程下载计划，单元，关键词，创意
        /// </summary>
        public void DownloadBaiduValnotraMaterial(bool isAllAccount, long accountId, string cookie, List<long> planIds, PerformanceTimeRange timeRange, Action<PlanEntity> PlanCompleted, Action<long> PlanFail)
        {
            try
            {
                // A null or empty list returns before any thread starts, so nothing is deleted
                // even when isAllAccount is true.
                if (planIds == null || !planIds.Any())
                {
                    return;
                }
                // The workers remove ids from planIds itself, so the caller's list ends up empty.
                // This copy keeps the full set of ids for ClearNotExitPlan.
                var tempPlanids = new List<long>();
                tempPlanids.AddRange(planIds);
                #region 生成10个ManualResetEvent
                // The handles and flags are reset on every call because the shared instance reuses
                // the same arrays.
                for (int i = 0; i < 10; i++)
                {
                    _downloadHandles[i] = new ManualResetEvent(false);
                    _isDownloadEnd[i] = false;
                }
                #endregion 生成10个ManualResetEvent

                #region 初始化10个线程
                for (int i = 0; i < 10; i++)
                {
                    // The slot index reaches the worker as the thread argument rather than through
                    // the captured loop variable i, because i may already have changed by the time
                    // the thread runs.
                    ParameterizedThreadStart start = delegate(object id)
                    {
                        try
                        {
                            while (true)
                            {
                                long planId = 0;
                                // Taking and removing the first id under one lock means no two
                                // workers ever get the same plan. For example, with ids [5, 7] the
                                // first worker takes 5 and the next one sees [7].
                                lock (_downloadLockObj)
                                {
                                    // When the list is empty, the break leaves the while loop
                                    // (releasing the lock), and the worker goes on to its finally
                                    // block.
                                    if (planIds.Any())
                                    {
                                        planId = planIds[0];
                                        planIds.RemoveAt(0);
                                    }
                                    else break;//队列完成
                                }
                                try
                                {
                                    #region 得到计划。单元，关键词
                                    var listPlanInfo = new List<PlanEntity>();
                                    var listUnitInfo = new List<UnitProperty>();
                                    var listKeywordInfo = new List<KeywordProperty>();
                                    #endregion 得到计划。单元，关键词

                                    #region 保存计划，单元，关键词

                                    // The stored plan is deleted before the new lists are saved,
                                    // so each plan's rows are replaced rather than merged.
                                    DataAccessFactory.GetISyncMaterialDal().DelPlan(accountId, planId);
                                    DataAccessFactory.GetISyncMaterialDal().SavePlan(accountId, listPlanInfo);
                                    DataAccessFactory.GetISyncMaterialDal().SaveUnit(accountId, planId, listUnitInfo);
                                    DataAccessFactory.GetISyncMaterialDal().SaveKeywords(accountId, listKeywordInfo);
                                    #endregion 保存计划，单元，关键词

                                    if (PlanCompleted != null)
                                    {
                                        PlanCompleted(listPlanInfo[0]);
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // A failure on one plan is logged and reported through
                                    // PlanFail with that plan's id. The worker then goes back to
                                    // the list for the next id.
                                    LogHandlerService.DefaultLogger.WriteLog(exception);
                                    if (PlanFail != null)
                                    {
                                        PlanFail(planId);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            LogHandlerService.DefaultLogger.WriteLog(exception);
                        }
                        finally
                        {
                            // The finally block runs whether the list drained or the outer catch
                            // fired, so every worker marks its slot as done.
                            _downloadHandles[(int)id].Set(); //此线程结束，触发Set方法，终止阻塞
                            _isDownloadEnd[(int)id] = true;
                        }
                    };
                    var parameterized = new Thread(start) { IsBackground = true };
                    _dowloadhreadList.Add(parameterized);
                    parameterized.Start(i);
                }
                #endregion 初始化10个线程

                // The caller blocks here, checking once a second, until all ten flags are true.
                // The ManualResetEvents are set but never waited on.
                while (_isDownloadEnd.Any(d => !d))
                {
                    Thread.Sleep(1000);
                }

                #region 删除不存在的计划
                // Only a whole-account sync prunes stored plans, because pruning against a partial
                // list would delete every stored plan outside it.
                if (isAllAccount)
                {
                    ClearNotExitPlan(tempPlanids, accountId);
                }
                #endregion 删除不存在的计划
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// 下载优化中心监控组
        /// </summary>
        public void DownloadMonitorFolder(long accountId, string cookie)
        {
            try
            {
                // Folders are fetched before the stored ones are deleted, so an exception from the
                // fetch leaves the existing rows untouched.
                List<MonitorFolderEntity> listFolderInfo = AjaxServiceFactory.GetIAjaxService().GetMonitorFolder(accountId, cookie);
                DataAccessFactory.GetISyncMaterialDal().DelMonitorFolder(accountId);
                DataAccessFactory.GetISyncMaterialDal().SaveMonitorFolder(accountId, listFolderInfo);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// 删除本地已经不存在的计划
        /// </summary>
        public void ClearNotExitPlan(List<long> planIds, long accountId)
        {
            // Every locally stored plan id is checked against the given list. For example, stored
            // ids [1, 2, 3] with a list of [1, 3] deletes plan 2.
            var planIdsAll = DataAccessFactory.GetIMaterialDal().GetAllPlan(accountId).Select(p => p.ID).ToList();
            foreach (var planId in planIdsAll)
            {
                if (!planIds.Contains(planId))
                {
                    DataAccessFactory.GetISyncMaterialDal().DelPlan(accountId, planId);
                }
            }
        }
    }
}
