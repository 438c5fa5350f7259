using System;

namespace VALNOTRA.Report.Common.ConfigModel
{
    /// <summary>
    /// internal.ini 中报表程序读取的设置；Key 为文件中的键名
    /// </summary>
    [Serializable]
    public class InternalConfig
    {
        /// <summary>
        /// 非空时代替默认的升级地址
        /// </summary>
        public string RedirectUpdateUrl { get; set; }
        public static string RedirectUpdateUrlKey { get { return "RedirectUpdateUrlKey"; } }
    }
}
