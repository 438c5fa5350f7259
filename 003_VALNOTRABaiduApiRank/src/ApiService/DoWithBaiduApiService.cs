using System;
using VALNOTRA.BaiduApiRank;
using VALNOTRA.Common;

namespace VALNOTRA.API.Service
{
    public static class DoWithBaiduApiService
    {
        /// <summary>
        /// 执行一次百度API调用。账户设置了API访问IP（静态IP）时，本机IP不在其中或多个线程同时调用都会使API报错，
        /// 此时抛出的异常注明账户
        /// </summary>
        public static T CheckStaticIP<T>(Func<T> apiCall, VALNOTRAAccount account)
        {
            try
            {
                return apiCall();
            }
            catch (BaiduApiException ex)
            {
                throw new Exception(string.Format("账户{0}调用百度API失败：{1}", account.Name, ex.Message), ex);
            }
        }
    }
}
