using System;

namespace VALNOTRATools.Permission
{
    /// <summary>
    /// VerifyPermissionByName fills only the name, the authorized and expired times, and IsExpired.
    /// AdvertiserId, AccountId and CreateTime stay at their defaults there.
    /// </summary>
    public class AccountInfo
    {
        /// <summary>
        /// 广告主ID，用作后台数据录入系统唯一标识
        /// </summary>
        public long AdvertiserId { get; set; }

        /// <summary>
        /// 账户ID，对应账户的linkId,kwid或userId
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// 账户名
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 授权时间
        /// </summary>
        public DateTime? AuthorizedTime { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime? ExpiredTime { get; set; }

        /// <summary>
        /// 创建时间，权限注册时
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 是否已过期
        /// </summary>
        public bool IsExpired { get; set; }
    }
}
