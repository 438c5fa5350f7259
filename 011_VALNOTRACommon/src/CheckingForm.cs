using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace VALNOTRA.Common
{
    /// <summary>
    /// 启动检查窗口：先比较升级服务器上清单的版本和本地 info 文件的版本，有新版本时设置 IsNeedUpdate 并关闭；
    /// 否则逐个执行启动步骤（显示各自的说明），某一步失败时提示错误并退出程序。
    /// 两个程序（002、001）共用；标题是启动程序的产品名，本地版本文件 info 在程序目录。
    /// </summary>
    public class CheckingForm : Form
    {
        private readonly Uri updateUri;
        private readonly Dictionary<string, Action> steps;
        private Label labelCaption;
        private ProgressBar progressBar;

        /// <summary>
        /// 有新版本，需要运行升级程序
        /// </summary>
        public bool IsNeedUpdate { get; private set; }

        public CheckingForm(Uri updateUri, Dictionary<string, Action> steps)
        {
            this.updateUri = updateUri;
            this.steps = steps ?? new Dictionary<string, Action>();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelCaption = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.Location = new Point(20, 24);
            this.labelCaption.Size = new Size(360, 24);
            this.labelCaption.Text = "正在检查更新...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(20, 60);
            this.progressBar.Size = new Size(360, 18);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // CheckingForm
            // 
            this.ClientSize = new Size(400, 100);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.progressBar);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            AssemblyProductAttribute product = Assembly.GetEntryAssembly() == null ? null : (AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyProductAttribute));
            this.Text = product == null ? string.Empty : product.Product;
            this.ResumeLayout(false);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs on a background thread so the network check and the steps don't block the
            // form's UI thread; as a background thread it doesn't keep the process alive on its
            // own.
            Thread thread = new Thread(Check) { IsBackground = true };
            thread.Start();
        }

        private void Check()
        {
            if (HasNewVersion())
            {
                IsNeedUpdate = true;
                // Check runs on the worker thread, so Close is marshalled to the UI thread.
                BeginInvoke(new Action(Close));
                return;
            }
            foreach (var step in steps)
            {
                // Invoke waits, so the caption is updated before the step starts; the step itself
                // runs on the worker thread, not the UI thread.
                Invoke(new Action(() => labelCaption.Text = step.Key));
                try
                {
                    step.Value();
                }
                catch (Exception ex)
                {
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    // Shows the message and ends the process on the UI thread; the message box is
                    // owned by this form.
                    Invoke(new Action(() =>
                    {
                        MessageBox.Show(this, ex.Message, "启动失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(0);
                    }));
                    return;
                }
            }
            BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// 服务器清单的版本高于本地 info 文件的版本（没有本地文件时为 0.0.0.0）。
        /// 没有升级地址、或读不到服务器清单时不升级，只记录日志。
        /// </summary>
        private bool HasNewVersion()
        {
            if (updateUri == null)
            {
                return false;
            }
            try
            {
                string localVersion = "0.0.0.0";
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "info");
                if (File.Exists(path))
                {
                    string local = File.ReadAllText(path, Encoding.GetEncoding("GB2312"));
                    if (!string.IsNullOrEmpty(local))
                    {
                        // The info file must be a JSON object with a "version" key; otherwise the
                        // exception is caught below and no update is reported.
                        localVersion = JObject.Parse(local)["version"].ToString();
                    }
                }

                string server = null;
                // Up to 3 attempts, 1 second apart; if all fail, the last exception reaches the
                // catch below.
                RunRetryAction(() =>
                {
                    using (WebClient webClient = new WebClient())
                    using (StreamReader reader = new StreamReader(webClient.OpenRead(updateUri), Encoding.GetEncoding("GB2312")))
                    {
                        server = reader.ReadToEnd();
                    }
                }, 3);
                string serverVersion = JObject.Parse(server)["version"].ToString();
                return new Version(serverVersion) > new Version(localVersion);
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 执行，失败时记录日志并在 1 秒后重试，最多执行 retryCount 次；最后一次的异常抛给调用者
        /// </summary>
        private static void RunRetryAction(Action action, int retryCount)
        {
            // i counts attempts from 1, so a retryCount of 0 or 1 gives a single attempt. Failed
            // attempts before the last are logged here; the last is rethrown unlogged.
            for (int i = 1; ; i++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception ex)
                {
                    if (i >= retryCount)
                    {
                        throw;
                    }
                    LogHandlerService.DefaultLogger.WriteLog(ex);
                    Thread.Sleep(1000);
                }
            }
        }
    }
}
