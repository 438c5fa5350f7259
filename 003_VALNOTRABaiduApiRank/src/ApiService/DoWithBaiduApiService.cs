using System;
using System.Threading;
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
            // Mono's WCF client, called on a UI thread, now and then has its reply posted to that thread's
            // SynchronizationContext, which the waiting call blocks, and waits out its whole timeout; so the call runs
            // without it, and the caller's context is put back afterwards.
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return apiCall();
            }
            catch (BaiduApiException ex)
            {
                throw new Exception(string.Format("账户{0}调用百度API失败：{1}", account.Name, ex.Message), ex);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }
    }
}
