using System;
using Newtonsoft.Json;

namespace VALNOTRA.Medical.Material.Entity
{
    /// <summary>
    /// 关键词属性
    /// </summary>
    public class KeywordProperty
    {
        /// <summary>
        ///计划Id 
        /// </summary>
        [JsonProperty("planId")]
        public long PlanId { get; set; }

        /// <summary>
        ///推广单元Id 
        /// </summary>
        [JsonProperty("unitId")]
        public long UnitId { get; set; }

        /// <summary>
        /// 关键词Id
        /// </summary>
        [JsonProperty("winfoId")]
        public long WinfoId { get; set; }

        /// <summary>
        /// 关键词Id
        /// </summary>
        [JsonProperty("wordId")]
        public long KeywordId { get; set; }

        /// <summary>
        /// 关键词名
        /// </summary>
        [JsonProperty("word")]
        public string KeywordName { get; set; }


        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("stat")]
        public int Status { get; set; }

        /// <summary>
        /// 暂停状态
        /// </summary>
        [JsonProperty("pauseStat")]
        public int PauseStatus { get; set; }

        /// <summary>
        /// 推广消费额
        /// </summary>
        [JsonProperty("stShow")]
        public int Show { get; set; }

        /// <summary>
        /// 点击
        /// </summary>
        [JsonProperty("stClk")]
        public int Click { get; set; }

        /// <summary>
        /// 花费
        /// </summary>
        [JsonProperty("paySum")]
        public Double Cost { get; set; }

        /// <summary>
        /// 对话
        /// </summary>
        [JsonProperty("stChat")]
        public int Conversion { get; set; }

        /// <summary>
        /// 预约
        /// </summary>
        [JsonProperty("stOrder")]
        public int StOrder { get; set; }

        /// <summary>
        /// 关键词出价
        /// </summary>
        [JsonProperty("bid")]
        public string Bid { get; set; }

        /// <summary>
        /// 单元价格
        /// </summary>
        [JsonProperty("unitBid")]
        public string UnitBid { get; set; }

        /// <summary>
        /// 匹配方式
        /// </summary>
        [JsonProperty("wmatch")]
        public int MatchType { get; set; }

        /// <summary>
        /// 完全匹配
        /// </summary>
        public int ExactPhrase { get; set; }

        /// <summary>
        /// PC访问url
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// 移动访问url
        /// </summary>
        public string MobileLinkUrl { get; set; }

        /// <summary>
        /// pc 质量分
        /// </summary>
        public int? PcQScore { get; set; }

        /// <summary>
        /// 移动 质量分
        /// </summary>
        public float MQScore { get; set; }

        /// <summary>
        /// 计划名称
        /// </summary>
        public string PlanName { get; set; }

        /// <summary>
        /// 推广单元名称
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// 平均点击价格
        /// </summary>
        public float AvgPrice { get; set; }

        /// <summary>
        /// pc端质量分
        /// </summary>
        [JsonProperty("pcshowq")]
        public int? PcQualityScore { get; set; }

        /// <summary>
        /// 移动端质量分
        /// </summary>
        [JsonProperty("mshowq")] 
        public int MobileQualityScore { get; set; }

        /// <summary>
        /// Mapped from shadow_wurl, separate from LinkUrl, which has no JSON mapping and stays
        /// unset on deserialisation.
        /// </summary>
        [JsonProperty("shadow_wurl")]
        public string LinkUrlNew { get; set; }

        /// <summary>
        /// Mapped from shadow_mwurl, separate from MobileLinkUrl, which is likewise not mapped.
        /// </summary>
        [JsonProperty("shadow_mwurl")]
        public string MobileLinkUrlNew { get; set; }

        /// <summary>
        /// ACTIVE:有效 NOACTIVE:无效
        /// </summary>
        [JsonProperty("activestat")]
        public int ActiveStatus { get; internal set; }

    }
}
