using System.Collections.Generic;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// 通过百度API（推广预览）获取排名的服务
    /// </summary>
    public interface IApiRankService
    {
        /// <summary>
        /// 获取一个关键词的预览结果页html
        /// </summary>
        string GetHtml(string keyword, int device, int region, ApiAuthHeader apiAuthHeader, out int rquota);

        /// <summary>
        /// 获取关键词的广告结果
        /// </summary>
        List<ApiAdResult> GetAdList(ApiPreviewRequest request, ApiAuthHeader apiAuthHeader, out int rquota);
    }
}
