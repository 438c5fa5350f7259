using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using VALNOTRA.Common;

namespace VALNOTRA.Update {
    /// <summary>
    /// 升级程序的公共参数与文件操作
    /// </summary>
    public static class CommonHelper {
        static CommonHelper() {
            AppBaseFolder = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// 升级清单地址（命令行第一个参数）
        /// </summary>
        public static string UpdateUrl { get; set; }

        /// <summary>
        /// 主程序名，不含 .exe（命令行第二个参数）
        /// </summary>
        public static string MainExeName { get; set; }

        /// <summary>
        /// 程序目录
        /// </summary>
        public static string AppBaseFolder { get; set; }

        public static string UpdateInfoKey { get { return "info"; } }
        public static string UpdateInfoFileName { get { return "info"; } }
        public static string VersionKey { get { return "version"; } }
        public static string CommentKey { get { return "comment"; } }

        /// <summary>
        /// 下载临时文件夹（程序目录下）
        /// </summary>
        public static string UpdateFolder { get { return "UpdateTemp"; } }

        #region 旧格式（version.dat 与文件列表），仅旧的加载方法使用
        public static string VersionFile { get { return "version.dat"; } }
        public static string UpdateInfoFile { get { return "update.txt"; } }
        public static string PackageFile { get { return "package.dat"; } }

        /// <summary>
        /// 本地与服务器版本是否都已读取
        /// </summary>
        public static bool ValidateVersion() {
            return !string.IsNullOrEmpty(OldVersion) && !string.IsNullOrEmpty(NewVersion);
        }
        #endregion

        public static string OldVersion { get; set; }
        public static string NewVersion { get; set; }
        public static string LocalVersionJasonString { get; set; }
        public static string ServerVersionJasonString { get; set; }

        /// <summary>
        /// 执行操作，失败时重试，最多执行 retryCount 次；最后一次的异常抛出
        /// </summary>
        public static void RunRetryAction(Action action, int retryCount) {
            // i counts attempts from 1. With retryCount 3 the action runs up to 3 times with 1 s
            // waits between them. retryCount of 1 or less means a single attempt.
            for (int i = 1; ; i++) {
                try {
                    action();
                    return;
                } catch (Exception ex) {
                    if (i >= retryCount) {
                        // The last failure is rethrown with its original stack. Earlier ones are
                        // only logged.
                        throw;
                    }
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// 程序目录下的文件夹，不存在则创建
        /// </summary>
        public static string GetFolderPath(string folderName) {
            // Resolved against the program folder, not the current working directory.
            string path = Path.Combine(AppBaseFolder, folderName);
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// 把源文件夹中的所有文件与子文件夹复制（覆盖）到目标文件夹，excludeNames 中的名称除外
        /// </summary>
        public static void CopyAllInDirectory(string sourceFolder, string destFolder, string[] excludeNames) {
            // The destination tree is created first. This does nothing if it already exists.
            Directory.CreateDirectory(destFolder);
            foreach (string file in Directory.GetFiles(sourceFolder)) {
                string name = Path.GetFileName(file);
                // Names are compared exactly and case-sensitively, at every depth, for files and
                // folders alike.
                if (excludeNames == null || Array.IndexOf(excludeNames, name) < 0) {
                    // Existing files at the destination are overwritten.
                    File.Copy(file, Path.Combine(destFolder, name), true);
                }
            }
            foreach (string folder in Directory.GetDirectories(sourceFolder)) {
                string name = Path.GetFileName(folder);
                if (excludeNames == null || Array.IndexOf(excludeNames, name) < 0) {
                    CopyAllInDirectory(folder, Path.Combine(destFolder, name), excludeNames);
                }
            }
        }

        /// <summary>
        /// 删除文件夹中的所有内容；deleteSelf 为 true 时连文件夹一起删除
        /// </summary>
        public static void DeepDeleteFolder(string path, bool deleteSelf) {
            if (!Directory.Exists(path)) {
                return;
            }
            if (deleteSelf) {
                // Recursive delete removes the folder along with all its content.
                Directory.Delete(path, true);
                return;
            }
            // The folder itself is kept. Only its files and subfolders are removed.
            foreach (string file in Directory.GetFiles(path)) {
                File.Delete(file);
            }
            foreach (string folder in Directory.GetDirectories(path)) {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// 把压缩包解压（覆盖）到程序目录下的升级临时文件夹
        /// </summary>
        public static void UnZip(string zipFile, string appBaseFolder, string updateFolder) {
            string destFolder = Path.Combine(appBaseFolder, updateFolder);
            using (ZipArchive archive = ZipFile.OpenRead(zipFile)) {
                foreach (ZipArchiveEntry entry in archive.Entries) {
                    string path = Path.Combine(destFolder, entry.FullName);
                    // An empty Name marks a directory entry (a path ending in "/"). Only the
                    // folder is created.
                    if (string.IsNullOrEmpty(entry.Name)) {
                        Directory.CreateDirectory(path);
                        continue;
                    }
                    // The parent folder is created here because archives may omit directory
                    // entries.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // Existing files are overwritten, so repeated extraction gives the same
                    // result.
                    entry.ExtractToFile(path, true);
                }
            }
        }
    }
}
