using System;
using System.Windows.Forms;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Runs a named action behind the same waiting mask as AsyncMaskRunner (showing text, over the active window) and
    /// returns when it ends.
    /// </summary>
    public static class AsyncRunner
    {
        /// <param name="name">Names the run in the log when it fails.</param>
        /// <param name="isThrowException">True passes an error of the action on to the caller; false only logs it.</param>
        public static void Run(Form owner, string name, string text, Action action, bool isThrowException)
        {
            AsyncMaskRunner runner = new AsyncMaskRunner { DisplayMessage = text };
            try
            {
                runner.RunAction(action);
            }
            catch (Exception ex)
            {
                if (isThrowException)
                {
                    throw;
                }
                LogHandlerService.DefaultLogger.WriteLog(name + "：" + ex);
            }
        }
    }
}
