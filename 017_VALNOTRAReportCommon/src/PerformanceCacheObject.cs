/*
 * Caches performance records per day and per record Id. SetPerformance inserts or replaces records
 * in a date-to-Id map. GetPerformance reads a date range back and reports days that have no cached
 * records through lostDates.
 */
using System.Collections.Generic;
using VALNOTRA.Report.Model;
using System;
using System.Linq;

namespace VALNOTRA.Report.Common
{
    public class PerformanceCacheObject
    {
        public long AccountId { set; get; }

        public VALNOTRAModelType ModelType { set; get; }

        /// <summary>
        /// The outer key is a date with its time stripped and the inner key is the record Id, so
        /// each day holds at most one record per Id.
        /// </summary>
        Dictionary<DateTime, Dictionary<long, VALNOTRAPerformanceObject>> performance = new Dictionary<DateTime, Dictionary<long, VALNOTRAPerformanceObject>>();
        public List<VALNOTRAPerformanceObject> GetPerformance(IEnumerable<long> ids, DateTime startDate, DateTime endDate, out List<DateTime> lostDates)
        {
            List<VALNOTRAPerformanceObject> ps = new List<VALNOTRAPerformanceObject>();
            lostDates = new List<DateTime>();
            // Walks each calendar day from start to end inclusive, ignoring time of day; if start
            // is after end, both the result and lostDates are empty. Example: a range from the 1st
            // to the 3rd with only the 2nd cached returns the 2nd's matching records, and
            // lostDates holds the 1st and 3rd.
            for (DateTime k = startDate.Date; k <= endDate.Date; k = k.AddDays(1))
            {
                if (performance.ContainsKey(k) && performance[k].Any())
                {
                    foreach (long i in ids)
                    {
                        // Ids missing on a cached day are skipped silently and don't mark that day
                        // as lost.
                        if (performance[k].ContainsKey(i))
                        {
                            ps.Add(performance[k][i]);
                        }
                    }
                }
                else
                {
                    lostDates.Add(k);
                }
            }
            return ps;
        }

        public void SetPerformance(List<VALNOTRAPerformanceObject> perfs)
        {
            foreach (var perf in perfs)
            {
                // Records are grouped by the day of their date, so two records with the same Id on
                // the same day collapse to the later one.
                if (!performance.ContainsKey(perf.Date.Date))
                {
                    performance.Add(perf.Date.Date, new Dictionary<long, VALNOTRAPerformanceObject>());
                }
                if (!performance[perf.Date.Date].ContainsKey(perf.Id))
                {
                    performance[perf.Date.Date].Add(perf.Id, perf);
                }
                else
                {
                    performance[perf.Date.Date][perf.Id] = perf;
                }
            }
        }
    }
}
