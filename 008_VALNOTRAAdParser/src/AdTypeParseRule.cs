using System.Text.RegularExpressions;

namespace VALNOTRA.AdParser
{
    /// <summary>
    /// One kind of advert: a label, the pattern that cuts each advert block from the page, and the
    /// patterns applied inside each block.
    /// </summary>
    internal class AdTypeParseRule
    {
        public string AdType { get; set; }
        public Regex ParseRule { get; set; }
        public AdAttributeParseRule AdAttributeParseRule { get; set; }
    }
}
