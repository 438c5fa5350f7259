/*
 * Wraps the preview call behind IApiRankService. Each method builds a new
 * BaiduTuiguangApiRankService from the caller's auth header and requests previews. Any returned
 * error raises BaiduApiException, and rquota comes straight from that call. GetHtml asks for one
 * keyword and returns its raw HTML, while GetAdList sends all of the request's keywords and hands
 * the HTML to ApiAdExtracter.
 */
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.BaiduApiRank
{
    public class ApiRankService : IApiRankService
    {
        public string GetHtml(string keyword, int device, int region, ApiAuthHeader apiAuthHeader, out int rquota)
        {
            BaiduTuiguangApiRankService apirankService = new BaiduTuiguangApiRankService(apiAuthHeader);
            List<KeyValuePair<string, string>> htmls=null;
            var errors =  apirankService.GetPreviewResponse(new List<string>() { keyword } ,device,region,out rquota, out htmls);
            if (errors != null && errors.Any())
            {
                throw new BaiduApiException(errors);
            }
            if (htmls != null && htmls.Any())
            {
                return htmls[0].Value;
            }
            // An empty string, not null, signals that no HTML came back.
            return string.Empty;
        }

        public List<ApiAdResult> GetAdList(ApiPreviewRequest request, ApiAuthHeader apiAuthHeader, out int rquota)
        {
            BaiduTuiguangApiRankService apirankService = new BaiduTuiguangApiRankService(apiAuthHeader);
            List<KeyValuePair<string, string>> htmls = null;
            var errors = apirankService.GetPreviewResponse(request.KeyWords, request.Device, request.Region, out rquota, out htmls);
            if (errors != null && errors.Any())
            {
                throw new BaiduApiException(errors);
            }
            if (htmls != null && htmls.Any())
            {
                return ApiAdExtracter.GetApiAdResult(request, htmls);
            }
            // Unlike GetHtml, an empty response here gives null rather than an empty list.
            return null;
        }
    }
}
