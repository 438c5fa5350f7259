/*
 * Supports the auto-bid keyword grid by colouring and masking its cells, keeping one saved grid
 * layout per bid device, letting the user drag-select rows with auto-scroll, and building the
 * selection drop-down menu. Cell drawing compares each keyword's original and current prices and
 * hides price and position values while a keyword is waiting or bidding, unless a config flag says
 * otherwise. Layouts are stored as length-prefixed files named after the device, and
 * LastLayoutDevice records which device's layout the grid currently holds. Drag selection shares
 * StartRowHandle, CurrentRowHandle and timer1 between MouseDown, MouseMove, GetRowAt and the timer
 * tick.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

using VALNOTRA.Baidu.Medical.UI.Properties;
using VALNOTRA.Common;
using VALNOTRA.CrawlerComm;
using VALNOTRA.CrawlerEngine.Entity;
using VALNOTRA.CrawlerEngine.Service;
using VALNOTRA.Excel;
using VALNOTRA.Internal.Common.Common;
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Internal.Common.TaskModel;
using VALNOTRA.Baidu.Medical.Business;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VALNOTRA.Baidu.Medical.UI.Controls
{
    /// <summary>
    /// 自动竞价控件
    /// </summary>
    public partial class AutoBidControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region 表格绘制
        /// <summary>
        /// Changes only DisplayText, background colour and font on the event args and never sets
        /// e.Handled, so the grid still paints each cell with those values. Which rule applies is
        /// chosen by comparing e.Column with the designer columns.
        /// </summary>
        private void gridViewWords_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == gridColumnMobileOriginalPrice || e.Column == gridColumnOriginalPcPrice)
            {
                // Convert.ToSingle turns a null cell value into 0, so an empty or non-positive
                // original price shows as "-".
                float originalPrice = Convert.ToSingle(e.CellValue);
                if (originalPrice <= 0f)
                {
                    e.DisplayText = "-";
                }
            }
            else if (e.Column == gridColumnCurrentPcPrice)
            {
                // GetRow gives null for handles that are not data rows, and the as cast gives null
                // for any other row type; those cells are left to default drawing.
                AutoBidKeyword keyword = gridViewWords.GetRow(e.RowHandle) as AutoBidKeyword;
                if (keyword == null)
                {
                    return;
                }

                // With the config flag off, a keyword still Waiting or Bidding shows "-" with no
                // colour.
                if (!CommonConfigManager.InternalConfig.IsShowPriceChangeOnGrid
                    && (keyword.BidData.Status == AutoBidKeywordStatus.Waiting || keyword.BidData.Status == AutoBidKeywordStatus.Bidding))
                {
                    e.DisplayText = "-";
                    e.Appearance.BackColor = Color.Empty;
                    return;
                }

                // Both prices must be positive. Example: original 2.50 and current 1.80 gives blue
                // (lowered); original 1.80 and current 2.50 gives pink (raised). Equal prices, or
                // either one zero, fall through.
                if (keyword.PcOriginalPrice > 0f && keyword.PcCurrentPrice > 0f && keyword.PcOriginalPrice > keyword.PcCurrentPrice)
                {
                    //降价
                    e.Appearance.BackColor = Color.FromArgb(0, 126, 192);
                    return;
                }
                if (keyword.PcOriginalPrice > 0f && keyword.PcCurrentPrice > 0f && keyword.PcOriginalPrice < keyword.PcCurrentPrice)
                {
                    //升价
                    e.Appearance.BackColor = Color.FromArgb(254, 128, 129);
                    return;
                }
                // The current-price cell shows "-" whenever no original price exists, whatever the
                // current price is; every fall-through path clears the background.
                if (keyword.PcOriginalPrice <= 0f)
                {
                    e.DisplayText = "-";
                }
                e.Appearance.BackColor = Color.Empty;
            }
            else if (e.Column == gridColumnMobileCurrentPrice)
            {
                // Same rules as the PC branch, applied to the mobile original and current prices.
                AutoBidKeyword keyword = gridViewWords.GetRow(e.RowHandle) as AutoBidKeyword;
                if (keyword == null)
                {
                    return;
                }

                if (!CommonConfigManager.InternalConfig.IsShowPriceChangeOnGrid
                    && (keyword.BidData.Status == AutoBidKeywordStatus.Waiting || keyword.BidData.Status == AutoBidKeywordStatus.Bidding))
                {
                    e.DisplayText = "-";
                    e.Appearance.BackColor = Color.Empty;
                    return;
                }

                if (keyword.MobileOriginalPrice > 0f && keyword.MobileCurrentPrice > 0f && keyword.MobileOriginalPrice > keyword.MobileCurrentPrice)
                {
                    //降价
                    e.Appearance.BackColor = Color.FromArgb(0, 126, 192);
                    return;
                }
                if (keyword.MobileOriginalPrice > 0f && keyword.MobileCurrentPrice > 0f && keyword.MobileOriginalPrice < keyword.MobileCurrentPrice)
                {
                    //升价
                    e.Appearance.BackColor = Color.FromArgb(254, 128, 129);
                    return;
                }
                if (keyword.MobileOriginalPrice <= 0f)
                {
                    e.DisplayText = "-";
                }
                e.Appearance.BackColor = Color.Empty;
            }
            else if (e.Column == gridColumnWordName)
            {
                AutoBidKeyword keyword = gridViewWords.GetRow(e.RowHandle) as AutoBidKeyword;
                if (keyword == null)
                {
                    return;
                }

                // Builds a new font from the cell's current font each time and adds or strips only
                // the Bold flag, so size, family and other styles are kept.
                Font font = e.Appearance.Font;
                if (keyword.IsDuplicated)
                {
                    //重复的关键词加粗
                    e.Appearance.Font = new Font(font.FontFamily, font.Size, font.Style | FontStyle.Bold);
                }
                else
                {
                    e.Appearance.Font = new Font(font.FontFamily, font.Size, font.Style & ~FontStyle.Bold);
                }
            }
            else if (e.Column == gridColumnCurrentPcPosition || e.Column == gridColumnMobileCurrentPosition)
            {
                AutoBidKeyword keyword = gridViewWords.GetRow(e.RowHandle) as AutoBidKeyword;
                // Position columns get only the hide-while-bidding rule, with no price colouring.
                if (keyword != null
                    && !CommonConfigManager.InternalConfig.IsShowPriceChangeOnGrid
                    && (keyword.BidData.Status == AutoBidKeywordStatus.Waiting || keyword.BidData.Status == AutoBidKeywordStatus.Bidding))
                {
                    e.DisplayText = "-";
                    e.Appearance.BackColor = Color.Empty;
                }
            }
            else if (e.Column == gridColumnAutoBidState)
            {
                AutoBidKeyword keyword = gridViewWords.GetRow(e.RowHandle) as AutoBidKeyword;
                if (keyword == null)
                {
                    return;
                }

                // Success is green; statuses other than Success and Finished keep the default
                // appearance.
                if (keyword.BidData.Status == AutoBidKeywordStatus.Success)
                {
                    e.Appearance.BackColor = Color.FromArgb(0, 200, 111);
                    return;
                }

                if (keyword.BidData.Status == AutoBidKeywordStatus.Finished)
                {
                    // A Finished keyword with any listed detail code is amber; any code not listed
                    // falls to default and is green, like Success.
                    switch (keyword.BidData.DetailInfoCode)
                    {
                        case DetailInfo.Unknown:
                        case DetailInfo.KeywordNotFound:
                        case DetailInfo.KeywordPaused:
                        case DetailInfo.KeywordInvalid:
                        case DetailInfo.UnitPaused:
                        case DetailInfo.PlanPaused:
                        case DetailInfo.AccountOffline:
                        case DetailInfo.BudgetInsufficient:
                        case DetailInfo.RegionNotCovered:
                        case DetailInfo.PriceReachedMax:
                        case DetailInfo.PriceReachedMin:
                        case DetailInfo.RankFailed:
                        case DetailInfo.RankTimeout:
                        case DetailInfo.NoAdvertisement:
                        case DetailInfo.TargetPositionUnreachable:
                        case DetailInfo.UpdatePriceFailed:
                        case DetailInfo.QualityTooLow:
                        case DetailInfo.SearchVolumeTooLow:
                        case DetailInfo.NetworkError:
                        case DetailInfo.LoginFailed:
                        case DetailInfo.ApiQuotaExceeded:
                            e.Appearance.BackColor = Color.FromArgb(220, 140, 1);
                            break;
                        default:
                            e.Appearance.BackColor = Color.FromArgb(0, 200, 111);
                            break;
                    }
                }
            }
        }
        #endregion

        #region 布局
        /// <summary>
        /// Does not restore a layout. It compares the stored UI version (-1 when the key is absent)
        /// with NewAutoBidUIVersion, and on a mismatch records the new version and deletes both
        /// device layout files. The next device switch then finds no file and keeps the grid's
        /// current layout. Errors are logged and swallowed.
        /// </summary>
        private void LoadLayout()
        {
            try
            {
                string pcLayoutPath = GetWordsViewLayoutPath(BidDevice.Pc.ToString() + ".layout");
                string mobileLayoutPath = GetWordsViewLayoutPath(BidDevice.Mobile.ToString() + ".layout");

                //界面版本变化后删除旧的布局文件
                int currentVersion = CustomConfig.Instance.Get<int>("CurrentAutoBidKeywordUIVersion", -1);
                if (currentVersion != NewAutoBidUIVersion)
                {
                    CustomConfig.Instance.Set<int>("CurrentAutoBidKeywordUIVersion", NewAutoBidUIVersion);
                    CustomConfig.Instance.Save();

                    if (File.Exists(pcLayoutPath))
                    {
                        File.Delete(pcLayoutPath);
                    }
                    if (File.Exists(mobileLayoutPath))
                    {
                        File.Delete(mobileLayoutPath);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
        }

        /// <summary>
        /// Resolves a file name such as "Pc.layout" inside mainGridLayoutFolder under the
        /// application base directory. It creates the folder on demand, so callers can write
        /// without checking it exists.
        /// </summary>
        private string GetWordsViewLayoutPath(string layoutFileName)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, mainGridLayoutFolder);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return Path.Combine(folder, layoutFileName);
        }

        /// <summary>
        /// Writes a 4-byte big-endian length, then the grid layout bytes. The layout is serialized
        /// to memory first so its length is known before anything is written. Example: a 300-byte
        /// layout (0x0000012C) gets the header 00 00 01 2C.
        /// </summary>
        private void SaveLayout(Stream stream)
        {
            using (MemoryStream layoutStream = new MemoryStream())
            {
                gridViewWords.SaveLayoutToStream(layoutStream);
                byte[] buffer = layoutStream.ToArray();
                int length = buffer.Length;

                //前4个字节保存长度
                byte[] header = new byte[4];
                header[0] = (byte)((length & 0xFF000000) >> 24);
                header[1] = (byte)((length & 0x00FF0000) >> 16);
                header[2] = (byte)((length & 0x0000FF00) >> 8);
                header[3] = (byte)(length & 0x000000FF);

                stream.Write(header, 0, 4);
                stream.Write(buffer, 0, buffer.Length);
            }
        }

        private void SaveLayout(string fileName)
        {
            // FileMode.Create replaces any existing file, so the saved layout is never appended to
            // an older one.
            using (Stream stream = File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SaveLayout(stream);
            }
        }

        /// <summary>
        /// Expects the format written by SaveLayout(Stream). It rebuilds the length from the four
        /// header bytes, most significant first, so 00 00 01 2C gives 300, then reads that many
        /// bytes and hands them to the grid.
        /// </summary>
        private void LoadLayout(Stream stream)
        {
            int byte0 = stream.ReadByte();
            int byte1 = stream.ReadByte();
            int byte2 = stream.ReadByte();
            int byte3 = stream.ReadByte();
            int length = (byte0 << 24) + (byte1 << 16) + (byte2 << 8) + byte3;

            byte[] buffer = new byte[length];
            stream.Read(buffer, 0, buffer.Length);
            using (MemoryStream layoutStream = new MemoryStream(buffer))
            {
                gridViewWords.RestoreLayoutFromStream(layoutStream);
            }
        }

        private void LoadLayout(string fileName)
        {
            // The only caller shown checks File.Exists before calling this.
            using (Stream stream = File.Open(fileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None))
            {
                LoadLayout(stream);
            }
        }

        /// <summary>
        /// Saves the grid under the current task's device file name; it does nothing when no task
        /// is set.
        /// </summary>
        public void SaveLayout()
        {
            if (CurrentTask != null)
            {
                string layoutPath = GetWordsViewLayoutPath(CurrentTask.BidDevice.ToString() + ".layout");
                SaveLayout(layoutPath);
            }
        }

        /// <summary>
        /// Called on a device switch. It returns at once when the device is unchanged. Otherwise it
        /// saves the grid to the outgoing device's file, skipping this when that device is Unknown,
        /// then loads the incoming device's file if one exists. InitializeGridMenuColumn runs after
        /// every switch, even one whose save or load failed.
        /// </summary>
        public void LoadLayoutForBidDeviceChanged(BidDevice device)
        {
            if (LastLayoutDevice == device)
            {
                return;
            }

            try
            {
                string layoutFileName = LastLayoutDevice.ToString() + ".layout";
                string layoutPath = GetWordsViewLayoutPath(layoutFileName);
                if (LastLayoutDevice != BidDevice.Unknown)
                {
                    SaveLayout(layoutPath);
                }

                // LastLayoutDevice is updated before loading, so even after a failed load the new
                // device counts as current and its file is the one written on the next switch.
                LastLayoutDevice = device;
                layoutFileName = LastLayoutDevice.ToString() + ".layout";
                layoutPath = GetWordsViewLayoutPath(layoutFileName);
                if (File.Exists(layoutPath))
                {
                    LoadLayout(layoutPath);
                }
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }

            InitializeGridMenuColumn();
        }
        #endregion

        #region 拖动多选
        /// <summary>
        /// Replays a MouseMove with the current cursor position and button state. This keeps the
        /// selection extending and the grid scrolling while the pointer is held still above or
        /// below the rows.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            Point point = gridControlWords.PointToClient(Control.MousePosition);
            gridViewWords_MouseMove(gridViewWords, new MouseEventArgs(Control.MouseButtons, 1, point.X, point.Y, 0));
        }

        private void gridViewWords_MouseMove(object sender, MouseEventArgs e)
        {
            // A range is selected only while the left button is held and the drag began on a
            // non-negative row handle. Any other move stops the timer and resets both handles to
            // -1, which ends the drag.
            if (e.Button == MouseButtons.Left && StartRowHandle >= 0)
            {
                int rowHandle = GetRowAt(sender as GridView, e.X, e.Y);
                // Selection is rebuilt only when the row under the pointer changes, not on every
                // move or tick.
                if (CurrentRowHandle != rowHandle)
                {
                    CurrentRowHandle = rowHandle;
                    SelectRows(sender as GridView, StartRowHandle, CurrentRowHandle);
                }
            }
            else
            {
                timer1.Stop();
                CurrentRowHandle = -1;
                StartRowHandle = -1;
            }
        }

        private void gridViewWords_MouseDown(object sender, MouseEventArgs e)
        {
            StartRowHandle = GetRowAt(sender as GridView, e.X, e.Y);
        }

        /// <summary>
        /// When the hit test finds no row, the pointer is taken to be above or below the row area.
        /// The grid scrolls one row, the handle of the row just beyond the visible edge is
        /// returned, and timer1 starts so the scrolling repeats.
        /// </summary>
        private int GetRowAt(GridView view, int x, int y)
        {
            int rowHandle = view.CalcHitInfo(new Point(x, y)).RowHandle;
            if (rowHandle == GridControl.InvalidRowHandle)
            {
                GridViewInfo viewInfo = (GridViewInfo)view.GetViewInfo();
                if (viewInfo.ViewRects.Rows.Top > y)
                {
                    //鼠标在表格上方，向上滚动
                    rowHandle = view.GetVisibleRowHandle(view.TopRowIndex);
                    // Steps one handle past the top visible row: a non-negative handle goes down
                    // by one (5 gives 4), and a negative handle goes up by one.
                    rowHandle += rowHandle >= 0 ? -1 : 1;
                    view.TopRowIndex -= 1;
                }
                else
                {
                    //鼠标在表格下方，向下滚动
                    int rowIndex = view.TopRowIndex;
                    // Walks the visible indexes from the top row until the first hidden one, which
                    // is the row just below the view. Example: with TopRowIndex 10 and rows 10–29
                    // shown, it stops at index 30.
                    while (view.IsRowVisible(view.GetVisibleRowHandle(rowIndex)) != RowVisibleState.Hidden)
                    {
                        rowIndex += rowIndex >= 0 ? 1 : -1;
                    }
                    rowHandle = view.GetVisibleRowHandle(rowIndex);
                    view.TopRowIndex += 1;
                }
                timer1.Start();
            }
            return rowHandle;
        }

        /// <summary>
        /// Both ends must be non-negative handles, so invalid handles never anchor a range.
        /// ClearSelection first leaves only the dragged range selected, and Begin/EndSelection
        /// group the changes into one update.
        /// </summary>
        private void SelectRows(GridView view, int startRow, int endRow)
        {
            if (startRow > -1 && endRow > -1)
            {
                view.BeginSelection();
                view.ClearSelection();
                view.SelectRange(startRow, endRow);
                view.EndSelection();
            }
        }
        #endregion

        #region 表格菜单
        /// <summary>
        /// Builds all grid menus; the column menu is built here and again after each device-layout
        /// switch.
        /// </summary>
        private void InitializeGridMenu()
        {
            InitializeGridMenuSelect();
            InitializeGridMenuRemove();
            InitializeGridMenuExport();
            InitializeGridMenuColumn();
            InitializeGridMenuPosition();
            InitializeGridMenuContext();
        }

        private void InitializeGridMenuSelect()
        {
            // The menu is created in code and bound to barManager so the bar items can appear in
            // it. Sub-menus for PC quality, mobile quality and match type are filled through
            // LinksPersistInfo before being added.
            PopupMenu popupMenuSelect = new PopupMenu();
            popupMenuSelect.Manager = barManager;

            popupMenuSelect.AddItem(barButtonSelectAll);
            popupMenuSelect.AddItem(barButtonSelectCancel);
            popupMenuSelect.AddItem(barButtonSelectInvert);

            //pc质量度
            barSubSelectPcQS.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(barButtonSelectPcQS1),
                new LinkPersistInfo(barButtonSelectPcQS2),
                new LinkPersistInfo(barButtonSelectPcQS3),
                new LinkPersistInfo(barButtonSelectPcQS4),
                new LinkPersistInfo(barButtonSelectPcQS5)
            });
            popupMenuSelect.AddItem(barSubSelectPcQS);

            //移动质量度
            barSubSelectMQS.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(barButtonSelectMQS1),
                new LinkPersistInfo(barButtonSelectMQS2),
                new LinkPersistInfo(barButtonSelectMQS3),
                new LinkPersistInfo(barButtonSelectMQS4),
                new LinkPersistInfo(barButtonSelectMQS5)
            });
            popupMenuSelect.AddItem(barSubSelectMQS);

            //匹配方式
            barSubSelectMatchType.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(barButtonSelectExact),
                new LinkPersistInfo(barButtonSelectAbroad),
                new LinkPersistInfo(barButtonSelectPhraseCore),
                new LinkPersistInfo(barButtonSelectPhraseSynonyms),
                new LinkPersistInfo(barButtonSelectPhraseExact)
            });
            popupMenuSelect.AddItem(barSubSelectMatchType);

            BarItem[] selectItems = new BarItem[]
            {
                barButtonSelectAll,
                barButtonSelectCancel,
                barButtonSelectInvert,
                barButtonSelectPcQS1,
                barButtonSelectPcQS2,
                barButtonSelectPcQS3,
                barButtonSelectPcQS4,
                barButtonSelectPcQS5,
                barButtonSelectMQS1,
                barButtonSelectMQS2,
                barButtonSelectMQS3,
                barButtonSelectMQS4,
                barButtonSelectMQS5,
                barButtonSelectExact,
                barButtonSelectAbroad,
                barButtonSelectPhraseCore,
                barButtonSelectPhraseSynonyms,
                barButtonSelectPhraseExact
            };
            // All 18 items share one click handler, so the handler must tell them apart by the
            // clicked item.
            foreach (BarItem item in selectItems)
            {
                item.ItemClick += SelectItem_ItemClick;
            }

            // The built menu opens from dropDownButtonSelect.
            dropDownButtonSelect.DropDownControl = popupMenuSelect;
        }
        #endregion
    }
}
