/*
 * Downloads the Qihu 360 bulk material export as a CSV file in the temp folder. A single shared
 * instance first asks QihuApiService to start an export for the given campaign ids. It then polls
 * the file state once a second until the export leaves the pending or processing states. Finally
 * it streams the file URL to disk, decompressing gzip or deflate responses and retrying a limited
 * number of times when the connection is closed. Creative id lookups are passed straight through
 * to the same QihuApiService.
 */
namespace VALNOTRA.Report.API.Qihu
{

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.IO;
    using System.IO.Compression;
    using System.Net;
    using VALNOTRA.Report.Model;
    using System.Threading;

    /// <summary>
    /// 360文件下载器
    /// </summary>
    public class Qihu360FileDownloader
    {
        /// <summary>
        /// Created eagerly. The private constructor leaves Instance as the only way to get a
        /// downloader.
        /// </summary>
        private static readonly Qihu360FileDownloader DefalutInstance = new Qihu360FileDownloader();

        /// <summary>
        /// 单例实例
        /// </summary>
        public static Qihu360FileDownloader Instance
        {
            get
            {
                return DefalutInstance;
            }
        }

        /// <summary>
        /// One QihuApiService, shared by every call made through Instance.
        /// </summary>
        private QihuApiService apiService = new QihuApiService();

        private Qihu360FileDownloader()
        {

        }

        /// <summary>
        /// 创意下载
        /// </summary>
        public List<QihuAd> GetCreativeIdListByGroupId(List<long> unitList, string accessToken, string apikey)
        {
            // A direct pass-through to the shared QihuApiService.
            return apiService.GetCreativeIdListByGroupId(unitList, accessToken, apikey);
        }

        /// <summary>
        /// 批量下载并返回CSV
        /// </summary>
        public string DownLoadFile(long[] campaignIds, string accessToken, string apikey)
        {
            //调用批量下载接口获取下载结果的id
            var fileId = apiService.GetAllObjects(campaignIds, accessToken, apikey);
            // These are filled in by WaitFileBuild. Only filePath is used afterwards.
            string filePath = string.Empty;
            string fileMd5 = string.Empty;
            //先检查有效性然后等待生成
            WaitFileBuild(fileId, accessToken, apikey, out filePath, out fileMd5);
            //下载获取到的文件csv
            var destFile = Path.Combine(Path.GetTempPath(), "QihuMaterial" + Guid.NewGuid().ToString() + ".csv");
            // The Guid makes each destination name unique. If WaitFileBuild left filePath empty,
            // DownloadFile writes nothing and the returned path names a file that was never
            // created.
            DownloadFile(filePath, destFile);

            return destFile;
        }

        /// <summary>
        /// 等待下载文件生成
        /// </summary>
        private void WaitFileBuild(string fileId, string accessToken, string apiKey, out string filePath, out string fileMd5)
        {
            string isGenerated = string.Empty;
            filePath = string.Empty;
            fileMd5 = string.Empty;

            // Starting at Pending guarantees at least one state request before the loop can end.
            QihuFileDownloadStatus status = QihuFileDownloadStatus.Pending;
            // The loop continues while the parsed state is Pending or Process and ends on any
            // other member. Enum.Parse matches names case-insensitively and throws if isGenerated
            // is null or names no member.
            while (status == QihuFileDownloadStatus.Pending || status == QihuFileDownloadStatus.Process)
            {
                //获取文件状态
                apiService.GetFileState(fileId, accessToken, apiKey, out isGenerated, out filePath, out fileMd5);
                //状态值转换
                status = (QihuFileDownloadStatus)Enum.Parse(typeof(QihuFileDownloadStatus), isGenerated, true);
                // A failed export ends the wait with an exception instead of polling forever on
                // that file id.
                if (status == QihuFileDownloadStatus.Fail)
                {
                    throw new Exception("文件生成失效", new Exception("文件生成失效"));
                }
                // The sleep also runs after the final check. A file that is ready on the third
                // check returns after about three seconds of sleeping.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fileWebUrl">文件url地址</param>
        /// <param name="fullFilePath">文件要保存的全路径</param>
        private void DownloadFile(string fileWebUrl, string fullFilePath)
        {
            //文件为空的情况
            if (string.IsNullOrEmpty(fileWebUrl) || string.IsNullOrEmpty(fullFilePath))
            {
                // With no URL or no target path, the method returns without creating a file or
                // raising an error.
                return;
            }
            // Allows three attempts in total. Failures on attempts one and two are retried only
            // when they carry the connection-closed message; the third failure is always rethrown.
            int retryCount = 0;
            int retryMaxCounts = 3;

            while (true)
            {
                try
                {
                    retryCount++;
                    bool readRow = false;
                    //下载文件	
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(fileWebUrl);
                    // 600000 ms gives each request a ten-minute timeout.
                    req.Timeout = 600000;
                    req.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                    using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                    {
                        using (Stream responseStream = res.GetResponseStream())
                        {
                            Stream stream = responseStream;
                            // The decompressor is chosen from the response's Content-Encoding. Any
                            // other encoding is read as raw bytes.
                            if (res.ContentEncoding.ToLower().Contains("gzip"))
                            {
                                stream = new GZipStream(stream, CompressionMode.Decompress);
                            }
                            else if (res.ContentEncoding.ToLower().Contains("deflate"))
                            {
                                stream = new DeflateStream(stream, CompressionMode.Decompress);
                            }
                            //读取文件,每次取50Kb
                            using (BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.UTF8))
                            {
                                // FileMode.Create truncates any existing file, so a retry
                                // overwrites the partial output of an earlier attempt.
                                using (BinaryWriter bw = new BinaryWriter(new FileStream(fullFilePath, System.IO.FileMode.Create)))
                                {
                                     byte[] buffer;
                                     // Reads 51200-byte chunks and stops at the first shorter
                                     // read. For a 120000-byte body that means reads of 51200,
                                     // 51200 and 17600 bytes.
                                     do
                                     {
                                         buffer = reader.ReadBytes(1024 * 50);
                                         if (buffer != null && buffer.Length > 0)
                                         {
                                             readRow = true;
                                         }
                                        bw.Write(buffer);
                                     } while (buffer.Length == (1024 * 50));
                                    bw.Close();
                                }
                                reader.Close();
                            }
                            stream.Close();
                        }
                        res.Close();
                    }
                    // An empty body is treated as a failure. Its message lacks the
                    // connection-closed text, so it is rethrown without a retry.
                    if (!readRow)
                    {
                        throw new Exception("下载文件失败");
                    }
                }
                catch (IOException ex)
                {
                    // Only IO errors whose message contains the connection-closed text are
                    // retried, and only before the third attempt.
                    if (retryCount < retryMaxCounts && ex.Message.Contains("连接已关闭"))
                    {
                        continue;
                    }
                    else
                    {
                        throw ex;
                    }
                }
                catch (Exception ex)
                {
                    // Other exceptions follow the same message-based retry rule as IOException.
                    if (retryCount < retryMaxCounts && ex.Message.Contains("连接已关闭"))
                    {
                        continue;
                    }
                    else
                    {
                        throw ex;
                    }
                }
                // Reached only after a download with at least one byte, which ends the retry loop.
                break;
            }
        }
    }
}
