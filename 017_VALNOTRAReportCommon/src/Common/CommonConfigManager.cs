using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using VALNOTRA.Common;
using VALNOTRA.Report.Common.ConfigModel;

namespace VALNOTRA.Report.Common.Common
{
    /// <summary>
    /// 程序目录下 internal.ini 中的内部设置（012 同名类的精简版，只含报表程序读取的项）
    /// </summary>
    public static class CommonConfigManager
    {
        private static readonly string internalConfigFile = "internal.ini";
        private static InternalConfig _internalConfig;
        public static InternalConfig InternalConfig
        {
            get
            {
                // 只在第一次读取时加载文件
                lock (typeof(InternalConfig))
                {
                    if (_internalConfig == null)
                    {
                        // A missing or unreadable file still yields a non-null config, so the file
                        // is never read again.
                        LoadInternalConfig();
                    }
                    return _internalConfig;
                }
            }
        }

        private static void LoadInternalConfig()
        {
            _internalConfig = new InternalConfig();
            // The default is an empty string, so RedirectUpdateUrl is never null.
            _internalConfig.RedirectUpdateUrl = string.Empty;
            // The path is relative to the program directory, not the working directory.
            string internalConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, internalConfigFile);
            Dictionary<string, string> dic = LoadInternalConfigFromFile(internalConfigFilePath);
            if (dic.ContainsKey(InternalConfig.RedirectUpdateUrlKey))
            {
                _internalConfig.RedirectUpdateUrl = dic[InternalConfig.RedirectUpdateUrlKey];
            }
        }

        /// <summary>
        /// 按 GB2312 读取 key=value 行；文件不存在或读取失败时返回空字典
        /// </summary>
        private static Dictionary<string, string> LoadInternalConfigFromFile(string file)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file, Encoding.GetEncoding("GB2312")))
                    {
                        // Lines with more than one '=' are skipped, so "a=b=c" is dropped and a
                        // value cannot contain '='.
                        string[] parts = line.Split('=');
                        if (parts.Length == 2)
                        {
                            string key = parts[0].Trim();
                            string value = parts[1].Trim();
                            // Empty keys or values are ignored, and the first occurrence of a key
                            // wins.
                            if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value) && !dic.ContainsKey(key))
                            {
                                dic.Add(key, value);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged; entries read before the error are still returned.
                LogHandlerService.DefaultLogger.WriteLog(e);
            }
            return dic;
        }
    }
}
