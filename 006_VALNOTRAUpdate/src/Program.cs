using System;
using System.Windows.Forms;

namespace VALNOTRA.Update {
    static class Program {
        /// <summary>
        /// 升级程序入口：update.exe &lt;UpdateUrl&gt; &lt;MainExeName&gt;（主程序以两个参数启动本程序）
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            // Missing arguments leave UpdateUrl and MainExeName null instead of stopping startup.
            CommonHelper.UpdateUrl = args.Length > 0 ? args[0] : null;
            CommonHelper.MainExeName = args.Length > 1 ? args[1] : null;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UpdateForm());
        }
    }
}
