using System.Collections.Generic;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.Common
{
    /// <summary>
    /// 报表程序的全局设置
    /// </summary>
    public static class CommonCenter
    {
        /// <summary>
        /// 360 接口请求头中的 appId（由主窗体启动时设置）
        /// </summary>
        public static string QihuiAppID { get; set; }

        /// <summary>
        /// 搜索引擎的显示名称
        /// </summary>
        public static Dictionary<SearchEngineType, string> DicSearchEngineTypes = new Dictionary<SearchEngineType, string>()
        {
            { SearchEngineType.Baidu, "百度" },
            { SearchEngineType.Qihu, "360" },
            { SearchEngineType.Sogou, "搜狗" },
        };
    }
}
