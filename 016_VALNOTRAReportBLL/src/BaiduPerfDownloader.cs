/*
 * Pulls five Baidu performance reports for one account and date range and stores them: keyword,
 * creative, unit, plan and account. DownLoadFile drives the whole flow. For each report it builds
 * a request with one of the private Get...ReportRequestType helpers, asks the report service for a
 * report id, blocks in WaitFileBuild until the file is ready, resolves its URL and downloads it to
 * a uniquely named CSV in the temp folder. Only after all five files are on disk are they imported
 * into DataTables and saved through the Baidu performance DAL. The files are then deleted, and a
 * download record is written last.
 */
using System;
using System.IO;
using System.Data;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.Trcking;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.API;
using VALNOTRA.Report.Common;
using VALNOTRA.Excel;
using VALNOTRA.Report.API.Baidu;

namespace VALNOTRA.Report.BLL
{
    public class BaiduPerfDownloader
    {
        /// <summary>
        /// Runs the five reports strictly one after another on a single service instance, so the
        /// total time is the sum of five build waits. accoutId is passed to no API call; it only
        /// keys the saved rows and the download record. Which account's data comes back is
        /// therefore decided by what the service does with apiAuthHeader, not by this parameter.
        /// </summary>
        public void DownLoadFile(BaiduApiAuthHeader apiAuthHeader, long accoutId, DateTime startDate, DateTime endDate)
        {
            // Every exception is rethrown to the caller, so on a failure at any step no download
            // record is written, and temp files created so far stay on disk.
            try
            {
                // One service object, built once from the auth header, serves the request, wait
                // and URL steps for all five reports below.
                API.Baidu.BaiduApiReportService baiduApiReportService = new API.Baidu.BaiduApiReportService(apiAuthHeader);
                //关键词
                string keywordReportId = baiduApiReportService.GetProfessionalReportIdRequest(GetKeywordReportRequestType(startDate, endDate));
                // WaitFileBuild must return before GetReportFileUrl is called, so the URL is only
                // asked for once the report file has been built.
                baiduApiReportService.WaitFileBuild(keywordReportId);
                string keywordReportFileUrl = baiduApiReportService.GetReportFileUrl(keywordReportId);
                // A fresh Guid in each name keeps repeated or overlapping runs from overwriting
                // one another's files in the shared temp folder.
                string keywordReportFile = Path.Combine(Path.GetTempPath(), "BaiduTuiguangKeywordReport" + Guid.NewGuid().ToString() + ".csv");
                // Each report is fully downloaded to its local path before the next report is
                // requested; the path is not read again until the import step.
                FileDownloader.ActualDownloadObjectFiles(keywordReportFileUrl, keywordReportFile);

                //创意报告
                string creativeReportId = baiduApiReportService.GetProfessionalReportIdRequest(GetCreativeReportRequestType(startDate, endDate));
                baiduApiReportService.WaitFileBuild(creativeReportId);
                string creativeReportFileUrl = baiduApiReportService.GetReportFileUrl(creativeReportId);
                string creativeReportFile = Path.Combine(Path.GetTempPath(), "BaiduTuiguangCreativeReport" + Guid.NewGuid().ToString() + ".csv");
                FileDownloader.ActualDownloadObjectFiles(creativeReportFileUrl, creativeReportFile);

                //推广组报告
                string unitReportId = baiduApiReportService.GetProfessionalReportIdRequest(GetUnitReportRequestType(startDate, endDate));
                baiduApiReportService.WaitFileBuild(unitReportId);
                string unitReportFileUrl = baiduApiReportService.GetReportFileUrl(unitReportId);
                string unitReportFile = Path.Combine(Path.GetTempPath(), "BaiduTuiguangUnitReport" + Guid.NewGuid().ToString() + ".csv");
                FileDownloader.ActualDownloadObjectFiles(unitReportFileUrl, unitReportFile);

                //推广计划报告
                string planReportId = baiduApiReportService.GetProfessionalReportIdRequest(GetPlanReportRequestType(startDate, endDate));
                baiduApiReportService.WaitFileBuild(planReportId);
                string planReportFileUrl = baiduApiReportService.GetReportFileUrl(planReportId);
                string planReportFile = Path.Combine(Path.GetTempPath(), "BaiduTuiguangPlanReport" + Guid.NewGuid().ToString() + ".csv");
                FileDownloader.ActualDownloadObjectFiles(planReportFileUrl, planReportFile);

                //账户报告
                string accountReportId = baiduApiReportService.GetProfessionalReportIdRequest(GetAccountReportRequestType(startDate, endDate));
                baiduApiReportService.WaitFileBuild(accountReportId);
                string accountReportFileUrl = baiduApiReportService.GetReportFileUrl(accountReportId);
                string accountReportFile = Path.Combine(Path.GetTempPath(), "BaiduTuiguangAccountReport" + Guid.NewGuid().ToString() + ".csv");
                FileDownloader.ActualDownloadObjectFiles(accountReportFileUrl, accountReportFile);

                // Imports start only after all five downloads have finished, so a failed request,
                // wait or download leaves nothing saved for this run.
                DataTable accountPerf = ExcelService.Import(accountReportFile);
                DataTable planPerf = ExcelService.Import(planReportFile);
                DataTable unitPerf = ExcelService.Import(unitReportFile);
                DataTable keywordPerf = ExcelService.Import(keywordReportFile);
                DataTable creativePerf = ExcelService.Import(creativeReportFile);

                // Saves run in account, plan, unit, keyword, creative order as separate DAL calls.
                // This method wraps them in no transaction, so whether a failure partway keeps the
                // earlier levels is up to the DAL.
                DataAccessFactory.GetBaiduPerfDal().SaveAccountPerf(accoutId, accountPerf);
                DataAccessFactory.GetBaiduPerfDal().SavePlanPerf(accoutId, planPerf);
                DataAccessFactory.GetBaiduPerfDal().SaveUnitPerf(accoutId, unitPerf);
                DataAccessFactory.GetBaiduPerfDal().SaveKeywordPerf(accoutId, keywordPerf);
                DataAccessFactory.GetBaiduPerfDal().SaveCreativePerf(accoutId, creativePerf);

                // The DataTables already hold the imported rows, so the CSV files are no longer
                // needed once every save has returned.
                File.Delete(accountReportFile);
                File.Delete(planReportFile);
                File.Delete(unitReportFile);
                File.Delete(keywordReportFile);
                File.Delete(creativeReportFile);

                // Written last, so a stored record for this account and range only exists when all
                // five levels were saved and the temp files removed.
                DataAccessFactory.GetBaiduPerfDal().SaveDownloadRecord(accoutId, startDate, endDate);
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keyword-level request. The date range is passed through unchanged, and levelOfDetails
        /// and statRange carry the same value, as in each builder DownLoadFile uses. idOnly is set,
        /// and position is requested alongside cost, click, impression and conversion metrics.
        /// </summary>
        private API.BaiduApiReportService.ReportRequestType GetKeywordReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 11,
                levelOfDetailsSpecified = true,
                reportType = 14,
                statRange = 11,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm", "position", "conversion" }
            };
            return reportRequestType;
        }

        /// <summary>
        /// Creative-level request with the same shape and the same eight metrics as the keyword
        /// request, including position; only the level, range and report type codes differ.
        /// </summary>
        private API.BaiduApiReportService.ReportRequestType GetCreativeReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 7,
                levelOfDetailsSpecified = true,
                reportType = 12,
                statRange = 7,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm", "position", "conversion" }
            };
            return reportRequestType;
        }

        /// <summary>
        /// Plan-level request; unlike the keyword and creative builders, its metric list leaves out
        /// position, giving seven metrics.
        /// </summary>
        private API.BaiduApiReportService.ReportRequestType GetPlanReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 3,
                levelOfDetailsSpecified = true,
                reportType = 10,
                statRange = 3,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm", "conversion" }
            };

            return reportRequestType;
        }

        /// <summary>
        /// Unit-level request with the same seven metrics as the plan and account requests (no
        /// position); levelOfDetails and statRange again share one value.
        /// </summary>
        private API.BaiduApiReportService.ReportRequestType GetUnitReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 5,
                levelOfDetailsSpecified = true,
                reportType = 11,
                statRange = 5,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm", "conversion" }
            };

            return reportRequestType;
        }

        /// <summary>
        /// Account-level request, with the same seven-metric list as the plan and unit requests and
        /// matching levelOfDetails and statRange codes.
        /// </summary>
        private API.BaiduApiReportService.ReportRequestType GetAccountReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 2,
                levelOfDetailsSpecified = true,
                reportType = 2,
                statRange = 2,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm", "conversion" }
            };

            return reportRequestType;
        }

        private API.BaiduApiReportService.ReportRequestType GetAreaReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 3,
                levelOfDetailsSpecified = true,
                reportType = 3,
                statRange = 3,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm", "position", "conversion" }
            };

            return reportRequestType;
        }

        private API.BaiduApiReportService.ReportRequestType GetPairReportRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 12,
                levelOfDetailsSpecified = true,
                reportType = 15,
                statRange = 11,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                performanceData = new string[] { "cost", "cpc", "click", "impression", "ctr", "cpm" }
            };

            return reportRequestType;
        }

        private API.BaiduApiReportService.ReportRequestType GetRankHistoryRequestType(DateTime startDate, DateTime endDate)
        {
            var reportRequestType = new API.BaiduApiReportService.ReportRequestType()
            {
                startDate = startDate,
                endDate = endDate,
                levelOfDetails = 11,
                levelOfDetailsSpecified = true,
                reportType = 38,
                statRange = 11,
                statRangeSpecified = true,
                idOnly = true,
                idOnlySpecified = true,
                device = 1,
                deviceSpecified = true,
                performanceData = new string[] { "rank1shows", "rank2shows", "rank3shows", "rank1to3shows", "rank1to3ratio", "rank4to8shows", "rank1to8shows", "rank1to8ratio" }
            };

            return reportRequestType;
        }
    }
}
