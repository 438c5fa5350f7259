using System.Text.RegularExpressions;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// Patterns applied within one advert block. Any of them may be left null, and each parser sets
    /// only the ones it uses.
    /// </summary>
    internal class AdAttributeParseRule
    {
        public Regex Title { get; set; }
        public Regex Description { get; set; }
        public Regex DestinationUrl { get; set; }
        public Regex DisplayUrl { get; set; }
        public Regex IsDeepLink { get; set; }
    }
}
