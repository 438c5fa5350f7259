/*
 * Four ad states, lowercase, with default values 0 through 3.
 */
namespace VALNOTRA.Report.API.Qihu
{
    public enum QihuAdStatusInfo
    {
        enable,

        pause,

        pending,

        reject
    }
}
