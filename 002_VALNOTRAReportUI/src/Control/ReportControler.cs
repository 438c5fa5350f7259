/*
 * Wraps each report context in its own tab page, docks the report control to fill it and keeps the
 * context in the page Tag. SelectedTabPage, set by the manager, decides which context
 * SelectedReportControl returns. RefreshData reloads only that report, and only when its last
 * condition no longer matches.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraTab;
using VALNOTRA.Report.UI.Control;

namespace VALNOTRA.Report.UI.Control
{
    public class ReportControler
    {
        #region Private Fields
        /// <summary>
        /// Copy of the contexts passed in, in the same order as TabPages.
        /// </summary>
        List<ISEMReportContext> _reportControls = new List<ISEMReportContext>();
        #endregion

        #region Public Constructors

        public ReportControler(IEnumerable<ISEMReportContext> reportControls)
        {
            // Created even when reportControls is null, leaving an empty page list.
            this.TabPages = new List<XtraTabPage>();

            if (reportControls != null)
            {
                _reportControls.AddRange(reportControls);

                foreach (var ctrl in this._reportControls)
                {
                    XtraTabPage page = new XtraTabPage();
                    ctrl.ReportControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    page.Controls.Add(ctrl.ReportControl);
                    page.Text = ctrl.Title;
                    // SelectedReportControl reads the context back from here.
                    page.Tag = ctrl;
                    page.Appearance.Header.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    this.TabPages.Add(page);
                }
            }
        }
        #endregion

        #region Public Properties

        public List<XtraTabPage> TabPages { get; private set; }

        public XtraTabPage SelectedTabPage { get; set; }

        public ISEMReportContext SelectedReportControl
        {
            get
            {
                // Requires SelectedTabPage to be set; a page whose Tag holds no context yields
                // null.
                return SelectedTabPage.Tag as ISEMReportContext;
            }
        }
        #endregion

        #region Public Methods

        public void RefreshData(ReportLoadCondition newCondition)
        {
            // Reloads when forced, when the report has never loaded, or when the node differs from
            // its last condition, as judged by ReportLoadCondition.Equals, or is another node object
            // (a refreshed node: a project renamed in place still equals the last condition by name).
            if (newCondition.IsForceRefresh || this.SelectedReportControl.CurrentCondition == null ||
                    !this.SelectedReportControl.CurrentCondition.Equals(newCondition) ||
                    this.SelectedReportControl.CurrentCondition.CurrentNode != newCondition.CurrentNode)
            {
                // Reports on other tabs are not touched here; they refresh when their tab is
                // selected.
                this.SelectedReportControl.RefreshData(newCondition);
            }
        }

        public void ResetLoadedCondition()
        {

        }

        public void SaveLayout()
        {

        }
        #endregion

    }
}
