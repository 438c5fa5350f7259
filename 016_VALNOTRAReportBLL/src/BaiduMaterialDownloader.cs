/*
 * Requests a Baidu bulk export job for the given campaigns and waits for the job's files to be
 * built. It then downloads and unpacks five material files (account, campaign, ad group, creative
 * and keyword) into temporary CSV files and imports them with ExcelService. After that it deletes
 * the account's stored plans and saves the imported campaign, ad group, keyword and creative rows.
 * Each stage raises UpdateDownloadStatusEvent in a fixed order, from WaitingFiles to Succeed. A
 * handler must be attached before DownLoadFile is called, because the event is raised directly.
 */
using System;
using VALNOTRA.Report.API.Baidu;
using VALNOTRA.Report.DAL;
using System.Security.Cryptography;
using System.IO;
using VALNOTRA.Excel;
using VALNOTRA.Report.API;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.BLL
{
    internal class BaiduMaterialDownloader
    {

        /// <summary>
        /// Raised at each stage of DownLoadFile, and with Failured when any step throws.
        /// </summary>
        public event DownloaderStatusHandler UpdateDownloadStatusEvent;

        /// <summary>
        /// The isSyncAllAccount flag decides whether every stored plan of the account or only the
        /// plans in campaignIds is deleted before the new rows are saved; includeQuality,
        /// includeTemp and format are passed only to the bulk job request.
        /// </summary>
        public void DownLoadFile(BaiduApiAuthHeader apiAuthHeader, long accoutId, bool isSyncAllAccount, long[] campaignIds, bool includeQuality, bool includeTemp, int format)
        {
            try
            {
                BaiduApiBulkJobService objectService = new BaiduApiBulkJobService(apiAuthHeader);
                // The returned job id is the handle for both the wait and the file path lookup
                // below.
                var jobId = objectService.GetAllObjects(campaignIds, includeQuality, includeTemp, format);

                UpdateDownloadStatusEvent(this, Downloadtatus.WaitingFiles);
                // The file paths are requested only after this call returns, so the job's output
                // exists when the URLs are read.
                objectService.WaitFileBuild(jobId);


                var filePath = objectService.GetAllObjectsPath(jobId);
                var accountFileUrl = filePath.accountFilePath;
                var campaignFileUrl = filePath.campaignFilePath;
                var adgroupFileUrl = filePath.adgroupFilePath;
                var creativeFileUrl = filePath.creativeFilePath;
                var keywordFileUrl = filePath.keywordFilePath;


                // Each temporary name gets a fresh GUID, so separate runs and the five files never
                // share a path; DecompressObjectFiles writes the result beside it with ".csv"
                // appended and deletes the compressed file.
                UpdateDownloadStatusEvent(this, Downloadtatus.Downloading);
                //压缩的账户物料文件
                var accountFileTemp = Path.Combine(Path.GetTempPath(), "BaiduTuiguangMaterialAccount" + Guid.NewGuid().ToString());
                FileDownloader.ActualDownloadObjectFiles(accountFileUrl, accountFileTemp);
                //解压后的账户物料文件
                var accountFilepath = FileDownloader.DecompressObjectFiles(accountFileTemp);

                //压缩的计划物料文件
                var campaignFileTemp = Path.Combine(Path.GetTempPath(), "BaiduTuiguangMaterialPlan" + Guid.NewGuid().ToString());
                FileDownloader.ActualDownloadObjectFiles(campaignFileUrl, campaignFileTemp);
                //解压后的计划物料文件
                var campaignFilepath = FileDownloader.DecompressObjectFiles(campaignFileTemp);

                //压缩的单元物料文件
                var adgroupFileTemp = Path.Combine(Path.GetTempPath(), "BaiduTuiguangMaterialUnit" + Guid.NewGuid().ToString());
                FileDownloader.ActualDownloadObjectFiles(adgroupFileUrl, adgroupFileTemp);
                //解压后的单元物料文件
                var adgroupFilepath = FileDownloader.DecompressObjectFiles(adgroupFileTemp);

                //压缩的创意物料文件
                var creativeFileTemp = Path.Combine(Path.GetTempPath(), "BaiduTuiguangMaterialCreative" + Guid.NewGuid().ToString());
                FileDownloader.ActualDownloadObjectFiles(creativeFileUrl, creativeFileTemp);
                //解压后的创意物料文件
                var creativeFilepath = FileDownloader.DecompressObjectFiles(creativeFileTemp);

                //压缩的关键词物料文件
                var keywordFileTemp = Path.Combine(Path.GetTempPath(), "BaiduTuiguangMaterialKeyword" + Guid.NewGuid().ToString());
                FileDownloader.ActualDownloadObjectFiles(keywordFileUrl, keywordFileTemp);
                //解压后的关键词物料文件
                var keywordFilepath = FileDownloader.DecompressObjectFiles(keywordFileTemp);

                // Downloaded and Preformatted are raised one after the other, before any import
                // work starts.
                UpdateDownloadStatusEvent(this, Downloadtatus.Downloaded);
                UpdateDownloadStatusEvent(this, Downloadtatus.Preformatted);
                // The account file is imported like the others but is not passed to any save call
                // below.
                var accountData = ExcelService.Import(accountFilepath);
                var campaignData = ExcelService.Import(campaignFilepath);
                var AdGroupData = ExcelService.Import(adgroupFilepath);
                var keywordData = ExcelService.Import(keywordFilepath);
                var creativeData = ExcelService.Import(creativeFilepath);

                UpdateDownloadStatusEvent(this, Downloadtatus.InsertDB);

                // When isSyncAllAccount is set, null is passed in place of campaignIds as the plan
                // filter.
                if (isSyncAllAccount)
                {
                    DataAccessFactory.GetIMaterialDal().DelPlans(SearchEngineType.Baidu, accoutId, null);
                }
                else
                {
                    DataAccessFactory.GetIMaterialDal().DelPlans(SearchEngineType.Baidu, accoutId, campaignIds);
                }
                // The rows are saved with LocalStatus.Normal in the order plan, unit, keyword,
                // creative, after the old plans have been deleted.
                DataAccessFactory.GetISyncMaterialDal().SavePlanMaterial(SearchEngineType.Baidu, accoutId, campaignData, LocalStatus.Normal);
                DataAccessFactory.GetISyncMaterialDal().SaveUnitMaterial(SearchEngineType.Baidu, accoutId, AdGroupData, LocalStatus.Normal);
                DataAccessFactory.GetISyncMaterialDal().SaveKeywordMaterial(SearchEngineType.Baidu, accoutId, keywordData, LocalStatus.Normal);
                DataAccessFactory.GetISyncMaterialDal().SaveCreativeMaterial(SearchEngineType.Baidu, accoutId, creativeData, LocalStatus.Normal);

                // The unpacked CSV files are deleted only on this success path; if an earlier step
                // throws, they stay in the temp folder.
                File.Delete(accountFilepath);
                File.Delete(campaignFilepath);
                File.Delete(adgroupFilepath);
                File.Delete(keywordFilepath);
                File.Delete(creativeFilepath);

                UpdateDownloadStatusEvent(this, Downloadtatus.Succeed);
            }
            catch (Exception)
            {
                // The bare throw rethrows the original exception with its stack trace after the
                // failure status has been reported.
                UpdateDownloadStatusEvent(this, Downloadtatus.Failured);
                throw;
            }


        }



    }
}
