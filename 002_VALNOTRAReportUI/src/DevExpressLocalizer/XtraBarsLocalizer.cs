using DevExpress.XtraBars.Localization;

namespace VALNOTRA.Report.UI.DevExpressLocalizer
{
    /// <summary>
    /// 工具栏和菜单的中文文字（XtraStringLocalizerService.Activate 设为当前）；未列出的文字用控件库的默认值
    /// </summary>
    public class XtraBarsLocalizer : BarLocalizer
    {
        private static XtraBarsLocalizer obj;
        public static XtraBarsLocalizer Instance
        {
            get
            {
                // Created on first use. The lock plus the second null check keeps two threads from
                // each building an instance.
                if (obj == null)
                    lock (typeof(XtraBarsLocalizer))
                        if (obj == null)
                            obj = new XtraBarsLocalizer();
                return obj;
            }
        }
    }
}
