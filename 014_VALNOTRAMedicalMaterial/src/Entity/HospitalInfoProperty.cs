/*
 * Holds one hospital's details for Newtonsoft.Json, which maps each property to the key named in
 * its JsonProperty attribute. Every value is a plain string except the numeric hospitalId.
 */
using Newtonsoft.Json;

namespace VALNOTRA.Medical.Material.Entity
{
    public class HospitalInfoProperty
    {
        /// <summary>
        /// 医院ID
        /// </summary>
        [JsonProperty("hospitalId")]
        public long HospitalId { get; set; }

        /// <summary>
        /// 医院名称
        /// </summary>
        [JsonProperty("hospitalName")]
        public string HospitalName { get; set; }

        /// <summary>
        /// 医院网址
        /// </summary>
        [JsonProperty("website")]
        public string WebSite { get; set; }

        /// <summary>
        /// 医院地址
        /// </summary>
        [JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// 医院类型
        /// </summary>
        [JsonProperty("hType")]
        public string HType { get; set; }

        /// <summary>
        /// 性质
        /// </summary>
        [JsonProperty("nature")]
        public string Nature { get; set; }

        /// <summary>
        /// 医院简介url
        /// </summary>
        [JsonProperty("introUrl")]
        public string NntroUrl { get; set; }

        /// <summary>
        /// 科室名称列表接口
        /// </summary>
        [JsonProperty("officeUrl")]
        public string OfficeUrl { get; set; }

        /// <summary>
        /// Serialization goes by the attribute key, so this property reads expertListUrl whatever
        /// the C# property is called, in the same way that NntroUrl reads introUrl.
        /// </summary>
        [JsonProperty("expertListUrl")]
        public string ExpertListUrl { get; set; }
    }

}
