using System;
using System.Linq;
using System.Threading;
using ReportApiService = VALNOTRA.Report.API.BaiduApiReportService;

namespace VALNOTRA.Report.API.Baidu
{
    /// <summary>
    /// 专业报告：申请报告ID、等待生成、取报告文件地址。服务返回失败时抛出异常，消息取第一个失败。
    /// </summary>
    public class BaiduApiReportService
    {
        private readonly ReportApiService.AuthHeader _authHeader;

        private readonly ReportApiService.ReportServiceClient _reportService;

        public BaiduApiReportService(BaiduApiAuthHeader apiAuthHeader)
        {
            _authHeader = new ReportApiService.AuthHeader { username = apiAuthHeader.UserName, password = apiAuthHeader.Password, token = apiAuthHeader.Token };
            // One client per instance, taken from endpoint configuration. The credentials are
            // copied into the report proxy's AuthHeader.
            _reportService = new ReportApiService.ReportServiceClient();
        }

        /// <summary>
        /// 获取专业报告ID
        /// </summary>
        public string GetProfessionalReportIdRequest(ReportApiService.ReportRequestType reportRequestType)
        {
            string reportId;
            // Pass the returned id to WaitFileBuild before asking for GetReportFileUrl.
            ThrowOnFailure(_reportService.getProfessionalReportId(_authHeader, reportRequestType, out reportId));
            return reportId;
        }

        /// <summary>
        /// 等待报告生成（isGenerated：1 等待中，2 处理中，3 已生成，其他为失败）
        /// </summary>
        public void WaitFileBuild(string reportId)
        {
            int isGenerated;
            // Checks once a second with no time limit. Only state 3 ends the wait; an unknown
            // state or a service failure throws.
            while (true)
            {
                ThrowOnFailure(_reportService.getReportState(_authHeader, reportId, out isGenerated));
                if (isGenerated == 3)
                {
                    return;
                }
                if (isGenerated != 1 && isGenerated != 2)
                {
                    throw new Exception("报告生成失败");
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 获取报告文件地址
        /// </summary>
        public string GetReportFileUrl(string reportId)
        {
            string reportFilePath;
            // Call this only after WaitFileBuild has returned, once the report is generated.
            ThrowOnFailure(_reportService.getReportFileUrl(_authHeader, reportId, out reportFilePath));
            return reportFilePath;
        }

        private static void ThrowOnFailure(ReportApiService.ResHeader resHeader)
        {
            // The thrown exception carries only the first failure's message, without its code or
            // position.
            if (resHeader.failures != null && resHeader.failures.Any())
            {
                throw new Exception(resHeader.failures[0].message);
            }
        }
    }
}
