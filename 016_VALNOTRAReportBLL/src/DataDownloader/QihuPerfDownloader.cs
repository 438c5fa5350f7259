/*
 * Downloads one account's keyword and creative performance from the Qihu report API over a date
 * range, page by page. It rolls the keyword rows up into group, plan and account totals per date,
 * then saves all five sets and a download record. Each count call comes first because it supplies
 * the number of pages to request. API failures returned through out lists don't stop the run. They
 * are gathered as validation results and, once everything is saved, thrown together as one
 * VALNOTRAObjectValidationException.
 */
using VALNOTRA.Report.API.Qihu;
using VALNOTRA.Report.API.Qihu.QihuAPIModel;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.Validate;
using System;
using System.Collections.Generic;
using System.Linq;
namespace VALNOTRA.Report.BLL.DataDownloader
{
    public class QihuPerfDownloader
    {
        public void DownLoadData(QihuAccount account, DateTime startDate, DateTime endDate)
        {
            List<VALNOTRAObjectValidationResult> results = new List<VALNOTRAObjectValidationResult>();
            try
            {
                var service = new QihuApiReportService(account.AccsessToken, account.APIKey);

                // Every API call overwrites this out list, so ErrorHandle runs right after each
                // call to capture that call's failures before the next one.
                List<ApiFailure> errors = null;

                List<QihuKeywodPerf> keywordPerfs = new List<QihuKeywodPerf>();

                var keywordCount = service.GetKeywordCount(startDate, endDate, out errors);
                ErrorHandle(results, errors);
                // Pages are numbered from 1; a totalPage of 3 requests pages 1, 2 and 3, and 0
                // requests none.
                for (int i = 1; i <= keywordCount.totalPage; i++)
                {
                    keywordPerfs.AddRange(service.GetKeywordPerf(startDate, endDate, i, out errors));
                    ErrorHandle(results, errors);
                }

                List<QihuCreativePerf> creativePerfs = new List<QihuCreativePerf>();
                var creativeCount = service.GetCreativeCount(startDate, endDate, out errors);
                ErrorHandle(results, errors);
                for (int i = 1; i <= creativeCount.totalPage; i++)
                {
                    creativePerfs.AddRange(service.GetCreativePerf(startDate, endDate, i, out errors));
                    ErrorHandle(results, errors);
                }

                // All rollups come from keyword rows only, not creative rows. For example, two
                // keywords in group 7 on one date with 10 and 5 clicks give one unit row with 15
                // clicks.
                var unitPerfs = keywordPerfs.GroupBy(a => new { a.groupId, a.date }).Select(b => new QihuUnitPerf()
                {
                    groupId = b.Key.groupId,
                    date = b.Key.date,
                    views = b.Sum(c => c.views),
                    clicks = b.Sum(c => c.clicks),
                    totalCost = b.Sum(c => c.totalCost)
                });

                var planPerfs = keywordPerfs.GroupBy(a => new { a.campaignId, a.date }).Select(b => new QihuPlanPerf()
                {
                    campaignId = b.Key.campaignId,
                    date = b.Key.date,
                    views = b.Sum(c => c.views),
                    clicks = b.Sum(c => c.clicks),
                    totalCost = b.Sum(c => c.totalCost)
                });

                // Account rows are tagged with account.ID, while every save below is keyed on
                // account.AccountId.
                var accPerfs = keywordPerfs.GroupBy(a => new { a.date }).Select(b => new QihuAccountPerf()
                {
                    Id = account.ID,
                    date = b.Key.date,
                    views = b.Sum(c => c.views),
                    clicks = b.Sum(c => c.clicks),
                    totalCost = b.Sum(c => c.totalCost)
                });

                // The rollups are deferred LINQ queries that ToList evaluates here. The download
                // record is saved last, so an exception in any earlier save leaves no record for
                // this range.
                DataAccessFactory.GetQihuPerfDal().SaveKeywordPerf(account.AccountId, keywordPerfs);
                DataAccessFactory.GetQihuPerfDal().SaveCreativePerf(account.AccountId, creativePerfs);
                DataAccessFactory.GetQihuPerfDal().SaveGroupPerf(account.AccountId, unitPerfs.ToList());
                DataAccessFactory.GetQihuPerfDal().SavePlanPerf(account.AccountId, planPerfs.ToList());
                DataAccessFactory.GetQihuPerfDal().SaveAccountPerf(account.AccountId, accPerfs.ToList());
                DataAccessFactory.GetQihuPerfDal().SaveDownloadRecord(account.AccountId, startDate, endDate);
            }
            catch (Exception)
            {
                throw;
            }
            // Reached only after all saves succeed, so data is already stored even when API
            // failures are reported.
            if (results.Count > 0)
            {
                throw new VALNOTRAObjectValidationException(results);
            }
        }

        /// <summary>
        /// Flattens every entry in each ApiFailure's failures into a Qihu-tagged result with its
        /// message and code; null or empty errors leave results unchanged.
        /// </summary>
        private static void ErrorHandle(List<VALNOTRAObjectValidationResult> results, List<ApiFailure> errors)
        {
            List<VALNOTRAObjectValidationResult> tmp = new List<VALNOTRAObjectValidationResult>();
            tmp = new List<VALNOTRAObjectValidationResult>();
            if (errors != null && errors.Any())
            {
                foreach (var item in errors)
                {
                    foreach (var err in item.failures)
                    {
                        tmp.Add(new VALNOTRAObjectValidationResult(SearchEngineType.Qihu, err.message, err.code));
                    }
                }
                results.AddRange(tmp);
            }
        }
    }
}
