/*
 * Synchronises Qihu 360 campaign material from the API into local storage: plans, units, keywords,
 * creatives and negative words. The entry method splits the caller's plan id list into batches of
 * ten and downloads one export file per batch. It reads the file into a DataTable and turns each
 * row into a model object by its material-type column, linking children to the most recently read
 * plan and unit. Each batch deletes its plans in storage and then saves the four lists; a
 * full-account sync also removes local plans the API no longer returns. The private converters map
 * the export's status, match-type, schedule and region text to model values and throw
 * NotSupportedException on unknown text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.Trcking;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.API;
using VALNOTRA.Excel;
using VALNOTRA.Report.API.Qihu;
using VALNOTRA.Report.Common;
using ServiceStack.Text;

namespace VALNOTRA.Report.BLL.MaterialDownloader
{
    /// <summary>
    /// Used through the shared Default instance; the class has no instance fields, so calls through
    /// that instance share no state here.
    /// </summary>
    public class QihuMaterialDownloader
    {
        private static readonly QihuMaterialDownloader Service = new QihuMaterialDownloader();

        public static QihuMaterialDownloader Default
        {
            get
            {
                return Service;
            }
        }

        /// <summary>
        /// Consumes planIds: each finished batch is removed from the front of the caller's list, so
        /// on normal return it is empty. After an exception, the list still holds the failed batch
        /// and everything after it, while earlier batches stay saved.
        /// </summary>
        public void DowloadQihu360ValnotraMaterial(QihuAccount account, List<long> planIds, bool IsAllAccount)
        {
            int onece = 10;
            int total = planIds.Count();
            // The batch count is the ceiling of total / 10. For example, 23 ids gives 23 % 10 = 3
            // > 0, so 23 / 10 + 1 = 3 batches of 10, 10 and 3; an empty list gives 0 and skips the
            // loop.
            int czck = total % onece > 0 ? total / onece + 1 : total / onece;

            for (int i = 0; i < czck; i++)
            {
                // Always takes the first ten remaining ids, because processed ids are removed at
                // the end of each pass. Take is deferred, and ToArray below materialises the ids
                // before that removal changes the list.
                IEnumerable<long> needDowloadPlanIds = planIds.Take(onece);

                string path = Qihu360FileDownloader.Instance.DownLoadFile(needDowloadPlanIds.ToArray(), account.AccsessToken, account.APIKey);

                // The downloaded file is deleted right after import, before any row is parsed, so
                // a parse error later in the batch leaves no file behind.
                var t = ExcelService.Import(path);

                //删除已经下载的文档
                File.Delete(path);

                // Fresh lists per batch, so the parent links set below only look back over rows of
                // the current batch.
                List<QihuPlan> plans = new List<QihuPlan>();
                List<Model.QihuUnit> unitList = new List<Model.QihuUnit>();
                List<Model.QihuKeyword> keywordsList = new List<Model.QihuKeyword>();
                List<Model.QihuAd> adsList = new List<Model.QihuAd>();


                Model.QihuPlan p;
                Model.QihuUnit u;
                Model.QihuKeyword k;
                // Rows must come parents first. A unit row attaches to the last plan read, and
                // keyword, creative and negative-word rows attach to the last unit and plan. A
                // child row that arrives before any plan or unit row in a batch makes Last() throw
                // InvalidOperationException.
                foreach (DataRow dr in t.Rows)
                {
                    if (dr["物料类型"].ToString() == "1")
                    {
                        p = new Model.QihuPlan();
                        // long.Parse, double.Parse, float.Parse, int.Parse and DateTime.Parse use
                        // the current culture and throw FormatException on empty or malformed
                        // cells, which aborts the whole batch before anything is saved.
                        p.ID = long.Parse(dr["ID"].ToString());
                        p.Name = dr["推广计划名称"].ToString();
                        p.Status = ConvertPlanStatus(dr["推广计划系统状态"].ToString());
                        p.Paused = ConvertPause(dr["推广计划状态"].ToString());
                        p.Budget = double.Parse(dr["推广计划每日预算"].ToString());
                        p.RegionTarget = ConvertRegions(dr["推广计划推广地域"].ToString());
                        p.StartDate = DateTime.Parse(dr["推广计划开始时间"].ToString());
                        p.EndDate = DateTime.Parse(dr["推广计划结束时间"].ToString());
                        p.Schedule = ConverSchedule(dr["推广计划推广时段"].ToString());
                        plans.Add(p);
                    }
                    else if (dr["物料类型"].ToString() == "2")
                    {
                        u = new Model.QihuUnit();
                        u.ID = long.Parse(dr["ID"].ToString());
                        u.Name = dr["推广组名称"].ToString();
                        u.ParentID = plans.Last().ID;
                        u.Status = ConvertUnitStatus(dr["推广组系统状态"].ToString());
                        u.Price = float.Parse(dr["推广组出价"].ToString());
                        u.Paused = ConvertPause(dr["推广组状态"].ToString());
                        unitList.Add(u);
                    }
                    else if (dr["物料类型"].ToString() == "4")
                    {
                        k = new Model.QihuKeyword();
                        k.ID = long.Parse(dr["ID"].ToString());
                        k.Name = dr["关键词"].ToString();
                        k.MatchType = ConverWordMatchType(dr["关键词匹配模式"].ToString());
                        k.Price = float.Parse(dr["关键词出价"].ToString());
                        k.Status = ConvertWordStatus(dr["关键词系统状态"].ToString());
                        k.PcQScore = int.Parse(dr["关键词质量度"].ToString());
                        k.ParentID = unitList.Last().ID;
                        k.PlanID = plans.Last().ID;
                        k.PlanName = plans.Last().Name;
                        k.UnitName = unitList.Last().Name;
                        string name = string.Empty;
                        // The out value from IsTracked, not the raw link cell, becomes PcLinkUrl,
                        // and its bool result sets IsPCTracked.
                        bool istracked = TrackingHelper.IsTracked(dr["链接网址"].ToString(), out name);
                        k.PcLinkUrl = name;
                        k.IsPCTracked = istracked;
                        k.Paused = ConvertPause(dr["关键词状态"].ToString());
                        keywordsList.Add(k);
                    }
                    else if (dr["物料类型"].ToString() == "3")
                    {
                        Model.QihuAd ad = new Model.QihuAd();
                        ad.ID = long.Parse(dr["ID"].ToString());
                        ad.Name = dr["创意标题"].ToString();
                        ad.Status = ConvertAdStatus(dr["创意系统状态"].ToString());
                        ad.ParentID = unitList.Last().ID;
                        ad.PlanId = plans.Last().ID;
                        ad.PlanName = plans.Last().Name;
                        ad.UnitName = unitList.Last().Name;
                        ad.Paused = ConvertPause(dr["创意状态"].ToString());
                        ad.Description1 = dr["创意描述"].ToString();
                        ad.DisplayUrl = dr["显示网址"].ToString();
                        ad.DestinationUrl = dr["链接网址"].ToString();
                        ad.AddTime = DateTime.Parse(dr["创建时间"].ToString());
                        ad.UpdateTime = DateTime.Parse(dr["修改时间"].ToString());
                        adsList.Add(ad);
                    }
                    else if (dr["物料类型"].ToString() == "5")
                    {
                        // Type 5 rows are negative words of the last unit read. Exact (精确) ones go
                        // to ExactNegativeWords, phrase (短语) ones to NegativeWords, and any other
                        // match type is ignored. Union keeps each word once, so a repeated row
                        // adds nothing.
                        if (dr["关键词匹配模式"].ToString() == "精确")
                        {
                            if (unitList.Last().ExactNegativeWords == null)
                            {
                                unitList.Last().ExactNegativeWords = new string[] { };
                            }
                            unitList.Last().ExactNegativeWords = unitList.Last().ExactNegativeWords.Union(new string[] { dr["否定关键词"].ToString() }).ToArray();
                        }
                        else if (dr["关键词匹配模式"].ToString() == "短语")
                        {
                            if (unitList.Last().NegativeWords == null)
                            {
                                unitList.Last().NegativeWords = new string[] { };
                            }
                            unitList.Last().NegativeWords = unitList.Last().NegativeWords.Union(new string[] { dr["否定关键词"].ToString() }).ToArray();
                        }
                    }
                }

                // Existing plans with this batch's parsed ids are deleted before the new data is
                // saved, so each batch replaces those plans; a requested id that yields no plan
                // row is not deleted here.
                DataAccessFactory.GetIMaterialDal().DelPlans(SearchEngineType.Qihu360, account.ID, plans.Select(plan => plan.ID).ToArray());
                DataAccessFactory.GetQihuISyncMaterialDal().SaveQihu360Plan(account.ID, plans);
                DataAccessFactory.GetQihuISyncMaterialDal().SaveQihu360Unit(account.ID, unitList);
                DataAccessFactory.GetQihuISyncMaterialDal().SaveQihu360Keywords(account.ID, keywordsList);
                DataAccessFactory.GetQihuISyncMaterialDal().SaveQihu360Creative(account.ID, adsList);
                // The last pass clears the list instead of calling RemoveRange(0, 10), which would
                // throw ArgumentException when fewer than ten ids remain.
                if (i + 1 == czck)
                {
                    planIds.Clear();
                }
                else
                {

                    planIds.RemoveRange(0, onece);
                }


            }

            // Only for a full-account sync, after all batches: the campaign ids the API currently
            // returns decide which local plans are kept.
            if (IsAllAccount)
            {
                var planService = new VALNOTRA.Report.API.Qihu.QihuApiPlanService(account.AccsessToken, account.APIKey);
                var exitPlans = planService.GetCampaignIdList();

                ClearNotExitPlan(exitPlans.ToList(), account.ID);
            }

        }

        /// <summary>
        /// Deletes each locally stored plan of the account whose id is not in planIds, with one
        /// DelPlan call per plan. An empty planIds list therefore deletes all of the account's
        /// local plans.
        /// </summary>
        public void ClearNotExitPlan(List<long> planIds, long accountId)
        {
            List<long> localPlanIds = DataAccessFactory.GetQihuIMaterialDal().GetAllPlan(accountId).Select(p => p.ID).ToList();
            foreach (var id in localPlanIds)
            {
                if (!planIds.Contains(id))
                {
                    DataAccessFactory.GetQihuISyncMaterialDal().DelPlan(accountId, id);
                }
            }
        }

        #region 数据转换
        /// <summary>
        /// Maps plan system-status text to QihuPlanStatus; unmatched text, including an empty cell,
        /// throws NotSupportedException carrying that text.
        /// </summary>
        private QihuPlanStatus ConvertPlanStatus(string strStatus)
        {
            switch (strStatus)
            {
                case "有效":
                    return QihuPlanStatus.Effective;
                case "推广计划暂停":
                    return QihuPlanStatus.Paused;
                case "帐户预算不足":
                    return QihuPlanStatus.NoAccountBudget;
                case "推广计划预算不足":
                    return QihuPlanStatus.NoPlanBudget;
                case "不在推广日期":
                    return QihuPlanStatus.InValidDate;
                case "不在推广时段":
                    return QihuPlanStatus.InValidSchedule;
                default:
                    throw new NotSupportedException(strStatus);
            }
        }

        /// <summary>
        /// Only three unit states are recognised; any other text throws and fails the whole batch.
        /// </summary>
        private QihuUnitStatus ConvertUnitStatus(string strStatus)
        {
            switch (strStatus)
            {
                case "有效":
                    return QihuUnitStatus.Effective;
                case "推广组暂停":
                    return QihuUnitStatus.UnitPaused;
                case "推广计划暂停":
                    return QihuUnitStatus.PlanPaused;
                default:
                    throw new NotSupportedException(strStatus);
            }
        }

        /// <summary>
        /// Keyword status is an exact string match, so extra whitespace in the cell makes it throw
        /// NotSupportedException.
        /// </summary>
        private QihuWordStatus ConvertWordStatus(string strWordStatus)
        {
            switch (strWordStatus)
            {
                case "有效"://有效
                    return QihuWordStatus.Valid;
                case "暂停"://暂停
                    return QihuWordStatus.Paused;
                case "待审核"://待审核
                    return QihuWordStatus.Pending;
                case "审核中"://审核中
                    return QihuWordStatus.Reviewing;
                case "审核拒绝"://审核拒绝
                    return QihuWordStatus.Reject;
                case "搜索无效"://搜索无效
                    return QihuWordStatus.Invalid;
                default:
                    throw new NotSupportedException(strWordStatus);
            }
        }

        /// <summary>
        /// Maps the three match-type labels to QihuWordMatchType members; the same 精确 and 短语 labels
        /// also pick the negative-word list in the download loop.
        /// </summary>
        private QihuWordMatchType ConverWordMatchType(string strMatchType)
        {
            switch (strMatchType)
            {
                case "短语":
                    return QihuWordMatchType.p;
                case "广泛": 
                    return QihuWordMatchType.b;
                case "精确":
                    return QihuWordMatchType.e;
                default:
                    throw new NotSupportedException(strMatchType); 
            }
        }

        /// <summary>
        /// Parses '|'-separated day entries, each a day label followed by ';'-separated "start-end"
        /// hour ranges, into one QihuSchedule per entry. Example: "周一;8-10;14-15" gives Week 一,
        /// with Hour[8..10] and Hour[14..15] set to 1 and every other hour 0. Text with no entries
        /// returns an empty array.
        /// </summary>
        private Model.VALNOTRAQihuModel.QihuSchedule[] ConverSchedule(string scheduleText)
        {
            string[] scheduleData = scheduleText.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (scheduleData.Length == 0)
            {
                return new Model.VALNOTRAQihuModel.QihuSchedule[] { };
            }

            List<Model.VALNOTRAQihuModel.QihuSchedule> schedules = new List<Model.VALNOTRAQihuModel.QihuSchedule>();
            Model.VALNOTRAQihuModel.QihuSchedule schedule;
            foreach (var ss in scheduleData)
            {
                var sss = ss.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                schedule = new Model.VALNOTRAQihuModel.QihuSchedule();
                // An unmatched day label leaves Week at its default value rather than throwing.
                switch (sss[0])
                {
                    case "周一":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.一;
                        break;
                    case "周二":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.二;
                        break;
                    case "周三":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.三;
                        break;
                    case "周四":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.四;
                        break;
                    case "周五":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.五;
                        break;
                    case "周六":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.六;
                        break;
                    case "周七":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.七;
                        break;
                    case "周日":
                        schedule.Week = Model.VALNOTRAQihuModel.Week.日;
                        break;
                }

                // There are 24 slots, indexes 0–23, and ranges include both ends. An hour above 23
                // throws IndexOutOfRangeException, and so does a piece without '-' when text[1] is
                // read.
                schedule.Hour = new int[24];
                for (int i = 1; i < sss.Length; i++)
                {
                    var text = sss[i].Split(new char[] { '-' });
                    int start = int.Parse(text[0]);
                    int end = int.Parse(text[1]);
                    for (int j = start; j <= end; j++)
                    {
                        schedule.Hour[j] = 1;
                    }
                }
                schedules.Add(schedule);
            }
            return schedules.ToArray();
        }

        /// <summary>
        /// 启用 gives false and 暂停 gives true; any other text throws NotSupportedException.
        /// </summary>
        private bool ConvertPause(string str)
        {
            switch (str)
            {
                case "启用":
                    return false;
                case "暂停":
                    return true;
            }

            throw new NotSupportedException(str);
        }

        /// <summary>
        /// Recognises five creative states, including ModifyPending, which the keyword mapping
        /// lacks; any other text throws NotSupportedException.
        /// </summary>
        private QihuAdStatus ConvertAdStatus(string strAdStatus)
        {
            switch (strAdStatus)
            {
                case "有效":
                    return QihuAdStatus.Valid;
                case "暂停":
                    return QihuAdStatus.Paused;
                case "待审核":
                    return QihuAdStatus.Pending;
                case "审核拒绝":
                    return QihuAdStatus.Reject;
                case "修改待审核":
                    return QihuAdStatus.ModifyPending;
            }
            throw new NotSupportedException(strAdStatus);
        }

        /// <summary>
        /// Builds region ids from '|'-separated segments. A segment without ';' is looked up as a
        /// whole by GetRegionIdsByName, which can add several ids. A segment with ';' is split, and
        /// each piece is resolved with GetQihuCityRegionIdByName. Example: "A|B;C" yields the ids
        /// for A followed by the ids for B and C; empty text gives an empty array.
        /// </summary>
        private int[] ConvertRegions(string regionDataText)
        {
            List<int> regionData = new List<int>();
            string[] textArray = regionDataText.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var text in textArray)
            {
                if (!text.Contains(";"))
                {
                    int[] regionIds = VALNOTRAModelUtility.GetRegionIdsByName(new string[] { text });
                    regionData.AddRange(regionIds);
                }
                else
                {
                    string[] citys = text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var city in citys)
                    {
                        regionData.Add(VALNOTRAModelUtility.GetQihuCityRegionIdByName(city));
                    }
                }
            }

            return regionData.ToArray();
        }
        #endregion
    }
}
