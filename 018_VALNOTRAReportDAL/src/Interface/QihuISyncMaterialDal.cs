using VALNOTRA.Report.Model;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;
using System.Collections.Generic;

namespace VALNOTRA.Report.DAL.Interface
{
    /// <summary>
    /// 账户登陆/账户添加数据访问
    /// </summary>
    public interface QihuISyncMaterialDal
    {
        /// <summary>
        /// 删除计划（外层递归删除基层信息）
        /// </summary>
        /// <param name="plandId"></param>
        void DelPlan(long accountId, long plandId);
        /// <summary>
        /// Clears every plan of the account; per DelPlan's note, the child rows below each plan go
        /// as well.
        /// </summary>
        void DelAllPlan(long accountId);
        /// <summary>
        /// 清空监控文件夹
        /// </summary>
        /// <param name="accountId"></param>
        void DelMonitorFolder(long accountId);
        /// <summary>
        /// 保存计划信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="list"></param>
        /// <param name="localStatus"></param>
        void SaveQihu360Plan(long accountId, IEnumerable<QihuPlan> list, LocalStatus localStatus = LocalStatus.NotModified);
        /// <summary>
        /// 保存单元信息
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="list"></param>
        /// <param name="localStatus"></param>
        void SaveQihu360Unit(long accountId, IEnumerable<QihuUnit> list, LocalStatus localStatus = LocalStatus.NotModified);

        /// <summary>
        /// The status given here is applied to every saved keyword.
        /// </summary>
        void SaveQihu360Keywords(long accountId, IEnumerable<QihuKeyword> list, LocalStatus localStatus = LocalStatus.NotModified);

        /// <summary>
        /// Takes a List, while the other Save methods take IEnumerable.
        /// </summary>
        void SaveQihu360Creative(long accountId, List<QihuAd> QihuCreative, LocalStatus localStatus = LocalStatus.NotModified);
        /// <summary>
        /// 保存360报表性能表
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="list"></param>
        void SvaeQihu360Perf(long accountId, IEnumerable<VALNOTRAWordPerformanceData> list);
    }
}
