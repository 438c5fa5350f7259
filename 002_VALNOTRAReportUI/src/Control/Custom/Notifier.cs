/*
 * Shows self-closing alert popups over a form through one lazily created AlertControl shared by
 * all calls. Show wraps caption, text and icon in an AlertInfo and displays it on the owner's UI
 * thread, skipping disposed owners.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraBars.Alerter;

namespace VALNOTRA.Report.UI.Control.Custom
{
    /// <summary>
    /// 右下角通知提示工具类
    /// </summary>
    public static class Notifier
    {
        #region 通知提示系列
        private static AlertControl notifyCtrl = null;

        /// <summary>
        /// Built on first read and then reused, so these settings apply to every alert.
        /// </summary>
        private static AlertControl NotifyCtrl
        {
            get
            {
                if (notifyCtrl == null)
                {
                    notifyCtrl = new AlertControl();
                    notifyCtrl.ShowPinButton = false;
                    // Alerts close after 3000 ms, and at most three show at once.
                    notifyCtrl.AutoFormDelay = 3000;
                    notifyCtrl.FormMaxCount = 3;
                    notifyCtrl.AllowHotTrack = false;
                    notifyCtrl.AutoHeight = true;
                }

                return notifyCtrl;
            }
        }

        private static Action<Form, AlertInfo> er = (f, info) =>
        {
            // Rechecked because the form may be disposed before the marshalled call runs.
            if (f != null && !f.Disposing && !f.IsDisposed)
            {
                NotifyCtrl.Show(f, info);
            }
        };

        /// <summary>
        /// 右下角通知提示
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="caption">标题</param>
        /// <param name="text">提示文本</param>
        /// <param name="icon">图标, 可使用null值</param>
        public static void Show(Form owner, string caption, string text, Image icon)
        {
            string info = string.Empty;

            AlertInfo ai = new AlertInfo(caption, text, icon);

            if (owner != null && !owner.Disposing && !owner.IsDisposed)
            {
                // Invoke is synchronous, so a worker-thread caller waits until the alert is shown.
                if (owner.InvokeRequired)
                {
                    owner.Invoke(er,
                        new object[] { owner, ai });
                }
                else
                {
                    er(owner, ai); 
                }
            }
        }
        #endregion
    }
}
