/*
 * Writes timestamped error entries to a daily log file in the local application data folder,
 * through one shared Logger that Instance creates on first use. The constructor creates the log
 * directory if needed and opens a TextWriterTraceListener on a file named after the date at
 * construction time. That instance keeps writing to the same file until ClearInstance makes the
 * next Instance call build a new one. The two Exception overloads turn the exception into message
 * text and pass it to the three-argument WriteLog, which formats the entry, writes it and flushes.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace VALNOTRA.Medical.Material
{
    internal class Logger
    {
        /// <summary>
        /// Guards only the first creation of the instance inside Instance.
        /// </summary>
        private static object lockObj = new object();
        private readonly string _logDirectory;
        private readonly string _logFile;
        /// <summary>
        /// Static and replaced by every new Logger, so all writes go to the listener of the most
        /// recently built instance.
        /// </summary>
        static TextWriterTraceListener _logListeners;  
        private static Logger _instance;

        internal Logger()
        {
            _logDirectory = string.Format("{0}/OnlineRequestLog/" , GetBackupPath());
            _logFile = string.Format("{0}/ErrorLog_{1:yyyyMMdd}.log", _logDirectory, DateTime.Now);
            if (!Directory.Exists(_logDirectory))
            {
                Directory.CreateDirectory(_logDirectory);
            }
            _logListeners = new TextWriterTraceListener(_logFile);
        }

        public static Logger Instance
        {
            get
            {
                // Double-checked: the outer test skips the lock once an instance exists, and the
                // inner test stops a thread that waited on the lock from building a second Logger.
                if (_instance == null)
                {
                    lock (lockObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new Logger();
                        }
                    }
                }
                return _instance;
            }
        }

        public static void ClearInstance()
        {
            // The next Instance call then builds a new Logger and listener, which picks a file
            // named for the current date.
            _instance = null;
        }

        public void WriteLog(Exception ex)
        {
            WriteLog("VALNOTRA.Medical.Materialr", "Message:\r\n" + ex.Message + "StackTrace:\r\n" + ex.StackTrace, EventLogEntryType.Error);
        }

        public void WriteLog(string title, Exception ex)
        {
            WriteLog(title, "Message:\r\n" + ex.Message + "StackTrace:\r\n" + ex.StackTrace, EventLogEntryType.Error);
        }

        public void WriteLog(string title, string message, EventLogEntryType logtype)
        {
            try
            {
                StringBuilder msg = new StringBuilder();
                msg.AppendLine(string.Format("DateTime:{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
                msg.AppendLine(string.Format("ErrorType:{0}", logtype));
                msg.AppendLine(string.Format("Message:{0}", message));
                _logListeners.WriteLine(msg.ToString());
                // Flushing after each entry puts it in the file at once instead of when the
                // listener's buffer fills.
                _logListeners.Flush();
            }
            catch (Exception ex)
            {
                // Failures while logging go to the trace output instead of being passed to the
                // caller.
                System.Diagnostics.Trace.WriteLine(ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// 获取备份文件的存放目录。
        /// </summary>        
        private string GetBackupPath()
        {
            string backupPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYRINEX Autobid Medical\\backup");
            if (!System.IO.Directory.Exists(backupPath))
            {
                System.IO.Directory.CreateDirectory(backupPath);
            }
            return backupPath;
        }
    }
}
