namespace VALNOTRA.Report.API
{
    using System.Collections.Generic;
    using System.Linq;
    using VALNOTRA.Report.API.Baidu;

    /// <summary>
    /// 把百度各服务ResHeader中的失败项转换为BaiduApiError列表。position为请求数组中的位置，从零开始。
    /// </summary>
    public static class APIServiceUtility
    {
        /// <summary>
        /// There are five overloads because each service proxy declares its own Failure type with
        /// the same fields. A null failures sequence throws from Select.
        /// </summary>
        public static List<BaiduApiError> ConvertBaiduAccountFailureToErrors(IEnumerable<BaiduApiAccountService.Failure> failures)
        {
            return failures.Select(f => ToError(f.code, f.message, f.position)).ToList();
        }

        public static List<BaiduApiError> ConvertBaiduPlanFailureToErrors(IEnumerable<BaiduApiCampaignService.Failure> failures)
        {
            return failures.Select(f => ToError(f.code, f.message, f.position)).ToList();
        }

        public static List<BaiduApiError> ConvertBaiduUnitFailureToErrors(IEnumerable<BaiduApiAdgroupService.Failure> failures)
        {
            return failures.Select(f => ToError(f.code, f.message, f.position)).ToList();
        }

        public static List<BaiduApiError> ConvertBaiduKeywordFailureToErrors(IEnumerable<BaiduApiKeywordService.Failure> failures)
        {
            return failures.Select(f => ToError(f.code, f.message, f.position)).ToList();
        }

        public static List<BaiduApiError> ConvertBaiduAdFailureToErrors(IEnumerable<BaiduApiCreativeService.Failure> failures)
        {
            return failures.Select(f => ToError(f.code, f.message, f.position)).ToList();
        }

        private static BaiduApiError ToError(int code, string message, string position)
        {
            int index;
            // TryParse leaves 0 when position is null, empty or not a number. Such failures
            // therefore report Position 0, the first request item.
            int.TryParse(position, out index);
            return new BaiduApiError { Code = code, Message = message, Position = index };
        }
    }
}
