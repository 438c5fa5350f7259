using DevExpress.XtraEditors.Controls;

namespace VALNOTRA.Report.UI.DevExpressLocalizer
{
    /// <summary>
    /// 编辑器的中文文字（XtraStringLocalizerService.Activate 设为当前）；未列出的文字用控件库的默认值
    /// </summary>
    public class XtraEditorsLocalizer : Localizer
    {
        private static XtraEditorsLocalizer obj;
        public static XtraEditorsLocalizer Instance
        {
            get
            {
                if (obj == null)
                    lock (typeof(XtraEditorsLocalizer))
                        if (obj == null)
                            obj = new XtraEditorsLocalizer();
                return obj;
            }
        }
    }
}
