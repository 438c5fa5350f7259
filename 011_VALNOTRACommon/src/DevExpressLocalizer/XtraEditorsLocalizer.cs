using DevExpress.XtraEditors.Controls;

namespace VALNOTRA
{
    /// <summary>
    /// 编辑器的中文文字（XtraStringLocalizerService.Activate 设为当前）；未列出的文字用控件库的默认值。
    /// 两个程序共用：命名空间 VALNOTRA 包含两个程序的 XtraStringLocalizerService 所在的命名空间。
    /// </summary>
    public class XtraEditorsLocalizer : Localizer
    {
        private static XtraEditorsLocalizer obj;
        public static XtraEditorsLocalizer Instance
        {
            get
            {
                // Double-checked locking, so only one instance is created even when it is first
                // read from several threads.
                if (obj == null)
                    lock (typeof(XtraEditorsLocalizer))
                        if (obj == null)
                            obj = new XtraEditorsLocalizer();
                return obj;
            }
        }
    }
}
