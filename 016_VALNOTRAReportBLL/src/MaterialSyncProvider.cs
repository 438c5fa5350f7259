/*
 * Pushes locally edited search-advertising material to the Baidu or Qihu APIs, and pulls account
 * data, material and performance figures back from them. SyncMaterial can refresh the account
 * record first, then hands the material download to a downloader. UploadMaterial works top-down:
 * account, plans, units, then ads and keywords. At each level it sorts objects by LocalStatus into
 * delete, update and add sets, and only the children of updated or added parents are loaded next,
 * with added parents first given their server IDs. Errors are gathered into one list and thrown
 * together as a VALNOTRAObjectValidationException.
 */
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Web.Services.Protocols;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.API.Baidu;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.BLL.DataDownloader;
using VALNOTRA.Report.Model.Validate;
using VALNOTRA.Report.BLL.MaterialDownloader;
using API = VALNOTRA.Report.API;

namespace VALNOTRA.Report.BLL
{
    /// <summary>
    /// The static Instance holds one object, and every caller that goes through it shares that
    /// object's downloader fields.
    /// </summary>
    public class MaterialSyncProvider
    {
        /// <summary>
        /// Largest number of Baidu ads or keywords sent in one API request. Those loops send a
        /// batch when it reaches this size or reaches the last item, so 4500 items go out as
        /// batches of 2000, 2000 and 500. Baidu plans and units, and every Qihu level, are sent as
        /// one request each, with no batching.
        /// </summary>
        const int BaiduUploadChunkCount = 2000;

        /// <summary>
        /// The downloaders live as long as the instance. SyncMaterial subscribes to this one's
        /// progress event only for the length of a single call.
        /// </summary>
        BaiduMaterialDownloader baiduMaterialDownloader = new BaiduMaterialDownloader();
        BaiduPerfDownloader baiduPerfDownloader = new BaiduPerfDownloader();
        QihuPerfDownloader qihuPerfDownloader = new QihuPerfDownloader();


        Dictionary<VALNOTRAModelType, IEnumerable<VALNOTRAObjectBase>> uploadObjects = new Dictionary<VALNOTRAModelType, IEnumerable<VALNOTRAObjectBase>>();

        /// <summary>
        /// The one shared object, created by the static field initializer.
        /// </summary>
        public static MaterialSyncProvider Instance = new MaterialSyncProvider();


        /// <summary>
        /// 同步物料
        /// </summary>
        public void SyncMaterial(VALNOTRAAccountBase account, long[] planIds, bool isSyncAllAccount)
        {
            // Only Baidu and Qihu accounts are handled here. An account of any other engine type
            // returns without doing anything and without throwing.
            if (account.SeachEngineType == SearchEngineType.Baidu)
            {
                // The account is read as a BaiduAccount to reach its Token. Both the account
                // service and the download header below need the Token.
                var baiduAccount = account as BaiduAccount;

                // The handler is added here and removed in the finally block. This keeps repeated
                // calls on the shared downloader from piling up subscriptions, even when the
                // download throws.
                baiduMaterialDownloader.UpdateDownloadStatusEvent += OnDownloadProgressChanged;
                try
                {
                    // With isSyncAllAccount set, account-level settings are fetched from the API
                    // and written locally before the material download. Without it, only the
                    // download runs.
                    if (isSyncAllAccount)
                    {
                        var accountService = new API.Baidu.BaiduApiAccountService(account.Name, account.Password, baiduAccount.Token);
                        var exceptions = new List<BaiduApiError>();

                        var validateResults = new List<VALNOTRAObjectValidationResult>();

                        // API errors come back through the out list. Any error aborts the sync
                        // before local data is changed.
                        var newInfo = accountService.GetAccountInfo(out exceptions);
                        // Each returned error becomes a validation result tied to the account,
                        // carrying the API message and code. The results are thrown together in
                        // one exception.
                        if (exceptions != null && exceptions.Any())
                        {
                            foreach (var ex in exceptions)
                            {
                                var res = new VALNOTRAObjectValidationResult(account, ex.Message, ex.Code);
                                validateResults.Add(res);
                            }
                            throw new VALNOTRAObjectValidationException(validateResults);
                        }

                        // 更新部分属性
                        account.LocalStatus = LocalStatus.Fresh;

                        // The API response is copied field by field onto the account. budgetType
                        // and userStat arrive as integers and are cast to the local
                        // BaiduBudgetType and UserStat enums.
                        baiduAccount.Balance = newInfo.balance;
                        baiduAccount.Cost = newInfo.cost;
                        baiduAccount.Payment = newInfo.payment;
                        baiduAccount.BudgetType = (BaiduBudgetType)newInfo.budgetType;
                        baiduAccount.Budget = newInfo.budget;
                        baiduAccount.RegionTarget = newInfo.regionTarget;
                        baiduAccount.ExcludeIp = newInfo.excludeIp;
                        baiduAccount.OpenDomains = newInfo.openDomains;
                        baiduAccount.RegDomain = newInfo.regDomain;
                        baiduAccount.UserStat = (UserStat)newInfo.userStat;
                        baiduAccount.WeeklyBudget = newInfo.weeklyBudget;

                        // Stores the refreshed account. IsNeedToSave is cleared afterwards, since
                        // the stored copy now matches the object in memory.
                        DataAccessFactory.GetIMaterialDal().UpdateAccountMaterial(baiduAccount);

                        account.IsNeedToSave = false;
                    }

                    // Downloads material for this account ID, limited by planIds and
                    // isSyncAllAccount. The credentials and token come from the same account, and
                    // the remaining arguments are the fixed values true, false and 1.
                    baiduMaterialDownloader.DownLoadFile(new BaiduApiAuthHeader()
                    {
                        UserName = account.Name,
                        Password = account.Password,
                        Token = baiduAccount.Token
                    },
                    account.ID, isSyncAllAccount, planIds, true, false, 1);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    baiduMaterialDownloader.UpdateDownloadStatusEvent -= OnDownloadProgressChanged;
                }
            }
            else if (account.SeachEngineType == SearchEngineType.Qihu)
            {
                // For Qihu, the account refresh also depends on isSyncAllAccount. The material
                // download at the end of this branch runs either way.
                if (isSyncAllAccount)
                {
                    // The QihuAccount view gives access to the API key, secret and access token
                    // that the Qihu services need.
                    var qihuAccount = account as QihuAccount;
                    var service = new API.Qihu.QihuApiAccountService(account.Name, account.Password,qihuAccount.APIKey, qihuAccount.APISecret);
                    var quotaRemain = 0;
                    // GetAccountInfo uses the stored access token and returns the remaining API
                    // quota through quotaRemain. A null result stops the sync with an exception
                    // before anything is written locally.
                    var accountInfo = service.GetAccountInfo(qihuAccount.AccsessToken, out quotaRemain);
                    if (accountInfo == null)
                    {
                        throw new Exception("验证账户失败，可能是密码错误或Token过期，请确认。");
                    }
                    qihuAccount.Balance = accountInfo.balance;
                    qihuAccount.QuotaRemain = quotaRemain;
                    qihuAccount.Budget = accountInfo.budget;
                    // allowDomain is a comma-separated string, and each piece becomes one entry of
                    // AccountDomains. For example, "a.com,b.com" gives two domains.
                    qihuAccount.AccountDomains = accountInfo.allowDomain.Split(',');
                    qihuAccount.LocalStatus = LocalStatus.Fresh;

                    
                    List<API.Qihu.ApiFailure> failures = null;
                    // This second service is built from the account name, parent ID, API key and
                    // access token, and is used here only to fetch the excluded IP list.
                    var updateService = new API.Qihu.QihuApiUpdate(account.Name, account.ParentID, qihuAccount.APIKey, qihuAccount.AccsessToken);
                    string[] excludeIps= updateService.GetExcludeIp(out failures);
                    // The exclude-IP list is replaced only when the call reported no failures.
                    // Otherwise the list already on the account is kept, and the account is still
                    // saved below.
                    if (failures.Count == 0)
                    {
                        qihuAccount.ExcludeIp = excludeIps;
                    }
                    // Stores the refreshed balance, quota, budget, domains and status through the
                    // material business layer.
                    MaterialDataFactory.GetIMaterialBll().SaveAccountInfo(account);
                    MaterialDataFactory.GetIMaterialBll().SaveAccountInfo(qihuAccount);

                }
                // Runs on every Qihu call, whether or not the account was refreshed. planIds is
                // converted to a list first, so a null array would throw here.
                QihuMaterialDownloader.Default.DowloadQihu360ValnotraMaterial(account as QihuAccount, planIds.ToList(),isSyncAllAccount);
            }
            
        }

        /// <summary>
        /// Progress handler attached only while a Baidu material download runs. The body is empty,
        /// so progress updates are received and ignored.
        /// </summary>
        void OnDownloadProgressChanged(object obj, Downloadtatus status)
        {
        }

        /// <summary>
        /// 上传物料
        /// </summary>
        public void UploadMaterial(VALNOTRAAccountBase account, long[] planIds)
        {
            // Baidu uploads are handled inline below. Qihu uploads go to QihuUploadMaterial, and
            // any other engine throws NotImplementedException carrying the engine name.
            if (account.SeachEngineType == SearchEngineType.Baidu)
            {

                var baiduAccount = account as BaiduAccount;
                // Collects the problems found during the upload. Most failures are recorded here
                // instead of thrown at once, so later steps still run. The list is thrown as a
                // VALNOTRAObjectValidationException at an early exit or at the end, when it has
                // entries.
                List<VALNOTRAObjectValidationResult> validateResults = new List<VALNOTRAObjectValidationResult>();
                {
                    #region validate Account
                    // 验证account
                    var tmpresults = new List<VALNOTRAObjectValidationResult>();
                    // An account that fails local validation has its results recorded and its
                    // settings are not sent. The plan upload still goes ahead.
                    if (!VALNOTRAObjectValidationService.Default.TryValidate(new[] { account }, out tmpresults))
                    {
                        validateResults.AddRange(tmpresults);
                    }
                    else if (baiduAccount.LocalStatus == LocalStatus.Changed)
                    {
                        // Account settings are sent only when the account passed validation and is
                        // marked Changed.
                        var accountService = new BaiduApiAccountService(account.Name, account.Password, baiduAccount.Token);
                        // Budget and budget type are paired with Specified flags set to true, so
                        // both are serialised. A null exclude-IP list is sent as a one-element
                        // array holding "$" instead of null.
                        var accountInfo = new API.BaiduApiAccountService.AccountInfoType
                        {
                            budgetSpecified = true,
                            budget = baiduAccount.Budget,
                            budgetTypeSpecified = true,
                            budgetType = (int)baiduAccount.BudgetType,
                            excludeIp = baiduAccount.ExcludeIp ?? new[] { "$" },
                            regionTarget = baiduAccount.RegionTarget,
                            weeklyBudget = baiduAccount.WeeklyBudget
                        };

                        // Any errors from the update come back through this out list.
                        List<BaiduApiError> exceptions = null;
                        try
                        {
                            accountService.UpdateAccountInfo(accountInfo, out exceptions);
                            // The account is marked Fresh, both in memory and in the store, only
                            // when the update returned no errors. Otherwise it stays Changed and
                            // its errors are collected.
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    var ret = new VALNOTRAObjectValidationResult(account, ex.Message, ex.Code);
                                    validateResults.Add(ret);
                                }
                            }
                            else
                            {
                                baiduAccount.LocalStatus = LocalStatus.Fresh;
                                DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(new VALNOTRAObjectBase[] { account }, LocalStatus.Fresh);
                            }

                        }
                        catch (System.Web.Services.Protocols.SoapException se)
                        {
                            // A SOAP fault becomes one result against the account, with an empty
                            // message. The fault code name is parsed as an integer, but
                            // int.TryParse writes 0 when it fails, so a name such as "Server"
                            // yields 0 rather than -1.
                            int code = -1;
                            int.TryParse(se.Code.Name, out code);
                            var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                            validateResults.Add(ret);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    #endregion
                    #region 推广计划
                    // Loads the stored plans for this account and planIds. If there are none, any
                    // errors gathered so far are thrown; otherwise the method returns without
                    // touching units, ads or keywords.
                    var baiduPlans = DataAccessFactory.GetIMaterialDal().GetLocalPlans(baiduAccount, planIds);
                    if (baiduPlans == null || !baiduPlans.Any())
                    {
                        if (validateResults.Count > 0)
                        {
                            throw new VALNOTRAObjectValidationException(validateResults);
                        }
                        return;
                    }

                    // 验证plan
                    if (!VALNOTRAObjectValidationService.Default.TryValidate(baiduPlans.ToArray(), out tmpresults))
                    {
                        validateResults.AddRange(tmpresults);
                    }

                    // 新增要删除的
                    var needDeletePlans = baiduPlans.Where(p => p.LocalStatus == LocalStatus.Delete).ToList();
                    // Changed and New plans that failed validation are left out by matching their
                    // ID against the validation results. Plans marked Delete are deleted whether
                    // or not they passed validation.
                    var needUpdatePlans = baiduPlans.Where(p =>p.LocalStatus == LocalStatus.Changed && !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    var needAddPlans = baiduPlans.Where(p => p.LocalStatus == LocalStatus.New && !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();

                    // One plan service handles the delete, update and add calls below. A SOAP
                    // fault in any of them skips the rest of those plan steps and is recorded by
                    // the catch after them.
                    var planService = new API.Baidu.BaiduApiPlanService(account.Name, account.Password, baiduAccount.Token);

                    try
                    {
                        List<BaiduApiError> exceptions = null;

                        // Deleted plans go out in one request.
                        if (needDeletePlans != null && needDeletePlans.Any())
                        {
                            // 删
                            planService.DeleteCampaign(needDeletePlans.Select(p => p.ID).ToArray(), out exceptions);
                            // 记下报错的
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    // Each error's Position indexes needDeletePlans. For plans
                                    // with IDs 7, 9 and 12, Position 1 points to plan 9.
                                    tmpresults.Add(new VALNOTRAObjectValidationResult(needDeletePlans.ElementAt(ex.Position), ex.Message, ex.Code));
                                }
                                validateResults.AddRange(tmpresults);
                            }
                            // Only the plans the API did not reject are removed from the local
                            // store. Rejected plans keep their local rows and their Delete status.
                            needDeletePlans = needDeletePlans.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                            // 从数据库中删除
                            DataAccessFactory.GetIMaterialDal().DelPlans(account.SeachEngineType, account.ID, needDeletePlans.Select(p => p.ID).ToArray());
                        }
                        

                        // Changed plans are rebuilt as API campaign objects that carry the local
                        // ID as campaignId, so the existing campaigns are updated.
                        if (needUpdatePlans != null && needUpdatePlans.Any())
                        {
                            // 改
                            var campaigns = new List<API.BaiduApiCampaignService.CampaignType>();
                            // Scalar fields are paired with Specified flags set to true. A price
                            // ratio of 0 is sent as 1.0, and a null region list as an empty array.
                            // Null exclude-IP and negative-word lists are sent as a one-element
                            // "$" array.
                            foreach (BaiduPlan p in needUpdatePlans)
                            {
                                // campaign
                                var campaign = new API.BaiduApiCampaignService.CampaignType
                                {
                                    campaignIdSpecified = true,
                                    campaignId = p.ID,
                                    campaignName = p.Name,
                                    budgetSpecified = true,
                                    budget = p.Budget,
                                    regionTarget = p.RegionTarget ?? new int[0],
                                    priceRatioSpecified = true,
                                    priceRatio = p.PriceRatio == 0.0f ? 1.0 : p.PriceRatio,
                                    excludeIp = p.ExcludeIp ?? new[] { "$" },
                                    exactNegativeWords = p.ExactNegativeWords ?? new[] { "$" },
                                    negativeWords = p.NegativeWords ?? new[] { "$" },
                                    showProbSpecified = true,
                                    showProb = (int)p.ShowType,
                                    pauseSpecified = true,
                                    pause = p.Paused
                                };

                                // A stored schedule is copied entry by entry. With a null or empty
                                // schedule, the campaign gets one fixed entry: weekDay 0,
                                // startHour 0, endHour 1.
                                if (p.Schedule != null && p.Schedule.Length > 0)
                                {
                                    campaign.schedule = p.Schedule.Select(s => new API.BaiduApiCampaignService.ScheduleType
                                    {
                                        weekDay = s.WeekDay,
                                        startHour = s.StartHour,
                                        endHour = s.EndHour
                                    }).ToArray();
                                }
                                else
                                {
                                    campaign.schedule = new[] {
                                        new API.BaiduApiCampaignService.ScheduleType{
                                            weekDay = 0,
                                            startHour = 0,
                                            endHour = 1
                                        }
                                    };
                                }

                                campaigns.Add(campaign);
                            }

                            // All changed plans go out in one request, and error positions index
                            // needUpdatePlans.
                            planService.UpdateCampaignInfo(campaigns.ToArray(), out exceptions);
                            
                            // 记下报错的
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdatePlans.ElementAt(ex.Position), ex.Message, ex.Code));
                                }
                                validateResults.AddRange(tmpresults);
                            }
                            // A plan counts as updated when no error result carries its ID. Those
                            // plans are marked Fresh in the store.
                            var updatedPlans = needUpdatePlans.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                            DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(updatedPlans.Select(p => p).ToArray(), LocalStatus.Fresh);

                        }
                        
                        
                        // New plans are sent without a campaign ID. Unlike updates, their null
                        // exclude-IP and negative-word lists are passed as they are, while the
                        // price ratio and region defaults still apply.
                        if (needAddPlans != null && needAddPlans.Any())
                        {
                            API.BaiduApiCampaignService.CampaignType[] campaignInfos = null;
                            // 增
                            var campaigns = new List<API.BaiduApiCampaignService.CampaignType>();
                            // Each entry in needAddPlans is cast to BaiduPlan to reach its
                            // Baidu-specific fields.
                            foreach (BaiduPlan p in needAddPlans)
                            {
                                // campaign
                                var campaign = new API.BaiduApiCampaignService.CampaignType
                                {
                                    campaignName = p.Name,
                                    budgetSpecified = true,
                                    budget = p.Budget,
                                    regionTarget = p.RegionTarget ?? new int[0],
                                    priceRatioSpecified = true,
                                    priceRatio = p.PriceRatio == 0.0f ? 1.0 : p.PriceRatio,
                                    excludeIp = p.ExcludeIp,
                                    exactNegativeWords = p.ExactNegativeWords,
                                    negativeWords = p.NegativeWords,
                                    showProbSpecified = true,
                                    showProb = (int)p.ShowType,
                                    pauseSpecified = true,
                                    pause = p.Paused
                                };

                                // Same schedule mapping as for updated plans: stored entries are
                                // copied, and an empty schedule becomes the single entry 0, 0 to
                                // 1.
                                if (p.Schedule != null && p.Schedule.Length > 0)
                                {
                                    campaign.schedule = p.Schedule.Select(s => new API.BaiduApiCampaignService.ScheduleType
                                    {
                                        weekDay = s.WeekDay,
                                        startHour = s.StartHour,
                                        endHour = s.EndHour
                                    }).ToArray();
                                }
                                else
                                {
                                    campaign.schedule = new[] {
                                        new API.BaiduApiCampaignService.ScheduleType{
                                            weekDay = 0,
                                            startHour = 0,
                                            endHour = 1
                                        }
                                    };
                                }

                                campaigns.Add(campaign);
                            }
                            // The loop below pairs the returned campaigns with needAddPlans by
                            // index, so result i is taken to belong to plan i.
                            campaignInfos = planService.AddCampaign(campaigns.ToArray(), out exceptions);
                            // 记下报错的
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    tmpresults.Add(new VALNOTRAObjectValidationResult(needAddPlans.ElementAt(ex.Position), ex.Message, ex.Code));
                                }
                                validateResults.AddRange(tmpresults);
                            }


                            var reqs = new List<VALNOTRAPlanBase>();
                            var newIds = new Dictionary<long, long>();
                            var array = needAddPlans.ToArray();
                            // If AddCampaign returned nothing, no plan is marked Fresh and reqs
                            // stays empty, so no new plan reaches the unit step.
                            if (campaignInfos != null && campaignInfos.Any())
                            {

                                for (int i = 0; i < campaignInfos.Count(); i++)
                                {
                                    // A nonzero campaignId marks a created plan, and its local ID
                                    // is mapped to the server ID. For example, local 5 with a
                                    // returned 1234567 gives newIds[5] = 1234567.
                                    if (campaignInfos[i].campaignId != 0)
                                    {
                                        reqs.Add(array[i]);
                                        newIds.Add(array[i].ID, campaignInfos[i].campaignId);
                                    }
                                }

                                // The status is written while the objects still carry their local
                                // IDs. Then the stored IDs are switched using newIds. Last, the
                                // in-memory objects take their server IDs, so the unit query below
                                // uses the server IDs.
                                DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                                DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.BaiduPlan, newIds);
                                // 成功的重新赋ID
                                reqs.ForEach(p =>
                                {
                                    if (newIds.ContainsKey(p.ID))
                                    {
                                        p.ID = newIds[p.ID];
                                    }
                                });
                            }

                            // From here, needAddPlans holds only the created plans, now carrying
                            // server IDs. Additions that failed drop out of the unit step.
                            needAddPlans = reqs;

                            #endregion
                            #region 推广组

                        }
                    }
                    catch (System.Web.Services.Protocols.SoapException se)
                    {
                        // A SOAP fault here is recorded against the account in the same way as in
                        // the account step. The unit step still runs with whatever plan lists were
                        // reached.
                        int code = -1;
                        int.TryParse(se.Code.Name, out code);
                        var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                        validateResults.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    // Units are loaded only for plans that were updated or added, with added plans
                    // looked up by their new server IDs. If there are none, collected errors are
                    // thrown or the method returns.
                    var baiduUnits = DataAccessFactory.GetIMaterialDal().GetLocalUnits(baiduAccount, needUpdatePlans.Union(needAddPlans).Select(p => p.ID).ToArray());
                    if (baiduUnits == null || !baiduUnits.Any())
                    {
                        if (validateResults.Count > 0)
                        {
                            throw new VALNOTRAObjectValidationException(validateResults);
                        }
                        return;
                    }

                    // 验证unit
                    if (!VALNOTRAObjectValidationService.Default.TryValidate(baiduUnits.ToArray(), out tmpresults))
                    {
                        validateResults.AddRange(tmpresults);
                    }

                    // 新增要删除的
                    var needDeleteUnits = baiduUnits.Where(p => p.LocalStatus == LocalStatus.Delete).ToList();
                    // As with plans, Changed and New units that failed validation are dropped, and
                    // Delete units go through regardless.
                    var needUpdateUnits = baiduUnits.Where(p => p.LocalStatus == LocalStatus.Changed).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    var needAddUnits = baiduUnits.Where(p => p.LocalStatus == LocalStatus.New).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();

                    // Unit calls follow the plan pattern: one request each for delete, update and
                    // add, with errors matched to objects by Position.
                    var unitService = new API.Baidu.BaiduApiUnitService(account.Name, account.Password, baiduAccount.Token);
                    try
                    {
                        List<BaiduApiError> exceptions = null;

                        // All deleted units go in one request. Each error's Position indexes
                        // needDeleteUnits.
                        if (needDeleteUnits != null && needDeleteUnits.Any())
                        {
                            // 删
                            unitService.DeleteAdgroup(needDeleteUnits.Select(p => p.ID).ToArray(), out exceptions);
                            // 记下报错的
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    tmpresults.Add(new VALNOTRAObjectValidationResult(needDeleteUnits.ElementAt(ex.Position), ex.Message, ex.Code));
                                }
                                validateResults.AddRange(tmpresults);
                            }
                            // Units the API accepted for deletion are removed from the local
                            // store. Rejected units remain.
                            needDeleteUnits = needDeleteUnits.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                            // 从数据库中删除
                            DataAccessFactory.GetIMaterialDal().DelUnits(account.SeachEngineType, account.ID, needDeleteUnits.Select(p => p.ID).ToArray());
                        }

                        if (needUpdateUnits != null && needUpdateUnits.Any())
                        {
                            // 改
                            var adgroups = new List<API.BaiduApiAdgroupService.AdgroupType>();
                            // Update objects carry the adgroup ID, and the max price is always
                            // sent. A zero price ratio becomes 1.0, and null negative-word lists
                            // become a one-element "$" array.
                            foreach (BaiduUnit p in needUpdateUnits)
                            {
                                var adgroup = new API.BaiduApiAdgroupService.AdgroupType
                                {
                                    adgroupIdSpecified = true,
                                    adgroupId = p.ID,
                                    adgroupName = p.Name,
                                    maxPriceSpecified=true,
                                    maxPrice=p.Price,
                                    priceRatioSpecified = true,
                                    priceRatio = p.PriceRatio == 0.0f ? 1.0 : p.PriceRatio,
                                    exactNegativeWords = p.ExactNegativeWords ?? new[] { "$" },
                                    negativeWords = p.NegativeWords ?? new[] { "$" },
                                    pauseSpecified = true,
                                    pause = p.Paused
                                };

                                adgroups.Add(adgroup);
                            }
                            // Errors are matched to needUpdateUnits by Position, and the units
                            // with no error are then marked Fresh.
                            unitService.UpdateAdgroup(adgroups.ToArray(), out exceptions);
                            // 记下报错的
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateUnits.ElementAt(ex.Position), ex.Message, ex.Code));
                                }
                                validateResults.AddRange(tmpresults);
                            }
                            var updatedUnits = needUpdateUnits.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                            DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(updatedUnits.Select(p => p).ToArray(), LocalStatus.Fresh);

                        }

                        // New units are tied to their campaign through ParentID. Their
                        // negative-word lists are sent as stored, without the "$" replacement used
                        // for updates.
                        if (needAddUnits != null && needAddUnits.Any())
                        {
                            // 增
                            var adgroups = new List<API.BaiduApiAdgroupService.AdgroupType>();
                            foreach (BaiduUnit p in needAddUnits)
                            {
                                // The price-ratio default of 1.0 for a zero value applies here as
                                // well.
                                var adgroup = new API.BaiduApiAdgroupService.AdgroupType
                                {
                                    campaignIdSpecified = true,
                                    campaignId = p.ParentID,
                                    adgroupName = p.Name,
                                    maxPriceSpecified = true,
                                    maxPrice = p.Price,
                                    priceRatioSpecified = true,
                                    priceRatio = p.PriceRatio == 0.0f ? 1.0 : p.PriceRatio,
                                    exactNegativeWords = p.ExactNegativeWords,
                                    negativeWords = p.NegativeWords,
                                    pauseSpecified = true,
                                    pause = p.Paused
                                };

                                adgroups.Add(adgroup);
                            }

                            // Created adgroups are matched to needAddUnits by index.
                            var result = unitService.AddAdgroup(adgroups.ToArray(), out exceptions);
                            // 记下报错的
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            if (exceptions != null && exceptions.Any())
                            {
                                foreach (var ex in exceptions)
                                {
                                    tmpresults.Add(new VALNOTRAObjectValidationResult(needAddUnits.ElementAt(ex.Position), ex.Message, ex.Code));
                                }
                                validateResults.AddRange(tmpresults);
                            }
                            

                            var reqs = new List<VALNOTRAUnitBase>();
                            var newIds = new Dictionary<long, long>();
                            var array = needAddUnits.ToArray();
                            if (result != null && result.Any())
                            {
                                for (int i = 0; i < result.Count(); i++)
                                {
                                    // A nonzero adgroupId marks a created unit. Its status is
                                    // written, then its stored ID and its in-memory ID are
                                    // switched, in the same order as for plans.
                                    if (result[i].adgroupId != 0)
                                    {
                                        reqs.Add(array[i]);
                                        newIds.Add(array[i].ID, result[i].adgroupId);
                                    }
                                }

                                DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                                DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.BaiduUnit, newIds);
                                // 成功的重新赋ID
                                reqs.ForEach(p =>
                                {
                                    if (newIds.ContainsKey(p.ID))
                                    {
                                        p.ID = newIds[p.ID];
                                    }
                                });
                            }

                            // needAddUnits now holds only the created units, with their server
                            // IDs. Together with needUpdateUnits, it decides which ads and
                            // keywords are loaded.
                            needAddUnits = reqs;
                        }
                    }
                    catch (System.Web.Services.Protocols.SoapException se)
                    {
                        // A SOAP fault is recorded against the account in the same way as in the
                        // earlier steps.
                        int code = -1;
                        int.TryParse(se.Code.Name, out code);
                        var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                        validateResults.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    #endregion

                    #region 创意
                    // Ads are loaded for units that were updated or added. If none are found, the
                    // method returns here, so keywords for those units are not uploaded in that
                    // call.
                    var ads = DataAccessFactory.GetIMaterialDal().GetLocalAds(baiduAccount, needUpdateUnits.Union(needAddUnits).Select(p => p.ID).ToArray());
                    if (ads == null || !ads.Any())
                    {
                        if (validateResults.Count > 0)
                        {
                            throw new VALNOTRAObjectValidationException(validateResults);
                        }
                        return;
                    }

                    // 验证创意
                    if (!VALNOTRAObjectValidationService.Default.TryValidate(ads.ToArray(), out tmpresults))
                    {
                        validateResults.AddRange(tmpresults);
                    }

                    // 新增要删除的
                    var needDeleteAds = ads.Where(p => p.LocalStatus == LocalStatus.Delete).ToList();
                    // Changed and New ads that failed validation are dropped, and Delete ads are
                    // kept.
                    var needUpdateAds = ads.Where(p => p.LocalStatus == LocalStatus.Changed).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    var needAddAds = ads.Where(p => p.LocalStatus == LocalStatus.New).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    
                    // Ads are sent in batches of at most BaiduUploadChunkCount for delete, update
                    // and add alike.
                    var creativeService = new BaiduApiCreativeService(account.Name, account.Password, baiduAccount.Token);
                    try
                    {
                        List<BaiduApiError> exceptions = null;

                        // tmpresults is replaced before the batch loop and collects the delete
                        // errors of every batch in this step.
                        if (needDeleteAds != null && needDeleteAds.Any())
                        {
                            // 删，字段长度有限制,需要批量操作
                            var reserveList = new List<VALNOTRAAdBase>();
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            // reserveList fills up to the chunk size or to the last ad, then is
                            // sent and cleared. Here error positions count within the current
                            // batch, so reserveList.ElementAt(Position) finds the ad directly.
                            for (int i = 0; i < needDeleteAds.Count; i++)
                            {
                                reserveList.Add(needDeleteAds[i]);
                                if (reserveList.Count == BaiduUploadChunkCount || i == needDeleteAds.Count - 1)
                                {
                                    creativeService.DeleteCreative(reserveList.Select(p => p.ID).ToArray(), out exceptions);

                                    //记下报错的
                                    if (exceptions != null && exceptions.Any())
                                    {
                                        foreach (var ex in exceptions)
                                        {
                                            tmpresults.Add(new VALNOTRAObjectValidationResult(reserveList.ElementAt(ex.Position), ex.Message, ex.Code));
                                             
                                        }
                                        validateResults.AddRange(tmpresults);
                                    }
                                    // Ads in this batch that no error result names are removed
                                    // locally.
                                    var deletedAds = reserveList.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                                    DataAccessFactory.GetIMaterialDal().DelAds(account.SeachEngineType, account.ID, deletedAds.Select(p => p.ID).ToArray());
                                    reserveList.Clear();
                                }
                            }
                           
                        }
                        

                        if (needUpdateAds != null && needUpdateAds.Any())
                        {

                            //字段长度有限制,需要批量操作
                            var creativeInfos = new List<API.BaiduApiCreativeService.CreativeType>();
                            // Update objects carry the creative ID, the title from Name, both
                            // description lines, the PC and mobile URLs, and the pause flag.
                            foreach (BaiduAd ad in needUpdateAds)
                            {
                                var creativeInfo = new API.BaiduApiCreativeService.CreativeType
                                {
                                    creativeIdSpecified = true,
                                    creativeId = ad.ID,
                                    title = ad.Name,
                                    description1 = ad.Description1,
                                    description2 = ad.Description2,
                                    pcDestinationUrl = ad.PcDestinationUrl,
                                    pcDisplayUrl = ad.PcDisplayUrl,
                                    mobileDestinationUrl = ad.MobileDestinationUrl,
                                    mobileDisplayUrl = ad.MobileDisplayUrl,
                                    pauseSpecified = true,
                                    pause = ad.Paused
                                };

                                creativeInfos.Add(creativeInfo);
                            }

                           
                            // Batching for updates. Here errors map to the whole needUpdateAds
                            // list.
                            var reserveList = new List<API.BaiduApiCreativeService.CreativeType>();
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            for (int i = 0; i < creativeInfos.Count; i++)
                            {
                                reserveList.Add(creativeInfos[i]);
                                if (reserveList.Count == BaiduUploadChunkCount || i == creativeInfos.Count - 1)
                                {
                                    creativeService.UpdateCreative(reserveList.ToArray(), out exceptions);

                                    //记下报错的
                                    if (exceptions != null && exceptions.Any())
                                    {
                                        foreach (var ex in exceptions)
                                        {
                                            // With i the index of the batch's last item, Position
                                            // p maps to i - (batch size - (p + 1)). For 4500 ads,
                                            // the last batch ends at i = 4499 with 500 items, so
                                            // Position 0 maps to 4000.
                                            tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateAds.ElementAt(i - (reserveList.Count - (ex.Position + 1))), ex.Message, ex.Code));
                                        }
                                        validateResults.AddRange(tmpresults);
                                    }
                                    
                                    // Success is judged by creative ID against the recorded
                                    // errors. The successful IDs are marked Fresh through the
                                    // overload that takes the account ID, engine, detail type and
                                    // a list of IDs.
                                    var updatedSuccess = reserveList.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.creativeId));
                                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(account.ID, SearchEngineType.Baidu, VALNOTRAModelDetailType.BaiduAd, updatedSuccess.Select(ad => ad.creativeId), LocalStatus.Fresh);
                                    reserveList.Clear();
                                }
                            }
                            
                        }
                        
                        if (needAddAds != null && needAddAds.Any())
                        {
                           
                            //字段长度有限制,需要批量操作
                            List<API.BaiduApiCreativeService.CreativeType> creativeInfos = new List<API.BaiduApiCreativeService.CreativeType>();
                            // New ads are tied to their unit through ParentID instead of carrying
                            // a creative ID.
                            foreach (BaiduAd ad in needAddAds)
                            {
                                API.BaiduApiCreativeService.CreativeType creativeInfo = new API.BaiduApiCreativeService.CreativeType
                                {
                                    adgroupIdSpecified =true,
                                    adgroupId=ad.ParentID,
                                    title = ad.Name,
                                    description1 = ad.Description1,
                                    description2 = ad.Description2,
                                    pcDestinationUrl = ad.PcDestinationUrl,
                                    pcDisplayUrl = ad.PcDisplayUrl,
                                    mobileDestinationUrl = ad.MobileDestinationUrl,
                                    mobileDisplayUrl = ad.MobileDisplayUrl,
                                    pauseSpecified = true,
                                    pause = ad.Paused
                                };

                                creativeInfos.Add(creativeInfo);
                            }

                            // Same batching as for updates. creativeResult holds only the latest
                            // batch's response.
                            API.BaiduApiCreativeService.CreativeType[] creativeResult = null;
                            var reserveList = new List<API.BaiduApiCreativeService.CreativeType>();
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            for (int i = 0; i < creativeInfos.Count;i++)
                            {
                                reserveList.Add(creativeInfos[i]);
                                if (reserveList.Count == BaiduUploadChunkCount || i == creativeInfos.Count-1)
                                {
                                    creativeResult = creativeService.AddCreative(reserveList.ToArray(), out exceptions);

                                    // 记下报错的
                                    if (exceptions != null && exceptions.Any())
                                    {
                                        foreach (var ex in exceptions)
                                        {
                                            tmpresults.Add(new VALNOTRAObjectValidationResult(needAddAds.ElementAt(i - (reserveList.Count - (ex.Position + 1))), ex.Message, ex.Code));
                                        }
                                        validateResults.AddRange(tmpresults);
                                    }

                                    var reqs = new List<VALNOTRAAdBase>();
                                    var newIds = new Dictionary<long, long>();
                                    var array = needAddAds.ToArray();
                                    if (creativeResult != null && creativeResult.Any())
                                    {
                                        for (int j = 0; j < creativeResult.Count(); j++)
                                        {
                                            if (creativeResult[j].creativeId != 0)
                                            {
                                                // Result j of a batch maps back to needAddAds by the
                                                // same offset as the errors. For a batch of 2000
                                                // ending at i = 3999, j = 0 maps to index 2000.
                                                var index = i - (reserveList.Count - (j + 1));
                                                reqs.Add(array[index]);
                                                newIds.Add(array[index].ID, creativeResult[j].creativeId);
                                            }
                                        }

                                        // For each batch, the created ads are marked Fresh, then
                                        // their stored IDs are switched, then their in-memory IDs
                                        // are updated, as for plans.
                                        DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                                        DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.BaiduAd,newIds);
                                        // 成功的重新赋ID
                                        reqs.ForEach(p =>
                                        {
                                            if (newIds.ContainsKey(p.ID))
                                            {
                                                p.ID = newIds[p.ID];
                                            }
                                        });
                                    }
                                    reserveList.Clear();
                                }

                            }
                           
                        }
                    }
                    catch (System.Web.Services.Protocols.SoapException se)
                    {
                        // A SOAP fault is recorded against the account in the same way as in the
                        // earlier steps.
                        int code = -1;
                        int.TryParse(se.Code.Name, out code);
                        var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                        validateResults.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    #endregion

                    #region 关键词
                    // Keywords are loaded under the same updated or added units as the ads. If
                    // there are none, collected errors are thrown or the method returns.
                    var keywords = DataAccessFactory.GetIMaterialDal().GetLocalKeywords(baiduAccount, needUpdateUnits.Union(needAddUnits).Select(p => p.ID).ToArray());
                    if (keywords == null || !keywords.Any())
                    {
                        if (validateResults.Count > 0)
                        {
                            throw new VALNOTRAObjectValidationException(validateResults);
                        }
                        return;
                    }

                    // 验证关键词
                    if (!VALNOTRAObjectValidationService.Default.TryValidate(keywords.ToArray(), out tmpresults))
                    {
                        validateResults.AddRange(tmpresults);
                    }

                    // 新增要删除的
                    var needDeleteKeywords = keywords.Where(p => p.LocalStatus == LocalStatus.Delete).ToList();
                    // As at the other levels, Changed and New keywords that fail validation are
                    // dropped, and Delete keywords are kept.
                    var needUpdateKeywords = keywords.Where(p => p.LocalStatus == LocalStatus.Changed).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    var needAddKeywords = keywords.Where(p => p.LocalStatus == LocalStatus.New).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    
                    // One keyword service handles the three batched operations below.
                    var keyService = new BaiduApiKeywordService(account.Name, account.Password, baiduAccount.Token);
                    
                    try
                    {
                        List<BaiduApiError> exceptions = null;


                        // Deletes go out in batches of BaiduUploadChunkCount, with error positions
                        // counted within the batch, as for ads.
                        if (needDeleteKeywords != null && needDeleteKeywords.Any())
                        {
                            var reserveList = new List<VALNOTRAKeywordBase>();
                            // 删
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            for (int i = 0; i < needDeleteKeywords.Count(); i++)
                            {
                                reserveList.Add(needDeleteKeywords.ElementAt(i));
                                if (reserveList.Count == BaiduUploadChunkCount || i == needDeleteKeywords.Count() - 1)
                                {
                                    keyService.DeleteKeyword(reserveList.Select(p => p.ID).ToArray(), out exceptions);
                                    // 记下报错的
                                    if (exceptions != null && exceptions.Any())
                                    {
                                        foreach (var ex in exceptions)
                                        {
                                            tmpresults.Add(new VALNOTRAObjectValidationResult(reserveList.ElementAt(ex.Position), ex.Message, ex.Code));
                                        }
                                        validateResults.AddRange(tmpresults);
                                    }

                                    // Keywords this batch got through are removed locally.
                                    // Rejected keywords keep their rows and their Delete status.
                                    var deletedKeywords = reserveList.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                                    DataAccessFactory.GetIMaterialDal().DelKeywords(account.SeachEngineType, account.ID, deletedKeywords.Select(p => p.ID).ToArray());

                                    reserveList.Clear();
                                }
                            }
                            
                        }
                        if (needUpdateKeywords != null && needUpdateKeywords.Any())
                        {
                            //字段长度有限制,需要批量操作
                            List<API.BaiduApiKeywordService.KeywordType> keywordInfos = new List<API.BaiduApiKeywordService.KeywordType>();
                            // Update objects carry the keyword ID, price, PC and mobile
                            // destination URLs, and the pause flag. The keyword text itself is not
                            // sent.
                            foreach (BaiduKeyword keyword in needUpdateKeywords)
                            {
                                var keywordInfo = new API.BaiduApiKeywordService.KeywordType
                                {
                                    keywordIdSpecified = true,
                                    keywordId = keyword.ID,
                                    priceSpecified = true,
                                    price = keyword.Price,

                                    pcDestinationUrl = keyword.PcDestinationUrl,
                                    mobileDestinationUrl = keyword.MobileDestinationUrl,

                                    pauseSpecified = true,
                                    pause = keyword.Paused
                                };

                                int m, p;
                                // The local MatchType is split into two API values. matchType m is
                                // always sent, and phraseType p only when m equals 2.
                                VALNOTRAModelUtility.ConvertToBaiduApiMatchTypeValue(keyword.MatchType, out m, out p);

                                keywordInfo.matchTypeSpecified = true;
                                keywordInfo.matchType = m;
                                if (m == 2)
                                {
                                    keywordInfo.phraseTypeSpecified = true;
                                    keywordInfo.phraseType = p;
                                }

                                keywordInfos.Add(keywordInfo);
                            }


                            // Batching and error mapping match the ad update loop, using
                            // needUpdateKeywords for the offset.
                            var reserveList = new List<API.BaiduApiKeywordService.KeywordType>();
                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            for (int i = 0; i < keywordInfos.Count; i++)
                            {
                                reserveList.Add(keywordInfos[i]);
                                if (reserveList.Count == BaiduUploadChunkCount || i == keywordInfos.Count - 1)
                                {
                                    keyService.UpdateKeyword(reserveList.ToArray(), out exceptions);

                                    // 记下报错的
                                    if (exceptions != null && exceptions.Any())
                                    {
                                        foreach (var ex in exceptions)
                                        {
                                            tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateKeywords.ElementAt(i - (reserveList.Count - (ex.Position + 1))), ex.Message, ex.Code));
                                        }
                                        validateResults.AddRange(tmpresults);
                                    }

                                    // Keywords whose ID appears in no error result are marked
                                    // Fresh through the ID-based overload.
                                    var updatedSuccess = reserveList.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.keywordId));
                                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(account.ID, SearchEngineType.Baidu, VALNOTRAModelDetailType.BaiduKeyword,updatedSuccess.Select(keyword => keyword.keywordId), LocalStatus.Fresh);
                                    reserveList.Clear();
                                }
                            }
                            
                        }

                        if (needAddKeywords != null && needAddKeywords.Any())
                        {
                            //字段长度有限制,需要批量操作
                            List<API.BaiduApiKeywordService.KeywordType> keywordInfos = new List<API.BaiduApiKeywordService.KeywordType>();
                            // New keywords carry their text, their unit through ParentID, and the
                            // same price, URL and pause fields as updates.
                            foreach (BaiduKeyword keyword in needAddKeywords)
                            {
                                var keywordInfo = new API.BaiduApiKeywordService.KeywordType
                                {
                                    keyword = keyword.Name,
                                    adgroupIdSpecified = true,
                                    adgroupId = keyword.ParentID,
                                    priceSpecified = true,
                                    price = keyword.Price,
                                    pcDestinationUrl = keyword.PcDestinationUrl,
                                    mobileDestinationUrl = keyword.MobileDestinationUrl,
                                    pauseSpecified = true,
                                    pause = keyword.Paused
                                };

                                int m, p;
                                // Same match-type split as for updated keywords: phraseType is set
                                // only when m is 2.
                                VALNOTRAModelUtility.ConvertToBaiduApiMatchTypeValue(keyword.MatchType, out m, out p);

                                keywordInfo.matchTypeSpecified = true;
                                keywordInfo.matchType = m;
                                if (m == 2)
                                {
                                    keywordInfo.phraseTypeSpecified = true;
                                    keywordInfo.phraseType = p;
                                }

                                keywordInfos.Add(keywordInfo);
                            }

                            API.BaiduApiKeywordService.KeywordType[] addResult = null;

                            var reserveList = new List<API.BaiduApiKeywordService.KeywordType>();

                            tmpresults = new List<VALNOTRAObjectValidationResult>();
                            for (int i = 0; i < keywordInfos.Count; i++)
                            {
                                reserveList.Add(keywordInfos[i]);
                                if (reserveList.Count == BaiduUploadChunkCount || i == keywordInfos.Count - 1)
                                {
                                    // Each batch's returned keywords are matched to
                                    // needAddKeywords by the batch offset, and a nonzero keywordId
                                    // counts as created.
                                    addResult = keyService.AddKeyword(reserveList.ToArray(), out exceptions);

                                    // 记下报错的
                                    if (exceptions != null && exceptions.Any())
                                    {
                                        foreach (var ex in exceptions)
                                        {
                                            tmpresults.Add(new VALNOTRAObjectValidationResult(needAddKeywords.ElementAt(i - (reserveList.Count - (ex.Position + 1))), ex.Message, ex.Code));
                                        }
                                        validateResults.AddRange(tmpresults);
                                    }


                                    var reqs = new List<VALNOTRAKeywordBase>();
                                    var newIds = new Dictionary<long, long>();
                                    var array = needAddKeywords.ToArray();
                                    if (addResult != null && addResult.Any())
                                    {
                                        for (int j = 0; j < addResult.Count(); j++)
                                        {
                                            if (addResult[j].keywordId != 0)
                                            {
                                                // For a single batch of 3 keywords, i = 2 and j = 1
                                                // give index 2 - (3 - 2) = 1.
                                                var index = i - (reserveList.Count - (j + 1));
                                                reqs.Add(array[index]);
                                                newIds.Add(array[index].ID, addResult[j].keywordId);
                                            }
                                        }

                                        // The created keywords are marked Fresh, then their stored
                                        // IDs are switched, then the objects in memory get their
                                        // server IDs.
                                        DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                                        DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.BaiduKeyword, newIds);
                                        // 成功的重新赋ID
                                        reqs.ForEach(p =>
                                        {
                                            if (newIds.ContainsKey(p.ID))
                                            {
                                                p.ID = newIds[p.ID];
                                            }
                                        });
                                    }

                                    reserveList.Clear();
                                }
                            }
                            
                        }
                    }
                    catch (System.Web.Services.Protocols.SoapException se)
                    {
                        // A SOAP fault is recorded against the account in the same way as in the
                        // earlier steps.
                        int code = -1;
                        int.TryParse(se.Code.Name, out code);
                        var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                        validateResults.Add(ret);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                #endregion

                }
                // Reached after the keyword step. Any problem collected at any level is thrown
                // together here; otherwise the upload returns normally.
                if (validateResults.Count > 0)
                {
                    throw new VALNOTRAObjectValidationException(validateResults);
                }
            }
            else if (account.SeachEngineType == SearchEngineType.Qihu)
            {
                // Qihu uploads follow the same level order in a separate method.
                QihuUploadMaterial(account, planIds);
            }
            else
            {
                throw new NotImplementedException(account.SeachEngineType.ToString());
            }
        }

        /// <summary>
        /// Qihu version of the Baidu upload, with the same level order, early exits and error
        /// collection. Every call goes through one QihuApiUpdate service and nothing is batched.
        /// API failures arrive as ApiFailure entries, each holding a nested failures list with
        /// Position, message and code.
        /// </summary>
        void QihuUploadMaterial(VALNOTRAAccountBase account, long[] planIds)
        {
            var qihuAccount = account as QihuAccount;
            var vilidateResults = new List<VALNOTRAObjectValidationResult>();

            // Built from the account name, parent ID, API key and access token. It is used for
            // every account, plan, unit, ad and keyword call below.
            var updateService = new API.Qihu.QihuApiUpdate(account.Name, account.ParentID, qihuAccount.APIKey, qihuAccount.AccsessToken);
            
            #region 验证Account
            // 验证account
            var tmpresults = new List<VALNOTRAObjectValidationResult>();
            // Account validation failures are recorded and skip the account update, but the plans
            // are still processed.
            if (!VALNOTRAObjectValidationService.Default.TryValidate(new[] { account }, out tmpresults))
            {
                vilidateResults.AddRange(tmpresults);
            }
            else if (qihuAccount.LocalStatus == LocalStatus.Changed)
            {
                
                List<API.Qihu.ApiFailure> failures = null;
                try
                {
                    // Budget and exclude IP are sent in two separate calls. Each nested failure
                    // from either call becomes a result against the account.
                    updateService.UpdateAccountBudget(qihuAccount.Budget, out failures);
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                var ret = new VALNOTRAObjectValidationResult(account, f.message, f.code);
                                vilidateResults.Add(ret);
                            }
                        }
                    }

                    updateService.UpdateAccountExcludeIp(qihuAccount.ExcludeIp, out failures);
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                var ret = new VALNOTRAObjectValidationResult(account, f.message, f.code);
                                vilidateResults.Add(ret);
                            }
                        }
                    }
                    else if (vilidateResults.Count == 0)
                    {
                        // The account is marked Fresh only when neither the budget call nor the
                        // exclude-IP call reported failures.
                        qihuAccount.LocalStatus = LocalStatus.Fresh;
                        DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(new VALNOTRAObjectBase[] { account }, LocalStatus.Fresh);
                    }

                }
                catch (System.Web.Services.Protocols.SoapException se)
                {
                    // SOAP faults are recorded against the account with an empty message and the
                    // parsed fault code, as on the Baidu side.
                    int code = -1;
                    int.TryParse(se.Code.Name, out code);
                    var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                    vilidateResults.Add(ret);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }



            #endregion

            #region 推广计划
            // Plans are loaded for planIds. If there are none, collected errors are thrown;
            // otherwise the method returns.
            var qihuPlans = DataAccessFactory.GetIMaterialDal().GetLocalPlans(qihuAccount, planIds);
            if (qihuPlans == null || !qihuPlans.Any())
            {

                if (vilidateResults.Count > 0)
                {
                    throw new VALNOTRAObjectValidationException(vilidateResults);
                }
                return;
            }

            // 验证plan
            if (!VALNOTRAObjectValidationService.Default.TryValidate(qihuPlans.ToArray(), out tmpresults))
            {
                vilidateResults.AddRange(tmpresults);
            }

            // 新增要删除的
            var needDeletePlans = qihuPlans.Where(p => p.LocalStatus == LocalStatus.Delete);
            // needDeletePlans above is a lazy query over qihuPlans, so it is evaluated again each
            // time it is used. The update and add lists are built now, with validation failures
            // removed by ID.
            var needUpdatePlans = qihuPlans.Where(p => p.LocalStatus == LocalStatus.Changed && !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
            var needAddPlans = qihuPlans.Where(p => p.LocalStatus == LocalStatus.New && !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();

            
            try
            {
                List<API.Qihu.ApiFailure> failures = null;

                // All deleted plans go in one request. Each nested failure's Position indexes
                // needDeletePlans.
                if (needDeletePlans != null && needDeletePlans.Any())
                {
                    // 删
                    updateService.DeleteCampaign(needDeletePlans.Select(p => p.ID).ToArray(), out failures);
                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needDeletePlans.ElementAt(f.Position), f.message, f.code));
                            }
                        }

                        vilidateResults.AddRange(tmpresults);
                    }

                    // The filtered query runs when DelPlans reads it on the next line, while
                    // tmpresults still holds this step's failures.
                    needDeletePlans = needDeletePlans.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID));
                    // 从数据库中删除
                    DataAccessFactory.GetIMaterialDal().DelPlans(account.SeachEngineType, account.ID, needDeletePlans.Select(p => p.ID).ToArray());
                }


                if (needUpdatePlans != null && needUpdatePlans.Any())
                {
                    // 改
                    var plans = new List<QihuPlan>();
                    // QihuPlan objects are passed to the service as they are, with no mapping to
                    // separate API types.
                    foreach (QihuPlan p in needUpdatePlans)
                    {
                        plans.Add(p);
                    }

                    // Each nested failure's Position indexes needUpdatePlans.
                    updateService.UpdateCampaign(plans.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdatePlans.ElementAt(f.Position), f.message, f.code));
                            }
                        }

                        vilidateResults.AddRange(tmpresults);
                    }
                    var updatedPlans = needUpdatePlans.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    // Plans without a failure result are marked Fresh.
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(updatedPlans.Select(p => p).ToArray(), LocalStatus.Fresh);

                }


                if (needAddPlans != null && needAddPlans.Any())
                {
                    // 增
                    var plans = new List<QihuPlan>();
                    foreach (QihuPlan p in needAddPlans)
                    {
                        plans.Add(p);
                    }

                    // AddCampaign returns one ID per plan. The loop below pairs campaignIds[i]
                    // with needAddPlans[i], and a nonzero ID means the plan was created.
                    var campaignIds = updateService.AddCampaign(plans.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {

                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needAddPlans.ElementAt(f.Position), f.message, f.code));
                            }
                        }

                        vilidateResults.AddRange(tmpresults);
                    }


                    var reqs = new List<VALNOTRAPlanBase>();
                    var newIds = new Dictionary<long, long>();
                    var array = needAddPlans.ToArray();
                    for (int i = 0; i < campaignIds.Count(); i++)
                    {
                        if (campaignIds[i] != 0)
                        {
                            reqs.Add(array[i]);
                            newIds.Add(array[i].ID, campaignIds[i]);
                        }
                    }

                    // The status is written under the local IDs, then the stored IDs are switched,
                    // then the objects take their server IDs, as on the Baidu side.
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                    DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.QihuPlan, newIds);
                    // 成功的重新赋ID
                    reqs.ForEach(p =>
                    {
                        if (newIds.ContainsKey(p.ID))
                        {
                            p.ID = newIds[p.ID];
                        }
                    });


                    // needAddPlans keeps only the created plans, so the unit load below uses their
                    // server IDs.
                    needAddPlans = reqs;
                }
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                int code = -1;
                int.TryParse(se.Code.Name, out code);
                var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                vilidateResults.Add(ret);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion

            #region 推广组

            // Units are loaded only for updated or added plans. If there are none, the method ends
            // as it does at the plan level.
            var qihuUnits = DataAccessFactory.GetIMaterialDal().GetLocalUnits(qihuAccount, needUpdatePlans.Union(needAddPlans).Select(p => p.ID).ToArray());
            if (qihuUnits == null || !qihuUnits.Any())
            {
                if (vilidateResults.Count>0)
                {
                    throw new VALNOTRAObjectValidationException(vilidateResults);
                }
                return;
            }

            // 验证unit
            if (!VALNOTRAObjectValidationService.Default.TryValidate(qihuUnits.ToArray(), out tmpresults))
            {
                vilidateResults.AddRange(tmpresults);
            }

            // 新增要删除的
            var needDeleteUnits = qihuUnits.Where(p => p.LocalStatus == LocalStatus.Delete);
            // needDeleteUnits is a lazy query like needDeletePlans. The update and add lists drop
            // units that failed validation.
            var needUpdateUnits = qihuUnits.Where(p => p.LocalStatus == LocalStatus.Changed).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
            var needAddUnits = qihuUnits.Where(p => p.LocalStatus == LocalStatus.New).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
            
            try
            {
                List<API.Qihu.ApiFailure> failures = null;


                // Units are deleted in one request. Accepted units are removed locally, and
                // rejected ones are kept.
                if (needDeleteUnits != null && needDeleteUnits.Any())
                {
                    // 删
                    updateService.DeleteGroup(needDeleteUnits.Select(p => p.ID).ToArray(), out failures);
                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needDeleteUnits.ElementAt(f.Position), f.message, f.code));
                            }
                        }

                        vilidateResults.AddRange(tmpresults);
                    }


                    // ToList fixes the accepted units before DelUnits reads them.
                    needDeleteUnits = needDeleteUnits.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    // 从数据库中删除
                    DataAccessFactory.GetIMaterialDal().DelUnits(account.SeachEngineType, account.ID, needDeleteUnits.Select(p => p.ID).ToArray());
                }

                // Updated units go out in one request, and those without a failure are marked
                // Fresh.
                if (needUpdateUnits != null && needUpdateUnits.Any())
                {
                    // 改
                    var units = new List<QihuUnit>();
                    foreach (QihuUnit p in needUpdateUnits)
                    {
                        units.Add(p);
                    }

                    updateService.UpdateGroup(units.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateUnits.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }
                    var updatedUnits = needUpdateUnits.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(updatedUnits.Select(p => p).ToArray(), LocalStatus.Fresh);

                }

                if (needAddUnits != null && needAddUnits.Any())
                {
                    // 增
                    var units = new List<QihuUnit>();
                    foreach (QihuUnit p in needAddUnits)
                    {
                        units.Add(p);
                    }

                    // groupIds pairs with needAddUnits by index. A nonzero ID marks a created
                    // unit, which gets its status, stored ID and in-memory ID updated.
                    var groupIds = updateService.AddGroup(units.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needAddUnits.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }


                    var reqs = new List<VALNOTRAUnitBase>();
                    var newIds = new Dictionary<long, long>();
                    var array = needAddUnits.ToArray();
                    for (int i = 0; i < groupIds.Count(); i++)
                    {
                        if (groupIds[i] != 0)
                        {
                            reqs.Add(array[i]);
                            newIds.Add(array[i].ID, groupIds[i]);
                        }
                    }

                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                    DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.QihuUnit, newIds);
                    // 成功的重新赋ID
                    reqs.ForEach(p =>
                    {
                        if (newIds.ContainsKey(p.ID))
                        {
                            p.ID = newIds[p.ID];
                        }
                    });

                    // needAddUnits now lists only the created units, with their server IDs.
                    // Together with needUpdateUnits, it decides which ads and keywords are loaded.
                    needAddUnits = reqs;
                }
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                int code = -1;
                int.TryParse(se.Code.Name, out code);
                var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                vilidateResults.Add(ret);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion

            #region 创意
            // Ads are loaded for updated or added units. As on the Baidu side, finding none ends
            // the method here, so keywords are not reached in that call.
            var qihuAds = DataAccessFactory.GetIMaterialDal().GetLocalAds(qihuAccount, needUpdateUnits.Union(needAddUnits).Select(p => p.ID).ToArray());
            if (qihuAds == null || !qihuAds.Any())
            {
                if (vilidateResults.Count>0)
                {
                    throw new VALNOTRAObjectValidationException(vilidateResults);
                }
                return;
            }

            // 验证创意
            if (!VALNOTRAObjectValidationService.Default.TryValidate(qihuAds.ToArray(), out tmpresults))
            {
                vilidateResults.AddRange(tmpresults);
            }

            // 新增要删除的
            var needDeleteAds = qihuAds.Where(p => p.LocalStatus == LocalStatus.Delete).ToList();
            var needUpdateAds = qihuAds.Where(p => p.LocalStatus == LocalStatus.Changed).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
            var needAddAds = qihuAds.Where(p => p.LocalStatus == LocalStatus.New).Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();

            
            try
            {
                List<API.Qihu.ApiFailure> failures = null;

                // Ads are deleted in one request, and those without a failure are removed from the
                // local store.
                if (needDeleteAds != null && needDeleteAds.Any())
                {
                    updateService.DeleteCreative(needDeleteAds.Select(p => p.ID).ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needDeleteAds.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }
                    needDeleteAds = needDeleteAds.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    DataAccessFactory.GetIMaterialDal().DelAds(account.SeachEngineType, account.ID, needDeleteAds.Select(p => p.ID).ToArray());
                }


                // Updated ads are sent as QihuAd objects, and those without a failure are marked
                // Fresh.
                if (needUpdateAds != null && needUpdateAds.Any())
                {
                    // 改
                    var ads = new List<QihuAd>();
                    foreach (QihuAd ad in needUpdateAds)
                    {
                        ads.Add(ad);
                    }

                    updateService.UpdateCreative(ads.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateAds.ElementAt(f.Position), f.message, f.code));
                            }
                        }

                        vilidateResults.AddRange(tmpresults);
                    }
                    needUpdateAds = needUpdateAds.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID)).ToList();
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(needUpdateAds.Select(p => p).ToArray(), LocalStatus.Fresh);

                }


                if (needAddAds != null && needAddAds.Any())
                {
                    // 增
                    var ads = needAddAds.ToArray();
                    var qihuAd = new List<QihuAd>();
                    foreach (VALNOTRAAdBase ad in needAddAds)
                    {
                        QihuAd qAd = ad as QihuAd;
                        qihuAd.Add(qAd);
                    }

                    // Each ad is cast to QihuAd before the call. result holds one ID per ad, and a
                    // nonzero entry marks a created ad.
                    var result = updateService.AddCreative(qihuAd.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {

                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needAddAds.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }
                   
                    var reqs = new List<VALNOTRAAdBase>();
                    var newIds = new Dictionary<long, long>();
                    for (int i = 0; i < result.Count(); i++)
                    {
                        if (result[i] != 0)
                        {
                            reqs.Add(ads[i]);
                            newIds.Add(ads[i].ID, result[i]);
                        }
                    }

                    // The created ads are marked Fresh, then their stored IDs are switched, then
                    // their in-memory IDs are updated.
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                    DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.QihuAd, newIds);
                    // 成功的重新赋ID
                    reqs.ForEach(p =>
                    {
                        if (newIds.ContainsKey(p.ID))
                        {
                            p.ID = newIds[p.ID];
                        }
                    });

                    needAddAds = reqs;
                }
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                int code = -1;
                int.TryParse(se.Code.Name, out code);
                var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                vilidateResults.Add(ret);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion

            #region 关键词
            // Keywords are loaded for the same updated or added units as the ads.
            var qihuKeywords = DataAccessFactory.GetIMaterialDal().GetLocalKeywords(qihuAccount, needUpdateUnits.Union(needAddUnits).Select(p => p.ID).ToArray());
            if (qihuKeywords == null || !qihuKeywords.Any())
            {
                if (vilidateResults.Count>0)
                {
                    throw new VALNOTRAObjectValidationException(vilidateResults);
                }
                return;
            }

            // 验证关键词
            if (!VALNOTRAObjectValidationService.Default.TryValidate(qihuKeywords.ToArray(), out tmpresults))
            {
                vilidateResults.AddRange(tmpresults);
            }

            // 新增要删除的
            var needDeleteKeywords = qihuKeywords.Where(p => p.LocalStatus == LocalStatus.Delete);
            // The validation results get their own variable because the update and add lists below
            // are lazy queries. Their lambdas capture the variable, and tmpresults is reassigned
            // in the steps that follow, which would change what those lists filter on.
            var keywordValidateResults = tmpresults;
            var needUpdateKeywords = qihuKeywords.Where(p => p.LocalStatus == LocalStatus.Changed).Where(p => !keywordValidateResults.Any(r => r.ValidateObject.ID == p.ID));
            var needAddKeywords = qihuKeywords.Where(p => p.LocalStatus == LocalStatus.New).Where(p => !keywordValidateResults.Any(r => r.ValidateObject.ID == p.ID));
            
            try
            {
                List<API.Qihu.ApiFailure> failures = null;


                // Deleted keywords go in one request, and the accepted ones are removed locally.
                if (needDeleteKeywords != null && needDeleteKeywords.Any())
                {
                    // 删
                    updateService.DeleteKeyword(needDeleteKeywords.Select(p => p.ID).ToArray(), out failures);
                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needDeleteKeywords.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }

                    needDeleteKeywords = needDeleteKeywords.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID));
                    DataAccessFactory.GetIMaterialDal().DelKeywords(account.SeachEngineType, account.ID, needDeleteKeywords.Select(p => p.ID).ToArray());
                }
                if (needUpdateKeywords != null && needUpdateKeywords.Any())
                {
                    var qihuKeyword = new List<QihuKeyword>();
                    foreach (VALNOTRAKeywordBase keyword in needUpdateKeywords)
                    {
                        var qkeyword = keyword as QihuKeyword;

                        qihuKeyword.Add(qkeyword);
                    }

                    // UpdateKeyword returns the failure lists and also a separate list of keyword
                    // IDs that failed. The ID list is turned into results only when there are no
                    // failure lists; each result gets the message "关键词更新错误" and the fixed code
                    // 59007.
                    var failKeywordIds = updateService.UpdateKeyword(qihuKeyword.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateKeywords.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }
                    else if(failKeywordIds != null)
                    {
                        foreach (var item in failKeywordIds)
                        {
                            tmpresults.Add(new VALNOTRAObjectValidationResult(needUpdateKeywords.Where(u => u.ID == item).FirstOrDefault(),"关键词更新错误",59007));
                        }
                        vilidateResults.AddRange(tmpresults);
                    }

                    // Keywords named in any result or in failKeywordIds are left out, and the rest
                    // are marked Fresh.
                    needUpdateKeywords = needUpdateKeywords.Where(p => !tmpresults.Any(r => r.ValidateObject.ID == p.ID));
                    
                    if (failKeywordIds != null)
                    {
                        needUpdateKeywords = needUpdateKeywords.Where(r => !failKeywordIds.Contains(r.ID));
                    }
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(needUpdateKeywords.Select(p => p).ToArray(), LocalStatus.Fresh);

                }

                if (needAddKeywords != null && needAddKeywords.Any())
                {
                    // array fixes the order of the request, so result[i] can be matched back to
                    // the keyword at the same index.
                    var array = needAddKeywords.ToArray();
                    var qihuKeyword = new List<QihuKeyword>();
                    foreach (VALNOTRAKeywordBase keyword in needAddKeywords)
                    {
                        var qkeyword = keyword as QihuKeyword;
                        qihuKeyword.Add(qkeyword);
                    }

                    // result holds one ID per keyword, and a nonzero entry marks a created
                    // keyword.
                    var result = updateService.AddKeyword(qihuKeyword.ToArray(), out failures);

                    // 记下报错的
                    tmpresults = new List<VALNOTRAObjectValidationResult>();
                    if (failures != null && failures.Any())
                    {
                        foreach (var ex in failures)
                        {
                            foreach (var f in ex.failures)
                            {
                                tmpresults.Add(new VALNOTRAObjectValidationResult(needAddKeywords.ElementAt(f.Position), f.message, f.code));
                            }
                        }
                        vilidateResults.AddRange(tmpresults);
                    }


                    var reqs = new List<VALNOTRAKeywordBase>();
                    var newIds = new Dictionary<long, long>();
                    for (int i = 0; i < result.Count(); i++)
                    {
                        if (result[i] != 0)
                        {
                            reqs.Add(array[i]);
                            newIds.Add(array[i].ID, result[i]);
                        }
                    }

                    // The created keywords are marked Fresh, then their stored IDs are switched,
                    // then the objects in memory take their server IDs.
                    DataAccessFactory.GetIMaterialDal().UpdateObjectsLocalStatus(reqs.ToArray(), LocalStatus.Fresh);
                    DataAccessFactory.GetIMaterialDal().UpdateObjectIds(account.ID, VALNOTRAModelDetailType.QihuKeyword, newIds);
                    // 成功的重新赋ID
                    reqs.ForEach(p =>
                    {
                        if (newIds.ContainsKey(p.ID))
                        {
                            p.ID = newIds[p.ID];
                        }
                    });
                    
                    needAddKeywords = reqs;
                }
            }
            catch (System.Web.Services.Protocols.SoapException se)
            {
                int code = -1;
                int.TryParse(se.Code.Name, out code);
                var ret = new VALNOTRAObjectValidationResult(account, string.Empty, code);
                vilidateResults.Add(ret);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion

            // All problems from every Qihu level are thrown together once the keyword step is
            // done.
            if (vilidateResults.Count > 0)
            {
                throw new VALNOTRAObjectValidationException(vilidateResults);
            }
        }


        /// <summary>
        /// Downloads performance data for the date range. Baidu uses the performance downloader
        /// with the account's credentials and token, and Qihu passes the account object itself.
        /// Other engines are ignored.
        /// </summary>
        public void SyncPerformance(VALNOTRAAccountBase account, DateRange dateRange)
        {
            if (account.SeachEngineType == SearchEngineType.Baidu)
            {
                var baiduAccount = account as BaiduAccount;
                baiduPerfDownloader.DownLoadFile(new BaiduApiAuthHeader()
                {
                    UserName = account.Name,
                    Password = account.Password,
                    Token = baiduAccount.Token
                },
                account.ID, dateRange.StartDate, dateRange.EndDate);
            }
            else if (account.SeachEngineType == SearchEngineType.Qihu)
            {
                var qihuAccount = account as QihuAccount;
                // The Qihu downloader is given the start and end dates of the range.
                qihuPerfDownloader.DownLoadData(qihuAccount, dateRange.StartDate, dateRange.EndDate);
            }
        }
    }
}
