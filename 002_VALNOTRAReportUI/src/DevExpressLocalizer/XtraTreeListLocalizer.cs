using DevExpress.XtraTreeList.Localization;

namespace VALNOTRA.Report.UI.DevExpressLocalizer
{
    /// <summary>
    /// 树形列表的中文文字（XtraStringLocalizerService.Activate 设为当前）；未列出的文字用控件库的默认值
    /// </summary>
    public class XtraTreeListLocalizer : TreeListLocalizer
    {
        private static XtraTreeListLocalizer obj;
        public static XtraTreeListLocalizer Instance
        {
            get
            {
                // Created lazily on first use. The lock plus the second null check keeps two
                // threads from each building an instance.
                if (obj == null)
                    lock (typeof(XtraTreeListLocalizer))
                        if (obj == null)
                            obj = new XtraTreeListLocalizer();
                return obj;
            }
        }
    }
}
