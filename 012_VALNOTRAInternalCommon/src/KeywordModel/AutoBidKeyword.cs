/*
 * Wraps one keyword's word data for an auto-bid run, carrying its PC and mobile original and
 * current rankings, competitor domains, ad distributions and a BidData record of bid progress.
 * Most display properties read straight through the wrapped Keyword and pass raw codes to
 * AutoBidEnumCenter for text, so Keyword must be set before they are read or they throw
 * NullReferenceException. ConvertFromWord builds a fresh instance with every position and position
 * type at -1 and with flags derived from the word name. Mobile prices are PC prices times the
 * word's mobile factor, capped at 999.99, with small positive results raised to 0.01.
 * AutoBidKeywordNameComparer compares keyword names ignoring case under the invariant culture.
 */
using System;
using System.Collections.Generic;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Common;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.Internal.Common.KeywordModel
{
    public class AutoBidKeyword
    {
        /// <summary>
        /// 初始化AutoBidKeyword 实例
        /// </summary>
        public AutoBidKeyword()
        {
            // The flags start false; IsHealthWord is recomputed whenever ReplaceKeyword is
            // assigned.
            IsBanned = false;
            IsDuplicated = false;
            IsHealthWord = false;
        }

        /// <summary>
        /// 初始化AutoBidKeyword 实例
        /// </summary>
        /// <param name="word"></param>
        public AutoBidKeyword(VALNOTRAWordData word)
            : this()
        {
            // Runs the parameterless constructor first, so the flags are reset before the word is
            // attached; no other member is filled here.
            Keyword = word;
        }

        #region Fields

        /// <summary>
        /// 用于替换关键词，只在Max时使用，注意与PcCompetitorDomain区分
        /// </summary>
        private string _replaceKeyword;

        /// <summary>
        /// Backing field for BidData, created up front so BidData is not null unless a caller
        /// assigns null.
        /// </summary>
        BidData bidData = new BidData();

        #endregion

        #region Properties

        /// <summary>
        /// 自动竞价ID
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// 关键词信息(通常saveNew=false)
        /// </summary>
        public VALNOTRAWordData Keyword { get; set; }

        /// <summary>
        /// 关键词ID
        /// </summary>
        public long KeywordId { get; set; }

        /// <summary>
        /// APIinfoID
        /// </summary>
        public long WinfoId { get; set; }

        /// <summary>
        /// 用于替换关键词，只在Max时使用，注意与PcCompetitorDomain区分
        /// </summary>
        public string ReplaceKeyword
        {
            get
            {
                return _replaceKeyword;
            }
            set
            {
                // Without a Keyword, the assigned value is dropped and IsHealthWord is forced
                // false. With one, the health check runs on the replacement text when it is
                // non-empty and on the keyword's own name otherwise, so assigning an empty string
                // re-derives the flag from Keyword.Name.
                if (Keyword != null)
                {
                    _replaceKeyword = value;
                    IsHealthWord = CommonCenter.IsHealthWord(string.IsNullOrEmpty(_replaceKeyword) ? Keyword.Name : _replaceKeyword);
                }
                else
                    IsHealthWord = false;
            }
        }

        /// <summary>
        /// Pc端当前排名位置类型(1:大排名,2:顶部排名,3:右侧右侧排名)
        /// </summary>
        public int PcCurrentPositionType { get; set; }

        /// <summary>
        /// Pc端当前排名位置
        /// </summary>
        public int PcCurrentPosition { get; set; }

        /// <summary>
        /// Pc端原始类型位置类型(1:大排名,2:顶部排名,3:右侧右侧排名)
        /// </summary>
        public int PcOriginalPositionType { get; set; }

        /// <summary>
        /// Pc端原始排名位置
        /// </summary>
        public int PcOriginalPosition { get; set; }

        /// <summary>
        /// Pc端原始出价
        /// </summary>
        public float PcOriginalPrice { get; set; }

        /// <summary>
        /// Pc端当前出价
        /// </summary>
        public float PcCurrentPrice { get { return this.Keyword.Price; } }

        /// <summary>
        /// 移动端当前类型位置类型
        /// </summary>
        public int MoblieCurrentPositionType { get; set; }

        /// <summary>
        /// 移动端当前排名位置
        /// </summary>
        public int MoblieCurrentPosition { get; set; }

        /// <summary>
        /// 移动端原始类型位置类型
        /// </summary>
        public int MoblieOriginalPositionType { get; set; }

        /// <summary>
        /// 移动端原始排名位置
        /// </summary>
        public int MoblieOriginalPosition { get; set; }

        /// <summary>
        /// 移动端原始出价
        /// </summary>
        public float MobileOriginalPrice
        {
            get
            {
                // Derives the mobile bid from the PC original bid and MFactor. Results above
                // 999.99 are capped, and positive results below 0.01 are raised to 0.01; zero or
                // negative values pass through. Example: 2.0 with factor 0.004 gives 0.008,
                // returned as 0.01.
                float price = PcOriginalPrice * MFactor;
                if (price > 999.99f)
                    return 999.99f;
                if (price < 0.01f && price > 0)
                    return 0.01f;
                return price;
            }
        }

        /// <summary>
        /// 移动端当前出价
        /// </summary>
        public float MobileCurrentPrice
        {
            get
            {
                // Applies the same clamping as MobileOriginalPrice to the live PC price read from
                // Keyword.Price; e.g. 600 with factor 2 gives 1200, returned as 999.99.
                float price = PcCurrentPrice * MFactor;
                if (price > 999.99f)
                    return 999.99f;
                if (price < 0.01f && price > 0)
                    return 0.01f;
                return price;
            }
        }

        /// <summary>
        /// 当前Pc端排名上方(前一个)的竞争对手
        /// </summary>
        public string[] PcCompetitorDomain { get; set; }

        /// <summary>
        /// 当前Mobile端排名上方(前一个)的竞争对手
        /// </summary>
        public string[] MobileCompetitorDomain { get; set; }

        /// <summary>
        /// Pc关键词的广告数 [广告数,顶部,右侧]
        /// </summary>
        public int[] PcAdDistribution { get; set; }

        /// <summary>
        /// Mobile关键词的广告数[顶部,底部]
        /// </summary>
        public int[] MobiAdDistribution { get; set; }

        /// <summary>
        /// 出价信息
        /// </summary>
        public BidData BidData
        {
            get { return bidData; }
            set { bidData = value; }
        }

        #endregion

        #region Method

        /// <summary>
        /// 从SEM.Common.VALNOTRAWordData转换为AutoBidKeyword
        /// </summary>
        /// <param name="account"></param>
        /// <param name="task"></param>
        /// <param name="word"></param>
        /// <returns></returns>
        public static AutoBidKeyword ConvertFromWord(VALNOTRAAccountData account, TaskModel.AutoBidTask task, VALNOTRAWordData word)
        {
            // Object-initializer assignments run in order. ReplaceKeyword = string.Empty already
            // triggers the health check on word.Name, and the later IsHealthWord assignment sets
            // the same value directly. IsBanned is asked of the task using the word name, and -1
            // fills every position and position type.
            var keyword = new AutoBidKeyword(word)
            {
                TaskId = task.Id,
                KeywordId = word.ID,
                MoblieCurrentPosition = -1,
                MoblieOriginalPosition = -1,
                MoblieOriginalPositionType = -1,
                MoblieCurrentPositionType = -1,
                PcCompetitorDomain = new string[] { },
                PcCurrentPosition = -1,
                PcOriginalPosition = -1,
                PcOriginalPositionType = -1,
                PcCurrentPositionType = -1,
                ReplaceKeyword = string.Empty,
                IsBanned = task.CheckIsBannedWord(word.Name),
                IsHealthWord = CommonCenter.IsHealthWord(word.Name),
                WinfoId = word.WinfoId
            };

            return keyword;
        }

        #endregion

        #region AutoBidKeyword Model

        public string Name { get { return Keyword.Name; } }

        public string StatusText
        {
            get
            {
                // A banned keyword always shows the banned label, hiding whatever status BidData
                // holds.
                if (IsBanned)
                {
                    return "禁止关键词";
                }
                return AutoBidEnumCenter.GetWordStatusText(this.BidData.Status, this.BidData.DetailInfoCode);
            }
        }

        /// <summary>
        /// When PcOriginalPrice is zero or negative, the original column falls back to the
        /// keyword's current price and PcCurrentPriceDisplay shows 0. The position texts follow the
        /// same split: the current rank shows as original, and "-" shows as current.
        /// </summary>
        public float PcOriginalPriceDisplay { get { if (PcOriginalPrice <= 0) return Keyword.Price; else return PcOriginalPrice; } }

        public string PcOriginalPositionText
        {
            get
            {
                // Swaps in the current position pair for the original one under the same
                // non-positive original price rule as PcOriginalPriceDisplay.
                if (PcOriginalPrice <= 0)
                    return AutoBidEnumCenter.GetPcPositionText(PcCurrentPositionType, PcCurrentPosition);
                else
                    return AutoBidEnumCenter.GetPcPositionText(PcOriginalPositionType, PcOriginalPosition);
            }
        }

        public float PcCurrentPriceDisplay { get { if (PcOriginalPrice <= 0) return 0; else return Keyword.Price; } }

        public string PcCurrentPositionText
        {
            get
            {
                if (PcOriginalPrice <= 0)
                    return "-";
                return AutoBidEnumCenter.GetPcPositionText(PcCurrentPositionType, PcCurrentPosition);
            }
        }

        public string PCAdDistributionText
        {
            get
            {
                return AutoBidEnumCenter.GetAdDistributionText(PcAdDistribution);
            }
        }

        public string PcQScoreText
        {
            get
            {
                return AutoBidEnumCenter.GetQualityScoreText(Keyword.PcQScore);
            }
        }

        public string MQScoreText
        {
            get
            {
                return AutoBidEnumCenter.GetQualityScoreText(Keyword.MQScore);
            }
        }

        public string MatchTypeText
        {
            get
            {
                return AutoBidEnumCenter.GetMatchTypeText(Keyword.MedicalMatchType);
            }
        }

        public int Impressions { get { return Keyword.Impressions; } }

        public int Clicks { get { return Keyword.Clicks; } }

        public float TotalCost { get { return Keyword.TotalCost; } }

        public float CPC { get { return Keyword.CPC; } }

        /// <summary>
        /// Index 0 of PcCompetitorDomain feeds LastAd and index 1 feeds NextAd; a null or too-short
        /// array shows "-".
        /// </summary>
        public string LastAd
        {
            get
            {
                if (PcCompetitorDomain != null && PcCompetitorDomain.Length >= 1)
                    return PcCompetitorDomain[0];
                else
                    return "-";
            }
        }

        public string NextAd
        {
            get
            {
                if (PcCompetitorDomain != null && PcCompetitorDomain.Length >= 2)
                    return PcCompetitorDomain[1];
                else
                    return "-";
            }
        }

        public string PlanName { get { return Keyword.PlanName; } }

        public string UnitName { get { return Keyword.UnitName; } }

        /// <summary>
        /// All mobile prices in this class scale PC prices by this factor taken from the word data.
        /// </summary>
        public float MFactor { get { return Keyword.MPriceFactor; } }

        public float MobileOriginalPriceDisplay
        {
            get
            {
                // Unlike MobileOriginalPrice, this starts from the display price and rounds to two
                // decimals by formatting with "f2" and parsing back, e.g. 1.236 becomes 1.24.
                // Formatting and parsing both use the current culture.
                float price = PcOriginalPriceDisplay * MFactor;
                if (price > 999.99f)
                    return 999.99f;
                else if (price < 0.01f && price > 0)
                    return 0.01f;
                else
                    return (float)Convert.ToDouble(price.ToString("f2"));
            }
        }

        public string MobileOriginalPositionText
        {
            get
            {
                if (PcOriginalPrice <= 0)
                    return AutoBidEnumCenter.GetMobilePositionText(MoblieCurrentPositionType, MoblieCurrentPosition);
                else
                    return AutoBidEnumCenter.GetMobilePositionText(MoblieOriginalPositionType, MoblieOriginalPosition);
            }
        }

        public float MobileCurrentPriceDisplay
        {
            get
            {
                // Uses the same rounding and clamping as MobileOriginalPriceDisplay. When
                // PcOriginalPrice is not positive the PC display price is 0, so this also returns
                // 0.
                float price = PcCurrentPriceDisplay * MFactor;
                if (price > 999.99f)
                    return 999.99f;
                else if (price < 0.01f && price > 0)
                    return 0.01f;
                else
                    return (float)Convert.ToDouble(price.ToString("f2"));
            }
        }

        public string MobileCurrentPositionText
        {
            get
            {
                if (PcOriginalPrice <= 0)
                    return "-";
                return AutoBidEnumCenter.GetMobilePositionText(MoblieCurrentPositionType, MoblieCurrentPosition);
            }
        }

        /// <summary>
        /// 是否属于禁止关键词
        /// </summary>
        public bool IsBanned { get; set; }

        /// <summary>
        /// 是否为重复关键词
        /// </summary>
        public bool IsDuplicated { get; set; }

        /// <summary>
        /// 是否属于健康关键词
        /// </summary>
        public bool IsHealthWord { get; set; }

        #endregion
    }


    /// <summary>
    /// Both methods use invariant-culture ignore-case comparison, so names that are equal under
    /// Equals also share a hash code, as dictionaries and sets require. x must not be null because
    /// Equals is called on it, and GetHashCode throws ArgumentNullException for a null name.
    /// </summary>
    public sealed class AutoBidKeywordNameComparer : IEqualityComparer<string>
    {
        /// <summary>
        /// The comparer holds no state, so this one shared instance serves all callers.
        /// </summary>
        public static readonly AutoBidKeywordNameComparer Default = new AutoBidKeywordNameComparer();

        public bool Equals(string x, string y)
        {
            return x.Equals(y, StringComparison.InvariantCultureIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj);
        }
    }
}
