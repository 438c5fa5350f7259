/*
 * Keeps performance records in two separate static in-memory stores that last for the life of the
 * process. The first nests a dictionary by detail type and then by record Id, and returns each
 * cached id's records whose day falls within a date range; ids with nothing cached are left out of
 * the result. The second holds one PerformanceCacheObject per account and model type pair, created
 * on the first get or set for that pair, and passes range lookup and missing-date reporting to it.
 */
using VALNOTRA.Report.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Report.Common
{
    public static class PerformanceCacheManger
    {
        static Dictionary<VALNOTRAModelDetailType, Dictionary<long, List<VALNOTRAPerformanceObject>>> _PerformanceCache = new Dictionary<VALNOTRAModelDetailType, Dictionary<long, List<VALNOTRAPerformanceObject>>>();
        public static Dictionary<long, List<VALNOTRAPerformanceObject>> GetPerformance(VALNOTRAModelDetailType type, IEnumerable<long> ids, DateTime startDate, DateTime endDate)
        {
            Dictionary<long, List<VALNOTRAPerformanceObject>> result = new Dictionary<long, List<VALNOTRAPerformanceObject>>();
            if (_PerformanceCache.ContainsKey(type))
            {
                foreach (var id in ids)
                {
                    if (_PerformanceCache[type].ContainsKey(id))
                    {
                        var perfs = _PerformanceCache[type][id];
                        // Only the date parts are compared, so times of day are ignored and both
                        // ends of the range are inclusive.
                        var cachedPerfix = perfs.Where(p => p.Date.Date >= startDate.Date && p.Date.Date <= endDate.Date).ToList();
                        result.Add(id, cachedPerfix.ToList());
                    }
                }
            }
            return result;
        }

        public static void SetPerformance(VALNOTRAModelDetailType type, List<VALNOTRAPerformanceObject> perfs)
        {
            if (!_PerformanceCache.ContainsKey(type))
            {
                _PerformanceCache.Add(type, new Dictionary<long, List<VALNOTRAPerformanceObject>>());
            }
            foreach (var perf in perfs)
            {
                if (!_PerformanceCache[type].ContainsKey(perf.Id))
                {
                    _PerformanceCache[type].Add(perf.Id, new List<VALNOTRAPerformanceObject>());
                }
                // Records are appended without a duplicate check, so setting the same record twice
                // makes a later lookup return it twice.
                _PerformanceCache[type][perf.Id].Add(perf);
            }
        }

        static List<PerformanceCacheObject> perfCache = new List<PerformanceCacheObject>();

        /// <summary>
        /// Whatever lostDates holds on entry is replaced by the out value from the cache object.
        /// </summary>
        public static List<VALNOTRAPerformanceObject> GetPerformance(long accountId, VALNOTRAModelType type, IEnumerable<long> ids, DateTime startDate, DateTime endDate, ref List<DateTime> lostDates)
        {
            var obj = perfCache.FirstOrDefault(p => p.AccountId == accountId && p.ModelType == type);
            if (obj == null)
            {
                // A lookup for an unseen pair registers an empty entry, so a later SetPerformance
                // for that pair finds and fills it.
                obj = new PerformanceCacheObject { AccountId = accountId, ModelType = type };
                perfCache.Add(obj);
            }
            return obj.GetPerformance(ids, startDate, endDate, out lostDates);
        }

        public static void SetPerformance(long accountId, VALNOTRAModelType type, List<VALNOTRAPerformanceObject> perfs)
        {
            var obj = perfCache.FirstOrDefault(p => p.AccountId == accountId && p.ModelType == type);
            if (obj == null)
            {
                obj = new PerformanceCacheObject { AccountId = accountId, ModelType = type };
                perfCache.Add(obj);
            }
            obj.SetPerformance(perfs);
        }
    }
}
