/*
 * Supplies Chinese text for four DevExpress navigation-pane strings and hands every other id back
 * to the base localizer; one lazily created shared instance is the one the localizer service
 * installs.
 */
using DevExpress.XtraNavBar;

namespace VALNOTRA.Report.UI.DevExpressLocalizer
{
    public class XtraNavBarLocalizer : NavBarLocalizer
    {
        private static XtraNavBarLocalizer obj;
        public static XtraNavBarLocalizer Instance
        {
            get
            {
                // The second null test inside the lock stops two threads that both saw null from
                // each creating an instance.
                if (obj == null)
                    lock (typeof(XtraNavBarLocalizer))
                        if (obj == null)
                            obj = new XtraNavBarLocalizer();
                return obj;
            }
        }


        public override string GetLocalizedString(NavBarStringId id)
        {
            switch (id)
            {
                case NavBarStringId.NavPaneMenuAddRemoveButtons: return "添加或删除按钮（&A）";
                case NavBarStringId.NavPaneMenuShowMoreButtons: return "显示更多按钮（&M）";
                case NavBarStringId.NavPaneChevronHint: return "配置按钮";
                case NavBarStringId.NavPaneMenuShowFewerButtons: return "显示少量按钮（&F）";
            }
            // Ids not matched above keep the library's default text.
            return base.GetLocalizedString(id);
        }
    }
}
