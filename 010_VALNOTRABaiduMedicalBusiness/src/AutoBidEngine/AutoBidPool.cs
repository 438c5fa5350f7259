using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using VALNOTRA.Baidu.Medical.Business;
using VALNOTRA.Common;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;

[assembly: InternalsVisibleTo("Backend.Tests")]

namespace VALNOTRA.AutoBid.Engine
{
    /// <summary>
    /// 自动竞价：每个任务一个后台线程，逐轮为各关键词取排名（CrawlerService）、算新出价、上传（TaskBll.UploadKeywordPrice），
    /// 直到关键词达到目标排名、触及限价或任务被停止；结束时汇总并通知 PlanCompleted（停止时 PlanCaneled）。
    /// 出价规则：
    /// - 步长：调词速度的最小精度（InternalConfig.BidFast/Normal/SlowMinPrecision）；启用指定精度且更大时用指定精度；
    /// - 排名差于目标（或无展示）：每轮加一个步长，不超过最高限价 LeftMaxBid；超过时按超限价策略：
    ///   卡住当前价格（Rollback）结束；降至最高限价（CeilingPrice）出最高限价再看一轮；
    ///   优化排名（OptimalRank/DoubleOptimal）回到已出过的价格中排名最好的最低价后结束；
    /// - 首次排名已达到目标：已达排名策略为跳过（等于/高于目标时）则不调价结束，否则每轮降一个步长（不低于最低价：启用最低限价时为 MinPrice，否则为 BidData.MemoryMinBid），
    ///   排名掉出目标时回到上一个仍达目标的价格结束；
    /// - 每轮上传后等待调词速度的秒数（InternalConfig.BidFast/BidNormal/BidSlow）；复查时在 BidReviewTime 秒后对已完成的词再竞价一次。
    /// </summary>
    public static class AutoBidPool
    {
        #region 事件
        public delegate void PlanCompletedEvent(AutoBidTask task);
        public delegate void PlanCaneledEvent(AutoBidTask task);
        public delegate void WordChangedEvent(AutoBidTask task, AutoBidKeyword word);
        public delegate void WordCompletedEvent(AutoBidTask task, AutoBidKeyword word);
        public delegate void PlanLogEvent(AutoBidTask task, string log);

        /// <summary>
        /// 任务竞价结束（在竞价线程上）
        /// </summary>
        public static event PlanCompletedEvent PlanCompleted;
        /// <summary>
        /// 任务被 QuitBid 停止后结束
        /// </summary>
        public static event PlanCaneledEvent PlanCaneled;
        /// <summary>
        /// 关键词出价改变
        /// </summary>
        public static event WordChangedEvent WordChanged;
        /// <summary>
        /// 关键词竞价结束（成功或失败）
        /// </summary>
        public static event WordCompletedEvent WordCompleted;
        /// <summary>
        /// 任务日志（一行）
        /// </summary>
        public static event PlanLogEvent PlanLog;
        #endregion

        /// <summary>
        /// 任务是否在竞价（按任务Id）：界面启动时置 true、停止时置 false，竞价结束时置 false
        /// </summary>
        public static readonly Dictionary<int, bool> DicTaskStatus = new Dictionary<int, bool>();

        /// <summary>
        /// Bidding runs by task Id. Start replaces any entry for the same Id, so QuitBid only
        /// reaches the newest run of a task.
        /// </summary>
        private static readonly Dictionary<int, BidRun> runs = new Dictionary<int, BidRun>();

        /// <summary>
        /// 无展示（或在右侧）的排名
        /// </summary>
        private const int NoRank = int.MaxValue;

        #region 启动/停止
        /// <summary>
        /// 在后台线程上竞价：先执行 beforeStart（同步关键词），再竞价 keywords 中可竞价的词（非失败、非不参与、非禁止词）
        /// </summary>
        public static void Start(AutoBidTask task, List<AutoBidKeyword> keywords, VALNOTRAAccountData account, Action beforeStart)
        {
            // A new BidRun has its own Quit event, so stopping an earlier run of this task does
            // not stop this one.
            BidRun run = new BidRun { Task = task, Account = account };
            lock (runs)
            {
                runs[task.Id] = run;
            }
            lock (DicTaskStatus)
            {
                DicTaskStatus[task.Id] = true;
            }
            // StartAutoBid runs only when there is no summary yet; a restart keeps the existing
            // summary.
            if (task.Summary == null)
            {
                task.StartAutoBid(keywords);
            }
            // Copies the list so the bidding thread is unaffected if the caller later changes
            // theirs.
            List<AutoBidKeyword> words = keywords.ToList();
            CustomThread.Start("auto bid " + task.Id, () => Run(run, words, beforeStart), null);
        }

        /// <summary>
        /// 停止任务的竞价：不再上传出价，当前一轮结束后通知 PlanCaneled
        /// </summary>
        public static void QuitBid(AutoBidTask task)
        {
            lock (runs)
            {
                BidRun run;
                if (runs.TryGetValue(task.Id, out run))
                {
                    // Sets the event for good. Every wait in the run returns at once and every
                    // IsQuit check is true from here on.
                    run.Quit.Set();
                }
            }
        }
        #endregion

        #region 竞价过程
        private static void Run(BidRun run, List<AutoBidKeyword> keywords, Action beforeStart)
        {
            AutoBidTask task = run.Task;
            List<WordState> states = new List<WordState>();
            try
            {
                if (beforeStart != null)
                {
                    // Runs on the bidding thread inside the try; if it throws, no word is bid and
                    // the run ends through the catch.
                    beforeStart();
                }
                foreach (AutoBidKeyword word in keywords)
                {
                    // Skipped words are never added to states, so the reset to Original at the end
                    // leaves them alone.
                    if (word.BidData.Status == AutoBidKeywordStatus.Failed || word.BidData.Status == AutoBidKeywordStatus.IgnoreBid || task.CheckIsBannedWord(word.Name))
                    {
                        // 不参与竞价：任务汇总里价格、排名不变
                        word.PcOriginalPrice = word.Keyword.Price;
                        word.PcOriginalPosition = word.PcCurrentPosition;
                        continue;
                    }
                    word.BidData.Status = AutoBidKeywordStatus.Bidding;
                    word.BidData.DetailInfoCode = DetailInfo.None;
                    word.BidData.BidPric = word.Keyword.Price;
                    // A positive OriginalBid from an earlier run is kept, so the first price a
                    // keyword had survives restarts.
                    if (word.BidData.OriginalBid <= 0)
                    {
                        word.BidData.OriginalBid = word.Keyword.Price;
                    }
                    word.BidData.MemoryDesiredPosition = task.LeftDesiredPosition;
                    word.BidData.MemoryMaxBid = word.BidData.MemoryOriginalMaxBid = task.LeftMaxBid;
                    // Without a minimum price, MemoryMinBid keeps whatever BidData already held,
                    // and lowering stops there.
                    if (task.IsMinPriceEnable)
                    {
                        word.BidData.MemoryMinBid = task.MinPrice;
                    }
                    word.PcOriginalPrice = word.Keyword.Price;
                    states.Add(new WordState { Word = word });
                }
                OnPlanLog(task, string.Format("开始竞价，共{0}个关键词", states.Count));
                BidRounds(run, states);

                // 复查：等待后对已完成的词再竞价一次
                List<WordState> reviewed = states.Where(s => s.Word.BidData.Status == AutoBidKeywordStatus.Success).ToList();
                // Review only re-bids words that ended in Success, and never after QuitBid.
                if (task.IsReview && reviewed.Any() && !run.IsQuit)
                {
                    foreach (WordState s in reviewed)
                    {
                        // Clearing Started makes the reached-position strategy apply again.
                        // Clearing Tries limits the optimal-rank choice to prices from the review.
                        s.Done = s.Started = false;
                        s.Tries.Clear();
                        s.Word.BidData.Status = AutoBidKeywordStatus.Waiting;
                        s.Word.BidData.DetailInfoCode = DetailInfo.WaitingReview;
                        OnWordChanged(task, s.Word);
                    }
                    OnPlanLog(task, string.Format("{0}秒后复查{1}个关键词", CommonConfigManager.InternalConfig.BidReviewTime, reviewed.Count));
                    // Returns early on QuitBid; BidRounds then exits at once and these words are
                    // reset to Original below.
                    run.Quit.WaitOne(CommonConfigManager.InternalConfig.BidReviewTime * 1000);
                    reviewed.ForEach(s => s.Word.BidData.Status = AutoBidKeywordStatus.Bidding);
                    BidRounds(run, reviewed);
                }
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                OnPlanLog(task, "竞价异常：" + ex.Message);
            }
            // 停止或异常时未完成的词回到初始状态
            states.Where(s => !s.Done).ToList().ForEach(s => s.Word.BidData.Status = AutoBidKeywordStatus.Original);
            lock (DicTaskStatus)
            {
                DicTaskStatus[task.Id] = false;
            }
            lock (runs)
            {
                BidRun current;
                // Removes only this run's own entry, so a newer Start for the same task keeps its
                // entry and can still be stopped.
                if (runs.TryGetValue(task.Id, out current) && current == run)
                {
                    runs.Remove(task.Id);
                }
            }
            if (task.Summary != null)
            {
                task.Summary.RefreshSummaryBase(false);
            }
            OnPlanLog(task, run.IsQuit ? "竞价已停止" : "竞价结束");
            // Both events fire on the bidding thread; UI handlers must marshal to their own
            // thread.
            if (run.IsQuit)
            {
                PlanCaneledEvent handler = PlanCaneled;
                if (handler != null) handler(task);
            }
            else
            {
                PlanCompletedEvent handler = PlanCompleted;
                if (handler != null) handler(task);
            }
        }

        /// <summary>
        /// 一轮：取排名 → 定新出价 → 上传 → 记日志、通知；有出价改变时等待调词速度的秒数再下一轮
        /// </summary>
        private static void BidRounds(BidRun run, List<WordState> states)
        {
            AutoBidTask task = run.Task;
            while (!run.IsQuit)
            {
                List<WordState> active = states.Where(s => !s.Done).ToList();
                if (!active.Any())
                {
                    return;
                }
                GetPositions(run, active);
                // Checked again after ranking so nothing is uploaded once QuitBid has been called.
                if (run.IsQuit)
                {
                    return;
                }
                foreach (WordState s in active)
                {
                    // Price is the keyword price as Upload left it last round, or the starting
                    // price in the first round.
                    s.Price = s.Word.Keyword.Price;
                    s.NewPrice = 0;
                    Decide(task, s);
                }
                // Also uploads final prices of words that just finished (restore, ceiling, optimal
                // rank), because Finish leaves NewPrice set.
                Upload(run, active.Where(s => s.NewPrice > 0).ToList());
                foreach (WordState s in active)
                {
                    AddLog(task, s);
                    // The ranking is rolled back to HoldResult only if the restore upload
                    // succeeded. A failed upload leaves the price unchanged and marks the word
                    // Failed.
                    if (s.Restore && s.Word.Keyword.Price == s.HoldPrice)
                    {
                        SetPosition(task, s.Word, s.HoldResult);
                    }
                    if (s.Done)
                    {
                        s.Word.BidData.Status = s.Status;
                        s.Word.BidData.DetailInfoCode = s.Detail;
                        OnWordCompleted(task, s.Word);
                    }
                    else if (s.NewPrice > 0)
                    {
                        OnWordChanged(task, s.Word);
                    }
                }
                // Waits only after a price change, so the new bid can take effect before ranking
                // again.
                if (active.Any(s => s.NewPrice > 0) && states.Any(s => !s.Done))
                {
                    run.Quit.WaitOne(GetSpeedSeconds(task.BidSpeed) * 1000);
                }
            }
        }

        /// <summary>
        /// 按排名定本轮的新出价（NewPrice，0 为不改）或结束关键词（Done）
        /// </summary>
        private static void Decide(AutoBidTask task, WordState s)
        {
            if (s.Item == null || s.Item.Error != null)
            {
                // Item is null when every retry failed or the run was stopped mid-retry; null maps
                // to RankFailed.
                Finish(s, AutoBidKeywordStatus.Failed, GetErrorDetail(s.Item == null ? null : s.Item.Error.ErrorCode), LogStatus.PositionFailed);
                return;
            }
            CrawlerResultBase result = CrawlerService.GetInstance().GetCrawlerResult(s.Item);
            int rank = SetPosition(task, s.Word, result);
            int target = task.LeftDesiredPosition;
            bool reached = rank <= target;
            float price = s.Price;
            float max = task.LeftMaxBid;
            decimal step = GetPriceStep(task);
            // Records this round's price and rank before deciding, so the optimal-rank choice can
            // use them.
            s.Tries.Add(new KeyValuePair<float, int>(price, rank));
            if (!s.Started)
            {
                s.Started = true;
                StrategyReachedPosition skip = task.StrategyReachedPosition;
                // Example: target 3. Rank 3 with EqualSkip ends unchanged; rank 2 with EqualSkip
                // goes on to lowering.
                if ((rank == target && (skip == StrategyReachedPosition.EqualSkip || skip == StrategyReachedPosition.EqualGreaterSkip))
                    || (rank < target && (skip == StrategyReachedPosition.GreaterSkip || skip == StrategyReachedPosition.EqualGreaterSkip)))
                {
                    Finish(s, AutoBidKeywordStatus.Success, DetailInfo.None, LogStatus.Complete);
                    return;
                }
                // The direction is fixed in the first round. Started reached means lowering until
                // the word drops out; otherwise raising until it first reaches the target.
                s.Lowering = reached;
            }
            if (s.Lowering)
            {
                if (!reached)
                {
                    // 掉出目标排名：回到上一个仍达目标的价格（记日志后排名也回到该价格的排名）
                    s.NewPrice = s.HoldPrice;
                    s.Restore = true;
                    Finish(s, AutoBidKeywordStatus.Success, DetailInfo.None, LogStatus.Complete);
                    return;
                }
                s.HoldPrice = price;
                s.HoldResult = result;
                // Example: price 1.50, step 0.10, minimum 1.45 gives max(1.40, 1.45) = 1.45. At
                // 1.45 the next down is also 1.45, which is not below the price, so the word ends
                // with OverTheMinLimited.
                float down = Math.Max(RoundPrice((decimal)price - step), s.Word.BidData.MemoryMinBid);
                if (down >= price)
                {
                    Finish(s, AutoBidKeywordStatus.Success, DetailInfo.None, LogStatus.OverTheMinLimited);
                    return;
                }
                s.NewPrice = down;
                s.LogStatus = LogStatus.Bidding;
                return;
            }
            if (reached)
            {
                Finish(s, AutoBidKeywordStatus.Success, DetailInfo.None, LogStatus.Complete);
                return;
            }
            // Example: price 2.00, step 0.05 gives 2.05. With a maximum of 2.03 this is over the
            // limit.
            float up = RoundPrice((decimal)price + step);
            if (up <= max)
            {
                s.NewPrice = up;
                s.LogStatus = LogStatus.Bidding;
                return;
            }
            // 超过最高限价
            switch (task.StrategyOverlimitedPrice)
            {
                case StrategyOverlimitedPrice.CeilingPrice:
                    // The first time over the limit, bid exactly the maximum and rank once more.
                    // If it is still short at the maximum, break and fail.
                    if (price != max)
                    {
                        s.NewPrice = max;
                        s.LogStatus = LogStatus.OverTheLimited;
                        return;
                    }
                    break;
                case StrategyOverlimitedPrice.OptimalRank:
                case StrategyOverlimitedPrice.DoubleOptimal:
                    // Among prices not above the maximum, picks the best rank, then the lowest
                    // price. With no such try, Key is 0 and nothing is uploaded.
                    KeyValuePair<float, int> best = s.Tries.Where(t => t.Key <= max).OrderBy(t => t.Value).ThenBy(t => t.Key).FirstOrDefault();
                    // Skips re-uploading the current price.
                    if (best.Key > 0 && best.Key != price)
                    {
                        s.NewPrice = best.Key;
                    }
                    break;
            }
            // Rollback and any other strategy end here at the current price. Ceiling and optimal
            // rank also end Failed with PriceReachedMax, even when a final price is still
            // uploaded.
            Finish(s, AutoBidKeywordStatus.Failed, DetailInfo.PriceReachedMax, LogStatus.OverTheLimited);
        }

        private static void Finish(WordState s, AutoBidKeywordStatus status, DetailInfo detail, LogStatus logStatus)
        {
            // Leaves NewPrice as it is, so a price set just before finishing is still uploaded
            // this round.
            s.Done = true;
            s.Status = status;
            s.Detail = detail;
            s.LogStatus = logStatus;
        }

        /// <summary>
        /// 取排名（并行），失败的词重试，共 InternalConfig.GetPositionTryTimes 次
        /// </summary>
        private static void GetPositions(BidRun run, List<WordState> states)
        {
            List<WordState> pending = states.ToList();
            // Clears last round's results so a failed crawl cannot reuse a stale ranking.
            pending.ForEach(s => s.Item = null);
            // At least one attempt even if the setting is 0 or negative; stops retrying once quit.
            for (int i = 0; i < Math.Max(1, CommonConfigManager.InternalConfig.GetPositionTryTimes) && pending.Any() && !run.IsQuit; i++)
            {
                using (CountdownEvent countdown = new CountdownEvent(pending.Count))
                {
                    foreach (WordState s in pending)
                    {
                        WordState state = s;
                        // Each callback signals once; Wait returns only after every pending
                        // request has answered.
                        CrawlerService.GetInstance().CrawlAsync(item => { state.Item = item as CrawlerItem; countdown.Signal(); }, CreateRequest(run, s.Word));
                    }
                    countdown.Wait();
                }
                // Only words without a usable result are crawled again.
                pending = pending.Where(s => s.Item == null || s.Item.Error != null).ToList();
            }
        }

        /// <summary>
        /// 排名请求（同界面取排名 GettingPositionCrawler）
        /// </summary>
        private static BaiduCrawlerRequest CreateRequest(BidRun run, AutoBidKeyword word)
        {
            VALNOTRAAccountData account = run.Account;
            BaiduCrawlerRequest request = new BaiduCrawlerRequest();
            request.AreaCode = CommonCenter.GetVALNOTRARegionById(run.Task.RegionParentApiId, run.Task.RegionChildAjaxId).AjaxId;
            request.DeviceType = run.Task.BidDevice == BidDevice.MobilePhone ? DeviceType.Mobile : DeviceType.Pc;
            // A replacement keyword, when set, is searched instead of the name.
            request.Keyword = string.IsNullOrEmpty(word.ReplaceKeyword) ? word.Name : word.ReplaceKeyword;
            // With specified domains, only the user's domains are matched exactly. Otherwise the
            // hospital and user domains are combined and matched by domain. Null arrays count as
            // empty.
            request.DomainList = account.IsSpecifiedDomains ? (account.UserSettingDomain ?? new string[0]).ToList() : (account.Hospital ?? new string[0]).Union(account.UserSettingDomain ?? new string[0]).ToList();
            request.SearchEngineType = SearchEngineType.Baidu4;
            request.MacthType = account.IsSpecifiedDomains ? Matchtype.FullMatch : Matchtype.DomainMatch;
            request.Islive = true;
            request.TaskId = run.Task.Id;
            request.AccountId = account.ID;
            return request;
        }

        /// <summary>
        /// 把排名写入关键词（按任务设备），返回用于比较的名次（无展示或在右侧为 NoRank）
        /// </summary>
        private static int SetPosition(AutoBidTask task, AutoBidKeyword word, CrawlerResultBase result)
        {
            bool mobile = task.BidDevice == BidDevice.MobilePhone;
            AdPositionItem item = result.AdPositionItem;
            // Type 0 and rank NoShow when the crawl found no position.
            int type = item != null && item.Value != null ? (int)item.Value.PostionType : 0;
            int position = item != null && item.Value != null ? item.Value.Rank : PositionValue.NoShow;
            word.BidData.PositionType = type;
            word.BidData.CurrentPosition = position;
            // Competitor domains are always two entries, the previous and the next ad; missing
            // ones are empty strings.
            word.PcCompetitorDomain = new string[2] { item == null || item.LastItem == null ? string.Empty : item.LastItem.DisplayUrl, item == null || item.NextItem == null ? string.Empty : item.NextItem.DisplayUrl };
            if (mobile)
            {
                word.MoblieCurrentPositionType = type;
                word.MoblieCurrentPosition = position;
                word.MobiAdDistribution = new int[2] { result.TopCount, result.RightCount };
            }
            else
            {
                word.PcCurrentPositionType = type;
                word.PcCurrentPosition = position;
                word.PcAdDistribution = new int[3] { result.LeftCount, result.TopCount, result.RightCount };
            }
            // -1 means no original position yet, so only the first ranking is kept. Review rounds
            // do not overwrite it.
            if (word.BidData.OriginalPosition == -1)
            {
                word.BidData.OriginalPosition = position;
                word.BidData.OriginalPositionType = type;
                if (mobile)
                {
                    word.MoblieOriginalPosition = position;
                    word.MoblieOriginalPositionType = type;
                }
                else
                {
                    word.PcOriginalPosition = position;
                    word.PcOriginalPositionType = type;
                }
            }
            // Type 0 (no position) and right-side ads count as NoRank.
            return type == 0 || type == (int)PositionType.Right ? NoRank : position;
        }

        /// <summary>
        /// 上传本轮的新出价（按 WinfoId），成功的写入关键词，失败的词结束
        /// </summary>
        private static void Upload(BidRun run, List<WordState> states)
        {
            if (!states.Any())
            {
                return;
            }
            // Duplicate WinfoIds make ToDictionary throw outside the try; Run's catch then ends
            // the whole run.
            Dictionary<long, float> prices = states.ToDictionary(s => s.Word.WinfoId, s => s.NewPrice);
            List<long> failedIds;
            try
            {
                BaiduAccountCookie cookie = CookieManager.GetCookie(run.Account.ID);
                // Without a cookie nothing is sent and every word counts as failed.
                failedIds = cookie == null ? prices.Keys.ToList() : TaskBll.Instance.UploadKeywordPrice(run.Account, cookie.Cookie, prices, null).ToList();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                // Any exception marks the whole batch as failed.
                failedIds = prices.Keys.ToList();
            }
            foreach (WordState s in states)
            {
                if (failedIds.Contains(s.Word.WinfoId))
                {
                    Finish(s, AutoBidKeywordStatus.Failed, DetailInfo.UpdatePriceFailed, LogStatus.UploadFailed);
                    continue;
                }
                // The keyword price changes only on success, so next round's Price and the restore
                // check see the value actually uploaded.
                s.Word.Keyword.Price = s.NewPrice;
                s.Word.BidData.BidPric = s.Word.BidData.NewBid = s.NewPrice;
            }
        }

        /// <summary>
        /// 记一轮的日志：上一轮的移入历次日志，本轮的为 lastLogs
        /// </summary>
        private static void AddLog(AutoBidTask task, WordState s)
        {
            AutoBidKeyword word = s.Word;
            bool mobile = task.BidDevice == BidDevice.MobilePhone;
            // The previous round's entry moves to logs before lastLogs is replaced, so lastLogs
            // always holds just this round.
            word.BidData.logs.AddRange(word.BidData.lastLogs);
            word.BidData.lastLogs = new List<AutoBidLog>
            {
                new AutoBidLog
                {
                    // Price is the price at the start of the round. NewBid is the keyword price
                    // after upload, unchanged if the upload failed.
                    TaskId = task.Id, KeywordId = word.KeywordId, Status = (int)s.LogStatus, Price = s.Price, NewBid = word.Keyword.Price,
                    CurrentPosition = word.BidData.CurrentPosition, PositionType = word.BidData.PositionType, TargetPosition = task.LeftDesiredPosition,
                    CreateDateTime = DateTime.Now, BeforeNextDomain = word.PcCompetitorDomain,
                    PcAdDistribution = mobile ? null : word.PcAdDistribution, MobiAdDistribution = mobile ? word.MobiAdDistribution : null,
                }
            };
            string position = mobile ? AutoBidEnumCenter.GetMobilePositionText(word.BidData.PositionType, word.BidData.CurrentPosition)
                : AutoBidEnumCenter.GetPcPositionText(word.BidData.PositionType, word.BidData.CurrentPosition);
            string text;
            switch (s.LogStatus)
            {
                case LogStatus.Complete:
                // Stopping at the minimum price is reported as completed.
                case LogStatus.OverTheMinLimited:
                    text = "竞价完成";
                    break;
                case LogStatus.OverTheLimited:
                    text = s.Done ? "超过最高限价，竞价结束" : "超过最高限价";
                    break;
                case LogStatus.PositionFailed:
                    text = "获取排名失败";
                    break;
                case LogStatus.UploadFailed:
                    text = "上传出价失败";
                    break;
                default:
                    text = "调价";
                    break;
            }
            OnPlanLog(task, string.Format("【{0}】 {1} 出价 {2:F2}→{3:F2} {4}", word.Name, position, s.Price, word.Keyword.Price, text));
        }
        #endregion

        #region 规则
        /// <summary>
        /// 调价步长：调词速度的最小精度；启用指定精度且指定精度更大时为指定精度
        /// </summary>
        internal static decimal GetPriceStep(AutoBidTask task)
        {
            decimal step = (decimal)GetSpeedValue(task.BidSpeed, CommonConfigManager.InternalConfig.BidFastMinPrecision, CommonConfigManager.InternalConfig.BidNormalMinPrecision, CommonConfigManager.InternalConfig.BidSlowMinPrecision);
            // The assigned precision can only enlarge the step. Example: minimum 0.05 and assigned
            // 0.10 give 0.10; assigned 0.02 gives 0.05.
            if (task.IsAssignPrecisionEnable && task.AssignedPrecision > step)
            {
                step = task.AssignedPrecision;
            }
            return step;
        }

        /// <summary>
        /// 每轮出价后等待的秒数（让新出价生效）
        /// </summary>
        private static int GetSpeedSeconds(BidSpeed speed)
        {
            // The cast drops fractions, e.g. 2.7 seconds waits 2.
            return (int)GetSpeedValue(speed, CommonConfigManager.InternalConfig.BidFast, CommonConfigManager.InternalConfig.BidNormal, CommonConfigManager.InternalConfig.BidSlow);
        }

        private static double GetSpeedValue(BidSpeed speed, double fast, double normal, double slow)
        {
            switch (speed)
            {
                case BidSpeed.Fast:
                    return fast;
                case BidSpeed.Slow:
                    return slow;
                // Any speed other than Fast or Slow uses the normal value.
                default:
                    return normal;
            }
        }

        private static float RoundPrice(decimal price)
        {
            // Rounds to cents with midpoints away from zero: 1.005 becomes 1.01.
            return (float)Math.Round(price, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 取排名的错误代码（CrawlException.ErrorCode）对应的详细信息
        /// </summary>
        private static DetailInfo GetErrorDetail(string errorCode)
        {
            switch (errorCode)
            {
                case "20003":
                    return DetailInfo.LoginFailed;
                case "20001":
                case "20002":
                case "20006":
                    return DetailInfo.NetworkError;
                default:
                    // Codes not listed, and null, give RankFailed.
                    return DetailInfo.RankFailed;
            }
        }
        #endregion

        #region 通知
        private static void OnWordChanged(AutoBidTask task, AutoBidKeyword word)
        {
            WordChangedEvent handler = WordChanged;
            if (handler != null) handler(task, word);
        }

        private static void OnWordCompleted(AutoBidTask task, AutoBidKeyword word)
        {
            WordCompletedEvent handler = WordCompleted;
            if (handler != null) handler(task, word);
        }

        private static void OnPlanLog(AutoBidTask task, string log)
        {
            PlanLogEvent handler = PlanLog;
            // Each log line is prefixed with the local time.
            if (handler != null) handler(task, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + log);
        }
        #endregion

        #region 内部类
        /// <summary>
        /// 一次任务竞价
        /// </summary>
        private class BidRun
        {
            public AutoBidTask Task;
            public VALNOTRAAccountData Account;
            public readonly ManualResetEvent Quit = new ManualResetEvent(false);

            public bool IsQuit
            {
                // Polls the event without blocking.
                get { return Quit.WaitOne(0); }
            }
        }

        /// <summary>
        /// 一个关键词的竞价状态
        /// </summary>
        private class WordState
        {
            public AutoBidKeyword Word;
            public CrawlerItem Item;
            public bool Started;
            public bool Lowering;
            public bool Restore;
            public bool Done;
            public float Price;
            public float NewPrice;
            public float HoldPrice;
            public CrawlerResultBase HoldResult;
            public AutoBidKeywordStatus Status;
            public DetailInfo Detail;
            public LogStatus LogStatus;
            /// <summary>
            /// 已出过的价格及其名次
            /// </summary>
            public readonly List<KeyValuePair<float, int>> Tries = new List<KeyValuePair<float, int>>();
        }
        #endregion
    }
}
