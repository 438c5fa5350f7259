using DevExpress.XtraGrid.Localization;

namespace VALNOTRA.Report.UI.DevExpressLocalizer
{
    /// <summary>
    /// 表格的中文文字（XtraStringLocalizerService.Activate 设为当前）；未列出的文字用控件库的默认值
    /// </summary>
    public class XtraGridLocalizer : GridLocalizer
    {
        private static XtraGridLocalizer obj;
        public static XtraGridLocalizer Instance
        {
            get
            {
                // Created on first use. The lock plus the second null check keeps two threads from
                // each building an instance.
                if (obj == null)
                    lock (typeof(XtraGridLocalizer))
                        if (obj == null)
                            obj = new XtraGridLocalizer();
                return obj;
            }
        }
    }
}
