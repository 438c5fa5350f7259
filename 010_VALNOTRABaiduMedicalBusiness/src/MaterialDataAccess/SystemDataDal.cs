using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;
using SecurityHelper = VALNOTRA.Report.DAL.Comm.SecurityHelper;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// SystemData.db：账户（密码如报表程序一样以 SecurityHelper 加密保存）、系统配置；任务和物料也在此库（见 TaskDal、MaterialDal）
    /// </summary>
    class SystemDataDal : ISystemDataDal
    {
        /// <summary>
        /// Order matters: ID must stay first, because updates skip the first column and use it as
        /// the key.
        /// </summary>
        private static readonly string[] AccountColumns = { "ID", "Name", "Password", "Token", "SecretQuestion", "SecretAnwser", "Mobile", "AccountType", "TMType", "Hospital", "UserSettingDomain", "IsSpecifiedDomains", "RegionTarget", "AccountBalance", "AccountCost" };

        /// <summary>
        /// All tables of SystemData.db, created together when the file is new.
        /// </summary>
        internal static readonly string Schema =
            "create table Accounts(ID integer primary key, Name text, Password text, Token text, SecretQuestion text, SecretAnwser text, Mobile text, AccountType integer, TMType integer, Hospital text, UserSettingDomain text, IsSpecifiedDomains integer, RegionTarget text, AccountBalance real, AccountCost real);" +
            "create table SystemConfigs(ConfigType integer primary key, TypeName text, Content text);" +
            TaskDal.TaskSchema + MaterialDal.Schema;

        internal static T Run<T>(Func<SQLiteConnection, T> work)
        {
            return SqliteDb.Run("SystemData.db", Schema, work);
        }

        private static DynamicParameters AccountParams(VALNOTRAAccount account)
        {
            // A plain VALNOTRAAccount supplies only these four fields; the other columns get
            // defaults.
            VALNOTRAAccountData data = account as VALNOTRAAccountData ?? new VALNOTRAAccountData { ID = account.ID, Name = account.Name, Password = account.Password, Token = account.Token };
            DynamicParameters parameters = SqliteDb.Params(data, AccountColumns);
            // Added after Params so the encrypted value replaces the plain one.
            parameters.Add("Password", SecurityHelper.EncryptVALNOTRA(account.Password));
            return parameters;
        }

        public bool SaveBaiduTuiguangUser(VALNOTRAAccount account)
        {
            return Run(c => c.Execute(SqliteDb.InsertSql("Accounts", AccountColumns), AccountParams(account))) > 0;
        }

        public List<VALNOTRAAccountData> GetAllBaiduTuiguangUser()
        {
            // Passwords are read encrypted and decrypted in place.
            List<VALNOTRAAccountData> accounts = Run(c => SqliteDb.Query<VALNOTRAAccountData>(c, "select * from Accounts order by ID"));
            accounts.ForEach(a => a.Password = SecurityHelper.DecryptVALNOTRA(a.Password));
            return accounts;
        }

        public void UpdateAccountDomain(VALNOTRAAccountData account)
        {
            Run(c => c.Execute("update Accounts set UserSettingDomain=@UserSettingDomain, IsSpecifiedDomains=@IsSpecifiedDomains where ID=@ID",
                SqliteDb.Params(account, new[] { "ID", "UserSettingDomain", "IsSpecifiedDomains" })));
        }

        public VALNOTRAAccount UpdateBaiduTuiguangUser(VALNOTRAAccount account)
        {
            // For example, "update Accounts set Name=@Name,Password=@Password,... where ID=@ID".
            string sql = "update Accounts set " + string.Join(",", AccountColumns.Skip(1).Select(n => n + "=@" + n)) + " where ID=@ID";
            Run(c => c.Execute(sql, AccountParams(account)));
            // The returned object still holds the plain password.
            return account;
        }

        public void DeleteBaiduTuiguangUser(IEnumerable<VALNOTRAAccountData> accounts)
        {
            Run(c => c.Execute("delete from Accounts where ID in @Ids", new { Ids = accounts.Select(a => a.ID).ToList() }));
        }

        public void SaveSystemConfig<T>(ConfigType configType, T config)
        {
            // The runtime type name is stored so a subtype can be read back. config must not be
            // null.
            Run(c => c.Execute("insert or replace into SystemConfigs(ConfigType, TypeName, Content) values(@ConfigType, @TypeName, @Content)",
                new { ConfigType = (int)configType, TypeName = config.GetType().AssemblyQualifiedName, Content = XmlSerializerHelper.Serialize(config) }));
        }

        public object GetSystemConfig(ConfigType configType)
        {
            var row = Run(c => c.Query("select TypeName, Content from SystemConfigs where ConfigType=@ConfigType", new { ConfigType = (int)configType }).FirstOrDefault());
            // Type.GetType resolves the assembly-qualified name saved with the config.
            return row == null ? null : XmlSerializerHelper.Deserialize(Type.GetType((string)row.TypeName), (string)row.Content);
        }
    }
}
