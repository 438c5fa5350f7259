/*
 * Shows DevExpress alert popups through one shared AlertControl that is created on first use. Show
 * wraps the caption, text and icon in an AlertInfo and runs the display on the owner form's UI
 * thread, calling Invoke when the caller is on another thread. Nothing is shown when the owner is
 * null, disposing or already disposed. The control allows no pinning, closes alerts after a 10000
 * ms delay, shows up to two alert forms at once and sizes their height to fit the content.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars.Alerter;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    public static class Notifier
    {
        static AlertControl notifyCtrl;
        static AlertControl NotifyCtrl
        {
            get
            {
                if (notifyCtrl == null)
                {
                    // Built once and then reused by every call, so these settings apply to all
                    // alerts.
                    notifyCtrl = new AlertControl();
                    notifyCtrl.ShowPinButton = false;
                    notifyCtrl.AutoFormDelay = 10000;
                    notifyCtrl.FormMaxCount = 2;
                    notifyCtrl.AllowHotTrack = false;
                    notifyCtrl.AutoHeight = true;
                }
                return notifyCtrl;
            }
        }

        public static void Show(Form owner, string caption, string text, System.Drawing.Image icon)
        {
            var info = new AlertInfo(caption, text, icon);

            Action<Form, AlertInfo> invoker = (Form f, AlertInfo i) =>
                                              {
                                                  // Checked again inside the delegate because the form
                                                  // can be disposed before a marshalled Invoke
                                                  // actually runs.
                                                  if (f != null && !f.Disposing && !f.IsDisposed)
                                                      NotifyCtrl.Show(f, i);
                                              };

            if (owner != null && !owner.Disposing && !owner.IsDisposed)
            {
                if (owner.InvokeRequired)
                {
                    owner.Invoke(invoker, owner, info);
                }
                else
                {
                    invoker(owner, info);
                }
            }
        }
    }
}
