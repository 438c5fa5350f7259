/*
 * Acts as a static registry that hands out one shared data-access object per interface. Each
 * public static field is created when the class is first used. Each Get method simply returns the
 * object held in its field, so every caller receives the same instance rather than a new one.
 */
using VALNOTRA.Report.DAL.InterfaceImple;
using VALNOTRA.Report.DAL.Interface;

namespace VALNOTRA.Report.DAL
{
    public class DataAccessFactory
    {
        /// <summary>
        /// The fields are public and writable, so assigning a different implementation to one of
        /// them changes what its matching Get method returns for all later callers.
        /// </summary>
        public static IMaterialDal UpdateMaterialDal = new MaterialDal();
        public static ISyncMaterialDal SyncMaterialDal = new InterfaceImple.SyncMaterialDal();
        public static QihuIMaterialDal QihuUpdateMaterialDal = new QihuMaterialDal();
        public static QihuISyncMaterialDal QihuSyncMaterialDal = new InterfaceImple.QihuSyncMaterialDal();
        public static IBaiduPerfDal BaiduPerfDal = new BaiduPerfDal();
        public static IQihuPerfDal QihuPerfDal = new InterfaceImple.QihuPerfDal();
        public static IProjectDal ProjectDal = new InterfaceImple.ProjectDal();
        public static ISearchKeywordDal SearchKeywordDal = new InterfaceImple.SearchKeywordDal();

        /// <summary>
        /// Returns the field's current value without creating anything new.
        /// </summary>
        public static IMaterialDal GetIMaterialDal()
        {
            return UpdateMaterialDal;
        }

        public static ISyncMaterialDal GetISyncMaterialDal()
        {
            return SyncMaterialDal;
        }

        public static QihuIMaterialDal GetQihuIMaterialDal()
        {
            return QihuUpdateMaterialDal;
        }
        public static QihuISyncMaterialDal GetQihuISyncMaterialDal()
        {
            return QihuSyncMaterialDal;
        }
        /// <summary>
        /// 百度效果数据
        /// </summary>
        /// <returns></returns>
        public static IBaiduPerfDal GetBaiduPerfDal()
        {
            return BaiduPerfDal;
        }
        /// <summary>
        ///360效果数据
        /// </summary>
        /// <returns></returns>
        public static IQihuPerfDal GetQihuPerfDal()
        {
            return QihuPerfDal;
        }


        /// <summary>
        /// 项目数据
        /// </summary>
        /// <returns></returns>
        public static IProjectDal GetProjectDal()
        {
            return ProjectDal;
        }

        public static ISearchKeywordDal GetSearchKeywordDal()
        {
            return SearchKeywordDal;
        }
    }
}
