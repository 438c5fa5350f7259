/*
 * Wraps the Baidu creative SOAP client for adding, updating and deleting creatives with one fixed
 * set of credentials. The constructor builds the AuthHeader from the caller's credentials and
 * creates the client. Each method sends that header and starts with an empty error list. Failures
 * in the response header are converted into BaiduApiError entries. Add and update still return the
 * array the service sent back even when failures exist, so callers must check the errors as well
 * as the result. Exceptions are rethrown unchanged.
 */
namespace VALNOTRA.Report.API.Baidu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VALNOTRA.Report.API;
    using VALNOTRA.Report.API.BaiduApiCreativeService;
    using VALNOTRA.Report.Model;

    public class BaiduApiCreativeService
    {
        private readonly AuthHeader _authHeader;

        /// <summary>
        /// Built with its parameterless constructor, so the endpoint settings come from the
        /// application configuration.
        /// </summary>
        private readonly CreativeServiceClient _creativeService;

        public BaiduApiCreativeService(BaiduApiAuthHeader apiAuthHeader)
        {
            _authHeader = new AuthHeader()
            {
                username = apiAuthHeader.UserName,
                password = apiAuthHeader.Password,
                token = apiAuthHeader.Token
            };

            _creativeService = new CreativeServiceClient();
        }

        public BaiduApiCreativeService(string userName, string password, string token) : this(new BaiduApiAuthHeader
        {
            UserName = userName,
            Password = password,
            Token = token
        })
        { }

        /// <summary>
        /// 修改创意
        /// </summary>
        public CreativeType[] UpdateCreative(CreativeType[] creativeTypes, out List<BaiduApiError> errors)
        {
            try
            {
                // Stays empty when the response has no failures.
                errors = new List<BaiduApiError>();

                // The array is passed by ref, so the value returned below is the array the client
                // received back, not the caller's input array.
                var resHeader = _creativeService.updateCreative(_authHeader, ref creativeTypes);

                // A failure does not stop the method. The errors are filled in and the array is
                // still returned.
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduAdFailureToErrors(resHeader.failures);
                }

                return creativeTypes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除创意
        /// </summary>
        public CreativeType[] DeleteCreative(long[] creativeIds, out List<BaiduApiError> errors)
        {
            try
            {
                int count = 1;

                errors = new List<BaiduApiError>();

                // The initial count of 1 is always overwritten by the client's out value.
                var resHeader = _creativeService.deleteCreative(_authHeader, creativeIds, out count);

                // On any failure the converted errors are returned with a null result.
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduAdFailureToErrors(resHeader.failures);

                    return null;
                }

                if (count == 1)
                {
                    return null;
                }

                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Works like UpdateCreative but calls addCreative. Partial failures fill errors while the
        /// returned array is still handed back.
        /// </summary>
        public CreativeType[] AddCreative(CreativeType[] creativeTypes, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();

                var resHeader = _creativeService.addCreative(_authHeader, ref creativeTypes);

                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduAdFailureToErrors(resHeader.failures);
                }

                return creativeTypes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
