namespace VALNOTRA.Internal.Common.VALNOTRAModelExtension
{
    /// <summary>
    /// Groups keyword IDs under an Id and a Name.
    /// </summary>
    public class VALNOTRAMonitorFolder
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long[] KeywordIds { get; set; }
    }
}
