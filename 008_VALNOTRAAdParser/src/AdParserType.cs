/*
 * Numbers the kinds of ad parser, with explicit values from 1, so no member equals 0.
 */
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;

namespace VALNOTRA.AdParser
{
    public enum AdParserType
    {
        BaiduAllAd = 1,
        BaiduAutoBidAd = 2,
        BaiduMobileAd = 3,
        SougouAutoBidAd = 4,
        BaiduPcMedical = 5,
        BaiduMobileMedical = 6,
    }
}
