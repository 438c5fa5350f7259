/*
 * A lazily created singleton whose Activate call switches the DevExpress XtraEditors localizer to
 * XtraEditorsLocalizer.Instance.
 */
using DevExpress.XtraEditors.Controls;

namespace VALNOTRA.Baidu.Medical.UI.TheEvent
{
	public class XtraStringLocalizerService
	{
		public const string SectionName = "DevExpress";

		private static XtraStringLocalizerService obj;

		public static XtraStringLocalizerService Default
		{
			get
			{
				if (obj == null)
				{
					// Double-checked locking on the type object, so concurrent first reads build
					// only one instance.
					lock (typeof(XtraStringLocalizerService))
					{
						if (obj == null)
						{
							obj = new XtraStringLocalizerService();
						}
					}
				}
				return obj;
			}
		}

		private XtraStringLocalizerService()
		{
		}

		public void Activate()
		{
			global::DevExpress.XtraEditors.Controls.Localizer.Active = (global::DevExpress.XtraEditors.Controls.Localizer)XtraEditorsLocalizer.Instance;
		}
	}
}
