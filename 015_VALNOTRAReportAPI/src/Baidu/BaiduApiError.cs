namespace VALNOTRA.Report.API.Baidu
{
    /// <summary>
    /// One failure item converted from a batch service reply. Code and Message are taken from the
    /// service as given.
    /// </summary>
    public class BaiduApiError
    {/// <summary>
     /// /错误码
     /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 在Service接口中的位置,从零开始
        /// </summary>
        public int Position { get; set; }
    }
}
