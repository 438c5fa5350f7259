namespace VALNOTRA.Report.DAL
{
    /// <summary>
    /// Immutable description of one column for AddColumn; TableName, ColumnName and ColumnType go
    /// into DDL text word for word.
    /// </summary>
    public class ColumnInfo
    {
        public ColumnInfo(string tableName, string name, string type)
        {
            TableName = tableName;
            ColumnName = name;
            ColumnType = type;
        }

        public string TableName { get; private set; }

        public string ColumnName { get; private set; }

        public string ColumnType { get; private set; }
    }
}
