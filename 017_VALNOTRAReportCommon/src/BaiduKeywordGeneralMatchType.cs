/*
 * Numbers the three general keyword match types, starting at one.
 */
namespace VALNOTRA.Report.Common
{
    public enum BaiduKeywordGeneralMatchType
    {
        ExactMatch = 1,
        PhraseMatch = 2,
        AbroadMatch = 3
    }
}
