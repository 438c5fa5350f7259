using System;

namespace VALNOTRA.BaiduApiRank.Service
{
    /// <summary>
    /// API 调用账户Token
    /// </summary>
    public class ApiTokenInfo
    {
        /// <summary>
        /// 账户Id
        /// </summary>
        public long AccountId { get; set; }

        /// <summary>
        /// 账户名称
        /// 调用baidu api需要使用
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 账户密码
        /// 调用baidu api需要使用
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 注记为非密码错误
        /// </summary>
        public ApiTokenInfo()
        {
            // Tokens start valid; only a password error from the API clears this flag.
            IsValid = true;
        }

        /// <summary>
        /// 请求所产生的费用
        /// </summary>
        /// <remarks>
        /// 主要是防止密码错误导致大规模调用
        /// </remarks>
        public double Cost { get; set; }

        /// <summary>
        /// 是否可以协助代理请求
        /// </summary>
        /// <remarks>
        /// 如果该账户完全分配给某任务，协助账户也可以禁止该账户协助抓取
        /// </remarks>
        public bool IsAssistValid { get; set; }

        /// <summary>
        /// 最近时间
        /// </summary>
        public DateTime LastUsedTime { get; set; }

        /// <summary>
        /// 间隔时间
        /// </summary>
        public int IntervalTime { get; set; }

        /// <summary>
        /// 是否可用，如果为密码错误，则改为不可用
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// 请求记录
        /// </summary>
        RequestHistory _rh;
        /// <summary>
        /// The history is created on first use, so tokens never reported on carry none.
        /// </summary>
        private RequestHistory RequestHistory
        {
            get
            {
                if (_rh == null)
                {
                    _rh = new RequestHistory();
                }

                return _rh;
            }
        }

        /// <summary>
        /// 所请求的结果
        /// </summary>
        /// <param name="isSuccess"></param>
        public void SetRequestOnce(bool isSuccess)
        {
            //添加历史记录
            this.RequestHistory.AddOneRequestResult(isSuccess);

            //计算Token内再下次调用间隔
            this.IntervalTime = this.RequestHistory.GetNewIntervalTime(this.IntervalTime);
        }
    }
}
