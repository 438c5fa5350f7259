using System.Collections.Generic;

namespace VALNOTRA.Report.API.Qihu
{
    /// <summary>
    /// 接口返回的错误。返回体中的failures列表每项为一个错误（code、message），
    /// Position为出错对象在请求数组中的位置，从零开始。
    /// </summary>
    public class ApiFailure
    {
        public int code { get; set; }

        public string message { get; set; }

        public int Position { get; set; }

        /// <summary>
        /// Null or empty when the call succeeded; ThrowException checks only this list.
        /// </summary>
        public List<ApiFailure> failures { get; set; }
    }

    /// <summary>
    /// 接口返回头：本次消耗配额、剩余配额、结果码
    /// </summary>
    public class ApiHeader
    {
        public int QuotaCost { get; set; }

        public int QuotaRemain { get; set; }

        public int ResultCode { get; set; }
    }
}
