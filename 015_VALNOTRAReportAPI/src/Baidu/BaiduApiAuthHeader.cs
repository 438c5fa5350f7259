/*
 * Holds the user name, password and token that the Baidu service wrappers copy into each SOAP
 * AuthHeader.
 */
namespace VALNOTRA.Report.API.Baidu
{
    using VALNOTRA.Report.API.BaiduApiCreativeService;
    using VALNOTRA.Report.Model;

    /// <summary>
    /// 百度统一认证头部
    /// </summary>
    public class BaiduApiAuthHeader
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Token { get; set; }
    }
}
