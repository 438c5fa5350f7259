/*
 * Holds the result of an add-creative call: the new creative IDs plus any failures.
 */
namespace VALNOTRA.Report.API.Qihu
{
    public class AddCreativeInfo
    {
        public long[] creativeIdList { get; set; }

        public ApiFailure[] failures { get; set; }
    }
}
