namespace VALNOTRA.WebAutoLogin
{
    public static class WebAutoLoginFactory
    {
        /// <summary>
        /// 百度推广（医疗）账户的登录服务
        /// </summary>
        public static IWebAutoLogin GetBaiduTGAutoLoginService()
        {
            // The class keeps only constants, so a fresh instance per call shares nothing between
            // logins.
            return new BaiduTGAutoLogin();
        }
    }
}
