/*
 * Holds one record of missing report data for an account: the account and search engine, the day
 * with no data, and its sync state, which SyncStateText turns into a Chinese status label for
 * display.
 */
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.UI.Control.Common
{
    /// <summary>
    /// 缺失数据信息
    /// </summary>
    public class LostDataInfo
    {
        /// <summary>
        /// 帐户Id
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// 搜索引擎类型
        /// </summary>
        public SearchEngineType SearchType { get; set; }

        /// <summary>
        /// 帐户名称
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 缺失日期
        /// </summary>
        public System.DateTime LostDate { get; set; }

        /// <summary>
        /// 同步状态
        /// </summary>
        public SyncState SyncState { get; set; }

        /// <summary>
        /// 同步状态文本
        /// </summary>
        public string SyncStateText
        {
            get
            {
                // The label is worked out on each read, so changing SyncState updates the shown
                // text without any other step.
                switch (SyncState)
                {
                    case SyncState.NoSync:
                        return "数据缺失";
                    case SyncState.Syncing:
                        return "正在下载...";
                    case SyncState.Success:
                        return "下载成功";
                    case SyncState.Failed:
                        return "下载失败";
                    // Any SyncState value other than the four handled here yields an empty label
                    // instead of an error.
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
