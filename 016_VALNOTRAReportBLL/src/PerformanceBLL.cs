/*
 * Serves performance totals for an advertising account and its plans, units, keywords and
 * creatives by reading through PerformanceCacheManger and filling gaps from a platform data access
 * object. Each Get...Perf method picks the Baidu or Qihu branch by the runtime type of the
 * account, then asks the cache for rows in the date range and gets back, through a ref list, the
 * dates it must load. Only those dates are fetched from the DAL, written to the cache with
 * SetPerformance, and the cache is read again, so that read, store and re-read order matters. The
 * rows are then grouped by Id, and impressions, clicks, conversions and cost are summed into one
 * object per Id.
 */
using VALNOTRA.Report.BLL.Interface;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;

namespace VALNOTRA.Report.BLL
{
    /// <summary>
    /// Keeps no fields, so the only state shared between calls lives in PerformanceCacheManger,
    /// keyed by account.ID and model type. In every method the two branches differ only in which
    /// DAL the factory returns.
    /// </summary>
    public class PerformanceBLL : IPerformanceBLL
    {
        /// <summary>
        /// Returns the dates the platform DAL records as downloaded for the account, looked up by
        /// AccountId rather than the ID used as the cache key elsewhere in this class. An account
        /// of neither platform type gets an empty list, and so does null, because the is checks are
        /// false for null.
        /// </summary>
        public List<DateTime> GetLocalPerformanceDates(VALNOTRAAccountBase account)
        {
            if (account is BaiduAccount)
            {
                return DataAccessFactory.GetBaiduPerfDal().GetDowloadRecord(account.AccountId);
            }
            else if (account is QihuAccount)
            {
                return DataAccessFactory.GetQihuPerfDal().GetDowloadRecord(account.AccountId);
            }
            return new List<DateTime>();
        }

        /// <summary>
        /// Account-level totals: the cache is asked for the single id account.ID, so the result
        /// holds at most one entry per distinct Id found in the cached rows.
        /// </summary>
        public Dictionary<long, VALNOTRAPerformanceObject> GetAccountPerf(VALNOTRAAccountBase account, DateTime startDate, DateTime endDate)
        {
            // This list only ever receives the rows from the last cache read, so the grouping
            // below works on exactly those rows.
            List<VALNOTRAPerformanceObject> all = new List<VALNOTRAPerformanceObject>();

            
            if (account is BaiduAccount)
            {
                // Starts empty and is handed by ref to the cache read, which reports back through
                // it the dates still to load. The null check below guards against the cache
                // setting it to null.
                List<DateTime> _emptyDates = new List<DateTime>();
                
                #region
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Account, new long[] { account.ID }, startDate ,endDate, ref _emptyDates);

                // The DAL is hit only when dates are reported; a fully cached range costs one
                // cache read and no data access.
                if (_emptyDates != null && _emptyDates.Any())
                {
                    // The DAL gets just the reported dates, not the whole range, so days already
                    // cached are not loaded again.
                    List<VALNOTRAPerformanceObject> objs = DataAccessFactory.GetBaiduPerfDal().GetAccountPerf(account, _emptyDates);

                    // Storing before re-reading is required: the second GetPerformance takes its
                    // rows from the cache, so without SetPerformance it would return the same gaps
                    // as the first read.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Account, objs);
                    // The rows from this second read are used as they are; the dates it reports
                    // through _emptyDates are not acted on.
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Account, new long[] { account.ID }, startDate, endDate, ref _emptyDates);
                }
                #endregion
                
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                // Rows sharing an Id fall into one group. Example: two rows for Id 9 with
                // Impressions 100 and 50 and Cost 3 and 2 become one object with 150 impressions
                // and cost 5.
                var groupp = all.GroupBy(p=>p.Id);
                foreach (var g in groupp)
                {
                    // A new object is built for each group, so only the four summed metrics are
                    // set and every other property keeps its default; the cached rows themselves
                    // are not changed.
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x=>x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    // Cost is summed with the same Sum overload as the counts, so its precision
                    // follows the type of VALNOTRAPerformanceObject.Cost.
                    p.Cost=g.Sum(x=>x.Cost);
                    // Add cannot meet a duplicate key, because GroupBy yields each Id once. With
                    // no cached rows there are no groups and an empty dictionary comes back.
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            else if (account is QihuAccount)
            {
                // Same read, load, store and re-read sequence as the Baidu branch, with the rows
                // coming from the Qihu DAL.
                List<DateTime> _emptyDates = new List<DateTime>();
                #region
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Account, new long[] { account.ID }, startDate, endDate, ref _emptyDates);

                if (_emptyDates!=null && _emptyDates.Any())
                {
                    List<VALNOTRAPerformanceObject> objs = DataAccessFactory.GetQihuPerfDal().GetAccountPerf(account, _emptyDates);
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Account, objs);
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Account, new long[] { account.ID }, startDate, endDate, ref  _emptyDates);
                }
                #endregion
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            // Only the two platform account types are handled. Any other VALNOTRAAccountBase subtype
            // throws, with the type name as the message.
            throw new NotImplementedException(account.GetType().Name);
        }

        /// <summary>
        /// Plan totals for the given ids. Unlike GetAccountPerf, an account of neither platform
        /// type, or null, yields an empty dictionary rather than an exception.
        /// </summary>
        public Dictionary<long, VALNOTRAPerformanceObject> GetPlanPerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate)
        {
            List<VALNOTRAPerformanceObject> all = new List<VALNOTRAPerformanceObject>();
            if (account is BaiduAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                #region
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Plan, ids, startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // The DAL receives the account and the reported dates but no ids; the ids
                    // reach only the two cache reads, so whatever the DAL returns for those dates
                    // is stored, not just the requested plans.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Plan, DataAccessFactory.GetBaiduPerfDal().GetPlanPerf(account, _emptyDates));
                    
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Plan, ids, startDate, endDate, ref _emptyDates);
                }
                #endregion
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    // Keys come from the cached rows, not from ids: a requested id with no rows
                    // gets no entry, so callers must allow for absent keys.
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            else if (account is QihuAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Plan, ids, startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // Load and store happen in one statement and the DAL result is not kept, so
                    // the re-read below is the only source of the returned rows.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Plan, DataAccessFactory.GetQihuPerfDal().GetPlanPerf(account, _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Plan, ids, startDate, endDate, ref _emptyDates);
                }
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            // Reached for any other account type and for a null account.
            return new Dictionary<long, VALNOTRAPerformanceObject>();
        }

        /// <summary>
        /// Totals for the given unit ids, stored and read under VALNOTRAModelType.AdGroup; the same
        /// model type is passed to both reads and the store, so the re-read looks where the loaded
        /// rows were put.
        /// </summary>
        public Dictionary<long, VALNOTRAPerformanceObject> GetUnitPerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate)
        {
            List<VALNOTRAPerformanceObject> all = new List<VALNOTRAPerformanceObject>();
            if (account is BaiduAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                #region
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.AdGroup, ids, startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // Loads unit rows for the reported dates from the Baidu DAL and caches them
                    // under account.ID before the second read.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.AdGroup, DataAccessFactory.GetBaiduPerfDal().GetUnitPerf(account, _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.AdGroup, ids, startDate, endDate, ref _emptyDates);
                }
                #endregion
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            else if (account is QihuAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.AdGroup, ids, startDate, endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // Same step through the Qihu DAL; again no ids are passed to the load.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.AdGroup, DataAccessFactory.GetQihuPerfDal().GetUnitPerf(account, _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.AdGroup, ids, startDate, endDate, ref _emptyDates);
                }
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            // Unknown or null accounts get an empty result here, as in GetPlanPerf.
            return new Dictionary<long, VALNOTRAPerformanceObject>();
        }

        /// <summary>
        /// Keyword totals follow the same cache-then-DAL flow, but, like GetAccountPerf, this
        /// method throws when the account is of neither platform type.
        /// </summary>
        public Dictionary<long, VALNOTRAPerformanceObject> GetKeywordPerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate)
        {
            
            List<VALNOTRAPerformanceObject> all = new List<VALNOTRAPerformanceObject>();
            if (account is BaiduAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                #region
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Keyword, ids, startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // Keyword rows for the reported dates come from the Baidu DAL with no ids, so
                    // the ids narrow nothing on the load side.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Keyword, DataAccessFactory.GetBaiduPerfDal().GetKeywordPerf(account, _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Keyword, ids,startDate,endDate, ref _emptyDates);
                }
                #endregion
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            else if (account is QihuAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Keyword, ids, startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // The Qihu DAL supplies the keyword rows for the reported dates, stored before
                    // the second read as in the other branches.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Keyword, DataAccessFactory.GetQihuPerfDal().GetKeywordPerf(account,  _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Keyword, ids, startDate, endDate, ref _emptyDates);
                }
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }

            // Unlike the plan, unit and creative methods, an unknown type ends in an exception. A
            // null account also reaches this line and fails with a NullReferenceException on
            // GetType before the intended exception is built.
            throw new NotImplementedException(account.GetType().Name);
        }

        /// <summary>
        /// Same flow at creative level, using VALNOTRAModelType.Creativity. An unknown account type
        /// returns an empty dictionary.
        /// </summary>
        public Dictionary<long, VALNOTRAPerformanceObject> GetCreativePerf(VALNOTRAAccountBase account, IEnumerable<long> ids, DateTime startDate, DateTime endDate)
        {
            List<VALNOTRAPerformanceObject> all = new List<VALNOTRAPerformanceObject>();
            if (account is BaiduAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                #region
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Creativity, ids , startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // As at the other levels, only the reported dates are loaded, and the cache is
                    // updated under VALNOTRAModelType.Creativity before the second read.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Creativity, DataAccessFactory.GetBaiduPerfDal().GetCreativePerf(account, _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Creativity, ids, startDate, endDate, ref _emptyDates);
                }
                #endregion
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    // Keyed by the Id on the cached creative rows; an id in ids with no rows in
                    // the range is simply absent from the result.
                    datas.Add(g.Key, p);
                }
                return datas;
            }
            else if (account is QihuAccount)
            {
                List<DateTime> _emptyDates = new List<DateTime>();
                List<VALNOTRAPerformanceObject> list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Creativity, ids, startDate,endDate, ref _emptyDates);

                if (_emptyDates != null && _emptyDates.Any())
                {
                    // Qihu creative rows for the reported dates are fetched and cached in one
                    // step; the returned list is not kept.
                    PerformanceCacheManger.SetPerformance(account.ID, VALNOTRAModelType.Creativity, DataAccessFactory.GetQihuPerfDal().GetCreativePerf(account, _emptyDates));
                    list1 = PerformanceCacheManger.GetPerformance(account.ID, VALNOTRAModelType.Creativity, ids, startDate, endDate, ref _emptyDates);
                }
                all.AddRange(list1);

                Dictionary<long, VALNOTRAPerformanceObject> datas = new Dictionary<long, VALNOTRAPerformanceObject>();
                var groupp = all.GroupBy(p => p.Id);
                foreach (var g in groupp)
                {
                    VALNOTRAPerformanceObject p = new VALNOTRAPerformanceObject();
                    p.Impressions = g.Sum(x => x.Impressions);
                    p.Clicks = g.Sum(x => x.Clicks);
                    p.Conversions = g.Sum(x => x.Conversions);
                    p.Cost = g.Sum(x => x.Cost);
                    datas.Add(g.Key, p);
                }
                return datas;
            }

            // Reached for other account types and for null; no exception is thrown, matching
            // GetPlanPerf and GetUnitPerf.
            return new Dictionary<long, VALNOTRAPerformanceObject>();
        }

    }
}
