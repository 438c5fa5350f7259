using System;
using Newtonsoft.Json;

namespace VALNOTRA.Medical.Material.Entity
{
    /// <summary>
    /// 计划实体类
    /// </summary>
    public class PlanEntity
    {

        /// <summary>
        /// 账户Id
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// 计划Id
        /// </summary>
        [JsonProperty("planId")]
        public long PlanID { get; internal set; }

        /// <summary>
        /// 计划名称
        /// </summary>
        [JsonProperty("planName")]
        public string PlanName { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("stat")]
        public int Stat { get; internal set; }

        /// <summary>
        /// 暂停状态
        /// </summary>
        [JsonProperty("pauseStat")]
        public int PauseStatus { get; internal set; }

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
        public int StChat { get; internal set; }

        /// <summary>
        /// 预约
        /// </summary>
        [JsonProperty("stOrder")]
        public int StOrder { get; internal set; }

        /// <summary>
        /// 预期消费
        /// </summary>
        [JsonProperty("budget")]
        public Double Budget { get; internal set; }

        /// <summary>
        /// 预算日期类型
        /// </summary>
        [JsonProperty("budgetType")]
        public int BudgetType { get; internal set; }

        /// <summary>
        /// 计划附加属性 
        /// </summary>
        public PlanInfoProperty PlanInfoProperty { get; set; }

        /// <summary>
        /// 推广地域Id
        /// </summary>
        [JsonProperty("extendRegion")]
        public long ExtendRegion { get; internal set; }

        /// <summary>
        /// 推广地域
        /// </summary>
        [JsonProperty("pregion")]
        public string Pregion { get; internal set; }
    }
}
