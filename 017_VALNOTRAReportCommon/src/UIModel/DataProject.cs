/*
 * Describes a report project whose kind is derived from PlanIdData rather than stored. For a
 * single-account project, its owning account and engine are derived the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Model;


namespace VALNOTRA.Report.Common.UIModel
{
    /// <summary>
    /// 项目
    /// </summary>
    public class DataProject
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 多账户(计算)
        ///单账户(计算)
        /// </summary>
        public ProjectType Type
        {
            get
            {
                // A null or empty plan list gives the project no kind, so reading Type throws;
                // exactly one entry makes a single-account project, and two or more make a
                // multi-account one.
                if (PlanIdData == null || PlanIdData.Count == 0)
                {
                    throw new ArgumentNullException("项目至少与一个账户的计划对应");
                }
                return PlanIdData.Count == 1 ? ProjectType.SingleAccount : ProjectType.MultiAccount;
            }
        }

        /// <summary>
        /// 单账户项目(计算)
        /// </summary>
        public long AccountId
        {
            get
            {
                if (Type == ProjectType.SingleAccount)
                {
                    // Type has already ensured exactly one entry here, so FirstOrDefault finds it;
                    // a multi-account project has no single account and throws instead.
                    return PlanIdData.FirstOrDefault().AccountId;
                }
                throw new ArgumentException("多账户项目无法获取账户id");
            }
        }

        /// <summary>
        /// 单账户项目(计算)
        /// </summary>
        public SearchEngineType SearchType
        {
            get
            {
                if (Type == ProjectType.SingleAccount)
                {
                    // Follows the same single-entry rule as AccountId but reads the entry's engine
                    // type.
                    return PlanIdData.FirstOrDefault().SearchType;
                }
                throw new ArgumentException("多账户项目无法获取搜索引擎属性");
            }
        }

        /// <summary>
        /// 账户类型和计划组id的键值对
        /// </summary>
        public List<PlanIdData> PlanIdData { get; set; }

    }
}
