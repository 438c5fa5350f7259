/*
 * Carries the mutable per-keyword state of an auto-bid run: current, new and original bids and
 * positions, remembered min and max bid limits, status and detail codes, and the log history. Bid
 * and position fields start at -1, and the status starts at Original, which AutoBidEnumCenter
 * shows as "-".
 */
using System;
using System.Collections.Generic;

namespace VALNOTRA.Internal.Common.KeywordModel
{
    public class BidData
    {
        public float BidPric = -1; //当前出价
        public float NewBid = -1; // 新出价
        public float OriginalBid = -1; //原始出价
        public int PositionType = -1; // 名次类型
        /// <summary>
        /// 关键词当前出价后所处名次
        /// </summary>
        public int CurrentPosition = -1;
        public int OriginalPositionType = -1; // 原名次类型
        /// <summary>
        /// 关键词原出价所处名次
        /// </summary>
        public int OriginalPosition = -1;

        public int MemoryDesiredPosition;
        public float MemoryMaxBid = 0;
        public float MemoryOriginalMaxBid;

        public AutoBidKeywordStatus Status = AutoBidKeywordStatus.Original; //状态
        public bool Running;//任务：正在执行、排队中
        public DateTime? RunTime { get; set; }
        public int? OriginalDesiredPosition = -1;
        public bool NendSecondCompute;

        public List<int> GroupPosition = new List<int>();
        public string[] OriginalBeforeNextDomain = new string[] { };

        /// <summary>
        /// Minimum bid limits default to 0.1, while MemoryMaxBid starts at 0 and
        /// MemoryOriginalMaxBid and MemoryDesiredPosition keep their type defaults.
        /// </summary>
        public float MemoryMinBid = 0.1F;
        public float MemoryOriginalMinBid = 0.1F;
        public decimal Precesion = 0.1M; //百分比时的出价精度
        public ReviewStatus ReviewStatus = ReviewStatus.OriginalStatus;//复查状态，目前仅做部分参考使用(暂时弃用)
        public bool IsCPCWaiting = false;//CPC限制等待(默认:false)
        public DetailInfo DetailInfoCode = DetailInfo.Nomal;//详细信息编号
        public string DetailInfoMsg = string.Empty;//详细信息备注
        public List<AutoBidLog> lastLogs = new List<AutoBidLog>();//紧邻上一次的排名日志
        public List<AutoBidLog> logs = new List<AutoBidLog>();//历次排名日志
        public bool IsFirst = true;//判断该关键词是否是自动竞价眼里的第一个关键词
        public int NendSecondComputePosition = -1;
        public float NendSecondComputeLastPric = -1;
    }
}
