/*
 * Describes one Qihu keyword as a flat set of settable properties plus three computed ones. The
 * two tracking-URL getters check a tracked flag. When the flag is set, they pass the matching
 * link, the inherited AccountId and ID, and the fixed Qihu engine type to
 * TrackingHelper.MakeTracking, so each result follows whatever those inputs hold when the getter
 * is read. PcQScoreImage maps the PC quality score to a star image and throws for any score
 * outside 0 to 10.
 */
using System;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;
using System.Drawing;
using VALNOTRA.Report.Model.Trcking;

namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// 关键词类
    /// </summary>
    public class QihuKeyword : VALNOTRAKeywordBase
    {
        /// <summary>
        /// 搜索引擎的类型
        /// </summary>
        public override SearchEngineType SeachEngineType { get { return SearchEngineType.Qihu; } }

        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            // Detail codes are the model type times ten plus the engine value: keyword 4 and Qihu
            // 2 give 42.
            get { return VALNOTRAModelDetailType.QihuKeyword; }
        }

        /// <summary>
        /// 计划ID
        /// </summary>
        public long PlanID { get; set; }

        /// <summary>
        /// 匹配类型
        /// </summary>
        public QihuWordMatchType MatchType { get; set; }

        /// <summary>
        /// 关键词状态
        /// </summary>
        public QihuWordStatus Status { get; set; }

        /// <summary>
        /// 关键词所属计划的名称
        /// </summary>
        public string PlanName { get; set; }

        /// <summary>
        /// 关键词所属单位的名称
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 是否暂停
        /// </summary>
        public bool Paused { get; set; }

        /// <summary>
        /// PC质量等级
        /// </summary>
        public int PcQScore { get; set; }

        /// <summary>
        /// PC端链接
        /// </summary>
        public string PcLinkUrl { get; set; }

        /// <summary>
        /// 移动端质量等级
        /// </summary>
        public int MQScore { get; set; }

        /// <summary>
        /// 移动端链接
        /// </summary>
        public string MobileLinkUrl { get; set; }

        /// <summary>
        /// 移动价格调节
        /// </summary>
        public float MPriceFactor { get; set; }

        /// <summary>
        /// 出价
        /// </summary>
        public float Price { get; set; }

        /// <summary>
        /// PC端Url跟踪地址
        /// </summary>
        public string PcTrackingUrl
        {
            get
            {
                // When the flag is off, the getter returns an empty string whatever PcLinkUrl
                // holds. When the flag is on but PcLinkUrl is null or empty, MakeTracking hands
                // that value back unchanged.
                if (IsPCTracked)
                {
                    return TrackingHelper.MakeTracking(PcLinkUrl, AccountId, SeachEngineType, ID);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 移动端Url跟踪地址
        /// </summary>
        public string MobileTrackingUrl
        {
            get
            {
                // Same rule as the PC getter, but it reads IsMobileTracked and MobileLinkUrl.
                if (IsMobileTracked)
                {
                    return TrackingHelper.MakeTracking(MobileLinkUrl, AccountId, SeachEngineType, ID);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 质量度Image对象
        /// </summary>
        public Image PcQScoreImage
        {
            get
            {
                // Scores 0 through 10 each pick the star image of the same number. Anything else,
                // such as -1 or 11, throws NotSupportedException carrying the score, so PcQScore
                // must be in 0 to 10 before this getter is read.
                switch (PcQScore)
                {
                    case 0:
                        return ResourceError.Star10_0;
                    case 1:
                        return ResourceError.Star10_1;
                    case 2:
                        return ResourceError.Star10_2;
                    case 3:
                        return ResourceError.Star10_3;
                    case 4:
                        return ResourceError.Star10_4;
                    case 5:
                        return ResourceError.Star10_5;
                    case 6:
                        return ResourceError.Star10_6;
                    case 7:
                        return ResourceError.Star10_7;
                    case 8:
                        return ResourceError.Star10_8;
                    case 9:
                        return ResourceError.Star10_9;
                    case 10:
                        return ResourceError.Star10_10;
                    default:
                        throw new NotSupportedException(PcQScore.ToString());
                }
            }
        }

        /// <summary>
        /// 是否正在跟踪
        /// </summary>
        public bool IsPCTracked { get; set; }

        /// <summary>
        /// 是否正在跟踪
        /// </summary>
        public bool IsMobileTracked { get; set; }
    }
}
