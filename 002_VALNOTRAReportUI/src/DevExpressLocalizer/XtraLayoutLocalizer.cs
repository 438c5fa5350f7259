using DevExpress.XtraLayout.Localization;

namespace VALNOTRA.Report.UI.DevExpressLocalizer
{
    /// <summary>
    /// 布局的中文文字（XtraStringLocalizerService.Activate 设为当前）；未列出的文字用控件库的默认值
    /// </summary>
    public class XtraLayoutLocalizer : LayoutLocalizer
    {
        private static XtraLayoutLocalizer obj;
        public static XtraLayoutLocalizer Instance
        {
            get
            {
                // Created lazily on first use. The lock plus the second null check keeps two
                // threads from each building an instance.
                if (obj == null)
                    lock (typeof(XtraLayoutLocalizer))
                        if (obj == null)
                            obj = new XtraLayoutLocalizer();
                return obj;
            }
        }
    }
}
