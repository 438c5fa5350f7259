namespace VALNOTRA.Common
{
    /// <summary>
    /// A promotion plan held in memory.
    /// </summary>
    public class VALNOTRAPlan : VALNOTRAModelBase
    {
        /// <summary>
        /// The status of the plan.
        /// </summary>
        public PlanStatus Status { get; set; }
    }
}
