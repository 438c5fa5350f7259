using System;
using System.Drawing;
using System.Windows.Forms;

namespace VALNOTRA.Report.UI.Control.ReportControl
{
    /// <summary>
    /// 报告封面：尚未生成报告时盖在搜索词报告页上，点击“生成报告”与工具栏上的按钮效果相同
    /// </summary>
    public class ReportCoverControl : DevExpress.XtraEditors.XtraUserControl
    {
        private System.Windows.Forms.Label labelTip;
        private DevExpress.XtraEditors.SimpleButton buttonLoadReport;

        /// <summary>
        /// 点击“生成报告”时触发
        /// </summary>
        public event Action LoadReportClicked;

        /// <summary>
        /// Nothing else is set up here; the host subscribes to LoadReportClicked and decides what
        /// loading a report means.
        /// </summary>
        public ReportCoverControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelTip = new System.Windows.Forms.Label();
            this.buttonLoadReport = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // labelTip
            // 
            this.labelTip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelTip.Location = new System.Drawing.Point(60, 90);
            this.labelTip.Name = "labelTip";
            this.labelTip.Size = new System.Drawing.Size(380, 40);
            this.labelTip.TabIndex = 0;
            this.labelTip.Text = "请选择日期范围，然后点击“生成报告”查看搜索词报告。";
            this.labelTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonLoadReport
            // 
            this.buttonLoadReport.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonLoadReport.Location = new System.Drawing.Point(200, 140);
            this.buttonLoadReport.Name = "buttonLoadReport";
            this.buttonLoadReport.Size = new System.Drawing.Size(100, 30);
            this.buttonLoadReport.TabIndex = 1;
            this.buttonLoadReport.Text = "生成报告";
            this.buttonLoadReport.Click += new System.EventHandler(this.buttonLoadReport_Click);
            // 
            // ReportCoverControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonLoadReport);
            this.Controls.Add(this.labelTip);
            this.Name = "ReportCoverControl";
            this.Size = new System.Drawing.Size(500, 300);
            this.ResumeLayout(false);
        }

        private void buttonLoadReport_Click(object sender, EventArgs e)
        {
            // With no subscriber the event is null, so this check keeps a click from throwing.
            if (LoadReportClicked != null)
            {
                LoadReportClicked();
            }
        }
    }
}
