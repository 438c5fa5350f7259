/*
 * One SQL statement paired with its SQLite parameters, the unit that QihuPerfDal queues for a
 * transaction.
 */
using VALNOTRA.Report.Common;
using VALNOTRA.Report.DAL;
using VALNOTRA.Report.Model;
using System.Data.SQLite;
using VALNOTRA.Report.API.Qihu.QihuAPIModel;
using System.Data.Common;

namespace VALNOTRA.Report.DAL
{
    class SqlPara
    {
        public string Sql { get; set; }
        public SQLiteParameter [] Parameters { get; set; }
    }
}
