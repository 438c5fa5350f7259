/*
 * Shows a live search-results page for one bid task's keyword in an embedded browser. The
 * constructor builds the window title from the task's region and the keyword. On load, the form
 * checks the account's cookie and closes if there is none. Otherwise it fetches the page HTML on a
 * background CustomThread, and a completion callback writes the HTML into the browser or reports
 * the error. Closing the form cancels a fetch that is still loading, and the callback ignores
 * cancelled runs and disposed forms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using VALNOTRA.Internal.Common.Cookie;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.CrawlerEngine.Service;

namespace VALNOTRA.Baidu.Medical.UI.Forms
{
    public class LivePositionForm : XtraForm
    {
        #region Field

        /// <summary>
        /// These are set once by the constructor and read by both the title building and the
        /// background request.
        /// </summary>
        AutoBidTask _task;
        AutoBidKeyword _keyword;
        VALNOTRAAccountData _account;

        #endregion

        public LivePositionForm(VALNOTRAAccountData account,AutoBidTask task, AutoBidKeyword keyword)
        {
            InitializeComponent();
            _account = account;
            _task = task;
            _keyword = keyword;
            // The region is looked up by parent and child id, and only its display name is used
            // here.
            var region = CommonCenter.GetVALNOTRARegionById(_task.RegionParentApiId, task.RegionChildAjaxId).Name;

            var title = string.Format("{0}", "搜索实况");
            var title2 = string.Format("  地域：{0}", region);
            // Example: with region X, replacement "A" and keyword "B", the title becomes 搜索实况
            // 地域：X，关键词："A"，原关键词："B". Without a replacement it becomes 搜索实况  地域：X，关键词："B".
            var title3 = string.IsNullOrEmpty(_keyword.ReplaceKeyword) ?
                                        string.Empty :
                                        string.Format("{0}关键词：\"{1}\"", string.IsNullOrEmpty(title2) ? "  " : "，", _keyword.ReplaceKeyword);
            var title4 = string.IsNullOrEmpty(_keyword.ReplaceKeyword) ?
                                     string.Format("，关键词：\"{0}\"", _keyword.Keyword.Name) :
                                     string.Format("，原关键词：\"{0}\"", _keyword.Keyword.Name);

            this.Text = title + title2 + title3 + title4;
        }

        #region Override
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loading = LoadingControler.GetInstance(panel1);
            loading.SetLoadingText("正在获取实况信息...");
            loading.ShowLoading();
            string result = string.Empty;
            // Links in the page can be followed only when the task's parent region equals the
            // current region. This is computed on the UI thread before the fetch starts.
            bool allowClick = _task.RegionParentApiId ==VALNOTRARegion.CurrentRegion.ApiId;
            // If this fails, the form closes before any thread starts, so thread stays null and
            // OnClosing skips the cancel.
            bool containsCookie = CookieManager.EnsureCookie(_account);
            if (!containsCookie)
            {             
                this.Close();
                return;
            }
            CookieManager.GetCookie(_account.ID);
            // The first delegate runs in the background and fills the captured result local, which
            // the second delegate then reads.
            thread = CustomThread.Start("load live position", () =>
            {
                // The replacement keyword is searched when present, otherwise the original name.
                // Mobile maps to Phone and every other device maps to Pc.
                var request = new BaiduCrawlerRequest
                                  {
                                      AreaCode = CommonCenter.GetVALNOTRARegionById(_task.RegionParentApiId, _task.RegionChildAjaxId).AjaxId,
                                      DeviceType = _task.BidDevice == BidDevice.Mobile ? DeviceType.Phone : DeviceType.Pc,
                                      Keyword = string.IsNullOrEmpty(_keyword.ReplaceKeyword) ? _keyword.Keyword.Name : _keyword.ReplaceKeyword,
                                      GroupDomainList = new System.Collections.Generic.List<string>(),
                                      SearchEngineType = SearchEngineType.BaiduMedical,
                                      Islive = true,
                                      AccountId = _account.ID
                                  };
                try
                {
                    result = CrawlerService.GetInstance().GetRealTimeHtml(request);
                }
                catch (CrawlException ex)
                {
                    // A crawl error is turned into text shown in the browser rather than a dialog.
                    // Other exception types reach the callback as args.Exception.
                    if (ex.ErrorCode == "20004")
                    {
                        result = "休息一下吧,您的访问过于频繁.";
                    }
                    else
                    {
                        result = ex.Message;
                    }
                }

            }, args =>
            {
                // A cancelled run does nothing, not even hide the loading overlay.
                if (!args.IsCancelled)
                {
                    // The callback can arrive after the form has been closed and disposed.
                    if (Disposing || IsDisposed)
                        return;
                    if (args.Exception == null)
                    {
                        // An empty result shows an error but leaves the form open, whereas the
                        // exception branch below also closes it.
                        if (string.IsNullOrEmpty(result))
                        {
                            MessageBox.Show(this, "访问实况异常", "查看实况失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            webBrowserLive.AllowNavigation = allowClick;
                            webBrowserLive.DocumentText = result;
                            webBrowserLive.ScriptErrorsSuppressed = true;
                        }
                    }
                    else
                    {
                        LogHandlerService.DefaultLogger.WriteLog(args.Exception);
                        MessageBox.Show(this, args.Exception.Message, "查看实况失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                    }
                    // Reached on every non-cancelled run whose form is still alive.
                    loading.HideLoading();
                }
            });
        }


        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Only a fetch still in the Loading state is cancelled.
            if (thread != null && thread.Status == CustomThreadStatus.Loading)
            {
                thread.Cancel();
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        CustomThread thread;
        LoadingControler loading;
        #endregion

        #region Designer

        private IContainer components;
        private Panel panel1;
        private WebBrowser webBrowserLive;

        /// <summary>
        /// The panel fills the form and hosts the browser. OnLoad passes this panel to
        /// LoadingControler, which uses it for the loading overlay.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.webBrowserLive = new WebBrowser();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.webBrowserLive);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(984, 712);
            this.panel1.TabIndex = 0;
            // 
            // webBrowserLive
            // 
            this.webBrowserLive.Dock = DockStyle.Fill;
            this.webBrowserLive.Location = new Point(0, 0);
            this.webBrowserLive.MinimumSize = new Size(20, 20);
            this.webBrowserLive.Name = "webBrowserLive";
            this.webBrowserLive.Size = new Size(984, 712);
            this.webBrowserLive.TabIndex = 1;
            // 
            // LivePositionForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(984, 712);
            this.Controls.Add(this.panel1);
            this.Name = "LivePositionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "百度实况";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
