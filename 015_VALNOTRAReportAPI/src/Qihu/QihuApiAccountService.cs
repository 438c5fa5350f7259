/*
 * Logs a Qihu 360 account in and reads account information over HTTP. The credentials, API key and
 * secret are fixed at construction. ClientLogin sends the secret-encrypted password to obtain a
 * QihuAccountToken, whose token is later passed to GetAccountInfo. Each call reads the response
 * body twice: first as an ApiFailure, whose first failure is handed to QihuExceptionHandler, and
 * then as the expected result type. That ordering means an error body goes to the handler before
 * the code tries to read it as a result.
 */
namespace VALNOTRA.Report.API.Qihu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    /// <summary>
    /// api 账户服务
    /// </summary>
    public class QihuApiAccountService
    {
        /// <summary>
        /// Stored exactly as passed to the constructor. They are used on every login.
        /// </summary>
        private string userName;
        private string password;
        private string apikey;
        private string apiSecret;

        public QihuApiAccountService(string UserName, string Password, string ApiKey, string ApiSecret)
        {
            this.userName = UserName;
            this.password = Password;
            this.apikey = ApiKey;
            this.apiSecret = ApiSecret;
        }

        /// <summary>
        /// 获取账户访问token 并返回token
        /// </summary>
        public QihuAccountToken ClientLogin()
        {
            try
            {
                // The password is encrypted with apiSecret by QihuEncryptHelper. Only the user
                // name is URL-encoded here.
                var encryptPassword = QihuEncryptHelper.GetEncryptedStr(password, apiSecret);
                var data = new Dictionary<string, string>();
                data.Add("username", HttpUtility.UrlEncode(userName));
                data.Add("passwd", encryptPassword);
                data.Add("format", "json");

                string url = QihuApiConfig.ClientLoginUrl;
                // No access token is sent (null), because this call is the one that obtains it.
                // The API key identifies the caller.
                using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(url, apikey, null, data))
                {
                    // The response header is read before the body, but its value is not kept.
                    QihuHttpRequestHelper.GetApiHeader(httpResponse);
                    string resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                    ApiFailure apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                    // Runs before the token is parsed, so an error body reaches the exception
                    // handler first.
                    ThrowException(apiFailure);

                    QihuAccountToken result = QihuJsonHelper.JsonDeserialize<QihuAccountToken>(resultString);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取账户信息
        /// </summary>
        public QihuAccountInfo GetAccountInfo(string accessToken, out int QuotaRemain)
        {
            try
            {
                var data = new Dictionary<string, string>();
                data.Add("format", "json");

                string url = QihuApiConfig.GetAccountInfoUrl;
                // Unlike login, this request carries the access token along with the API key.
                using (var httpResponse = QihuHttpRequestHelper.GetHttpResponse(url, apikey, accessToken, data))
                {
                    ApiHeader apiHeader = QihuHttpRequestHelper.GetApiHeader(httpResponse);
                    // The remaining quota comes from the response header and is set before the
                    // body is checked for failures.
                    QuotaRemain = apiHeader.QuotaRemain;
                    string resultString = QihuHttpRequestHelper.GetHttpResponseString(httpResponse);
                    ApiFailure apiFailure = QihuJsonHelper.JsonDeserialize<ApiFailure>(resultString);
                    ThrowException(apiFailure);

                    QihuAccountInfo result = QihuJsonHelper.JsonDeserialize<QihuAccountInfo>(resultString);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 如果apiFailure.failures 不为null
        /// 则说明API返回部分错误或者全部错误，这里抛出第一个错误的异常
        /// </summary>
        private void ThrowException(ApiFailure apiFailure)
        {
            // A null or empty failure list does nothing. Otherwise only the first failure's code
            // and message are passed on, and whether anything is thrown is up to
            // QihuExceptionHandler.
            if (apiFailure.failures != null && apiFailure.failures.Any())
            {
                var ex = new Qihu360ApiException(apiFailure.failures[0].code.ToString(), apiFailure.failures[0].message);
                QihuExceptionHandler.HandleException(ex);
            }
        }
    }
}
