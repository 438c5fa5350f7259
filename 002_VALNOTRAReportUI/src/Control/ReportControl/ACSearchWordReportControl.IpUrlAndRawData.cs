/*
 * Builds the URL-analysis and raw-data tabs of a search-word report from the shared currentData,
 * and adds find filtering, an access-limit editor and row selection for the IP grid.
 * RefreshURLAnalysis groups the raw rows by referrer domain and then by full referrer URL.
 * RefreshOriginalData binds the rows directly and shows their count. Right-clicking a grid row
 * makes sure some row is selected, then opens a popup menu whose items copy the selected values to
 * the clipboard or export the raw grid to Excel. Errors in copying or exporting are logged and
 * then reported to the user in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VALNOTRA.Common;
using VALNOTRA.Excel;
using VALNOTRA.Report.API;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Common.UIModel.ReportModel;
using VALNOTRA.Report.Model;
using VALNOTRA.Report.UI.Control.Common;
using VALNOTRA.Report.UI.Control.Custom;

namespace VALNOTRA.Report.UI.Control.ReportControl
{
    public partial class ACSearchWordReportControl : DevExpress.XtraEditors.XtraUserControl, ISEMReportContext
    {
        #region DataReport
        private void gridViewIp_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Reads the view that currently has focus in the IP grid, which may be a detail view, so
        /// the result follows the user's last focused level; rows that are not IpDetailModel become
        /// null entries.
        /// </summary>
        private IEnumerable<IpDetailModel> GetIpDetailSelectedObjects()
        {
            GridView gridView = gridControlIp.FocusedView as GridView;
            int[] selectedRows = gridView.GetSelectedRows();
            List<IpDetailModel> selectedObjects = new List<IpDetailModel>(gridView.SelectedRowsCount);
            foreach (var row in selectedRows)
            {
                selectedObjects.Add(gridView.GetRow(row) as IpDetailModel);
            }
            return selectedObjects;
        }

        private int IpAccessCountLimit
        {
            get
            {
                // Parsed on every read, so int.Parse throws FormatException on empty or
                // non-numeric text and OverflowException past the Int32 range.
                return int.Parse(enterNumericTextEditAccessLimit.Text);
            }
        }

        private void enterNumericTextEditAccessLimit_EnterCompleted(object obj)
        {
            // Rebuilds the IP analysis once editing finishes so the new limit takes effect.
            RefreshIPAnalysis();
        }


        private void searchTextBoxIP_SearchButtonClicked(string obj)
        {
            // A null search text becomes empty, which removes the find filter just as the clear
            // button does.
            var findText = obj ?? string.Empty;
            gridViewIp.ApplyFindFilter(findText);
        }

        private void searchTextBoxIP_ClearButtonClicked()
        {
            gridViewIp.ApplyFindFilter(string.Empty);
        }

        /// <summary>
        /// Two-level grouping: rows with domain a.com and referrers a.com/x twice and a.com/y once
        /// give one UrlAnalysisModel with details x:2 and y:1. RefreshDataSource runs on both
        /// branches so the grid redraws either way.
        /// </summary>
        private void RefreshURLAnalysis()
        {
            // Either a missing report or a missing row list empties the grid.
            if (currentData == null || currentData.DataSource == null)
            {
                this.gridControlURL.DataSource = null;
            }
            else
            {
                List<UrlAnalysisModel> result = new List<UrlAnalysisModel>();
                var urllist = from d in currentData.DataSource
                              group d by d.RefUrlDomain;
                foreach (var urlData in urllist)
                {
                    UrlAnalysisModel model = new UrlAnalysisModel();
                    model.UrlDomain = urlData.Key;
                    var urllist1 = from url in urlData
                                   group url by url.RefUrl;
                    foreach (var item in urllist1)
                    {
                        UrlDetailModel detail = new UrlDetailModel();
                        detail.Url = item.Key;
                        detail.AccessCount = item.Count();
                        model.RefURLDetail.Add(detail);
                    }
                    // Sorted only after every detail is added, so each domain lists its
                    // most-visited URL first; the property is reassigned with the new list.
                    model.RefURLDetail = model.RefURLDetail.OrderByDescending(url => url.AccessCount).ToList();
                    result.Add(model);
                }

                // Domains are ordered by the model's own AccessCount property, highest first.
                this.gridControlURL.DataSource = result.OrderByDescending(s => s.AccessCount).ToList();

            }
            gridControlURL.RefreshDataSource();
        }

        private void barButtonCopyUrl_ItemClick(object sender, ItemClickEventArgs e)
        {
            IEnumerable<UrlAnalysisModel> selectedObjects = GetUrlSelectedObjects();
            // Copies only the domain of each selected row, one per line.
            CopyStrings(selectedObjects.Select(o => o.UrlDomain));
        }

        private void gridViewURL_MouseUp(object sender, MouseEventArgs e)
        {
            OpenMenu(gridViewURL, popupMenuUrl, e);
        }

        private void gridViewUrlDetail_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Unlike the IP version, this reads gridViewURL itself rather than the focused view, so it
        /// returns master (domain) rows only.
        /// </summary>
        private IEnumerable<UrlAnalysisModel> GetUrlSelectedObjects()
        {
            int[] selectedRows = gridViewURL.GetSelectedRows();
            List<UrlAnalysisModel> selectedObjects = new List<UrlAnalysisModel>(gridViewURL.SelectedRowsCount);
            foreach (var row in selectedRows)
            {
                selectedObjects.Add(gridViewURL.GetRow(row) as UrlAnalysisModel);
            }
            return selectedObjects;

        }
        #endregion

        #region OriginalData

        private void RefreshOriginalData()
        {
            // A null report clears the grid, while a report with a null DataSource also ends up
            // unbound through the else branch.
            if (currentData == null)
            {
                this.gridControlOriginalData.DataSource = null;
            }
            else
            {
                this.gridControlOriginalData.DataSource = currentData.DataSource;
            }
            this.gridControlOriginalData.RefreshDataSource();
            // The count falls back to 0 when there is no report or no row list.
            labelOrigilDataCount.Text = string.Format("共{0}条数据", currentData == null || currentData.DataSource == null ? 0 : currentData.DataSource.Count);
        }

        private IEnumerable<ACTrackData> GetOriginalDataSelectedWords()
        {
            int[] selectedRows = gridViewOriginalData.GetSelectedRows();
            List<ACTrackData> selectedObjects = new List<ACTrackData>(gridViewOriginalData.SelectedRowsCount);
            foreach (var row in selectedRows)
            {
                selectedObjects.Add(gridViewOriginalData.GetRow(row) as ACTrackData);
            }
            return selectedObjects;
        }

        private void gridViewOriginalData_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a right-click inside a row opens the menu; if nothing is selected yet, the
            // clicked row is focused and selected so the menu has something to act on, while an
            // existing selection is kept as is.
            GridHitInfo info = gridViewOriginalData.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right && info.InRow)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (gridViewOriginalData.SelectedRowsCount <= 0)
                    {
                        gridViewOriginalData.FocusedRowHandle = info.RowHandle;
                        if (!gridViewOriginalData.IsRowSelected(info.RowHandle))
                        {
                            gridViewOriginalData.ClearSelection();
                            gridViewOriginalData.SelectRow(info.RowHandle);
                        }
                    }
                    OpenOriginalDataMenu();
                }
            }
        }

        private void OpenOriginalDataMenu()
        {
            popupMenuOriginalData.ShowPopup(System.Windows.Forms.Control.MousePosition);
        }

        private void barButtonCopySearchWord_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopyWords(GetOriginalDataSelectedWords());
        }

        private void simpleButtonExport_Click(object sender, EventArgs e)
        {
            this.ExportSearchkeyword();
        }

        private void barButtonExportAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ExportSearchkeyword();
        }

        /// <summary>
        /// Builds a DataTable with one column per visible grid column, named by its caption, fills
        /// it from every data row of the view and hands it to ExcelService.Export.
        /// </summary>
        private void ExportSearchkeyword()
        {
            string fileUrl = string.Empty;
            string errorInfo = null;
            try
            {
                //将datagridview中的数据导出到datatable中
                System.Data.DataTable dt = new System.Data.DataTable();

                //获取datagridview的数据列的列头
                DevExpress.XtraGrid.Columns.GridColumnReadOnlyCollection coll = this.gridViewOriginalData.VisibleColumns;

                //将datagridview控的列标题赋值给datetable 的列标题


                foreach (DevExpress.XtraGrid.Columns.GridColumn col in coll)
                {
                    // Captions become column names, so the fixed names used below match only when
                    // the visible caption is exactly that text; a repeated caption makes
                    // Columns.Add throw, which lands in the general catch.
                    string colName = col.Caption;
                    DataColumn dc = new DataColumn(colName);
                    dt.Columns.Add(dc);
                }

                // Row handles 0 to DataRowCount-1 follow the view's current filtering and sorting,
                // so the export matches what the grid shows.
                int totalRow = this.gridViewOriginalData.DataRowCount;
                List<ACTrackData> list = new List<ACTrackData>();
                for (int i = 0; i < totalRow; i++)
                {
                    list.Add(this.gridViewOriginalData.GetRow(i) as ACTrackData);
                }

                foreach (var model in list)
                {
                    DataRow row = dt.NewRow();
                    // Each value is written only if its caption is a visible column; hidden
                    // columns are left out and visible columns with other captions stay empty.
                    SetCellIfPresent(row, "账户名称", model.UserName);
                    SetCellIfPresent(row, "推广计划名称", model.CampaignName);
                    SetCellIfPresent(row, "推广单元名称", model.AdGroupName);
                    SetCellIfPresent(row, "关键词", model.KeywordName);
                    SetCellIfPresent(row, "匹配类型", model.MatchTypeText);
                    SetCellIfPresent(row, "搜索词", model.SearchKeyword);
                    SetCellIfPresent(row, "平均点击价格", model.CPC);
                    SetCellIfPresent(row, "点击时间", model.ClickTime);
                    SetCellIfPresent(row, "IP地址", model.ClientIp);
                    SetCellIfPresent(row, "省份", model.Province);
                    SetCellIfPresent(row, "城市", model.City);
                    SetCellIfPresent(row, "来源网址", model.RefUrl);
                    SetCellIfPresent(row, "跳转网址", model.RedirectUrl);
                    SetCellIfPresent(row, "浏览器类型", model.BrowserType);
                    SetCellIfPresent(row, "出价", model.Price);
                    SetCellIfPresent(row, "展示", model.Impression);
                    SetCellIfPresent(row, "点击", model.Clicks);
                    SetCellIfPresent(row, "花费", model.Cost);
                    dt.Rows.Add(row);
                }
                // The file name is a fixed title followed by the start and end dates of
                // currentData.DateRange, each formatted as yyyy-MM-dd.
                ExcelService.Export(this, string.Format("{0}_{1:yyyy-MM-dd}-{2:yyyy-MM-dd}", "搜索词报告原始数据", currentData.DateRange.StartDate, currentData.DateRange.EndDate), dt);


            }
            catch (PathTooLongException ex)
            {
                // PathTooLongException derives from IOException, so its catch must come first; its
                // own message is shown unchanged.
                LogHandlerService.DefaultLogger.WriteLog(ex);
                errorInfo = ex.Message;
            }
            catch (IOException ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                errorInfo = "导出失败，无法创建文件。";
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A COMException here comes from Excel automation, so the user is told Excel may
                // be missing.
                LogHandlerService.DefaultLogger.WriteLog(ex);
                errorInfo = "无法导出数据到Excel文件，你可能没有安装97或以上版本的Excel程序。";
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                errorInfo = "导出失败" + Environment.NewLine + Environment.NewLine + ex.Message;
            }
            finally
            {
                // Only a caught exception sets errorInfo, so a successful export shows no dialog
                // here.
                if (!string.IsNullOrEmpty(errorInfo))
                {
                    MessageBox.Show(this, errorInfo, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Skipping names not in the table keeps hidden columns from throwing ArgumentException on
        /// assignment.
        /// </summary>
        private static void SetCellIfPresent(DataRow row, string columnName, object value)
        {
            if (row.Table.Columns.Contains(columnName))
            {
                row[columnName] = value;
            }
        }

        private void CopyWords(IEnumerable<ACTrackData> words)
        {
            // Count() enumerates the sequence once before the loop enumerates it again; an empty
            // selection returns without touching the clipboard.
            if (words == null || words.Count() <= 0)
            {
                return;
            }
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (var data in words)
                {
                    sb.AppendFormat("{0}{1}", data.SearchKeyword, Environment.NewLine);
                }
                // copy=true keeps the text on the clipboard after the application exits; the last
                // two arguments set the retry count and the delay in milliseconds used when the
                // clipboard is busy.
                Clipboard.SetDataObject(sb.ToString(), true, 1, 100);
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "复制关键词操作失败，请重试!", "复制失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void CopyStrings(IEnumerable<string> texts)
        {
            // Same flow as CopyWords but for plain strings; AppendLine ends each entry with a
            // newline, and a null entry gives an empty line.
            if (texts == null || texts.Count() <= 0)
            {
                return;
            }
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (var data in texts)
                {
                    sb.AppendLine(data);
                }
                Clipboard.SetDataObject(sb.ToString(), true, 1, 100);
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
                XtraMessageBox.Show(this, "复制关操作失败，请重试!", "复制失败", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Shared right-click handling for any grid view and menu: the clicked row is selected only
        /// when the view has no selection, then the menu opens at the cursor's screen position.
        /// </summary>
        private void OpenMenu(GridView gridView, PopupMenu menu, MouseEventArgs e)
        {
            GridHitInfo info = gridView.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right && info.InRow)
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (gridView.SelectedRowsCount <= 0)
                    {
                        gridView.FocusedRowHandle = info.RowHandle;
                        if (!gridView.IsRowSelected(info.RowHandle))
                        {
                            gridView.ClearSelection();
                            gridView.SelectRow(info.RowHandle);
                        }
                    }
                    menu.ShowPopup(System.Windows.Forms.Control.MousePosition);
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, before the base control
            // disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
