using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.Linq;
using VALNOTRA.Internal.Common.TaskModel;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public partial class AutoBidControl : XtraUserControl
    {
        public bool OnAppClosing(bool isForce = false)
        {
            if (!IsAutoBidPageLoaded)
            {
                return true;
            }
            var tasks = GetTasksFromTaskTree(null);
            var runingTasks = tasks.Where(t => t.TaskStatus == TaskStatus.Runing);
            if (runingTasks.Any())
            {
                if (!isForce)
                {
                    DialogResult dialogResult = XtraMessageBox.Show(this, "有正在执行竞价的任务，确定关闭软件吗？", "询问", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (dialogResult != DialogResult.OK)
                    {
                        return false;
                    }
                }
                CancelAutoBid(runingTasks);
            }

            SaveLayout();
            return true;
        }

        #region - Dispose -

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
