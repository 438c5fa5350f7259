using System.Windows.Forms;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.UI.Control
{
    /// <summary>
    /// 报告模块对应的上下文接口（该接口定义了绑定了报告模块必须实现的接口）
    /// </summary>
    public interface ISEMReportContext
    {
        /// <summary>
        /// 报告窗体
        /// </summary>
        System.Windows.Forms.Control ReportControl { get; }
        /// <summary>
        /// 报告模块类型
        /// </summary>
        ReportType ContextType { get; }
        /// <summary>
        /// 标题
        /// </summary>
        string Title { get; }
        /// <summary>
        /// 当前的查询条件
        /// </summary>
        ReportLoadCondition CurrentCondition { get; }
        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="newCondition"></param>
        void RefreshData(ReportLoadCondition newCondition);
        /// <summary>
        /// 保存布局
        /// </summary>
        void SaveLayout();
    }

    /// <summary>
    /// Each context reports one of these through ContextType.
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// The numbers are set explicitly, so reordering or inserting members does not change the
        /// value of existing report kinds.
        /// </summary>
        ACSearchWordReport = 0,
        ACConvertionReport = 1,
        ShangWuTongReport = 2,
        LeYuReport = 3
    }
}
