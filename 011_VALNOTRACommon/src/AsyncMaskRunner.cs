using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Runs an action off the UI thread while the UI waits behind a mask showing DisplayMessage; returns when the action ends
    /// and throws what the action threw.
    /// </summary>
    public class AsyncMaskRunner
    {
        private static readonly AsyncMaskRunner taskRunnerInstance = new AsyncMaskRunner();

        /// <summary>
        /// The runner shared by the whole program.
        /// </summary>
        public static AsyncMaskRunner TaskRunnerInstance
        {
            get { return taskRunnerInstance; }
        }

        /// <summary>
        /// The text shown on the mask while the next action runs.
        /// </summary>
        public string DisplayMessage { get; set; }

        public void RunAction(Action action)
        {
            Exception error = null;
            bool finished = false;
            ThreadStart body = () =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            };

            if (!Application.MessageLoop)
            {
                // Without Application.Run (forms driven by a test), a thread with open forms keeps handling its messages
                // while it waits, as the mask's modal loop does, so the action may call back into the UI.
                bool pump = Application.OpenForms.Count > 0;
                Thread worker = new Thread(body) { IsBackground = true };
                worker.Start();
                while (!worker.Join(20))
                {
                    if (pump)
                    {
                        Application.DoEvents();
                    }
                }
            }
            else
            {
                using (Form mask = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterParent,
                    ShowInTaskbar = false,
                    Size = new Size(240, 120),
                    BackColor = Color.White,
                })
                {
                    LoadingControl loading = new LoadingControl { Dock = DockStyle.Fill, Text = DisplayMessage, Active = true };
                    mask.Controls.Add(loading);
                    mask.FormClosing += (s, e) => e.Cancel = !finished;
                    mask.Shown += (s, e) =>
                    {
                        new Thread(() =>
                        {
                            body();
                            finished = true;
                            mask.BeginInvoke((Action)mask.Close);
                        }) { IsBackground = true }.Start();
                    };
                    mask.ShowDialog(Form.ActiveForm);
                }
            }

            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }
    }
}
