using System;
using VALNOTRA.Report.Model.VALNOTRAQihuModel;

namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// 推广计划类
    /// </summary>
    public class QihuPlan : VALNOTRAPlanBase
    {
        /// <summary>
        /// A public field rather than a property, so it is not seen by code that looks only at
        /// properties.
        /// </summary>
        public int PriceRatio;

        /// <summary>
        /// Search Engine Type
        /// </summary>
        public override SearchEngineType SeachEngineType { get { return SearchEngineType.Qihu; } }

        /// <summary>
        /// Qihu plan detail code: Plan(2)*10 + Qihu(2) = 22.
        /// </summary>
        public override VALNOTRAModelDetailType VALNOTRAModelDetailType
        {
            get { return VALNOTRAModelDetailType.QihuPlan; }
        }

        /// <summary>
        /// 计划状态
        /// </summary>
        public QihuPlanStatus Status { get; set; }

        /// <summary>
        /// 预算
        /// </summary>
        public double Budget { get; set; }

        /// <summary>
        /// IP排除
        /// </summary>
        public int[] RegionTarget { get; set; }

        /// <summary>
        /// 推广的时间段
        /// </summary>
        public QihuSchedule[] Schedule { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
    }
}
