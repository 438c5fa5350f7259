/*
 * Reads the stored schema version through the supplied SQLite command and, when it differs from
 * the expected current version, writes the current version back. Both entry points share one lock
 * and leave the value they read in static fields of DBUpgradeHelper.
 */
using System.Data.SQLite;

namespace VALNOTRA.Report.DAL
{
    public static class DBUpgrader
    {
        private static readonly object ObjectLocak = new object();

        #region 数据库版本检测与升级

        public static void MaterialDbUpdUpgrade(SQLiteCommand command)
        {
            // The lock spans both the read and the write, so two callers cannot interleave between
            // GetVersion and SetVersion.
            lock (ObjectLocak)
            {
                DBUpgradeHelper.MaterialDbOldVersion = DBUpgradeHelper.GetVersion(command);
                if (DBUpgradeHelper.MaterialDbOldVersion == DBUpgradeHelper.MaterialDbCurrentVersion)
                {
                    return;
                }
                DBUpgradeHelper.SetVersion(command, DBUpgradeHelper.MaterialDbCurrentVersion);
            }
        }

        public static void SystemDataDbUpdUpgrade(SQLiteCommand command)
        {
            lock (ObjectLocak)
            {
                DBUpgradeHelper.SystemDbOldVersion = DBUpgradeHelper.GetVersion(command);
                if (DBUpgradeHelper.SystemDbOldVersion == DBUpgradeHelper.SystemDataDbCurrentionVersion)
                {
                    return;
                }
                DBUpgradeHelper.SetVersion(command, DBUpgradeHelper.SystemDataDbCurrentionVersion);
            }
        }

        #endregion
    }
}
