/*
 * Declares storage operations for projects: listing them all, adding one, deleting by its integer
 * id, and updating one, with boolean results for delete and update.
 */
using VALNOTRA.Report.Common.UIModel;
using System.Collections.Generic;

namespace VALNOTRA.Report.DAL.Interface
{
    /// <summary>
    /// 工单系统数据库操作
    /// </summary>
    public interface IProjectDal
    {
        /// <summary>
        /// 获取所有工单项目
        /// </summary>
        /// <returns></returns>
        List<DataProject> GetAllDataProjects();

        DataProject AddProject(DataProject project);

        bool DelProject(int projectId);

        bool UpldateProject(DataProject project);
    }
}
