using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;

namespace VALNOTRA.Update.Properties {
    /// <summary>
    /// 强类型资源类（手写，对应 Properties\Resources.resx）。
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("VALNOTRA.Update.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// 升级窗体左侧图片（resx 中以 Base64 编码的 PNG 字符串保存）
        /// </summary>
        internal static Bitmap update {
            get {
                string png = ResourceManager.GetString("update", Culture);
                return new Bitmap(new MemoryStream(Convert.FromBase64String(png)));
            }
        }
    }
}
