/*
 * Implements IMaterialBLL. It reads account details from the Baidu and Qihu APIs and maps them
 * into the local account models with the credentials attached. It also lists a stored account's
 * live campaigns for either engine. Every other member passes straight through to a material DAL
 * from DataAccessFactory. The Create methods call the same Update*Material DAL methods as the
 * Update methods, taking the engine type and id from the account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.API.Baidu;
using VALNOTRA.Report.API.Qihu;
using VALNOTRA.Report.Model.Validate;

namespace VALNOTRA.Report.BLL
{
    internal class MaterialBLL : IMaterialBLL
    {

        /// <summary>
        /// Returns stored accounts of every engine type in one list of the base model.
        /// </summary>
        public List<VALNOTRAAccountBase> GetAllAccount()
        {
            return DataAccessFactory.GetIMaterialDal().GetAllAccount();
        }

        /// <summary>
        /// Fetches a Baidu account through the API and maps it into the local model with the given
        /// credentials attached. Any API error becomes a VALNOTRAObjectValidationException holding one
        /// result per error.
        /// </summary>
        public BaiduAccount GetBaiduAccountInfo(string userName, string psd, string token)
        {

            BaiduApiAccountService apiAccount = new BaiduApiAccountService(userName, psd, token);
            // This list is replaced by the out argument of GetAccountInfo before it is read.
            var errorList = new List<BaiduApiError>();
            var validateResult = new List<VALNOTRAObjectValidationResult>();

            var account = apiAccount.GetAccountInfo(out errorList);
            // Errors are checked before the null check, so any reported error throws even if an
            // account came back.
            if (errorList != null && errorList.Any())
            {
                foreach (var item in errorList)
                {
                    var vr = new VALNOTRAObjectValidationResult(SearchEngineType.Baidu, item.Message, item.Code);
                    validateResult.Add(vr);
                }
                throw new VALNOTRA.Report.Model.Validate.VALNOTRAObjectValidationException(validateResult);
            }
            // With no errors and no account, Baidu returns null, while the Qihu lookup below
            // throws in the same case.
            if (account == null)
            {
                return null;
            }

            // Null arrays for ExcludeIp, BudgetOfflineTime and WeeklyBudget become empty arrays.
            // The enum fields are cast by numeric value. Name, Password and Token are stored so
            // that GetOnlinePlans can later create API services from the saved account.
            BaiduAccount materialAccount = new BaiduAccount
            {
                ID = account.userid,
                Balance = account.balance,
                Cost = account.cost,
                Payment = account.payment,
                BudgetType = (VALNOTRA.Report.Model.BaiduBudgetType)account.budgetType,
                Budget = account.budget,
                RegionTarget = account.regionTarget,
                ExcludeIp = account.excludeIp == null ? new string[] { } : account.excludeIp,
                OpenDomains = account.openDomains,
                RegDomain = account.regDomain,
                BudgetOfflineTime = account.budgetOfflineTime == null ? new OffLineTimeType[] { } :
                account.budgetOfflineTime.Select(t => new OffLineTimeType { Flag = t.flag, Time = t.time }).ToArray(),
                UserStat = (VALNOTRA.Report.Model.UserStat)account.userStat,
                WeeklyBudget = account.weeklyBudget == null ? new double[] { } : account.weeklyBudget,
                LocalStatus = LocalStatus.Normal,
                Name = userName,
                Password = psd,
                Token = token
            };
            return materialAccount;
        }

        /// <summary>
        /// Logs in to get an access token, then reads the account with it. A missing token or
        /// account and a quota failure each throw a plain Exception with a user-facing message.
        /// </summary>
        public QihuAccount GetQihuAccountInfo(string userName, string password, string apikey, string apiSecret)
        {
            QihuApiAccountService apiAccount = new QihuApiAccountService(userName, password, apikey, apiSecret);

            // The time is taken before ClientLogin runs, so the stored AccsessTokenGetTime is
            // never later than the moment the token was obtained.
            DateTime accsessTokenGetTime = DateTime.Now;
            var token = apiAccount.ClientLogin();
            if (token.accessToken == null)
            {
                throw new Exception("请确认密码是否正确。");
            }
            var quotaRemain = 0;
            QihuAccountInfo account = null;
            try
            {
                // The API's remaining quota is returned through quotaRemain and stored on the
                // account below.
                account = apiAccount.GetAccountInfo(token.accessToken, out quotaRemain);
            }
            catch (Exception ex)
            {
                // Quota exhaustion is recognised only by this message text; every other exception
                // is rethrown.
                if (ex.Message.Contains("Not enough quota is available to process this command"))
                {
                    throw new Exception("配额不足。");
                }
                else
                {
                    throw ex;
                }

            }
            if (account == null)
            {
                throw new Exception("请确认密码是否正确。");
            }
            // AccountDomains splits allowDomain on commas, so "a.com,b.com" gives two entries.
            QihuAccount materialAccount = new QihuAccount
            {
                ID = account.uid,
                Balance = account.balance,
                APIKey = apikey,
                APISecret = apiSecret,
                AccsessToken = token.accessToken,
                QuotaRemain = quotaRemain,
                Budget = account.budget,
                AccountDomains = account.allowDomain.Split(','),
                LocalStatus = LocalStatus.Normal,
                Name = userName,
                Password = password,
                AccsessTokenGetTime = accsessTokenGetTime
            };

            return materialAccount;
        }

        /// <summary>
        /// Saving uses the sync-material DAL, while the methods below use the material DAL.
        /// </summary>
        public bool SaveAccountInfo(VALNOTRAAccountBase account)
        {
            return DataAccessFactory.GetISyncMaterialDal().SaveAccount(account);
        }

        public bool DelAccount(SearchEngineType searchEngineType, long accountId)
        {
            return DataAccessFactory.GetIMaterialDal().DelAccount(searchEngineType, accountId);
        }

        /// <summary>
        /// The Del* methods hand the id arrays to the DAL unchanged, so any meaning of a null or
        /// empty array is decided there.
        /// </summary>
        public bool DelPlans(SearchEngineType searchEngineType, long accountId, long[] planIds)
        {
            return DataAccessFactory.GetIMaterialDal().DelPlans(searchEngineType, accountId, planIds);
        }

        public bool DelUnits(SearchEngineType searchEngineType, long accountId, long[] unitIds)
        {
            return DataAccessFactory.GetIMaterialDal().DelUnits(searchEngineType, accountId, unitIds);
        }

        public bool DelKeywords(SearchEngineType searchEngineType, long accountId, long[] keywordIds)
        {
            return DataAccessFactory.GetIMaterialDal().DelKeywords(searchEngineType, accountId, keywordIds);
        }

        public bool DelAds(SearchEngineType searchEngineType, long accountId, long[] adIds)
        {
            return DataAccessFactory.GetIMaterialDal().DelAds(searchEngineType, accountId, adIds);
        }

        /// <summary>
        /// Calls the live API for the account's engine. The account's runtime type must match
        /// SeachEngineType, since the "as" casts below give null for a mismatched object.
        /// </summary>
        public List<VALNOTRAPlanBase> GetOnlinePlans(VALNOTRAAccountBase account)
        {

            if (account.SeachEngineType == SearchEngineType.Baidu)
            {
                var baiduAccount = account as BaiduAccount;
                // The service is built from the credentials stored on the account by
                // GetBaiduAccountInfo.
                var campaignService = new BaiduApiPlanService(baiduAccount.Name, baiduAccount.Password, baiduAccount.Token);
                var campaigns = campaignService.GetAllCampaign();
                var plans = new List<VALNOTRAPlanBase>();
                foreach (var campaign in campaigns)
                {
                    // Status is cast from the API's numeric value, and Paused comes directly from
                    // the campaign's pause flag.
                    plans.Add(new BaiduPlan
                  {
                      AccountId = account.ID,
                      ID = campaign.campaignId,
                      Name = campaign.campaignName,
                      Status = (BaiduPlanStatus)campaign.status,
                      Paused = campaign.pause
                  });

                }
                return plans;
            }
            else if (account.SeachEngineType == SearchEngineType.Qihu)
            {
                var qihuAccount = account as QihuAccount;
                // Uses the stored access token as it is; this method does not check or renew it.
                var campaignsService = new QihuApiPlanService(qihuAccount.AccsessToken, qihuAccount.APIKey);
                var campaigns = campaignsService.GetAllCampaign();
                var plans = new List<VALNOTRAPlanBase>();
                foreach (var campaign in campaigns)
                {
                    // An empty or "enable" status string maps to Normal, and any other value maps
                    // to Pause.
                    var status = QihuPlanStatus.Pause;
                    if (campaign.status == "" || campaign.status == "enable")
                    {
                        status = QihuPlanStatus.Normal;
                    }
                    // Paused is derived from the mapped status, so it is true exactly when the
                    // status is Pause.
                    plans.Add(new QihuPlan
                    {
                        AccountId = account.ID,
                        ID = campaign.id,
                        Name = campaign.name,
                        Status = status,
                        Paused = status == QihuPlanStatus.Normal ? false : true
                    });

                }
                return plans;
            }


            // Engines other than Baidu and Qihu give null rather than an empty list.
            return null;



        }

        /// <summary>
        /// The query methods pass their filters unchanged to the DAL, which decides how a null id
        /// is handled.
        /// </summary>
        public List<VALNOTRAPlanBase> GetLocalPlans(VALNOTRAAccountBase account, long[] planIds)
        {
            return DataAccessFactory.GetIMaterialDal().GetLocalPlans(account, planIds);
        }

        public List<VALNOTRAUnitBase> GetLocalUnits(VALNOTRAAccountBase account, long? planId)
        {
            return DataAccessFactory.GetIMaterialDal().GetLocalUnits(account, planId);
        }

        public List<VALNOTRAKeywordBase> GetLocalKeywords(VALNOTRAAccountBase account, long? planId, long? unitId)
        {
            return DataAccessFactory.GetIMaterialDal().GetLocalKeywords(account, planId, unitId);
        }

        public List<VALNOTRAAdBase> GetLocalAds(VALNOTRAAccountBase account, long? planId, long? unitId)
        {
            return DataAccessFactory.GetIMaterialDal().GetLocalAds(account, planId, unitId);
        }

        public bool UpdateAccount(VALNOTRAAccountBase account)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateAccountMaterial(account);
        }

        /// <summary>
        /// The parameter order (accountId, searchType) is reversed to (searchType, accountId) for
        /// the DAL call; the other Update methods do the same.
        /// </summary>
        public bool UpdatePlan(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAPlanBase> plans)
        {
            return DataAccessFactory.GetIMaterialDal().UpdatePlanMaterial(searchType, accountId, plans);
        }

        public bool UpdateUnit(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAUnitBase> units)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateUnitMaterial(searchType, accountId, units);
        }

        public bool UpdateAd(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAAdBase> ads)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateCreativeMaterial(searchType, accountId, ads);
        }

        public bool UpdateKeyword(long accountId, SearchEngineType searchType, IEnumerable<VALNOTRAKeywordBase> keywords)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateKeywordMaterial(searchType, accountId, keywords);
        }

        /// <summary>
        /// Creating and updating share one DAL method, so creating a plan writes through
        /// UpdatePlanMaterial with the account's engine and id.
        /// </summary>
        public bool CreatePlan(VALNOTRAAccountBase account, IEnumerable<VALNOTRAPlanBase> plans)
        {
            return DataAccessFactory.GetIMaterialDal().UpdatePlanMaterial(account.SeachEngineType, account.ID, plans);
        }

        public bool CreateUnit(VALNOTRAAccountBase account, IEnumerable<VALNOTRAUnitBase> units)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateUnitMaterial(account.SeachEngineType, account.ID, units);
        }

        public bool CreateAd(VALNOTRAAccountBase account, IEnumerable<VALNOTRAAdBase> ads)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateCreativeMaterial(account.SeachEngineType, account.ID, ads);
        }

        public bool CreateKeyword(VALNOTRAAccountBase account, IEnumerable<VALNOTRAKeywordBase> keywords)
        {
            return DataAccessFactory.GetIMaterialDal().UpdateKeywordMaterial(account.SeachEngineType, account.ID, keywords);
        }



    }
}
