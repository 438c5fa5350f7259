using System.Drawing;
using System.IO;
using System.Resources;

namespace VALNOTRA.Report.Model
{
    /// <summary>
    /// ResourceError.resx 的强类型访问类（SDK 项目不生成 Designer 文件，手写于此）。
    /// 图片以 PNG 字节存放，读取时转成 Image。
    /// </summary>
    internal static class ResourceError
    {
        /// <summary>
        /// Created on first use and then reused. The base name must match the embedded .resx name,
        /// or GetObject returns null for every image.
        /// </summary>
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("VALNOTRA.Report.Model.ResourceError", typeof(ResourceError).Assembly);
                }
                return resourceMan;
            }
        }

        private static Image GetImage(string name)
        {
            // A missing name gives null bytes, and the MemoryStream constructor then throws. The
            // stream is left open because GDI+ needs it for as long as the Image lives.
            return Image.FromStream(new MemoryStream((byte[])ResourceManager.GetObject(name)));
        }

        /// <summary>
        /// Each getter decodes a new Image on every call, so the caller owns each instance and
        /// repeated reads allocate again.
        /// </summary>
        internal static Image Star10_0 { get { return GetImage("Star10_0"); } }
        internal static Image Star10_1 { get { return GetImage("Star10_1"); } }
        internal static Image Star10_2 { get { return GetImage("Star10_2"); } }
        internal static Image Star10_3 { get { return GetImage("Star10_3"); } }
        internal static Image Star10_4 { get { return GetImage("Star10_4"); } }
        internal static Image Star10_5 { get { return GetImage("Star10_5"); } }
        internal static Image Star10_6 { get { return GetImage("Star10_6"); } }
        internal static Image Star10_7 { get { return GetImage("Star10_7"); } }
        internal static Image Star10_8 { get { return GetImage("Star10_8"); } }
        internal static Image Star10_9 { get { return GetImage("Star10_9"); } }
        internal static Image Star10_10 { get { return GetImage("Star10_10"); } }
    }
}
