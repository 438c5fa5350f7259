/*
 * Wraps the Baidu account SOAP client so callers can read or update account information with one
 * set of credentials. The constructor copies the caller's user name, password and token into a
 * SOAP AuthHeader, and each call sends that header. Each method starts with an empty error list.
 * When the response header reports failures, it converts them into BaiduApiError entries and
 * signals failure: null from the read, false from the update. Exceptions from the client are
 * rethrown.
 */
namespace VALNOTRA.Report.API.Baidu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VALNOTRA.Report.API;
    using VALNOTRA.Report.API.BaiduApiAccountService;
    using VALNOTRA.Report.Model;

    public class BaiduApiAccountService
    {
        /// <summary>
        /// Built once in the constructor and reused unchanged by every request this instance makes.
        /// </summary>
        private readonly AuthHeader _authHeader;

        /// <summary>
        /// Made with the parameterless constructor, which adds BaiduSoapHeaderBehavior to the
        /// endpoint. The endpoint itself comes from the application configuration through
        /// ClientBase.
        /// </summary>
        private readonly AccountServiceClient _accountService;

        public BaiduApiAccountService(BaiduApiAuthHeader apiAuthHeader)
        {
            _authHeader = new AuthHeader()
            {
                username = apiAuthHeader.UserName,
                password = apiAuthHeader.Password,
                token = apiAuthHeader.Token
            };

            _accountService = new AccountServiceClient();
        }

        public BaiduApiAccountService(string userName, string password, string token) : this(new BaiduApiAuthHeader
        {
            UserName = userName,
            Password = password,
            Token = token
        })
        { }

        /// <summary>
        /// 获取账户信息
        /// </summary>
        public AccountInfoType GetAccountInfo(out List<BaiduApiError> errors)
        {
            try
            {
                // On success the caller gets this empty list, never null.
                errors = new List<BaiduApiError>();

                AccountInfoType accountInfoType = new AccountInfoType();

                // No request fields are named (null), and the extended value 4 is passed as is.
                // The out parameter overwrites the placeholder object created just above.
                var resHeader = _accountService.getAccountInfo(_authHeader, null, 4, out accountInfoType);
                // If there are any failures, the returned account object is discarded and only the
                // converted errors reach the caller.
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduAccountFailureToErrors(resHeader.failures);

                    return null;
                }

                return accountInfoType;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 账户信息修改
        /// </summary>
        public bool UpdateAccountInfo(AccountInfoType accountInfoType, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();
                // The client replaces accountInfoType with the response object. That replacement
                // stays local, because this method's own parameter is not ref.
                var resHeader = _accountService.updateAccountInfo(_authHeader, ref accountInfoType, 4);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduAccountFailureToErrors(resHeader.failures);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
