/*
 * Four file download states, with default values 0 through 3.
 */
namespace VALNOTRA.Report.API.Qihu
{
    public enum QihuFileDownloadStatus
    {
        Pending,
        Process,
        Success,
        Fail
    }
}
