/*
 * Holds what the online providers share: endpoint addresses, the session values taken from a login
 * cookie, response checking, retry and exception mapping. A subclass passes the cookie to this
 * constructor, which extracts the user id and token and keeps the whole cookie for later requests.
 * Each provider request is wrapped in DoRetryFunction and checked with CheckResponseResult. Any
 * exception goes to HandleException, which logs it and rethrows it, mapped to an
 * OnlineRequestException where the type is known.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VALNOTRA.Medical.Material.Entity;
using System.IO;
using System.Threading;
using System.Net;
using System.Diagnostics;

namespace VALNOTRA.Medical.Material
{
    public class OnlineProviderBase
    {
        #region 接口Url相关
        //账户
        protected const string AjaxRequestAccountUrl = "http://health.baidu.com/biz/account/getUserInfo";

        //医院
        protected const string AjaxRequestHospitalInfoUrl = "http://health.baidu.com/biz/hospital/getHospitalInfo";

        //推广计划
        protected const string AjaxRequestPlanUrl = "http://health.baidu.com/biz/plan/getPlanList";
        protected const string AjaxRequestPlanInfoUrl = "http://health.baidu.com/biz/plan/getPlanInfo";

        //推广单元
        protected const string AjaxRequestUnitUrl = "http://health.baidu.com/biz/unit/getUnitList";
        protected const string AjaxRequestUnitInfoUrl = "http://health.baidu.com/biz/unit/getUnitInfo";

        //关键词
        protected const string AjaxRequestKeywordUrl = "http://health.baidu.com/biz/word/getWordList";
        protected const string AjaxRequestUploadPrice = "http://health.baidu.com/biz/word/modWordBid";
        protected const string AjaxRequestUpdateMatchtype = "http://health.baidu.com/biz/word/modWordWmatch";
        protected const string AjaxRequestUpdateWordStat = "http://health.baidu.com/biz/word/modWordStat";

        protected const string AjaxRequestBaseUrl = "http://fengchao.baidu.com/nirvana/request.ajax";
        protected const string AjaxResponseUrl = "http://fengchao.baidu.com/nirvana/request.ajax";

        /// <summary>
        /// Number of extra attempts DoRetryFunction makes after a network or timeout failure; with
        /// 1, a call runs at most twice.
        /// </summary>
        private const int TimeoutRetryTimes = 1;
        #endregion

        #region 变量声明
        /// <summary>
        /// Set once by the constructor from the cookie and sent as the userId field in every
        /// provider request.
        /// </summary>
        protected string userId;
        protected string requestedCookie;
        protected string userToken;
        #endregion

        #region 正则表达式
        /// <summary>
        /// The value group matches only word characters, so it stops at the semicolon or other
        /// separator after the cookie value.
        /// </summary>
        protected static readonly Regex RegexToken = new Regex("__cas__st__3=(?<value>[\\w]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        protected static readonly Regex RegexUserId = new Regex("__cas__id__3=(?<value>[\\w]*)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="httpCookie">在线账户登录之后baiduidtoken的Cookie值</param>
        public OnlineProviderBase(string httpCookie)
        {
            if (string.IsNullOrEmpty(httpCookie))
            {
                throw new OnlineRequestException("urn:argument:001", "Cookie不能为空");
            }
            var tokenMatch = RegexToken.Match(httpCookie);
            var userIdMatch = RegexUserId.Match(httpCookie);
            if (tokenMatch == null || userIdMatch == null)
            {
                throw new OnlineRequestException("urn:argument:002", "Cookie格式不正确");
            }
            userToken = tokenMatch.Groups["value"].Value;
            userId = userIdMatch.Groups["value"].Value;
            requestedCookie = httpCookie;
        }

        /// <summary>
        /// 检查返回结果，这可以避免后面异常解析出错
        /// </summary>
        /// <param name="result"></param>
        protected virtual void CheckResponseResult(string result)
        {
            // Providers call this before JObject.Parse, so an empty reply is reported with
            // urn:network:005 instead of a parse error.
            if (string.IsNullOrEmpty(result))
            {
                throw new OnlineRequestException("urn:network:005", "返回结果为空", TraceEventType.Error);
            }
            if (result.Contains("<html>"))//验证token过期或者AccountId填写不正确则会返回html
            {
                // The full reply text goes into the exception message, which HandleException then
                // writes to the log.
                StringBuilder errorMessage = new StringBuilder();
                errorMessage.AppendLine("Message:获取失败");
                errorMessage.AppendLine(string.Format("Result:{0}", result));
                throw new OnlineRequestException("urn:argument:002", errorMessage.ToString(), TraceEventType.Error);
            }
        }

        /// <summary>
        /// 处理异常
        /// </summary>
        /// <param name="exception"></param>
        public void HandleException(Exception exception)
        {
            // The exception is logged first, then rethrown inside this try so the catch clauses
            // below sort it by type; no path returns normally.
            try
            {
                Logger.Instance.WriteLog(exception);
                throw exception;
            }
            catch (OnlineRequestException)
            {
                // Exceptions that are already mapped, including those from CheckResponseResult,
                // pass through unchanged.
                throw;
            }
            catch (TimeoutException ex)
            {
                throw new OnlineRequestException("urn:network:002", ex.Message, ex, TraceEventType.Error);
            }
            catch (IOException ex)
            {
                throw new OnlineRequestException("urn:network:001", ex.Message, ex, TraceEventType.Error);
            }
            catch (WebException ex)
            {
                // Example: a DNS failure gives NameResolutionFailure and urn:network:006, a
                // request timeout gives urn:network:002, and any other status, such as a protocol
                // error, gives urn:network:001.
                switch (ex.Status)
                {
                    case WebExceptionStatus.NameResolutionFailure:
                    case WebExceptionStatus.ConnectFailure:
                        throw new OnlineRequestException("urn:network:006", ex.Message, ex, TraceEventType.Error);
                    case WebExceptionStatus.Timeout:
                        throw new OnlineRequestException("urn:network:002", ex.Message, ex, TraceEventType.Error);
                    default:
                        throw new OnlineRequestException("urn:network:001", ex.Message, ex, TraceEventType.Error);
                }
            }
            catch (Exception ex)
            {
                // Any other type, such as a JSON parse error, is rethrown as it is without
                // wrapping.
                throw ex;
            }
        }

        /// <summary>
        /// 重试
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="function"></param>
        /// <returns></returns>
        protected T DoRetryFunction<T>(Func<T> function)
        {
            // Counts the retries already made. Trace with TimeoutRetryTimes 1: the first failure
            // finds 0 < 1, sets the count to 1 and sleeps 1 second; the second failure finds 1 < 1
            // false and throws.
            int remainingRetry = 0;
            while (remainingRetry <= TimeoutRetryTimes)
            {
                try
                {
                    return function();
                }
                catch (Exception exception)
                {
                    if (exception is System.Net.WebException || exception is System.TimeoutException)
                    {
                        if (remainingRetry < TimeoutRetryTimes)
                        {
                            remainingRetry++;
                            // With the current limit only the 1 second wait happens; each further
                            // retry would wait one second longer.
                            Thread.Sleep(remainingRetry * 1000);
                        }
                        else
                        {
                            throw exception;
                        }
                    }
                    else
                    {
                        // Any other exception type stops retrying at once and keeps its stack
                        // trace.
                        throw;
                    }
                }
            }
            return default(T);
        }
    }
}
