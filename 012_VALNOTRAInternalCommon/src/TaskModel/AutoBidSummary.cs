/*
 * Aggregates an auto-bid run's progress and results over its keywords for display. StartAutoBid
 * takes a list of the keywords, zeroes the counters, stamps the start time and marks the run
 * active; EndAutoBid stamps the end time and marks it inactive. RefreshSummary recounts totals and
 * completed words on every call, but recomputes the price and position comparisons only when
 * called with false. Those figures therefore stay zero during the run. The keyword objects are
 * shared, so Percent and GetLeftCount see status changes made to them after StartAutoBid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Internal.Common.KeywordModel;

namespace VALNOTRA.Internal.Common.TaskModel
{
    public class AutoBidSummary
    {
        public long AccountId { get; set; }
        public int TaskId { get; set; }
        public int WordTotalCount { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public float UpTotalPrice { get; set; }
        public float DownTotalPrice { get; set; }
        public float ChangedTotalPrice { get; set; }
        public float OriginalTotalPrice { get; set; }
        public float CurrentTotalPrice { get; set; }
        public int UpPositionCount { get; set; }
        public int DownPositionCount { get; set; }
        public int SamePositionCount { get; set; }
        public int UpPriceCount { get; set; }
        public int DownPriceCount { get; set; }
        public int SamePriceCount { get; set; }
        public string TaskName { get; set; }
        public int WordCompletedCount { get; set; }

        /// <summary>
        /// While the run is active, elapsed time is measured against the current clock; after
        /// EndAutoBid it is the fixed span between the two stamps.
        /// </summary>
        public TimeSpan TimeCost
        {
            get
            {
                if (IsBiding)
                    return DateTime.Now - StartTime;
                else
                    return EndTime - StartTime;
            }
        }
        public double AverageTimeCost { get; set; }

        public bool IsBiding { get; private set; }

        /// <summary>
        /// StartAutoBid copies only the references into a new list; the AutoBidKeyword entries are
        /// the caller's own objects.
        /// </summary>
        List<AutoBidKeyword> AutoBidWords { get; set; }

        public AutoBidSummary()
        {
            IsBiding = false;
            AutoBidWords = new List<AutoBidKeyword>();
        }

        public AutoBidSummary(AutoBidTask task)
        {
            IsBiding = false;
            this.TaskId = task.Id;
            this.TaskName = task.Name;
            this.AccountId = task.AccountId;
            AutoBidWords = new List<AutoBidKeyword>();
        }

        public void StartAutoBid(IEnumerable<AutoBidKeyword> words)
        {
            // A new list replaces the old one, so keywords from a previous run are dropped; null
            // words gives an empty run.
            AutoBidWords = new List<AutoBidKeyword>();
            if (words != null)
                AutoBidWords.AddRange(words);
            //Reset Info
            ChangedTotalPrice = 0;
            DownPositionCount = 0;
            DownPriceCount = 0;
            DownTotalPrice = 0;
            SamePositionCount = 0;
            SamePriceCount = 0;
            UpPositionCount = 0;
            UpPriceCount = 0;
            UpTotalPrice = 0;
            WordCompletedCount = 0;
            StartTime = DateTime.Now;
            IsBiding = true;
            // Runs with true, so only totals, the completed count and the average time are
            // refreshed here.
            this.RefreshSummary(IsBiding);
        }

        public void EndAutoBid()
        {
            this.EndTime = DateTime.Now;
            IsBiding = false;
            // EndTime and IsBiding must be set before this refresh. Passing false triggers the
            // full price and position comparison, and TimeCost then uses the end stamp.
            this.RefreshSummary(IsBiding);
        }

        /// <summary>
        /// refreshBase is passed as the IsBiding argument of RefreshSummary, so the default true
        /// skips the price and position comparison and false runs it, whatever the actual run
        /// state.
        /// </summary>
        public void RefreshSummaryBase(bool refreshBase = true)
        {
            RefreshSummary(refreshBase);
        }

        public int Percent
        {
            get
            {
                //除了竞价中其它状态均作为已完成处理
                WordCompletedCount = AutoBidWords.Count(w => w.BidData.Status == AutoBidKeywordStatus.Succeeded ||
                    w.BidData.Status == AutoBidKeywordStatus.Failed ||
                    w.BidData.Status == AutoBidKeywordStatus.GetRanking);
                // Reading Percent also updates WordCompletedCount. Integer division truncates: 7
                // of 9 words done gives 700 / 9 = 77. An empty list returns 0 instead of dividing
                // by zero.
                if (AutoBidWords.Count == 0)
                    return 0;
                return WordCompletedCount * 100 / AutoBidWords.Count;
            }
        }

        /// <summary>
        /// Recomputes both counts before subtracting, so the result reflects the keywords' current
        /// statuses; Original, Waiting and Biding words count as left.
        /// </summary>
        public int GetLeftCount()
        {
            WordTotalCount = AutoBidWords.Count;
            WordCompletedCount = AutoBidWords.Count(w => w.BidData.Status == AutoBidKeywordStatus.Succeeded ||
                    w.BidData.Status == AutoBidKeywordStatus.Failed ||
                    w.BidData.Status == AutoBidKeywordStatus.GetRanking);
            return WordTotalCount - WordCompletedCount;
        }

        private void RefreshSummary(bool IsBiding)//刷新汇总情况
        {
            WordTotalCount = AutoBidWords.Count;
            // Only positive original bids are summed, so keywords still holding the -1 default add
            // nothing.
            OriginalTotalPrice = AutoBidWords.Where(a => a.BidData.OriginalBid > 0).Sum(w => w.BidData.OriginalBid);

            //除了竞价中其它状态均作为已完成处理
            WordCompletedCount = AutoBidWords.Count(w => w.BidData.Status == AutoBidKeywordStatus.Succeeded ||
                   w.BidData.Status == AutoBidKeywordStatus.Failed ||
                   w.BidData.Status == AutoBidKeywordStatus.GetRanking);

            if (!IsBiding)
            {
                // Every comparison total is reset before the loop, so repeated refreshes do not
                // accumulate.
                CurrentTotalPrice = 0;
                UpTotalPrice = 0;
                UpPriceCount = 0;
                DownTotalPrice = 0;
                DownPriceCount = 0;
                SamePriceCount = 0;
                UpPositionCount = 0;
                DownPositionCount = 0;
                SamePositionCount = 0;
                for (int i = 0; i < AutoBidWords.Count; i++)
                {
                    AutoBidKeyword w = AutoBidWords[i];
                    float currentPrice = w.PcCurrentPrice;
                    float originalPrice = w.PcOriginalPrice;
                    float changPrice = currentPrice - originalPrice;
                    // A larger position number ranks lower, so a positive difference counts as
                    // moving down: original 2 and current 5 give +3.
                    float changePosition = w.PcCurrentPosition - w.PcOriginalPosition;

                    CurrentTotalPrice += currentPrice;
                    if (changPrice > 0)//涨价
                    {
                        UpTotalPrice += changPrice;
                        UpPriceCount += 1;
                    }
                    else if (changPrice < 0)//降价
                    {
                        DownTotalPrice += -changPrice;
                        DownPriceCount += 1;
                    }
                    else
                        SamePriceCount += 1;//不变

                    if (changePosition > 0)//排名靠后
                    {
                        DownPositionCount += 1;
                    }
                    else if (changePosition < 0)//排名靠前
                    {
                        UpPositionCount += 1;
                    }
                    else
                    {
                        SamePositionCount += 1;//排名不变
                    }
                }
                // Down amounts are stored as positive numbers, so the net change is their
                // difference, e.g. an up total of 0.5 and a down total of 0.2 give 0.3.
                ChangedTotalPrice = UpTotalPrice - DownTotalPrice;
            }
            // Averages elapsed seconds over completed words, with zero completed giving 0;
            // AverageTimeCostText later overwrites this with an average over all words.
            AverageTimeCost = WordCompletedCount == 0 ? 0 : TimeCost.TotalSeconds / WordCompletedCount;
        }

        public string StartTimeText
        {
            get { return this.StartTime.ToString("yyyy年M月d日 HH:mm:ss"); }
        }

        public string EndTimeText
        {
            get { return this.EndTime.ToString("yyyy年M月d日 HH:mm:ss"); }
        }

        public string TimeCostText
        {
            get
            {
                // Example: a span of 3725 seconds gives 1小时2分5秒, and 125 seconds gives 2分5秒.
                if (TimeCost.Hours == 0 && TimeCost.Minutes == 0)
                    return string.Format("{0}秒", TimeCost.Seconds);
                if (TimeCost.Hours == 0)
                    return string.Format("{0}分{1}秒", TimeCost.Minutes, TimeCost.Seconds);

                return string.Format("{0}小时{1}分{2}秒", TimeCost.Hours, TimeCost.Minutes, TimeCost.Seconds);
            }
        }

        public string AverageTimeCostText
        {
            get
            {
                // Divides by WordTotalCount as last set by a refresh or GetLeftCount, and formats
                // the result to one decimal.
                AverageTimeCost = WordTotalCount == 0 ? 0 : TimeCost.TotalSeconds / WordTotalCount;
                return string.Format("{0:F1}秒", AverageTimeCost);
            }
        }
    }
}
