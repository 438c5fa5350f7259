using Newtonsoft.Json;

namespace VALNOTRA.Ajax.Supplier.AjaxModel
{
    /// <summary>
    /// 优化中心监控文件夹
    /// </summary>
    public class MonitorFolderEntity
    {
        /// <summary>
        /// 文件夹Id
        /// </summary>
        [JsonProperty("folderId")]
        public long Id { get; set; }

        /// <summary>
        /// 文件夹名称
        /// </summary>
        [JsonProperty("folderName")]
        public string Name { get; set; }

        /// <summary>
        /// 文件夹中的关键词Id（winfoId）
        /// </summary>
        [JsonProperty("winfoIds")]
        public long[] KeywordIds { get; set; }
    }
}
