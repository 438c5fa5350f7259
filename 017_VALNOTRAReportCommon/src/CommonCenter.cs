using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VALNOTRA.Common;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.Common
{
    /// <summary>
    /// 报表程序的全局设置
    /// </summary>
    public static class CommonCenter
    {
        /// <summary>
        /// 360 接口请求头中的 appId（由主窗体启动时设置）
        /// </summary>
        public static string QihuiAppID { get; set; }

        /// <summary>
        /// 搜索引擎的显示名称
        /// </summary>
        public static Dictionary<SearchEngineType, string> DicSearchEngineTypes = new Dictionary<SearchEngineType, string>()
        {
            { SearchEngineType.Baidu, "百度" },
            { SearchEngineType.Qihu, "360" },
            { SearchEngineType.Sogou, "搜狗" },
        };

        /// <summary>
        /// 主窗体（主窗体构造时设置）
        /// </summary>
        public static Form AppMainForm { get; set; }

        /// <summary>
        /// 试用版。本程序不是试用版，始终为 false
        /// </summary>
        public static bool IsTrialMode
        {
            get { return false; }
        }

        /// <summary>
        /// 皮肤名称和显示名称，按顺序排列；保存的皮肤设置是这里的序号
        /// </summary>
        public static Dictionary<string, string> DicDevSkins = new Dictionary<string, string>()
        {
            { "DevExpress Style", "默认风格" },
            { "Office 2010 Blue", "Office 2010 蓝色" },
            { "Office 2010 Black", "Office 2010 黑色" },
            { "Office 2010 Silver", "Office 2010 银色" },
            { "Office 2007 Blue", "Office 2007 蓝色" },
            { "Office 2007 Black", "Office 2007 黑色" },
            { "Office 2007 Silver", "Office 2007 银色" },
            { "Seven", "Windows 7" },
            { "Caramel", "焦糖" },
            { "Lilian", "丁香" },
        };

        /// <summary>
        /// 360 接口的 API Key 和 Secret（程序配置文件 appSettings 的 QihuCode、QihuSecret）
        /// </summary>
        public static string QihuCode
        {
            // Null when the key is absent from appSettings.
            get { return ConfigurationManager.AppSettings["QihuCode"]; }
        }

        public static string QihuSecret
        {
            get { return ConfigurationManager.AppSettings["QihuSecret"]; }
        }

        /// <summary>
        /// 售后 QQ、问题反馈邮箱（程序配置文件 appSettings）
        /// </summary>
        public static string AfterSalesQQ
        {
            get { return ConfigurationManager.AppSettings["AfterSalesQQ"]; }
        }

        public static string FeedbackEmail
        {
            get { return ConfigurationManager.AppSettings["FeedbackEmail"]; }
        }

        public static string FeedbackTitle
        {
            get { return "爱玛威数据大师问题反馈"; }
        }

        /// <summary>
        /// 软件版本（主程序集版本，取前 fieldCount 段），状态栏显示用
        /// </summary>
        public static string GetVersionText(int fieldCount)
        {
            return string.Format("软件版本：{0}", AppVersion.ToString(fieldCount));
        }

        /// <summary>
        /// 授权记录中上报的客户端版本
        /// </summary>
        public static string GetVersion(VALNOTRAToolVersion toolVersion)
        {
            return AppVersion.ToString(4);
        }

        private static Version AppVersion
        {
            // GetEntryAssembly can be null when not started from a managed executable; this
            // library's version is used then.
            get { return (Assembly.GetEntryAssembly() ?? typeof(CommonCenter).Assembly).GetName().Version; }
        }

        /// <summary>
        /// 在控件的界面线程上执行；isAsync 为 true 时不等待执行完成
        /// </summary>
        public static void RunInvokeAction(Action action, Control control, bool isAsync)
        {
            // With a null control, or when already on the control's thread, the action runs
            // synchronously on the current thread.
            if (control != null && control.InvokeRequired)
            {
                if (isAsync)
                {
                    // Exceptions thrown by the action do not reach this caller.
                    control.BeginInvoke(action);
                }
                else
                {
                    // Blocks until the action finishes; its exception is rethrown here.
                    control.Invoke(action);
                }
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// 执行，失败时记录日志并在 1 秒后重试，最多执行 retryCount 次；最后一次的异常抛给调用者
        /// </summary>
        public static void RunRetryAction(Action action, int retryCount)
        {
            // i counts attempts from 1, so a retryCount of 0 or 1 means a single attempt; a
            // retryCount of 3 waits at most 2 seconds in total.
            for (int i = 1; ; i++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception ex)
                {
                    if (i >= retryCount)
                    {
                        // The last exception is not logged here; "throw" keeps its stack trace.
                        throw;
                    }
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// 向用户显示错误：message 在前，异常信息在下一行
        /// </summary>
        public static void HandleException(Exception ex, IWin32Window owner, string message)
        {
            // ex must not be null.
            MessageBox.Show(owner, message + Environment.NewLine + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 打开与该 QQ 号的会话（需要本机装有 QQ）
        /// </summary>
        public static void CallQQ(string qq)
        {
            try
            {
                // If no program handles the URI, Process.Start throws, and the error is only
                // logged, not shown.
                Process.Start(string.Format("tencent://message/?uin={0}&Site=&Menu=yes", qq));
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
        }
    }

    /// <summary>
    /// 工具版本（授权记录用）
    /// </summary>
    public enum VALNOTRAToolVersion
    {
        MyPlanV2
    }
}
