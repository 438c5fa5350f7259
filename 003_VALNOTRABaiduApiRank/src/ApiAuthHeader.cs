namespace VALNOTRA.BaiduApiRank
{
    /// <summary>
    /// API 账户验证的SOAP头信息
    /// </summary>
    public class ApiAuthHeader
    {
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// API令牌
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
    }
}
