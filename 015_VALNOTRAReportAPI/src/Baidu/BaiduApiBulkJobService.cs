using System;
using System.Linq;
using System.Threading;
using BulkJobApiService = VALNOTRA.Report.API.BaiduApiBulkJobService;

namespace VALNOTRA.Report.API.Baidu
{
    /// <summary>
    /// 批量下载账户物料：申请文件、等待生成、取五个物料文件地址。服务返回失败时抛出异常，消息取第一个失败。
    /// </summary>
    public class BaiduApiBulkJobService
    {
        private readonly BulkJobApiService.AuthHeader _authHeader;

        private readonly BulkJobApiService.BulkJobServiceClient _bulkJobService;

        /// <summary>
        /// Each instance owns one client built from endpoint configuration. The credentials are
        /// copied into the proxy's own AuthHeader type.
        /// </summary>
        public BaiduApiBulkJobService(BaiduApiAuthHeader apiAuthHeader)
        {
            _authHeader = new BulkJobApiService.AuthHeader { username = apiAuthHeader.UserName, password = apiAuthHeader.Password, token = apiAuthHeader.Token };
            _bulkJobService = new BulkJobApiService.BulkJobServiceClient();
        }

        /// <summary>
        /// 申请下载计划（为空时为整个账户）的全部物料，返回文件ID
        /// </summary>
        public string GetAllObjects(long[] campaignIds, bool includeQuality, bool includeTemp, int format)
        {
            string fileId;
            // Pass the returned fileId to WaitFileBuild and then to GetAllObjectsPath.
            ThrowOnFailure(_bulkJobService.getAllObjects(_authHeader, campaignIds, includeQuality, includeTemp, format, out fileId));
            return fileId;
        }

        /// <summary>
        /// 等待文件生成（isGenerated：1 等待中，2 处理中，3 已生成，其他为失败）
        /// </summary>
        public void WaitFileBuild(string fileId)
        {
            int isGenerated;
            // Polls once a second with no time limit. It returns only on state 3 and throws on any
            // other state or on a service failure.
            while (true)
            {
                ThrowOnFailure(_bulkJobService.getFileState(_authHeader, fileId, out isGenerated));
                if (isGenerated == 3)
                {
                    return;
                }
                if (isGenerated != 1 && isGenerated != 2)
                {
                    throw new Exception("物料文件生成失败");
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 获取账户、计划、单元、关键词、创意五个物料文件的地址
        /// </summary>
        public BulkJobApiService.getFilePathResponse GetAllObjectsPath(string fileId)
        {
            // The cast reaches the message-level operation, which returns the whole response with
            // all five paths instead of separate out values.
            var filePath = ((BulkJobApiService.BulkJobService)_bulkJobService).getFilePath(new BulkJobApiService.getFilePathRequest { AuthHeader = _authHeader, fileId = fileId });
            ThrowOnFailure(filePath.ResHeader);
            return filePath;
        }

        private static void ThrowOnFailure(BulkJobApiService.ResHeader resHeader)
        {
            // Only the first failure's message is thrown. Its code, its position and any later
            // failures are dropped.
            if (resHeader.failures != null && resHeader.failures.Any())
            {
                throw new Exception(resHeader.failures[0].message);
            }
        }
    }
}
