//------------------------------------------------------------------------------
// 强类型资源类（对应 Properties\Resources.resx；图片是占位的空白 PNG）
//------------------------------------------------------------------------------

namespace VALNOTRA.Baidu.Medical.UI.Properties {
    using System;


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALNOTRA.Baidu.Medical.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap AccountDownload_32 {
            get {
                object obj = ResourceManager.GetObject("AccountDownload_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Account_Group_16 {
            get {
                object obj = ResourceManager.GetObject("Account_Group_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Account_WebSiteEdit_16 {
            get {
                object obj = ResourceManager.GetObject("Account_WebSiteEdit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Copy_16 {
            get {
                object obj = ResourceManager.GetObject("Copy_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Edit_16 {
            get {
                object obj = ResourceManager.GetObject("Edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Export_16 {
            get {
                object obj = ResourceManager.GetObject("Export_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Feedback_32 {
            get {
                object obj = ResourceManager.GetObject("Feedback_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap GetPoaition_16 {
            get {
                object obj = ResourceManager.GetObject("GetPoaition_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Global_Accelerate_16 {
            get {
                object obj = ResourceManager.GetObject("Global_Accelerate_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Global_Settings_16 {
            get {
                object obj = ResourceManager.GetObject("Global_Settings_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Helper_Docs_32 {
            get {
                object obj = ResourceManager.GetObject("Helper_Docs_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Info_16 {
            get {
                object obj = ResourceManager.GetObject("Info_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LivePosition_16 {
            get {
                object obj = ResourceManager.GetObject("LivePosition_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Locate_Word_16 {
            get {
                object obj = ResourceManager.GetObject("Locate_Word_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Logo_eldavia {
            get {
                object obj = ResourceManager.GetObject("Logo_eldavia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Monitor_Folder_16 {
            get {
                object obj = ResourceManager.GetObject("Monitor_Folder_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Monitor_Folder_Root_16 {
            get {
                object obj = ResourceManager.GetObject("Monitor_Folder_Root_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ObjectAccount_16 {
            get {
                object obj = ResourceManager.GetObject("ObjectAccount_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ObjectPlan_16 {
            get {
                object obj = ResourceManager.GetObject("ObjectPlan_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ObjectPlan_Paused_16 {
            get {
                object obj = ResourceManager.GetObject("ObjectPlan_Paused_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ObjectUnit_16 {
            get {
                object obj = ResourceManager.GetObject("ObjectUnit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ObjectUnit_Paused_16 {
            get {
                object obj = ResourceManager.GetObject("ObjectUnit_Paused_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Run_16 {
            get {
                object obj = ResourceManager.GetObject("Run_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Run_32 {
            get {
                object obj = ResourceManager.GetObject("Run_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Stop_16 {
            get {
                object obj = ResourceManager.GetObject("Stop_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Stop_32 {
            get {
                object obj = ResourceManager.GetObject("Stop_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Add_16 {
            get {
                object obj = ResourceManager.GetObject("Task_Add_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Delete_16 {
            get {
                object obj = ResourceManager.GetObject("Task_Delete_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Edit_16 {
            get {
                object obj = ResourceManager.GetObject("Task_Edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Nomal_16 {
            get {
                object obj = ResourceManager.GetObject("Task_Nomal_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Run_16 {
            get {
                object obj = ResourceManager.GetObject("Task_Run_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_TimerStatus_16 {
            get {
                object obj = ResourceManager.GetObject("Task_TimerStatus_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_Timer_16 {
            get {
                object obj = ResourceManager.GetObject("Task_Timer_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Task_WordsStop_16 {
            get {
                object obj = ResourceManager.GetObject("Task_WordsStop_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Trial_32 {
            get {
                object obj = ResourceManager.GetObject("Trial_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Undo_16 {
            get {
                object obj = ResourceManager.GetObject("Undo_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap skin_colors_32 {
            get {
                object obj = ResourceManager.GetObject("skin_colors_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
