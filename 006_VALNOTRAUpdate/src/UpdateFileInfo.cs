using System;

namespace VALNOTRA.Update {
    /// <summary>
    /// 升级清单（info）中的一个文件：{name, url, ver}
    /// </summary>
    public class UpdateFileInfo {
        /// <summary>
        /// 文件名（相对程序目录）
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 下载地址
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 文件版本号
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 是否为压缩包（下载后解压）
        /// </summary>
        public bool IsZipFile {
            get { return Name != null && Name.EndsWith(".zip", StringComparison.OrdinalIgnoreCase); }
        }
    }
}
