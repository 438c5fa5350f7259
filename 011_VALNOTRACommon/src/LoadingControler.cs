using System.Collections.Generic;
using System.Windows.Forms;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Shows a LoadingControl over a control while its data loads; one controler per control.
    /// </summary>
    public class LoadingControler
    {
        private static readonly Dictionary<Control, LoadingControler> instances = new Dictionary<Control, LoadingControler>();
        private readonly LoadingControl loading;

        private LoadingControler(Control owner)
        {
            loading = new LoadingControl { Dock = DockStyle.Fill, Visible = false };
            owner.Controls.Add(loading);
        }

        /// <summary>
        /// Gets the controler of the control, creating it on first use.
        /// </summary>
        public static LoadingControler GetInstance(Control owner)
        {
            lock (instances)
            {
                LoadingControler controler;
                if (!instances.TryGetValue(owner, out controler))
                {
                    controler = new LoadingControler(owner);
                    instances.Add(owner, controler);
                    owner.Disposed += (s, e) => { lock (instances) { instances.Remove(owner); } };
                }
                return controler;
            }
        }

        /// <summary>
        /// Sets the text shown under the spinner.
        /// </summary>
        public void SetLoadingText(string text)
        {
            loading.Text = text;
        }

        /// <summary>
        /// Shows the spinner over the control.
        /// </summary>
        public void ShowLoading()
        {
            loading.Visible = true;
            loading.BringToFront();
            loading.Active = true;
        }

        /// <summary>
        /// Hides the spinner.
        /// </summary>
        public void HideLoading()
        {
            loading.Active = false;
            loading.Visible = false;
        }
    }
}
