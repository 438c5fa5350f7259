using System.Collections.Generic;
using System.Linq;
using VALNOTRA.BaiduApiRank.BaiduRankService;

namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// 百度推广API的推广预览（RankService.getPreview），终结点取自程序配置文件
    /// </summary>
    public class BaiduTuiguangApiRankService
    {
        private readonly AuthHeader _authHeader;

        private readonly RankServiceClient _rankService;

        public BaiduTuiguangApiRankService(ApiAuthHeader apiAuthHeader)
        {
            _authHeader = new AuthHeader()
            {
                username = apiAuthHeader.UserName,
                password = apiAuthHeader.Password,
                token = apiAuthHeader.Token
            };

            // The parameterless client takes its endpoint and binding from the configuration entry
            // named in the contract.
            _rankService = new RankServiceClient();
        }

        /// <summary>
        /// 获取关键词的推广预览
        /// </summary>
        /// <param name="keywords">关键词</param>
        /// <param name="device">0 PC，1 移动</param>
        /// <param name="region">地域代码</param>
        /// <param name="rquota">剩余配额</param>
        /// <param name="htmls">关键词和其结果页html</param>
        /// <returns>API错误，无错误时为空列表</returns>
        public List<ApiError> GetPreviewResponse(List<string> keywords, int device, int region, out int rquota, out List<KeyValuePair<string, string>> htmls)
        {
            PreviewInfo[] previewInfos;
            // 第1页，html格式
            var resHeader = _rankService.getPreview(_authHeader, keywords.ToArray(), device, region, 1, 0, out previewInfos);
            rquota = resHeader.rquota;
            // A null previewInfos becomes an empty list. Otherwise pairs keep the order of the
            // response.
            htmls = (previewInfos ?? new PreviewInfo[0]).Select(p => new KeyValuePair<string, string>(p.keyword, p.html)).ToList();

            // A null failures array gives an empty list, so callers test Count. Codes become
            // strings so they compare with BaiduApiException's "8206".
            return (resHeader.failures ?? new Failure[0]).Select(f => new ApiError(f.code.ToString(), f.message)).ToList();
        }
    }
}
