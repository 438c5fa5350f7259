namespace VALNOTRA.Common
{
    /// <summary>
    /// The base of the VALNOTRA objects held in memory (accounts, plans, units...).
    /// </summary>
    public class VALNOTRAModelBase
    {
        /// <summary>
        /// The ID of the object.
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// The name of the object.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The ID of the parent object.
        /// </summary>
        public long ParentID { get; set; }
    }
}
