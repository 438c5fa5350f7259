/*
 * Wraps a keyword service client for the Baidu keyword API. Each instance builds one auth header
 * from a user name, password and token when it is constructed, then sends that header with every
 * add, update or delete call on the same client. Failures the service reports are turned into
 * BaiduApiError entries by APIServiceUtility and handed back through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KeywordApiService = VALNOTRA.Report.API.BaiduApiKeywordService;

namespace VALNOTRA.Report.API.Baidu
{
    public class BaiduApiKeywordService
    {
        private readonly KeywordApiService.AuthHeader _authHeader;

        private readonly KeywordApiService.KeywordServiceClient _keywordService;

        public BaiduApiKeywordService(BaiduApiAuthHeader apiAuthHeader)
        {
            // The values are copied into a new header here, so later changes to the
            // BaiduApiAuthHeader passed in do not affect calls made by this instance.
            _authHeader = new KeywordApiService.AuthHeader { username = apiAuthHeader.UserName, password = apiAuthHeader.Password, token = apiAuthHeader.Token };
            _keywordService = new KeywordApiService.KeywordServiceClient();
        }

        public BaiduApiKeywordService(string userName, string password, string token)
            : this(new BaiduApiAuthHeader { UserName = userName, Password = password, Token = token })
        {
        }

        /// <summary>
        /// The array is passed by ref, so the method returns whatever array the service leaves in
        /// keywordTypes, which may differ from the caller's input. errors starts empty and is
        /// replaced only when the result carries at least one failure.
        /// </summary>
        public KeywordApiService.KeywordType[] AddKeyword(KeywordApiService.KeywordType[] keywordTypes, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();

                var reSult = _keywordService.addKeyword(_authHeader, ref keywordTypes, 0);
                if (reSult.failures != null && reSult.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduKeywordFailureToErrors(reSult.failures);
                }

                return keywordTypes;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as AddKeyword, using updateKeyword.
        /// </summary>
        public KeywordApiService.KeywordType[] UpdateKeyword(KeywordApiService.KeywordType[] keywordsTypes, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();

                var reSult = _keywordService.updateKeyword(_authHeader, ref keywordsTypes, 0);
                if (reSult.failures != null && reSult.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduKeywordFailureToErrors(reSult.failures);
                }
                return keywordsTypes;
              
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns null in every case, so the outcome reaches the caller only through errors. The
        /// all-deleted flag the service sets is checked but does not change the return value.
        /// </summary>
        public KeywordApiService.KeywordType[] DeleteKeyword(long[] keywordIds, out List<BaiduApiError> errors)
        {
            try
            {
                // Overwritten by the out argument of deleteKeyword, so the check below sees the
                // service's value, not this 1.
                Int32 isAllDeleted = 1;
                errors = new List<BaiduApiError>();

                var reSult = _keywordService.deleteKeyword(_authHeader, keywordIds, out isAllDeleted);
                if (reSult.failures != null && reSult.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduKeywordFailureToErrors(reSult.failures);
                }

                if (isAllDeleted == 1)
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
    }

}
