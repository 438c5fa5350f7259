/*
 * Downloads a file over HTTP to a local path, and unpacks a gzip file into a sibling file with
 * ".csv" appended. BaiduMaterialDownloader calls them in that order for each bulk material file;
 * the second method deletes the compressed input.
 */
using System;
using System.Net;
using System.IO;
using System.IO.Compression;

namespace VALNOTRA.Report.BLL
{
    public static class FileDownloader
    {
        /// <summary>
        /// Copies the response body into fullFilePath, creating or overwriting that file, and
        /// throws if the body held no bytes at all.
        /// </summary>
        public static void ActualDownloadObjectFiles(string fileUrl, string fullFilePath)
        {

            HttpWebRequest httpWebRequest = null;
            bool downfilesucceed = false;
            try
            {
                httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(fileUrl);
                // The timeout is given in milliseconds, so 999999 is about 16.7 minutes for the
                // request.
                httpWebRequest.Timeout = 999999;
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    using (Stream stream = httpWebResponse.GetResponseStream())
                    {
                        using (BinaryReader binaryReader = new BinaryReader(stream))
                        {
                            using (BinaryWriter binaryWriter = new BinaryWriter(new FileStream(fullFilePath, FileMode.Create)))
                            {
                                byte[] bytes;
                                do
                                {
                                    // ReadBytes returns fewer than 51200 bytes only at the end of
                                    // the stream, so a short chunk ends the loop. For a
                                    // 120000-byte body, the reads are 51200, 51200 and 17600; for
                                    // exactly 102400 bytes, a final empty read writes nothing and
                                    // stops the loop.
                                    bytes = binaryReader.ReadBytes(51200);
                                    if (bytes != null && bytes.Length > 0)
                                    {
                                        downfilesucceed = true;
                                    }
                                    binaryWriter.Write(bytes);

                                }
                                while (bytes.Length == 51200);

                            }
                        }
                    }
                }
                // The flag is set only by a non-empty chunk, so an empty response body raises this
                // exception after an empty file has been created.
                if (!downfilesucceed)
                {
                    throw new Exception("下载物料文件失败");
                }
            }
            catch (IOException ioex)
            {
                throw ioex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns filepath + ".csv". The compressed file at filepath is deleted whether or not
        /// decompression succeeds.
        /// </summary>
        public static string DecompressObjectFiles(string filepath)
        {
            int bufferSize = 100;

            string newFilepath = filepath + ".csv";
            try
            {
                using (FileStream compFileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Only the first 100 bytes of this buffer are used for each read.
                    byte[] compBuffer = new byte[compFileStream.Length + bufferSize];

                    using (FileStream fileStream = new FileStream(newFilepath, FileMode.OpenOrCreate, FileAccess.Write))
                    {
                        // The leaveOpen argument is true, so disposing the GZipStream leaves
                        // compFileStream to be closed by its own using block.
                        using (GZipStream zipStream = new GZipStream(compFileStream, CompressionMode.Decompress, true))
                        {
                            int rSize = 0;
                            do
                            {
                                // A read of 0 marks the end of the decompressed data; writing
                                // rSize bytes copies only what this read returned.
                                rSize = zipStream.Read(compBuffer, 0, bufferSize);
                                fileStream.Write(compBuffer, 0, rSize);
                            }
                            while (rSize > 0);
                        }
                    }
                }
            }
            finally
            {
                File.Delete(filepath);
            }
            return newFilepath;
        }


    }
}
