/*
 * Two static classes hold error codes as string constants: one named as errors from the Qihu 360
 * API, the other defined by the client for its own network failures. Because they are const
 * strings, they compile into callers and are matched by string equality, not by number.
 */
using System.Web;

namespace VALNOTRA.Report.API.Qihu
{
    /// <summary>
    /// Every code here is a five-digit string starting with 8 or 9. The client codes below start
    /// with 2, so the two groups cannot collide.
    /// </summary>
    public static class Qihu360ApiErrorCode
    {
        // 全局错误码
        /// <summary>
        /// 错误的 AccessToken, 请检查传人的 AccessToken, 或者提示 AccessToken 过期, 需要刷新 token
        /// </summary>
        public const string InvalidAccessToken = "80102";
        public const string InvalidApiKey = "80103";
        public const string ExceedMonthQuota = "80401";
        public const string VisitBusy = "80402";
        public const string UnknownServerError = "90001";
        public const string ServerBusy = "90002";
        public const string NoPermissionForUserData = "90003";
        public const string NoPermissionForThisReferer = "90004";
        public const string DbError = "90005";
        public const string InvalidUsedCallIdParameter = "90006";
        public const string IncorrectSignature = "90007";
        public const string TooManyParameters = "90008";
        public const string UnsupportedSignatureMethod = "90009";
        public const string InvalidUserInfoField = "90010";
        public const string InvalidUserId = "90011";
        public const string InvalidTimeStamp = "90012";
        public const string UnsupportedMethod = "90101";
        public const string UnauthorizedIP = "90301";
        public const string QuotaNotEnough = "90401";
        public const string UnsupportedRequestType = "90601";

    }

    /// <summary>
    /// These are client-side codes, kept apart from the server codes so a caller can tell a local
    /// network failure from a server reply.
    /// </summary>
    public static class QihuNetwork
    {
        /// <summary>
        /// 网络错误：客户端自定义错误
        /// </summary>
        public const string NetworkError = "20001";
        /// <summary>
        /// 无法连接服务器：客户端自定义错误
        /// </summary>
        public const string TimeoutError = "20002";
        /// <summary>
        /// 拒绝访问服务器：客户端自定义错误
        /// </summary>
        public const string AccessDenied = "20003";
        /// <summary>
        /// 未知错误：客户端自定义错误
        /// </summary>
        public const string UnknownError = "20005";
        /// <summary>
        /// 无法访问服务器：客户端自定义错误
        /// </summary>
        public const string Unaccessible = "20006";
    }
    

}
