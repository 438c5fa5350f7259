/*
 * Wraps the generated ad group SOAP client, sending one AuthHeader built at construction with
 * every add, update and delete. Add and update hand the array to the service by ref and return
 * what comes back, with any failures converted to BaiduApiError entries in the out list. Delete
 * reports its outcome as a bool, which is false only when the response lists failures.
 */
using VALNOTRA.Report.API.BaiduApiAdgroupService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Report.API.Baidu
{
    public class BaiduApiUnitService
    {
        /// <summary>
        /// Shared by every call and set once in the constructor from the caller's user name,
        /// password and token.
        /// </summary>
        private readonly AuthHeader _authHeader;
        private readonly AdgroupServiceClient _unitService;

        public BaiduApiUnitService(BaiduApiAuthHeader apiAuthHeader)
        {
            _authHeader = new AuthHeader { username = apiAuthHeader.UserName, password = apiAuthHeader.Password, token = apiAuthHeader.Token };
            _unitService = new AdgroupServiceClient();
        }

        public BaiduApiUnitService(string userName, string password, string token)
            : this(new BaiduApiAuthHeader { UserName = userName, Password = password, Token = token })
        {
        }

        public AdgroupType[] AddAdgroup(AdgroupType[] adgroupTypes, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();
                // errors stays the empty list from the line above unless the response header lists
                // failures, and the array is returned in both cases.
                var resHeader = _unitService.addAdgroup(_authHeader, ref adgroupTypes, 64);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduUnitFailureToErrors(resHeader.failures);
                }
                return adgroupTypes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public AdgroupType[] UpdateAdgroup(AdgroupType[] adgroupTypes, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();
                var resHeader = _unitService.updateAdgroup(_authHeader, ref adgroupTypes, 64);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduUnitFailureToErrors(resHeader.failures);
                }
                return adgroupTypes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteAdgroup(long[] adgroupIds, out List<BaiduApiError> errors)
        {
            try
            {
                var count = string.Empty;
                errors = new List<BaiduApiError>();
                // The out count string from the service is not read; only the failures list
                // decides the result.
                var resHeader = _unitService.deleteAdgroup(_authHeader, adgroupIds, out count);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduUnitFailureToErrors(resHeader.failures);
                    return false;
                }
                // True here means the response carried no failures, not that a given number of ad
                // groups were removed.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
