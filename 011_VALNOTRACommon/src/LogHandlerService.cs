/*
 * Keeps a static registry of named file loggers, looked up by name, with an "update" logger
 * created by the static constructor and exposed as DefaultLogger. Each write builds a monthly file
 * path in a log folder under the application base directory. It then deletes the same logger's
 * file for the previous month, creates the current file if needed and appends one timestamped
 * line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace VALNOTRA.Common
{
    public static class LogHandlerService
    {
        private static Dictionary<string, LogHandler> dicLogHandlers = new Dictionary<string, LogHandler>();
        public static readonly LogHandler DefaultLogger;

        static LogHandlerService()
        {
            DefaultLogger = new LogHandler("update");
            dicLogHandlers.Add("update", DefaultLogger);
        }

        /// <summary>
        /// A name that is already registered is ignored, so the first instance is kept; GetLogger
        /// returns null for any name never registered.
        /// </summary>
        public static void RegisterLogger(string name)
        {
            if (!dicLogHandlers.ContainsKey(name))
            {
                dicLogHandlers.Add(name, new LogHandler(name));
            }
        }

        public static LogHandler GetLogger(string name)
        {
            if (dicLogHandlers.ContainsKey(name))
            {
                return dicLogHandlers[name];
            }

            return null;
        }
    }

    public class LogHandler
    {
        private string logName = null;
        private bool LogEnable = true;
        private string LogName;

        public LogHandler(string logName)
        {
            this.logName = logName;
        }

        public void WriteLog(string message)
        {
            if (!LogEnable) return;
            // Every exception in these steps is caught and discarded, so a failed write loses the
            // message without telling the caller.
            try
            {
                string olddate = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log\\{0}" + DateTime.Now.AddMonths(-1).ToString("yyyyMM") + ".log"); //删除上个月的日志文件。
                olddate = string.Format(olddate, logName);
                // logName fills {0} and the yyyyMM stamp follows it with no separator, giving
                // log\<name><yyyyMM>.log.
                LogName = string.Format(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log\\{0}" + DateTime.Now.ToString("yyyyMM") + ".log"), logName);
                string Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log");
                if (!Directory.Exists(Dir))
                {
                    Directory.CreateDirectory(Dir);
                }

                if (File.Exists(olddate))
                {
                    File.Delete(olddate);
                }
                if (!File.Exists(LogName))
                {
                    FileStream fss = File.Create(LogName);
                    fss.Close();
                    fss.Dispose();
                }

                // Append mode adds one line per call, of the form [current time]message.
                using (StreamWriter writer = new StreamWriter(LogName, true, Encoding.GetEncoding("GB2312")))
                {
                    writer.WriteLine(string.Format("[{0}]{1}", DateTime.Now, message));
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes the message and the stack trace as two separate timestamped lines; a null
        /// exception writes nothing.
        /// </summary>
        public void WriteLog(Exception ex)
        {
            if (ex != null)
            {
                WriteLog(ex.Message);
                WriteLog(ex.StackTrace);
            }
        }
    }
}
