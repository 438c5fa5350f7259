/*
 * Lists four sync states: not started, in progress, succeeded, failed.
 */
namespace VALNOTRA.Report.UI.Control.Common
{
    public enum SyncState
    {
        NoSync,
        Syncing,
        Success,
        Failed
    }
}
