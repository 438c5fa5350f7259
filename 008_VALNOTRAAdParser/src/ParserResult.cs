using System.Collections.Generic;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Output of one parse: the searched keyword, the engine, and the adverts found.
    /// </summary>
    public class ParserResult
    {
        public string Keyword { get; set; }
        public SearchEngineType SearchEngineType { get; set; }
        /// <summary>
        /// Starts as an empty list, so a page with no adverts gives a list of zero items rather
        /// than null.
        /// </summary>
        public List<AdInformation> AdList = new List<AdInformation>();
    }
}
