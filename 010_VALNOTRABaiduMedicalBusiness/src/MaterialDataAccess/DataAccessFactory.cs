namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 本地数据访问对象（SQLite，见 SqliteDb）。每个对象不保存状态，取得的是同一个实例。
    /// </summary>
    public class DataAccessFactory
    {
        /// <summary>
        /// One shared instance per DAL for the whole process, used from any thread.
        /// </summary>
        private static readonly ISystemDataDal SystemDataDal = new SystemDataDal();
        private static readonly MaterialDal MaterialDal = new MaterialDal();
        private static readonly TaskDal TaskDal = new TaskDal();

        public static ISystemDataDal GetISystemDataDal()
        {
            return SystemDataDal;
        }

        /// <summary>
        /// The same MaterialDal object serves IMaterialDal, IUpdateMaterialDal and
        /// ISyncMaterialDal.
        /// </summary>
        public static IMaterialDal GetIMaterialDal()
        {
            return MaterialDal;
        }

        public static IUpdateMaterialDal GetIUpdateMaterialDal()
        {
            return MaterialDal;
        }

        public static ISyncMaterialDal GetISyncMaterialDal()
        {
            return MaterialDal;
        }

        /// <summary>
        /// The same TaskDal object serves both ITaskDal and ITaskLogDal.
        /// </summary>
        public static ITaskDal GetITaskDal()
        {
            return TaskDal;
        }

        public static ITaskLogDal GetITaskLogDal()
        {
            return TaskDal;
        }
    }
}
