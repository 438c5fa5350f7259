using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.BaiduApiRank;
using VALNOTRA.Common;
using VALNOTRA.Report.API.BaiduApiKeywordService;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;
using ReportApi = VALNOTRA.Report.API.Baidu;

namespace VALNOTRA.API.Service
{
    /// <summary>
    /// API 账户验证信息（即 VALNOTRA.BaiduApiRank.ApiAuthHeader）
    /// </summary>
    public class ApiAuthHeader : VALNOTRA.BaiduApiRank.ApiAuthHeader
    {
    }

    /// <summary>
    /// 百度推广API的账户信息和关键词修改，经 015 的 AccountService、KeywordService 客户端（终结点取自程序配置文件）；
    /// API 返回错误时抛出 BaiduApiException
    /// </summary>
    public class BaiduTuiguangApiService
    {
        private readonly ApiAuthHeader _apiAuthHeader;

        public BaiduTuiguangApiService(ApiAuthHeader apiAuthHeader)
        {
            _apiAuthHeader = apiAuthHeader;
        }

        /// <summary>
        /// 获取账户的推广地域、余额和消费
        /// </summary>
        public BaiduApiAccountService.AccountInfoType GetAccountInfo()
        {
            List<ReportApi.BaiduApiError> errors;
            var accountInfo = new ReportApi.BaiduApiAccountService(_apiAuthHeader.UserName, _apiAuthHeader.Password, _apiAuthHeader.Token).GetAccountInfo(out errors);
            ThrowOnErrors(errors);
            return new BaiduApiAccountService.AccountInfoType { regionTarget = accountInfo.regionTarget, balance = accountInfo.balance, cost = accountInfo.cost };
        }

        /// <summary>
        /// 修改关键词匹配方式（API 的 matchType 和 phraseType）
        /// </summary>
        public void UpdateKeywordMatchType(IEnumerable<long> keywordIds, WordMatchType matchType)
        {
            int apiMatchType, phraseType;
            VALNOTRAModelUtility.ConvertToBaiduApiMatchTypeValue((BaiduWordMatchType)(int)matchType, out apiMatchType, out phraseType);
            UpdateKeywords(keywordIds, k =>
            {
                k.matchType = apiMatchType;
                k.matchTypeSpecified = true;
                k.phraseType = phraseType;
                k.phraseTypeSpecified = apiMatchType == 2;
            });
        }

        /// <summary>
        /// 暂停或启用关键词
        /// </summary>
        public void UpdateKeywordPauseStatus(IEnumerable<long> keywordIds, bool isPause)
        {
            UpdateKeywords(keywordIds, k =>
            {
                k.pause = isPause;
                k.pauseSpecified = true;
            });
        }

        private void UpdateKeywords(IEnumerable<long> keywordIds, Action<KeywordType> setValue)
        {
            KeywordType[] keywords = keywordIds.Select(id => new KeywordType { keywordId = id, keywordIdSpecified = true }).ToArray();
            Array.ForEach(keywords, setValue);
            List<ReportApi.BaiduApiError> errors;
            new ReportApi.BaiduApiKeywordService(_apiAuthHeader.UserName, _apiAuthHeader.Password, _apiAuthHeader.Token).UpdateKeyword(keywords, out errors);
            ThrowOnErrors(errors);
        }

        internal static void ThrowOnErrors(List<ReportApi.BaiduApiError> errors)
        {
            if (errors.Any())
            {
                throw new BaiduApiException(errors.Select(e => new ApiError(e.Code.ToString(), e.Message)).ToList());
            }
        }
    }
}

namespace VALNOTRA.API.Service.BaiduApiAccountService
{
    /// <summary>
    /// 账户信息（API accountInfoType 中用到的字段）
    /// </summary>
    public class AccountInfoType
    {
        public int[] regionTarget { get; set; }

        public double balance { get; set; }

        public double cost { get; set; }
    }
}
