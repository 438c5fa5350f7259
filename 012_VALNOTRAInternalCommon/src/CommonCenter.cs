using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VALNOTRA.Common;
using VALNOTRA.Medical.Material;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 医疗竞价程序的全局设置
    /// </summary>
    public static class CommonCenter
    {
        /// <summary>
        /// 主窗体（主窗体构造时设置）
        /// </summary>
        public static Form AppMainForm { get; set; }

        /// <summary>
        /// 试用版。本程序不是试用版，始终为 false
        /// </summary>
        public static bool IsTrialMode
        {
            get { return false; }
        }

        /// <summary>
        /// 皮肤名称，按顺序排列；保存的皮肤设置是这里的序号
        /// </summary>
        public static readonly string[] DevSkins = new string[]
        {
            "DevExpress Style", "Office 2010 Blue", "Office 2010 Black", "Office 2010 Silver",
            "Office 2007 Blue", "Office 2007 Black", "Office 2007 Silver", "Seven", "Caramel", "Lilian", "Money Twins",
        };

        /// <summary>
        /// 售前、售后 QQ 和问题反馈邮箱（程序配置文件 appSettings）
        /// </summary>
        public static string PreSalesQQ
        {
            get { return ConfigurationManager.AppSettings["PreSalesQQ"]; }
        }

        public static string AfterSalesQQ
        {
            get { return ConfigurationManager.AppSettings["AfterSalesQQ"]; }
        }

        public static string FeedbackEmail
        {
            get { return ConfigurationManager.AppSettings["FeedbackEmail"]; }
        }

        public static string FeedbackTitle
        {
            get { return "云帆健康竞价助手问题反馈"; }
        }

        /// <summary>
        /// 打开与该 QQ 号的会话（需要本机装有 QQ）
        /// </summary>
        public static void CallQQ(string qq)
        {
            try
            {
                // qq is inserted into the URI as given. Process.Start hands the tencent: link to
                // whatever protocol handler is registered; if that fails, the error is only
                // logged.
                Process.Start(string.Format("tencent://message/?uin={0}&Site=&Menu=yes", qq));
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
        }

        /// <summary>
        /// 软件版本（主程序集版本，取前 fieldCount 段），状态栏显示用
        /// </summary>
        public static string GetVersionText(int fieldCount)
        {
            return string.Format("软件版本：{0}", GetVersion(fieldCount));
        }

        /// <summary>
        /// 软件版本号（授权记录中上报）
        /// </summary>
        public static string GetVersion(int fieldCount)
        {
            return (Assembly.GetEntryAssembly() ?? typeof(CommonCenter).Assembly).GetName().Version.ToString(fieldCount);
        }

        /// <summary>
        /// 在控件的界面线程上执行；isAsync 为 true 时不等待执行完成
        /// </summary>
        public static void RunInvokeAction(Action action, Control control, bool isAsync = false)
        {
            // With a null control, or when no marshalling is needed, the action runs at once on
            // the calling thread, even if isAsync is true.
            if (control != null && control.InvokeRequired)
            {
                if (isAsync)
                {
                    control.BeginInvoke(action);
                }
                else
                {
                    control.Invoke(action);
                }
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// 执行，失败时记录日志并在 1 秒后重试，最多执行 retryCount 次；最后一次的异常抛给调用者
        /// </summary>
        public static void RunRetryAction(Action action, int retryCount)
        {
            // i counts attempts from 1, so a retryCount of 0 or 1 gives a single attempt. Only the
            // failures before the last attempt are logged.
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

        public static void EnsureDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public static void EnsureFile(string path)
        {
            if (!File.Exists(path))
            {
                EnsureDirectory(Path.GetDirectoryName(path));
                // Disposed at once so the handle isn't held open and the file can be written to
                // straight away.
                File.Create(path).Dispose();
            }
        }

        #region 健康关键词

        /// <summary>
        /// 医疗健康类的字词：关键词含其中之一即为健康关键词
        /// </summary>
        private static readonly string[] HealthTerms = new string[]
        {
            "医", "病", "症", "疗", "药", "诊", "科", "痛", "炎", "癌", "瘤", "疮", "孕", "产", "整形", "体检", "健康",
        };

        public static bool IsHealthWord(string word)
        {
            // Matches on substrings, so a single character such as "科" makes any word that
            // contains it a health word. Null or empty gives false.
            return !string.IsNullOrEmpty(word) && HealthTerms.Any(t => word.Contains(t));
        }

        #endregion

        #region 地域

        /// <summary>
        /// Built on first read and reused after that; later changes to the mapping list are not
        /// picked up.
        /// </summary>
        private static List<VALNOTRARegion> _regions;

        /// <summary>
        /// 可选的竞价地域（省、直辖市和境外地区），由 RegionMapping 的地域表生成；“当前地域”不在其中，见 VALNOTRARegion.CurrentRegion
        /// </summary>
        public static IEnumerable<VALNOTRARegion> Regions
        {
            get
            {
                if (_regions == null)
                {
                    // Entries whose ajax code is "0" are left out. Both codes must parse as
                    // integers.
                    _regions = RegionMapping.GetRegionMappingList()
                        .Where(r => r.AjaxRegion != "0")
                        .Select(r => new VALNOTRARegion(int.Parse(r.AjaxRegion), int.Parse(r.ApiRegion), r.Name))
                        .ToList();
                }
                return _regions;
            }
        }

        /// <summary>
        /// 所有地域（含下级地域和当前地域）
        /// </summary>
        private static IEnumerable<VALNOTRARegion> AllRegions
        {
            get
            {
                // CurrentRegion comes first, so a lookup matching its codes returns it before any
                // listed region. A null Children list counts as empty.
                return new[] { VALNOTRARegion.CurrentRegion }
                    .Concat(Regions.SelectMany(r => new[] { r }.Concat(r.Children ?? new List<VALNOTRARegion>())));
            }
        }

        /// <summary>
        /// 按网页（ajax）地域代码查找，找不到为 null
        /// </summary>
        public static VALNOTRARegion GetVALNOTRARegionByAjaxId(int ajaxId)
        {
            return AllRegions.FirstOrDefault(r => r.AjaxId == ajaxId);
        }

        /// <summary>
        /// 按 API 地域代码查找，找不到为 null
        /// </summary>
        public static VALNOTRARegion GetVALNOTRARegionByApiId(int apiId)
        {
            return AllRegions.FirstOrDefault(r => r.ApiId == apiId);
        }

        /// <summary>
        /// 任务的地域：childAjaxId 大于 0 时为该下级地域，否则为 API 代码为 parentApiId 的地域
        /// </summary>
        public static VALNOTRARegion GetVALNOTRARegionById(int parentApiId, int childAjaxId)
        {
            // The child is looked up only among the parent's children; an unknown parent gives
            // null rather than a fallback. A childAjaxId of 0 or less selects the parent itself.
            if (childAjaxId > 0)
            {
                VALNOTRARegion parent = GetVALNOTRARegionByApiId(parentApiId);
                if (parent != null && parent.Children != null)
                {
                    return parent.Children.FirstOrDefault(c => c.AjaxId == childAjaxId);
                }
                return null;
            }
            return GetVALNOTRARegionByApiId(parentApiId);
        }

        #endregion
    }
}
