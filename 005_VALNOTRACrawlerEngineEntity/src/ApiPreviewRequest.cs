/*
 * Holds preview request data: a list of keywords, integer device, region and display codes, and
 * two domain lists.
 */
using System.Collections.Generic;

namespace VALNOTRA.CrawlerEngine.Entity
{
    public class ApiPreviewRequest
    {
        public List<string> KeyWords { get; set; }
        public int Device { get; set; }
        public int Region { get; set; }
        public int Display { get; set; }
        public List<string> DomainList { get; set; }
        public List<string> GroupDomainList { get; set; }
    }
}
