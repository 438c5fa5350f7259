/*
 * Carries one account id, its search engine type and a set of plan ids.
 */
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.Common.UIModel
{
    public class PlanIdData
    {
        public long AccountId { get; set; }
        public SearchEngineType SearchType { get; set; }
        public long[] PlanIds { get; set; }
    }
}
