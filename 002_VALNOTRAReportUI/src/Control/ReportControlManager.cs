/*
 * Keeps one XtraTabControl in step with the selected navigation node through the shared Default
 * instance. ActiveManager must be called first to attach the tab control and its page events.
 * RefreshTabControl then builds a ReportControler on the first non-null node, copies its pages
 * into the tab control and asks it to refresh, while a null node clears everything. Later tab
 * switches record the new page on the controller and refresh it for CacheManager.CurrentNode
 * without forcing. ReportLoadCondition carries the node and the force flag, and its equality
 * decides whether a report reloads.
 */
using System;
using System.Collections.Generic;
using VALNOTRA.Report.Common.UIModel;
using DevExpress.XtraTab;
using VALNOTRA.Report.Common;

namespace VALNOTRA.Report.UI.Control
{
    public sealed class ReportControlManager
    {
        #region Private Fields
        private XtraTabControl _tabControl;
        /// <summary>
        /// Null until a non-null node arrives and reset to null when the node is cleared, so the
        /// next node builds fresh pages.
        /// </summary>
        private ReportControler currentControler;
        #endregion

        #region Public Methods

        public void ActiveManager(XtraTabControl tabControl)
        {
            if (tabControl == null) throw new ArgumentNullException("tabControl");

            _tabControl = tabControl;

            BindSelectedPageEvent(true);
        }

        private void _tabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (e.Page == null)
                return;

            // The controller must know the new page first, because RefreshData acts on the report
            // in SelectedTabPage.
            currentControler.SelectedTabPage = e.Page;

            ReportLoadCondition condition = new ReportLoadCondition()
            {
                CurrentNode = CacheManager.CurrentNode,
                IsForceRefresh = false
            };
            currentControler.RefreshData(condition);
        }

        private void _tabControl_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {

        }

        private void BindSelectedPageEvent(bool isBind)
        {
            if (isBind)
            {
                this._tabControl.SelectedPageChanging += new TabPageChangingEventHandler(_tabControl_SelectedPageChanging);
                _tabControl.SelectedPageChanged += new TabPageChangedEventHandler(_tabControl_SelectedPageChanged);
                return;
            }

            this._tabControl.SelectedPageChanging -= new TabPageChangingEventHandler(_tabControl_SelectedPageChanging);
            this._tabControl.SelectedPageChanged -= new TabPageChangedEventHandler(_tabControl_SelectedPageChanged);
        }

        public void RefreshTabControl(ReportLoadCondition conditon)
        {
            if (conditon.CurrentNode != null)
            {
                if (currentControler == null)
                {
                    currentControler = GetTabPages();
                    ReloadTabPages(currentControler);
                }

                currentControler.RefreshData(conditon);
            }
            else
            {
                currentControler = null;
                this._tabControl.TabPages.Clear();
            }
        }

        private void ReloadTabPages(ReportControler controler)
        {
            // Handlers are detached while pages are cleared, added and selected, so the rebuild
            // does not trigger a page-change refresh; RefreshTabControl refreshes explicitly right
            // after.
            BindSelectedPageEvent(false);

            this._tabControl.TabPages.Clear();

            foreach (var page in controler.TabPages)
            {
                this._tabControl.TabPages.Add(page);
            }

            // Needs at least one page; the first is selected both in the tab control and in the
            // controller.
            this._tabControl.SelectedTabPage = controler.SelectedTabPage = controler.TabPages[0];

            BindSelectedPageEvent(true);
        }



        private ReportControler GetTabPages()
        {
            ReportControler ctrl = new ReportControler(new List<ISEMReportContext>()
            {
                new ReportControl.ACSearchWordReportControl()

            });

            return ctrl;
        }

        public void Close()
        {
            if (currentControler != null)
                currentControler.SaveLayout();
        }
        #endregion

        #region Singleton
        public static readonly ReportControlManager Default = new ReportControlManager();

        #endregion
    }

    public class ReportLoadCondition
    {
        public bool IsForceRefresh { get; set; }

        public NavigationNode CurrentNode;

        /// <summary>
        /// Two conditions are equal when their nodes share Type, Id and Name; IsForceRefresh and
        /// node identity are ignored here.
        /// </summary>
        public override bool Equals(object obj)
        {
            var cond = obj as ReportLoadCondition;

            if (cond != null)
            {
                return cond.CurrentNode.Type == this.CurrentNode.Type &&
                    cond.CurrentNode.Id == this.CurrentNode.Id &&
                    cond.CurrentNode.Name == this.CurrentNode.Name;
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
