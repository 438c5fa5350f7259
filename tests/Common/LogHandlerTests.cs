using System;
using System.IO;
using System.Text;
using VALNOTRA.Common;
using Xunit;

namespace Backend.Tests.Common
{
    public class LogHandlerTests
    {
        [Fact]
        public void WritesMessagesAndExceptionsToTheMonthlyFile()
        {
            // One file per month in the log folder under the base directory, named "update"
            // followed by the year and month.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "update" + DateTime.Now.ToString("yyyyMM") + ".log");
            Exception error;
            try { throw new InvalidOperationException("账户授权验证失败"); } catch (Exception ex) { error = ex; }

            LogHandlerService.DefaultLogger.WriteLog("开始升级");
            LogHandlerService.DefaultLogger.WriteLog(error);

            // The log is written in GB2312, and reading it with another encoding would garble the
            // Chinese text.
            string text = File.ReadAllText(file, Encoding.GetEncoding("GB2312"));
            Assert.Contains("开始升级", text);
            Assert.Contains("账户授权验证失败", text);
            // The exception entry includes the stack trace, which names the method that threw.
            Assert.Contains(nameof(WritesMessagesAndExceptionsToTheMonthlyFile), text);
            Assert.Null(LogHandlerService.GetLogger("unknown"));
        }
    }
}
