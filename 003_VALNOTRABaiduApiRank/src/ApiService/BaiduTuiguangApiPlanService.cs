using System.Collections.Generic;
using VALNOTRA.Report.API.BaiduApiCampaignService;
using ReportApi = VALNOTRA.Report.API.Baidu;

namespace VALNOTRA.API.Service
{
    /// <summary>
    /// 百度推广API的推广计划修改，经 015 的 CampaignService 客户端；API 返回错误时抛出 BaiduApiException
    /// </summary>
    public class BaiduTuiguangApiPlanService
    {
        private readonly ApiAuthHeader _apiAuthHeader;

        public BaiduTuiguangApiPlanService(ApiAuthHeader apiAuthHeader)
        {
            _apiAuthHeader = apiAuthHeader;
        }

        /// <summary>
        /// 修改计划的移动出价比例（priceRatio）
        /// </summary>
        public void UplodateMPriceFactor(long planId, float mPriceFactor)
        {
            List<ReportApi.BaiduApiError> errors;
            // Each ...Specified flag must be true. Otherwise the XML serializer leaves campaignId
            // or priceRatio out of the request.
            var campaign = new CampaignType { campaignId = planId, campaignIdSpecified = true, priceRatio = mPriceFactor, priceRatioSpecified = true };
            // A new API client is built from the stored credentials on every call.
            new ReportApi.BaiduApiPlanService(_apiAuthHeader.UserName, _apiAuthHeader.Password, _apiAuthHeader.Token).UpdateCampaignInfo(new[] { campaign }, out errors);
            BaiduTuiguangApiService.ThrowOnErrors(errors);
        }
    }
}
