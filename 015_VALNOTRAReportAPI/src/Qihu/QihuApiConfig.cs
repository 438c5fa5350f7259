/*
 * Holds the Qihu 360 API endpoint URLs as public static strings that the service classes read when
 * they build requests. The static constructor runs after these field initializers. If the
 * QihuApiUrl app setting is present, it rewrites every public static field by replacing the
 * default host with that setting. Endpoints are grouped by API version: older 1.0 paths and newer
 * 2.0 paths for adding, updating, deleting and reporting.
 */
namespace VALNOTRA.Report.API.Qihu
{
    public static class QihuApiConfig
    {
        /// <summary>
        /// 设置 QihuApiUrl（如 http://127.0.0.1:8600/qihu）时，下列地址中的 https://api.e.360.cn 换成它。
        /// </summary>
        static QihuApiConfig()
        {
            // Read once, on first use of the class, so changing the setting later has no effect
            // until the process restarts.
            var apiUrl = System.Configuration.ConfigurationManager.AppSettings["QihuApiUrl"];
            // A missing or empty setting leaves every default URL untouched.
            if (string.IsNullOrEmpty(apiUrl))
            {
                return;
            }
            // Every public static field is rewritten, so each one must stay a non-null, non-const
            // string. A null value fails at Replace, and a const field fails at SetValue.
            foreach (var field in typeof(QihuApiConfig).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                // Trailing slashes are trimmed from the setting, so a value of "base/" becomes
                // "base" and ClientLoginUrl becomes that base followed by /account/clientLogin.
                field.SetValue(null, ((string)field.GetValue(null)).Replace("https://api.e.360.cn", apiUrl.TrimEnd('/')));
            }
        }

        //账户服务
        /// <summary>
        /// 用户登录
        /// </summary>
        public static string ClientLoginUrl = "https://api.e.360.cn/account/clientLogin";
        /// <summary>
        /// 管理员登录
        /// </summary>
        public static string ManagerLogionUrl = "https://api.e.360.cn/account/managerLogin";
        /// <summary>
        /// 获取账户下推广计划ID
        /// </summary>
        public static string GetGetCampaignIdUrl = "https://api.e.360.cn/1.0/account/getCampaignIdList";
        /// <summary>
        /// 获取账户信息
        /// </summary>
        public static string GetAccountInfoUrl = "https://api.e.360.cn/1.0/account/getInfo";
        /// <summary>
        /// 批量获取物料
        /// </summary>
        public static string GetAllObjectsUrl = "https://api.e.360.cn/1.0/account/getAllObjects";
        /// <summary>
        /// 获取批量物料结果文件
        /// </summary>
        public static string GetFileStateUrl = "https://api.e.360.cn/1.0/account/getFileState";
        /// <summary>
        /// 获取实时查询结果
        /// </summary>
        public static string GetRealTimeQueryResultUrl = "https://api.e.360.cn/1.0/tool/realTimeQueryResult";
        /// <summary>
        /// These keyword report paths are on version 1.0. QihuApiReportService uses the 2.0 report
        /// fields further down.
        /// </summary>
        public static string GetReportKeywordCountUrl = "https://api.e.360.cn/1.0/report/keywordCount";
        public static string GetReportKeywordUrl = "https://api.e.360.cn/1.0/report/keyword";
        /// <summary>
        /// 修改关键词
        /// </summary>
        public static string UpdateKeywordUrl = "https://api.e.360.cn/1.0/keyword/updateByIdList";
        /// <summary>
        /// Lookups that return full objects for a list of ids, one endpoint each for campaigns,
        /// groups and keywords.
        /// </summary>
        public static string GetCampaignInfoByIdListUrl = "https://api.e.360.cn/1.0/campaign/getInfoByIdList";
        public static string GetGroupInfoByIdListUrl = "https://api.e.360.cn/1.0/group/getInfoByIdList";
        public static string GetKeywordInfoByIdListUrl = "https://api.e.360.cn/1.0/keyword/getInfoByIdList";
        /// <summary>
        /// 获取配额
        /// </summary>
        public static string GetQuotaUrl = "https://api.e.360.cn/1.0/tool/checkUpdate";
        /// <summary>
        /// Returns keyword ids for a group.
        /// </summary>
        public static string GetKeywordGetIdListByGroupIdUrl = "https://api.e.360.cn/1.0/keyword/getIdListByGroupId";
        /// <summary>
        /// Creative lookups use the 2.0 API: ids by group, then details by id list.
        /// </summary>
        public static string GetCreativeIdListByGroupId = "https://api.e.360.cn/2.0/creative/getIdListByGroupId";
        public static string GetCreativeInfoById = "https://api.e.360.cn/2.0/creative/getInfoByIdList";

        /// <summary>
        /// Creation endpoints, one per object level.
        /// </summary>
        public static string AddCampaign = "https://api.e.360.cn/2.0/campaign/add";
        public static string AddGroup = "https://api.e.360.cn/2.0/group/add";
        public static string AddKeyword = "https://api.e.360.cn/2.0/keyword/add";
        public static string AddCreatives = "https://api.e.360.cn/2.0/creative/add";

        /// <summary>
        /// Account-level updates for budget and excluded IPs. The lines below update each object
        /// level.
        /// </summary>
        public static string UpdateAccountBudget = "https://api.e.360.cn/2.0/account/updateBudget";
        public static string UpdateAccountExcludeIp = "https://api.e.360.cn/2.0/account/updateExcludeIp";
        public static string UpdateCampaign = "https://api.e.360.cn/2.0/campaign/update";
        public static string UpdateGroup = "https://api.e.360.cn/2.0/group/update";
        public static string UpdateKeyword = "https://api.e.360.cn/2.0/keyword/update";
        public static string UpdateCreatives = "https://api.e.360.cn/2.0/creative/update";

        /// <summary>
        /// Campaigns and groups are deleted by single id, and keywords and creatives by id list.
        /// DeleteReative and DeleteCreative hold the same path.
        /// </summary>
        public static string DeleteCampaign = "https://api.e.360.cn/2.0/campaign/deleteById";
        public static string DeleteGroup = "https://api.e.360.cn/2.0/group/deleteById";
        public static string DeleteKeyword = "https://api.e.360.cn/2.0/keyword/deleteByIdList";
        public static string DeleteReative = "https://api.e.360.cn/2.0/creative/deleteByIdList";
        public static string DeleteCreative = "https://api.e.360.cn/2.0/creative/deleteByIdList";

        /// <summary>
        /// Count and performance report endpoints used by QihuApiReportService. Each count endpoint
        /// pairs with the performance endpoint on the line after it.
        /// </summary>
        public static string GetKeywordCount = "https://api.e.360.cn/2.0/report/keywordCount";
        public static string GetKeywordPerf = "https://api.e.360.cn/2.0/report/keyword";
        public static string GetCreativeCount = "https://api.e.360.cn/2.0/report/creativeCount";
        public static string GetCreativePerf = "https://api.e.360.cn/2.0/report/creative";

        /// <summary>
        /// Reads the account's excluded IP list.
        /// </summary>
        public static string GetExcludeIp = "https://api.e.360.cn/2.0/account/getExcludeIp";
    }
}
