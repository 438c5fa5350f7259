/*
 * Stores each project in SQLite as a name row in tblProjects plus one tblProjectMapping row per
 * account and plan pair, and rebuilds DataProject objects from those rows. Adding a project
 * inserts the name, reads back the new row id and then writes the mappings. Updating renames the
 * project and deletes its old mappings in one transaction, then inserts the new mapping set in a
 * second one. Reading joins mappings to names and groups the rows by project and then by account,
 * and every method rethrows any exception unchanged.
 */
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.DAL.Interface;
using VALNOTRA.Report.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Report.DAL.InterfaceImple
{
    public class ProjectDal : IProjectDal
    {
        public DataProject AddProject(DataProject project)
        {
            try
            {
                // Single quotes are doubled so the name stays one SQL literal, and a null name is
                // stored as empty text. The trailing select returns the rowid of this insert,
                // which becomes project.Id before the mappings are written.
                string sqlPro = @"insert into tblProjects (Name) values('" + (project.Name ?? string.Empty).Replace("'", "''") + "');select last_insert_rowid();";
                project.Id = int.Parse(SqlLiteHelper.ExecuteScalar(sqlPro).ToString());
                AddProjectPlanData(project.PlanIdData, project.Id);
                return project;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool DelProject(int projectId)
        {
            try
            {
                string sqlProDel = @"delete from tblProjects where Id=" + projectId + " ;";
                SqlLiteHelper.ExecuteNonQuery(sqlProDel);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool UpldateProject(DataProject project)
        {
            try
            {
                string sqlPro = @"update tblProjects set Name='" + (project.Name ?? string.Empty).Replace("'", "''") + "' where Id=" + project.Id + ";";
                string sqlPm = @"delete from tblProjectMapping where ProjectId=" + project.Id + "; ";
                // The rename and the mapping delete commit together. The replacement mappings are
                // then written by AddProjectPlanData in a separate transaction.
                SqlLiteHelper.ExecuteSqlTran(new List<SqlPara> { new SqlPara { Sql = sqlPro, Parameters = null }, new SqlPara { Sql = sqlPm, Parameters = null } });
                AddProjectPlanData(project.PlanIdData, project.Id);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one insert per plan id across all groups, each tagged with its group's account id
        /// and search engine type cast to int, and runs them in one ExecuteSqlTran call. Example:
        /// groups {account 7, plans [1,2]} and {account 9, plans [3]} give three rows. A null
        /// dataList throws as soon as the foreach starts.
        /// </summary>
        public bool AddProjectPlanData(List<PlanIdData> dataList, int projectId)
        {
            try
            {
                var listSql = new List<SqlPara>();
                foreach (var pgroup in dataList)
                {
                    foreach (var planid in pgroup.PlanIds)
                    {
                        var para = new SqlPara();
                        para.Sql = "insert into tblProjectMapping (ProjectId,AccountId ,PlanId ,SearchEngineType  ) values(" + projectId + "," + pgroup.AccountId + "," + planid + "," + ((int)pgroup.SearchType) + ");";
                        para.Parameters = null;
                        listSql.Add(para);
                    }
                }
                SqlLiteHelper.ExecuteSqlTran(listSql);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<DataProject> GetAllDataProjects()
        {
            try
            {
                // The query starts from the mapping table, so a project with no mapping rows
                // returns no row and is absent from the result. If no project row matches, the
                // left join leaves Name as DBNull, which ToString turns into an empty name.
                string sql = @"select tblProjects.Name, tblProjectmapping.*  from tblProjectmapping left join tblProjects on tblProjectmapping.ProjectId= tblProjects.Id ;";
                var projectList = new List<DataProject>();
                var projectAccountPlanList = new List<ProjectAccountPlan>();
                using (var reader = SqlLiteHelper.ExecuteReader(sql))
                {
                while (reader.Read())
                {
                    int projectId = int.Parse(reader["ProjectId"].ToString());
                    string projectName = reader["Name"].ToString();
                    projectAccountPlanList.Add(new ProjectAccountPlan
                    {
                        AccountId = long.Parse(reader["AccountId"].ToString()),
                        Name = projectName,
                        PlandId = long.Parse(reader["PlanId"].ToString()),
                        ProjectId = projectId,
                        SearchEngineType = int.Parse(reader["SearchEngineType"].ToString())
                    });

                    // The project list keeps one entry per id, created from the first row seen for
                    // it. All of the rows are still kept in projectAccountPlanList for the
                    // grouping below.
                    if (projectList.Any(p => p.Id == projectId) == false)
                    {
                        projectList.Add(new DataProject { Id = projectId, Name = projectName });
                    }
                }
                }
                foreach (var projectData in projectList)
                {
                    // Collects the distinct account ids for this project, so each account becomes
                    // one PlanIdData.
                    var accountIdArray = projectAccountPlanList.Where(p => p.ProjectId == projectData.Id).Select(p => p.AccountId).ToArray().Distinct();
                    var planIdDataList = new List<PlanIdData>();
                    foreach (var accountId in accountIdArray)
                    {
                        var planIdData = new PlanIdData();
                        planIdData.AccountId = accountId;
                        planIdData.PlanIds = projectAccountPlanList.Where(p => p.AccountId == accountId && p.ProjectId == projectData.Id).Select(p => p.PlandId).ToArray();
                        // The search type comes from the first mapping row for this account and
                        // project. If rows for the same account carry different types, only the
                        // first one is kept.
                        planIdData.SearchType = (Model.SearchEngineType)projectAccountPlanList.Where(p => p.AccountId == accountId && p.ProjectId == projectData.Id).Select(p => p.SearchEngineType).First();
                        planIdDataList.Add(planIdData);
                    }
                    projectData.PlanIdData = planIdDataList;
                }
                return projectList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Holds one joined mapping row, flattened, so GetAllDataProjects can group rows by project and
    /// account after the reader is closed.
    /// </summary>
    public class ProjectAccountPlan
    {
        public int ProjectId { get; set; }
        public long AccountId { get; set; }
        public string Name { get; set; }
        public int SearchEngineType { get; set; }
        public long PlandId { get; set; }
    }
}
