using System;
using Newtonsoft.Json;

namespace VALNOTRA.Medical.Material.Entity
{
    /// <summary>
    /// 推广单元属性
    /// </summary>
    public class UnitProperty
    {
        /// <summary>
        /// 计划Id
        /// </summary>
        [JsonProperty("planId")]
        public long PlanId { get; internal set; }

        /// <summary>
        /// 计划名称
        /// </summary>
        [JsonProperty("planName")]
        public string PlanName { get; internal set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("stat")] public int Status { get; set; }

        /// <summary>
        /// 暂停
        /// </summary>
        [JsonProperty("pauseStat")]
        public int PauseStat { get; internal set; }

        /// <summary>
        /// 推广消费额
        /// </summary>
        [JsonProperty("stShow")]
        public int StShow { get; internal set; }

        /// <summary>
        /// 点击
        /// </summary>
        [JsonProperty("stClk")]
        public int StClk { get; internal set; }

        /// <summary>
        /// 花费
        /// </summary>
        [JsonProperty("paySum")]
        public Double PaySum { get; internal set; }

        /// <summary>
        /// 对话
        /// </summary>
        [JsonProperty("stChat")]
        public int stChat { get; internal set; }

        /// <summary>
        /// 预约
        /// </summary>
        [JsonProperty("stOrder")]
        public int StOrder { get; internal set; }

        /// <summary>
        /// 出价
        /// </summary>
        [JsonProperty("bid")]
        public Double Bid { get; internal set; }

        /// <summary>
        /// 推广单元Id
        /// </summary>
        [JsonProperty("unitId")]
        public long Id { get; set; }

        /// <summary>
        /// 推广单元名
        /// </summary>
        [JsonProperty("unitName")]
        public string Name { get; set; }
    }
}
