/*
 * Holds the JSON reply of the verify endpoint, field names matching the wire format.
 */
using System;

namespace VALNOTRATools.Permission
{
    public class ServiceResult
    {
        /// <summary>
        /// Only 0 is treated as success by VerifyPermissionByName.
        /// </summary>
        public int status { get; set; }

        public string errmsg { get; set; }

        public AccountResult account { get; set; }

        /// <summary>
        /// The time string is signed by the server; the client checks sign against Encrypt("time="
        /// + time).
        /// </summary>
        public string time { get; set; }

        public string sign { get; set; }
    }

    /// <summary>
    /// Its dates are non-nullable, so copied AccountInfo dates always carry a value.
    /// </summary>
    public class AccountResult
    {
        /// <summary>
        /// 账户名
        /// </summary>
        public string account_name { get; set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public int product_code { get; set; }

        /// <summary>
        /// 授权日期
        /// </summary>
        public DateTime authorized_time { get; set; }

        /// <summary>
        /// 过期日期
        /// </summary>
        public DateTime expired_time { get; set; }
    }
}
