/*
 * Turns raw bidding state into the Chinese display strings shown for auto-bid keywords. A status
 * plus a detail code becomes a status label, position codes become PC or mobile rank text, and a
 * numeric quality score becomes a star rating. A match type becomes its name, and an ad-count
 * array becomes a distribution summary. Every method is a stateless static lookup; unmatched
 * inputs mostly fall back to "-", except the match-type lookup, which throws.
 */
using System;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.Internal.Common.KeywordModel
{
    public static class AutoBidEnumCenter
    {
        /// <summary>
        /// Status picks the branch first, and detailCode refines it only for Waiting and Failed;
        /// for every other status detailCode is ignored. Example: Waiting with WaitingReview gives
        /// the recheck label, while Waiting with any other code reads the same as Biding.
        /// </summary>
        public static string GetWordStatusText(AutoBidKeywordStatus status, DetailInfo detailCode)
        {
            switch (status)
            {
                case AutoBidKeywordStatus.Original:
                    return "-";
                case AutoBidKeywordStatus.Waiting:
                    if (detailCode == DetailInfo.WaitingReview)
                        return "等待复查";
                    else
                        return "竞价中";
                case AutoBidKeywordStatus.Biding:
                    return "竞价中";
                case AutoBidKeywordStatus.Succeeded:
                    return "完成";
                // A Failed keyword whose detail code is not one of the listed reasons falls to the
                // default branch and gets the completed label, the same text Succeeded uses.
                case AutoBidKeywordStatus.Failed:
                    switch (detailCode)
                    {
                        case DetailInfo.AccountBalanceInsufficient:
                            return "账户余额不足";
                        case DetailInfo.AccountBudgetOut:
                            return "账户预算不足";
                        case DetailInfo.AdAllInvalid:
                            return "创意全无效";
                        case DetailInfo.UnitIdNotExist:
                            return "推广单元不存在";
                        case DetailInfo.AdgroupPaused:
                            return "推广单元暂停";
                        case DetailInfo.PlanBudgetOut:
                            return "推广计划预算不足";
                        case DetailInfo.PlanIdNotExist:
                            return "推广计划不存在";
                        case DetailInfo.PlanPaused:
                            return "推广计划暂停";
                        case DetailInfo.PlanPending:
                            return "推广计划暂停时段";
                        case DetailInfo.InvalidArea:
                            return "无效推广地域";
                        case DetailInfo.InvalidDeviceType:
                            return "无效推广设备";
                        case DetailInfo.KeywordNotSuitable:
                            return "关键词不宜推广";
                        case DetailInfo.KeywordIdNotExist:
                            return "关键词不存在";
                        case DetailInfo.KeywordInvalidSearch:
                            return "关键词搜索无效";
                        case DetailInfo.LimitSearchInvalid:
                            return "限价内搜索无效";
                        case DetailInfo.KeywordLowSearchVolume:
                            return "关键词搜索量过低";
                        case DetailInfo.KeywordToBeActivated:
                            return "关键词待激活";
                        case DetailInfo.KeywordUnderReview://审核中
                            return "关键词审核中";
                        case DetailInfo.NetworkBroken:
                            return "断网恢复中";
                        case DetailInfo.UnableExpected:
                            return "被封解禁中";
                        case DetailInfo.PauseKeyword:
                            return "关键词暂停推广";
                        default:
                            return "完成";
                    }
                case AutoBidKeywordStatus.GetRanking:
                    return "获取排名...";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Sentinel position values are tested before positionType, so an error code in position
        /// wins whatever the type is; only a real rank reaches the switch.
        /// </summary>
        public static string GetPcPositionText(int positionType, int position)
        {
            if (position == PositionValue.NoShow)
                return "无展示";
            if (position == PositionValue.VisitBusy)
                return "访问频繁";
            if (position == PositionValue.TokenInvalid)
                return "Cookie失效";
            if (position == PositionValue.NetWorkError)
                return "无法访问百度页面";
            if (position == PositionValue.InvalidArea)
                return "无效地域";
            if (position == PositionValue.GetFailed)
                return "获取排名失败";

            // Type 1 is the overall rank, 2 a top slot and 3 a right-side slot. Right-side
            // positions above 10 are shifted down by 10: position 12 with type 3 gives "右2", while
            // 5 gives "右5".
            switch (positionType)
            {
                case 1:
                    return string.Format("第 {0} 位", position);
                case 2:
                    return string.Format("顶{0}", position);
                case 3:
                    return string.Format("右{0}", position > 10 ? position - 10 : position);
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Uses the same sentinel handling as the PC version, but types 1 and 2 both render as a
        /// top slot and type 3 as a bottom slot, again subtracting 10 from positions above 10 (13
        /// becomes "底3").
        /// </summary>
        public static string GetMobilePositionText(int positionType, int position)
        {
            if (position == PositionValue.NoShow)
                return "无展示";
            if (position == PositionValue.VisitBusy)
                return "访问频繁";
            if (position == PositionValue.TokenInvalid)
                return "Cookie失效";
            if (position == PositionValue.NetWorkError)
                return "无法访问百度页面";
            if (position == PositionValue.InvalidArea)
                return "无效地域";
            if (position == PositionValue.GetFailed)
                return "获取排名失败";

            switch (positionType)
            {
                case 1:
                case 2:
                    return string.Format("顶{0}", position);
                case 3:
                    return string.Format("底{0}", position > 10 ? position - 10 : position);
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Scores 1 to 10 get one filled star per two points, plus a hollow star for odd scores,
        /// followed by the number: 7 gives three filled stars and one hollow star. Zero, negatives
        /// and values above 10 fall through to "-".
        /// </summary>
        public static string GetQualityScoreText(int qualityScore)
        {
            if (qualityScore > 0)
            {
                switch (qualityScore)
                {
                    case 1:
                        return "☆ 1";
                    case 2:
                        return "★ 2";
                    case 3:
                        return "★☆ 3";
                    case 4:
                        return "★★ 4";
                    case 5:
                        return "★★☆ 5";
                    case 6:
                        return "★★★ 6";
                    case 7:
                        return "★★★☆ 7";
                    case 8:
                        return "★★★★ 8";
                    case 9:
                        return "★★★★☆ 9";
                    case 10:
                        return "★★★★★ 10";
                }
            }
            return "-";
        }

        /// <summary>
        /// Only the three listed match types have labels. Any other value throws a plain Exception
        /// carrying the enum name, and display properties that call this pass it on.
        /// </summary>
        public static string GetMatchTypeText(MedicalWordMatchType matchType)
        {
            switch (matchType)
            {
                case MedicalWordMatchType.BroadlyMatch:
                    return "广泛匹配";
                case MedicalWordMatchType.PhraseCore:
                    return "短语-核心包含";
                case MedicalWordMatchType.ExactMatch:
                    return "精确匹配";
                default:
                    throw new Exception(matchType.ToString());
            }
        }

        /// <summary>
        /// The array length picks the layout: three elements are [ad count, top, right] for PC, and
        /// two are [top, bottom] for mobile. Null or any other length gives "-".
        /// </summary>
        public static string GetAdDistributionText(int[] adDistribution)
        {
            if (adDistribution != null && adDistribution.Length == 3) //[广告数,顶部,右侧]
            {
                int len = adDistribution[0];
                int up = adDistribution[1];
                int right = adDistribution[2];

                // Order matters here. All-zero is checked first, then any top ads show as
                // top/right counts, and only with no top ads does the plain count appear. Example:
                // [8,3,5] gives "顶3右5" and [4,0,0] gives "广告数 4"; a negative count with no top ads
                // drops through to "-".
                if (len == 0 && up == 0 && right == 0)
                    return "无广告";
                else if (up > 0)
                    return string.Format("顶{0}右{1}", up, right);
                else if (len >= 0)
                    return string.Format("广告数 {0}", len);
            }
            else if (adDistribution != null && adDistribution.Length == 2)//[顶部,底部]
            {
                int up = adDistribution[0];
                int down = adDistribution[1];

                // Both zero means no ads; otherwise both counts are shown, e.g. [2,3] gives
                // "顶2底3".
                if (up == 0 && down == 0)
                    return "无广告";

                return string.Format("顶{0}底{1}", up, down);
            }
            return "-";
        }
    }
}
