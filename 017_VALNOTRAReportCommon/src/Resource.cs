using System.Resources;

namespace VALNOTRA.Report.Common
{
    /// <summary>
    /// Resource.resx 的强类型访问类（SDK 项目不生成 Designer 文件，手写于此）
    /// </summary>
    internal static class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the embedded resource name, including the
                    // namespace, or GetString fails.
                    resourceMan = new ResourceManager("VALNOTRA.Report.Common.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// 奇虎地域表：每行“名称\tID\t标记”，以 CRLF 分行；标记 0 为省份，否则为所属省份的 ID
        /// </summary>
        internal static string QihuRegions
        {
            // Null if the resource is missing.
            get { return ResourceManager.GetString("QihuRegions"); }
        }
    }
}
