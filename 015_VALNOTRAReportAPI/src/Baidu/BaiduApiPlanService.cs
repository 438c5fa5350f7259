/*
 * Wraps the generated campaign SOAP client so callers can list, add, update and delete campaigns
 * with one stored set of credentials. Each instance builds its AuthHeader once in the constructor
 * and sends it with every call, so the credentials cannot change afterwards. The add, update and
 * delete methods return service failures through an out list converted by APIServiceUtility. That
 * list starts empty and is replaced only when the response header carries failures. Exceptions
 * from the client are rethrown to the caller.
 */
using VALNOTRA.Report.API.BaiduApiCampaignService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Report.API.Baidu
{
    public class BaiduApiPlanService
    {
        /// <summary>
        /// Built once from the caller's credentials and shared by every call on this instance.
        /// </summary>
        private readonly AuthHeader _authHeader;
        private readonly CampaignServiceClient _planService;

        public BaiduApiPlanService(BaiduApiAuthHeader apiAuthHeader)
        {
            _authHeader = new AuthHeader { username = apiAuthHeader.UserName, password = apiAuthHeader.Password, token = apiAuthHeader.Token };
            // The client is created with no arguments, so its endpoint and binding come from the
            // application configuration.
            _planService = new CampaignServiceClient();
        }

        public BaiduApiPlanService(string userName, string password, string token)
            : this(new BaiduApiAuthHeader { UserName = userName, Password = password, Token = token })
        {
        }

        public CampaignType[] GetAllCampaign()
        {
            try
            {
                CampaignType[] campaigns;
                // The array comes back through the out parameter and is returned unchanged.
                _planService.getAllCampaign(_authHeader, 0, out campaigns);
                return campaigns;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新推广计划，需要更新的字段必须赋具体
        /// 的值，未作更新的字段必须置为null
        /// </summary>
        /// <param name="campaigns"></param>
        /// <returns></returns>
        public CampaignType[] UpdateCampaignInfo(CampaignType[] campaigns, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();
                // campaigns is passed by ref, so the returned array is whatever the service wrote
                // back, which can be a different array from the one the caller passed in.
                var resHeader = _planService.updateCampaign(_authHeader, ref campaigns, 4);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    // The array is still returned when failures exist, so callers must check
                    // errors to learn which entries the service rejected.
                    errors = APIServiceUtility.ConvertBaiduPlanFailureToErrors(resHeader.failures);
                }
                return campaigns;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加推广计划，未设置值的字段置为null
        /// </summary>
        /// <param name="campaigns"></param>
        /// <returns></returns>
        public CampaignType[] AddCampaign(CampaignType[] campaigns, out List<BaiduApiError> errors)
        {
            try
            {
                errors = new List<BaiduApiError>();
                var resHeader = _planService.addCampaign(_authHeader, ref campaigns, 4);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduPlanFailureToErrors(resHeader.failures);
                }
                return campaigns;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public long[] DeleteCampaign(long[] campaignIds, out List<BaiduApiError> errors)
        {
            try
            {
                var count = 1;
                errors = new List<BaiduApiError>();
                // count starts at 1 but is overwritten by the service through the out parameter
                // before it is read.
                var resHeader = _planService.deleteCampaign(_authHeader, campaignIds, out count);
                if (resHeader.failures != null && resHeader.failures.Any())
                {
                    errors = APIServiceUtility.ConvertBaiduPlanFailureToErrors(resHeader.failures);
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
    }
}
