/*
 * Fills the search-word analysis tab of the report control from the loaded track data in
 * currentData. RefreshSearchKeywordReport fills the summary labels and the match-type, referrer,
 * region and time-of-day charts. RefreshKeywordAnalysis builds the per-day chart series into the
 * dicClicks, dicCost and dicCPC fields and a master-detail keyword grid. RefreshIPAnalysis builds
 * a master-detail grid of IP ranges and single IPs. The combo handler and the copy and popup-menu
 * handlers work off the data these refresh methods leave behind, so a refresh must run before
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VALNOTRA.Report.BLL;
using VALNOTRA.Report.Common.UIModel;
using VALNOTRA.Report.Common.UIModel.ReportModel;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;
using VALNOTRATools.Permission;
using VALNOTRA.Report.UI.Control.Common;
using DevExpress.XtraGrid.Views.Base;


namespace VALNOTRA.Report.UI.Control.ReportControl
{
    public partial class ACSearchWordReportControl : XtraUserControl, ISEMReportContext
    {
        /// <summary>
        /// 刷新广告搜索词分析
        /// </summary>
        private void RefreshSearchKeywordReport()
        {
            // The cover hides the report until data is loaded; with no data every label and chart
            // keeps its previous content.
            Cover.Visible = currentData == null;
            if (currentData != null)
            {
                #region 触发关键字
                // Only rows with clicks are kept, then deduplicated with the date-based
                // performance comparer, so rows that comparer treats as equal are not summed twice
                // for cost and clicks.
                List<ACTrackData> kClick = currentData.DataSource.Where(d => d.Clicks > 0).Distinct(CompareTrackDataPerformanceByDate.Default).ToList();
                // A second Distinct with the keyword-id comparer gives one row per keyword for the
                // keyword count and the match-type chart, while cost and clicks still come from
                // kClick.
                List<ACTrackData> kClickDist = kClick.Distinct(CompareTrackDataPerformanceByKeywordId.Default).ToList();
                labelKeywordCountWithClick.Text = kClickDist.Count.ToString();
                // 花费
                double totalCost = kClick.Sum(k => k.Cost);
                labelKeywordTotalCost.Text = totalCost.ToString("F2");
                // 点击量
                int totalClick = kClick.Sum(k => k.Clicks);
                labelKeywordClicks.Text = totalClick.ToString();
                // PPC处理除数为0
                labelKeywordCPC.Text = (totalClick == 0 ? "0" : (totalCost / totalClick).ToString("F2"));

                // One chart point per match-type code 1, 2 and 3, each counting distinct clicked
                // keywords; other codes are not shown.
                Dictionary<string, int> dicMatchType = new Dictionary<string, int>();
                dicMatchType.Add("精确", kClickDist.Count(k => k.MatchType == 1));
                dicMatchType.Add("短语", kClickDist.Count(k => k.MatchType == 2));
                dicMatchType.Add("广泛", kClickDist.Count(k => k.MatchType == 3));
                chartControlMatchType.DataSource = dicMatchType.ToList();
                chartControlMatchType.RefreshData();

                #endregion
                #region 搜索词
                // Search-word rows are those with a search keyword and a referrer other than "0";
                // each such row counts as one click, with no deduplication.
                List<ACTrackData> tacDataSelected = currentData.DataSource.Where(d => !string.IsNullOrEmpty(d.SearchKeyword) && d.RefUrl != "0").ToList();
                // 搜索词点击数
                labelSearchWordClicks.Text = tacDataSelected.Count.ToString();
                // 精确匹配数
                int exactCount = tacDataSelected.Where(d => !string.IsNullOrEmpty(d.SearchKeyword) && d.SearchKeyword.Equals(d.KeywordName)).Count();
                labelExactCount.Text = exactCount.ToString();
                // 精确匹配率
                labelExactRate.Text = (tacDataSelected.Count == 0 ? "0%" : ((double)exactCount / (double)tacDataSelected.Count).ToString("P2"));
                // 来路域名图
                Dictionary<string, int> dicRefUrl = new Dictionary<string, int>();
                var refGroups = tacDataSelected.GroupBy(k => k.RefUrlDomain);
                foreach (var refGroup in refGroups)
                {
                    dicRefUrl.Add(refGroup.Key, refGroup.Count());
                }
                // Only the five referrer domains with the most search-word rows are charted.
                chartControlRefUrl.DataSource = dicRefUrl.OrderByDescending(kv => kv.Value).Take(5).ToList();
                chartControlRefUrl.RefreshData();
                #endregion

                #region 地域分布
                Dictionary<string, int> dicRegion = new Dictionary<string, int>();
                // The region chart counts every row of the data source, not only clicked or
                // search-word rows, and shows the top five provinces.
                var regionGroups = currentData.DataSource.GroupBy(d => d.Province);
                foreach (var regionGroup in regionGroups)
                {
                    dicRegion.Add(regionGroup.Key, regionGroup.Count());
                }
                chartControlRegion.DataSource = dicRegion.OrderByDescending(d => d.Value).Take(5).ToList();
                chartControlRegion.RefreshData();
                #endregion
                #region 时段分布
                Dictionary<string, int> dicClickTime = new Dictionary<string, int>();
                // Twelve two-hour buckets keyed "0", "2" … "22"; hour 23 falls in bucket "22" and
                // hour 1 in bucket "0".
                for (int time = 0; time <= 22; time += 2)
                {
                    // The loop value is copied into j before the lambda uses it; Count() runs the
                    // query at once inside the same pass.
                    int j = time;
                    int clicks = currentData.DataSource.Where(d => d.ClickTime.Hour >= j && d.ClickTime.Hour < j + 2).Count();
                    dicClickTime.Add(time.ToString(), clicks);
                }
                chartControlClickTime.DataSource = dicClickTime.ToList();
                chartControlClickTime.RefreshData();
                #endregion
            }
        }

        private void cover_LoadReportClicked()
        {
            // Clicking load on the cover runs the same path as the create-report button, passing
            // null sender and arguments.
            buttonCreateReport_Click(null, null);
        }

        /// <summary>
        /// 刷新关键字分析
        /// </summary>
        private void RefreshKeywordAnalysis()
        {
            // The three series are recreated on every refresh, so with no data or a single-day
            // range they stay empty and the combo handler then binds an empty chart.
            dicClicks = new Dictionary<string, int>();
            dicCost = new Dictionary<string, double>();
            dicCPC = new Dictionary<string, double>();

            if (currentData == null || currentData.DataSource == null)
            {
                chartControlKeyword.DataSource = null;
                gridControlKeyword.DataSource = null;
            }
            else
            {
                // For a single-day range the per-day panel is hidden and no daily series is built;
                // only the grid below is refreshed.
                bool isSingleDay = currentData.DateRange.StartDate.Date == currentData.DateRange.EndDate.Date;
                panelControlKeywordItem.Visible = !isSingleDay;
                if (!isSingleDay)
                {
                    List<ACTrackData> tacData = currentData.DataSource.Where(d => d.Clicks > 0).Distinct(CompareTrackDataPerformanceByDate.Default).ToList();
                    // One entry per calendar day, inclusive of both ends; e.g. 30 Jan to 2 Feb
                    // yields four keys, and days without clicks get 0 clicks, cost and CPC.
                    for (DateTime time = currentData.DateRange.StartDate.Date; time <= currentData.DateRange.EndDate.Date; time = time.AddDays(1))
                    {
                        DateTime t = time;
                        List<ACTrackData> clicks = tacData.Where(k => k.ClickTime.Date == t).ToList();
                        int numClick = clicks.Sum(k => k.Clicks);
                        double numCost = clicks.Sum(k => k.Cost);
                        double numCPC = numClick == 0 ? 0 : numCost / numClick;
                        // The key holds month and day only and is used both as the dictionary key
                        // and as the chart's X-axis label.
                        string key = string.Format("{0}月{1}日", time.Month, time.Day);
                        dicClicks.Add(key, numClick);
                        dicCost.Add(key, Math.Round(numCost, 2));
                        dicCPC.Add(key, Math.Round(numCPC, 2));
                    }
                    XYDiagram diagram = chartControlKeyword.Diagram as XYDiagram;
                    // Up to 15 days the X axis scales itself; beyond that the visible range is
                    // fixed from the first key to the sixteenth (index 15), so sixteen days show
                    // at first.
                    if (!(dicClicks.Count > 15))
                    {
                        diagram.AxisX.Range.Auto = true;
                    }
                    else
                    {
                        diagram.AxisX.Range.Auto = false;
                        diagram.AxisX.Range.SetMinMaxValues(dicClicks.Keys.ElementAt(0), dicClicks.Keys.ElementAt(15));
                    }
                    // Picks the series matching the combo's current choice;
                    // comboBoxEditKeyword_SelectedIndexChanged repeats this choice when the user
                    // switches later.
                    if (comboBoxEditKeyword.SelectedIndex == (int)KeywordAnalysisType.DateWithClicks)
                    {
                        chartControlKeyword.DataSource = dicClicks.ToList();
                    }
                    else if (comboBoxEditKeyword.SelectedIndex == (int)KeywordAnalysisType.DateWithCost)
                    {
                        chartControlKeyword.DataSource = dicCost.ToList();
                    }
                    else if (comboBoxEditKeyword.SelectedIndex == (int)KeywordAnalysisType.DateWithCPC)
                    {
                        chartControlKeyword.DataSource = dicCPC.ToList();
                    }
                    chartControlKeyword.RefreshData();
                }
                List<KeywordAnalysisModel> kamList = new List<KeywordAnalysisModel>();
                // Master rows group by match-type text; detail rows group by keyword id within
                // each match type.
                var dataByMatchTypes = currentData.DataSource.GroupBy(d => d.MatchTypeText);
                foreach (var dataByMatchType in dataByMatchTypes)
                {
                    KeywordAnalysisModel kam = new KeywordAnalysisModel();
                    kam.MatchType = dataByMatchType.Key;
                    var dataByKeywords = dataByMatchType.GroupBy(g => g.KeywordId);
                    foreach (var dataByKeyword in dataByKeywords)
                    {
                        KeywordDetailModel kdm = new KeywordDetailModel();
                        // Clicks and cost are summed after the date-performance Distinct, while
                        // KeywordCount counts every raw row of that keyword, including the
                        // duplicates.
                        List<ACTrackData> dataByKeywordDist = dataByKeyword.Distinct(CompareTrackDataPerformanceByDate.Default).ToList();
                        kdm.Clicks = dataByKeywordDist.Sum(g => g.Clicks);
                        kdm.Cost = dataByKeywordDist.Sum(g => g.Cost);
                        // Names for the detail row are taken from the first row of the keyword
                        // group.
                        kdm.Keyword = dataByKeyword.First().KeywordName;
                        kdm.AccountName = dataByKeyword.First().UserName;
                        kdm.PlanName = dataByKeyword.First().CampaignName;
                        kdm.UnitName = dataByKeyword.First().AdGroupName;
                        kdm.KeywordCount = dataByKeyword.Count();
                        kam.KeywordDetail.Add(kdm);
                    }
                    kam.KeywordDetail = kam.KeywordDetail.OrderByDescending(keyword => keyword.KeywordCount).ToList();
                    kamList.Add(kam);
                }
                // Master rows are ordered by the model's own KeywordCount, highest first; detail
                // rows were already ordered the same way above.
                gridControlKeyword.DataSource = kamList.OrderByDescending(s => s.KeywordCount).ToList();
            }
            // Runs in both branches so the grid also redraws after its source is cleared.
            gridControlKeyword.RefreshDataSource();
        }

        private void barButtonCopyKeyword_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies the keyword text of every selected detail row.
            var selectedKeywords = GetkeywordDetailSelectedObjects();
            CopyStrings(selectedKeywords.Select(o => o.Keyword));
        }

        private void gridViewKeywordDetail_MouseUp(object sender, MouseEventArgs e)
        {
            OpenMenu(sender as GridView, popupMenuKeyword, e);
        }

        private IEnumerable<KeywordDetailModel> GetkeywordDetailSelectedObjects()
        {
            // Reads from the grid's focused view, which is the detail view the user last worked
            // in; rows that are not KeywordDetailModel come back as null entries.
            GridView gridView = gridControlKeyword.FocusedView as GridView;
            var selectedRows = gridView.GetSelectedRows();
            // Capacity is set from the selected-row count; the order follows GetSelectedRows.
            var models = new List<KeywordDetailModel>(gridView.SelectedRowsCount);
            foreach (var index in selectedRows)
            {
                models.Add(gridView.GetRow(index) as KeywordDetailModel);
            }
            return models;
        }
        private void comboBoxEditKeyword_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds the chart to one of the series built by the last RefreshKeywordAnalysis
            // call; an index outside the three choices leaves the current source bound.
            if (comboBoxEditKeyword.SelectedIndex == (int)KeywordAnalysisType.DateWithClicks)
            {
                chartControlKeyword.DataSource = dicClicks.ToList();
            }
            else if (comboBoxEditKeyword.SelectedIndex == (int)KeywordAnalysisType.DateWithCost)
            {
                chartControlKeyword.DataSource = dicCost.ToList();
            }
            else if (comboBoxEditKeyword.SelectedIndex == (int)KeywordAnalysisType.DateWithCPC)
            {
                chartControlKeyword.DataSource = dicCPC.ToList();
            }
            chartControlKeyword.RefreshData();
        }
        /// <summary>
        /// 刷新IP分析
        /// </summary>
        private void RefreshIPAnalysis()
        {
            if (currentData == null || currentData.DataSource == null)
            {
                gridControlIp.DataSource = null;
            }
            else
            {
                List<IpAnalysisModel> iamList = new List<IpAnalysisModel>();
                // One master row per IP range; account, province and city are copied from the
                // first row of that range.
                var ipGroups = currentData.DataSource.GroupBy(d => d.IpRange);
                foreach (var ipGroup in ipGroups)
                {
                    IpAnalysisModel iam = new IpAnalysisModel();
                    iam.IpRange = ipGroup.Key;
                    iam.AccountName = ipGroup.First().UserName;
                    iam.Province = ipGroup.First().Province;
                    iam.City = ipGroup.First().City;
                    // Detail rows count how many track rows each client IP has inside the range,
                    // sorted by that count, highest first.
                    var ipDetails = ipGroup.GroupBy(g => g.ClientIp);
                    foreach (var ipDetail in ipDetails)
                    {
                        IpDetailModel idm = new IpDetailModel();
                        idm.Ip = ipDetail.Key;
                        idm.AccessCount = ipDetail.Count();
                        iam.IpDetail.Add(idm);
                    }
                    iam.IpDetail = iam.IpDetail.OrderByDescending(ip => ip.AccessCount).ToList();
                    iamList.Add(iam);
                }
                // Ranges are sorted by the model's AccessCount, then only those reaching
                // IpAccessCountLimit are kept.
                gridControlIp.DataSource = iamList.OrderByDescending(s => s.AccessCount).Where(d => d.AccessCount >= IpAccessCountLimit).ToList();
            }
            gridControlIp.RefreshDataSource();
        }

        private void barButtonCopyIp_ItemClick(object sender, ItemClickEventArgs e)
        {
            var selectedIPs = GetIpDetailSelectedObjects();
            // Copies the IP text of every selected IP detail row.
            CopyStrings(selectedIPs.Select(o => o.Ip));
        }
        private void gridViewIpDetail_MouseUp(object sender, MouseEventArgs e)
        {
            // The sender is passed as a GridView, so the IP popup menu opens for the detail view
            // the mouse was released on.
            OpenMenu(sender as GridView, popupMenuIp, e);
        }
    }
}
