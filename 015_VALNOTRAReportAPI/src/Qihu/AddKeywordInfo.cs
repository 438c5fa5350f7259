/*
 * Holds the result of an add-keyword call: the created keyword IDs, any failures, and the IDs of
 * keywords that failed.
 */
namespace VALNOTRA.Report.API.Qihu
{
    public class AddKeywordInfo
    {
        /// <summary>
        /// 具体值以实际返回值为准
        /// </summary>
        public long[] keywordIdList { get; set; }

        public ApiFailure[] failures { get; set; }

        /// <summary>
        /// 该字段含义仅为示意，具体以API的实际返回的值为准
        /// </summary>
        public long[] failKeywordIds { get; set; }
    }
}
