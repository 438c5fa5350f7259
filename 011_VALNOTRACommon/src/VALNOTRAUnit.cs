namespace VALNOTRA.Common
{
    /// <summary>
    /// A promotion unit held in memory; ParentID is its plan.
    /// </summary>
    public class VALNOTRAUnit : VALNOTRAModelBase
    {
        /// <summary>
        /// The status of the unit.
        /// </summary>
        public UnitStatus Status { get; set; }
    }
}
