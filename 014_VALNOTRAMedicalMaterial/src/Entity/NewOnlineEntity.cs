using Newtonsoft.Json;

namespace VALNOTRA.Medical.Material.Entity
{
    //单元 获取单元详细信息
    public class UnitInfoProperty
    {
        /// <summary>
        /// Not in the response data; set by GetUnitInfo from the requested id.
        /// </summary>
        public long UnitID { get; internal set; }
        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("stat")]
        public int Stat { get;internal set; }
        /// <summary>
        /// 价格
        /// </summary>
        [JsonProperty("bid")]
        public double Bid { get; internal set; }
    }
    public class PlanInfoProperty
    {
        /// <summary>
        /// 计划ID
        /// </summary>
        [JsonProperty("planId")]
        public long PlanID { get;internal set; }
        /// <summary>
        /// 计划推广地域
        /// </summary>
        [JsonProperty("pregion")]
        public string Pregion { get; internal set; }
        /// <summary>
        /// 区域范围扩大  0：不进行区域范围扩大，1：进行区域范围扩大
        /// </summary>
        [JsonProperty("extendRegion")]
        public long ExtendRegion { get; internal set; }
        /// <summary>
        /// 日/总预算
        /// </summary>
        [JsonProperty("budget")]
        public double Budget { get; internal set; }
        /// <summary>
        /// 预算类型  0:日预算   1:总预算
        /// </summary>
        [JsonProperty("budgetType")]
        public int BudgetType { get; internal set; }
        /// <summary>
        /// 状态   1：启用   2：暂停
        /// </summary>
        [JsonProperty("stat")]
        public int Stat { get; internal set; }
        /// <summary>
        /// 投放时段设置（7个byte，每个Byte代表一天的投放设置，每个Byte为16进制，每1bit代表 1/24天...共24bit代表1天）
        /// </summary>
        [JsonProperty("pcycle")]
        public string Pcycle { get;internal set; }
        /// <summary>
        /// No JsonProperty attribute, so it binds by name through Json.NET's case-insensitive
        /// matching.
        /// </summary>
        public string planName { get; set; }
    }

    //账户 获取账户信息
    public class AccountProperty
    {
        [JsonProperty("userName")]
        public string UserName { get; internal set; }
        /// <summary>
        /// 账户状态 1：有效 3:暂停推广
        /// </summary>
        [JsonProperty("stat")]
        public int Stat { get; internal set; }
        /// <summary>
        /// 账户推广地域
        /// </summary>
        [JsonProperty("pregion")]
        public string Pregion { get; internal set; }
    }

    /// <summary>
    /// Read only when a response status is non-zero; errorDesc is compared to exact strings such as
    /// "unit is not found".
    /// </summary>
    public class OnlineResultStatusInfo
    {
        /// <summary>
        /// 接口执行错误时，对应错误的描述和错误参数
        /// </summary>
        [JsonProperty("errorDesc")]
        public string errorDesc { get; set; }
        [JsonProperty("parameters")]
        public string parameters { get; set; }
    }

}
