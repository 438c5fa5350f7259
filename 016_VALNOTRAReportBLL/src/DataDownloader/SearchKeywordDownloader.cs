/*
 * Downloads search-keyword report data one day at a time over an inclusive date range. For each
 * day it takes that day's rows from SearchKeywordProvider and stores them through the
 * search-keyword DAL together with a download record.
 */
using System;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using System.Collections.Generic;
using VALNOTRA.Report.Common.SearchKeyword;

namespace VALNOTRA.Report.BLL.DataDownloader
{
    /// <summary>
    /// 搜索词报告的下载
    /// </summary>
    public class SearchKeywordDownloader
    {
        /// <summary>
        /// This is a shared instance; the class keeps no state, so concurrent callers share nothing
        /// but this reference.
        /// </summary>
        public static readonly SearchKeywordDownloader Default = new SearchKeywordDownloader();

        public void DownloadData(SearchEngineType searchEngineType,
            long accoutId, DateTime startDate, DateTime endDate)
        {

            try
            {
                // Each day keeps startDate's time of day. For example, a range from the 1st at
                // midnight to the 3rd at midnight gives Days = 2, so i runs 0..2 and three dates
                // are added.
                List<DateTime> downloadDates = new List<DateTime>();
                //获取下载日期列表
                if (startDate.Date == endDate.Date)
                {
                    downloadDates.Add(startDate);
                }
                else
                {
                    var periodDays = (endDate - startDate).Days;
                    for (int i = 0; i <= periodDays; i++)
                    {
                        downloadDates.Add(startDate.AddDays(i));
                    }

                }

                foreach (var date in downloadDates)
                {
                    List<SearckKeyword> searchKeywordList = SearchKeywordProvider.Default.GetSearchKeywordByDaily(date, accoutId, searchEngineType);
                    // Days for which the provider returns null are skipped and get no download
                    // record, so they can be fetched again later.
                    if (searchKeywordList != null)
                    {
                        DataAccessFactory.GetSearchKeywordDal().SaveSearyKeyword(searchEngineType, accoutId, date, searchKeywordList);
                        // The record uses the same date as both its start and its end, so one
                        // record is written per stored day.
                        DataAccessFactory.GetSearchKeywordDal().SaveDownloadRecord(searchEngineType, accoutId, date, date);
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
