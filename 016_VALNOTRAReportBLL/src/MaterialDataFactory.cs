/*
 * Hands out one shared IMaterialBLL and one IPerformanceBLL, each created when the class's static
 * fields initialize and returned on every call.
 */
using VALNOTRA.Report.BLL.Interface;

namespace VALNOTRA.Report.BLL
{
    public class MaterialDataFactory
    {
        public static IMaterialBLL GetIMaterialBll()
        {
            return MaterialBll;
        }

        private static IMaterialBLL MaterialBll = new MaterialBLL();

        public static IPerformanceBLL GetIPerformanceBll()
        {
            return PerformanceBll;
        }

        private static IPerformanceBLL PerformanceBll = new PerformanceBLL();
    }
}
