using System;
using System.Threading;
using System.Windows.Forms;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Runs a named action off the UI thread. When isAsync is false the caller waits behind the
    /// program's mask (AsyncMaskRunner) showing text until the action ends; otherwise it returns at once.
    /// </summary>
    public static class AsyncRunner
    {
        public static void Run(Form owner, string name, string text, Action action, bool isAsync)
        {
            if (isAsync)
            {
                new Thread(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        LogHandlerService.DefaultLogger.WriteLog(ex);
                    }
                }) { Name = name, IsBackground = true }.Start();
                return;
            }
            AsyncMaskRunner.TaskRunnerInstance.DisplayMessage = text;
            AsyncMaskRunner.TaskRunnerInstance.RunAction(action);
        }
    }
}
