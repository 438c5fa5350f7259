using System.Collections.Generic;
using VALNOTRA.Ajax.Supplier.AjaxModel;
using VALNOTRA.Medical.Material.Entity;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 保存从健康推广下载的物料
    /// </summary>
    public interface ISyncMaterialDal
    {
        /// <summary>
        /// 删除计划及其单元、关键词
        /// </summary>
        void DelPlan(long accountId, long planId);

        void SavePlan(long accountId, List<PlanEntity> plans);

        /// <summary>
        /// The units are stored under the given planId.
        /// </summary>
        void SaveUnit(long accountId, long planId, List<UnitProperty> units);

        void SaveKeywords(long accountId, List<KeywordProperty> keywords);

        /// <summary>
        /// Takes only the account, so it cannot delete a single folder.
        /// </summary>
        void DelMonitorFolder(long accountId);

        void SaveMonitorFolder(long accountId, List<MonitorFolderEntity> folders);

        void SaveHospitalInfo(long accountId, HospitalInfoProperty hospitalInfo);
    }
}
