/*
 * Passes calls for data projects and search keyword reports straight to the data access layer.
 * Each method gets its DAL from DataAccessFactory on every call and returns the result unchanged.
 */
using System;
using System.Collections.Generic;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.BLL.InterfaceImple
{
    public class ReportBLL
    {
        public static readonly ReportBLL Default = new ReportBLL();

        public List<DataProject> GetAllProjects()
        {
            return DataAccessFactory.GetProjectDal().GetAllDataProjects();
        }

        public int AddProject(DataProject project)
        {
            // Returns the Id of the project object that the DAL hands back from AddProject.
            return DataAccessFactory.GetProjectDal().AddProject(project).Id;
        }

        public void UpdateProject(DataProject project)
        {
            DataAccessFactory.GetProjectDal().UpldateProject(project);
        }

        public void DeleteProject(DataProject project)
        {
            // Only project.Id is used; the other fields are ignored.
            DataAccessFactory.GetProjectDal().DelProject(project.Id);
        }

        /// <summary>
        /// Returns the dates of stored download records for this account and search engine.
        /// </summary>
        public List<DateTime> GetExistReportDates(long accountId, SearchEngineType searchEngineType)
        {
            return DataAccessFactory.GetSearchKeywordDal().GetDowloadRecord(searchEngineType, accountId);
        }

        public List<ACTrackData> GetSearchKeywordData(long accountId, SearchEngineType searchEngineType, long[] planIds, DateTime startDate, DateTime endDate)
        {
            return DataAccessFactory.GetSearchKeywordDal().GetSearchKeyword(searchEngineType, accountId, planIds, startDate, endDate);
        }
    }
}
