using System;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.DAL.Interface
{
    /// <summary>
    /// Saves material pulled down from the platform into local storage, for an account and for each
    /// level below it.
    /// </summary>
    public interface ISyncMaterialDal
    {
        /// <summary>
        /// 保存账户
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        bool SaveAccount(VALNOTRAAccountBase account);
        /// <summary>
        /// 保存计划
        /// </summary>
        /// <param name="account"></param>
        /// <param name="data"></param>
        /// <param name="localStatus">备份状态(父级所有修改为0，子级（计划级为1，单元级为2，关键词创意为3）为更改)，筛选备份为4</param>
        /// <returns></returns>
        bool SavePlanMaterial(SearchEngineType searchEngineType, long accountId, Object data, LocalStatus localStatus = LocalStatus.NotModified);

        /// <summary>
        /// 保存单元
        /// </summary>
        /// <param name="account"></param>
        /// <param name="data"></param>
        /// /// <param name="localStatus">备份状态(父级所有修改为0，子级（计划级为1，单元级为2，关键词创意为3）为更改)，筛选备份为4</param>
        /// <returns></returns>
        bool SaveUnitMaterial(SearchEngineType searchEngineType, long accountId, Object data, LocalStatus localStatus = LocalStatus.NotModified);
        /// <summary>
        /// 保存关键词
        /// </summary>
        /// <param name="account"></param>
        /// <param name="data"></param>
        /// <param name="localStatus">备份状态(父级所有修改为0，子级（计划级为1，单元级为2，关键词创意为3）为更改)，筛选备份为4</param>
        /// <returns></returns>
        bool SaveKeywordMaterial(SearchEngineType searchEngineType, long accountId, Object data, LocalStatus localStatus = LocalStatus.NotModified);
        /// <summary>
        /// 保存创意
        /// </summary>
        /// <param name="account"></param>
        /// <param name="data"></param>
        /// <param name="localStatus">备份状态(父级所有修改为0，子级（计划级为1，单元级为2，关键词创意为3）为更改)，筛选备份为4</param>
        /// <returns></returns>
        bool SaveCreativeMaterial(SearchEngineType searchEngineType, long accountId, Object data, LocalStatus localStatus = LocalStatus.NotModified);
    }
}
