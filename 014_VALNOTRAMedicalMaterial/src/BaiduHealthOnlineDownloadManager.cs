/*
 * Downloads a Baidu Health account's hospital info, plans and units, then fetches keywords for up
 * to 100 of those units on ten worker threads. StartDownload loads the first three sets one after
 * another on the calling thread and queues units in NeedDownloadkeywordUnitList. Each worker takes
 * units from the front of that queue under DownloadLockObj, requests their keywords, and appends
 * them to KeywordList under the same lock. When the queue is empty, each worker sets its own
 * ManualResetEvent; StartDownload waits for all of them and then raises DownloadCompleted.
 * DownloadCancel empties the queue, so workers stop after the unit they are working on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using VALNOTRA.Medical.Material.Entity;

namespace VALNOTRA.Medical.Material
{
    public class BaiduHealthOnlineDownloadManager
    {
        private string BaiduHealthCookie = "";
        private long AccountId;
        private int MaxDownLoadThread = 10;
        public AccountProperty AccoutInfo = new AccountProperty();
        public HospitalInfoProperty HospitalInfo = new HospitalInfoProperty();
        public List<PlanEntity> PlanList = new List<PlanEntity>();
        public List<UnitProperty> UnitList = new List<UnitProperty>();
        public List<KeywordProperty> KeywordList = new List<KeywordProperty>();
        private List<Thread> DowloadKeywordThreadList = new List<Thread>();
        /// <summary>
        /// Work queue shared by all workers: items are removed from index 0, and DownloadCancel can
        /// empty it at any time.
        /// </summary>
        private List<UnitProperty> NeedDownloadkeywordUnitList = new List<UnitProperty>();
        /// <summary>
        /// Guards both NeedDownloadkeywordUnitList and KeywordList, since several workers read and
        /// write them at once.
        /// </summary>
        private readonly object DownloadLockObj = new object();
        /// <summary>
        /// One event per worker, indexed by the number passed to Thread.Start, so WaitAll returns
        /// only after every worker has left its loop.
        /// </summary>
        ManualResetEvent[] handles = new ManualResetEvent[10];
        private OnlineAccountProvider onlineAccountProvider;
        private OnlineHospitalInfoProvider onlineHospitalInfoProvider;
        private OnlinePlanProvider onlinePlanProvider;
        private OnlineUnitProvider onlineUnitProvider;
        public event Action DownloadCompleted;
        /// <summary>
        /// The cookie is passed to every provider, and kept for the per-worker keyword providers
        /// created later.
        /// </summary>
        public BaiduHealthOnlineDownloadManager(long accountId, string baiduHealthCookie)
        {
            this.AccountId = accountId;
            this.BaiduHealthCookie = baiduHealthCookie;
            this.onlineAccountProvider = new OnlineAccountProvider(baiduHealthCookie);
            this.onlineHospitalInfoProvider = new OnlineHospitalInfoProvider(baiduHealthCookie);
            this.onlinePlanProvider = new OnlinePlanProvider(baiduHealthCookie);
            this.onlineUnitProvider = new OnlineUnitProvider(baiduHealthCookie);
        }
        /// <summary>
        /// Blocks the caller until every keyword worker ends; startTime and entTime reach only the
        /// plan request.
        /// </summary>
        public void StartDownload(string startTime,string entTime)
        {
            this.HospitalInfo = this.onlineHospitalInfoProvider.GetHospitalInfo();
            this.PlanList = this.onlinePlanProvider.GetAllPlanInfo(startTime,entTime);
            this.UnitList = this.onlineUnitProvider.GetUnits("","","");
            // Only the first 100 units are queued; the unit list itself keeps all units.
            this.NeedDownloadkeywordUnitList.AddRange(this.UnitList.Take(100));
            // New unsignalled events are created on each call, so a second call does not reuse the
            // signals from the first.
            for (int i = 0; i < 10; i++)
            {
                handles[i]= new ManualResetEvent(false);
            }
            for (int i = 0; i < this.MaxDownLoadThread; i++)
            {
                // The loop index reaches the worker through Start(i) as the id argument. A lambda
                // that captured i directly would share one variable across iterations.
                Thread thread = new Thread((id) =>
                    {
                        while (this.NeedDownloadkeywordUnitList.Any())
                        {
                            List<KeywordProperty> keywordList = new List<KeywordProperty>();
                            UnitProperty unit = null;
                            lock (this.DownloadLockObj)
                            {
                                // Checked again inside the lock: another worker may take the last
                                // unit between the Any() test and this point, and RemoveAt(0) on
                                // an empty list would throw.
                                if (this.NeedDownloadkeywordUnitList.Count == 0)
                                {
                                    // Leaves the while loop, so the worker still reaches the Set
                                    // call below.
                                    break;
                                }
                                unit = this.NeedDownloadkeywordUnitList[0];
                                this.NeedDownloadkeywordUnitList.RemoveAt(0);
                            }
                            // Each worker creates and uses its own provider in a local variable.
                            OnlineKeywordProvider onlineKeywordProvider = new OnlineKeywordProvider(this.BaiduHealthCookie);
                            // A failed request leaves this unit with no keywords; the worker goes on.
                            try
                            {
                                keywordList = onlineKeywordProvider.GetKeywords("", "", unit.PlanId.ToString(), unit.Id.ToString());
                            }
                            catch (Exception)
                            {
                                keywordList = new List<KeywordProperty>();
                            }
                            lock (this.DownloadLockObj)
                            {
                                this.KeywordList.AddRange(keywordList);
                            }
                        }
                        handles[(int)id].Set();
                    });
                // Background threads do not keep the process alive if it exits during a download.
                thread.IsBackground = true;
                this.DowloadKeywordThreadList.Add(thread);
                thread.Start(i);
            }
            // Returns only when all ten events are set, whether the queue ran out or was cleared
            // by DownloadCancel.
            WaitHandle.WaitAll(handles);
            if (this.DownloadCompleted != null)
            {
                this.DownloadCompleted();
            }
        }

        /// <summary>
        /// Units already taken by a worker are still fetched and added to KeywordList;
        /// StartDownload then returns and raises DownloadCompleted as usual.
        /// </summary>
        public void DownloadCancel()
        {
            lock (this.DownloadLockObj)
            {
                this.NeedDownloadkeywordUnitList.Clear();
            }
        }
    }
}
