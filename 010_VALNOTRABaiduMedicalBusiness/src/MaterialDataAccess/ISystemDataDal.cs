using System.Collections.Generic;
using VALNOTRA.Common;
using VALNOTRA.Internal.Common;

namespace VALNOTRA.MaterialDataAccess
{
    /// <summary>
    /// 账户（密码加密保存）和系统配置
    /// </summary>
    public interface ISystemDataDal
    {
        /// <summary>
        /// Inserts or replaces the account by ID. Returns true when a row was written.
        /// </summary>
        bool SaveBaiduTuiguangUser(VALNOTRAAccount account);

        List<VALNOTRAAccountData> GetAllBaiduTuiguangUser();

        /// <summary>
        /// 只更新用户设置的域名
        /// </summary>
        void UpdateAccountDomain(VALNOTRAAccountData account);

        /// <summary>
        /// Rewrites every column except ID and returns the same object it was given.
        /// </summary>
        VALNOTRAAccount UpdateBaiduTuiguangUser(VALNOTRAAccount account);

        /// <summary>
        /// Deletes by ID. An empty sequence deletes nothing.
        /// </summary>
        void DeleteBaiduTuiguangUser(IEnumerable<VALNOTRAAccountData> accounts);

        /// <summary>
        /// 每个ConfigType保存一份配置（XML序列化）
        /// </summary>
        void SaveSystemConfig<T>(ConfigType configType, T config);

        /// <summary>
        /// 未保存过时返回null
        /// </summary>
        object GetSystemConfig(ConfigType configType);
    }
}
