using System.Collections.Generic;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// 把验证和服务器的错误码转成提示文字。表里没有的错误码显示为“错误码：xxx”
    /// </summary>
    public sealed class VALNOTRAServerErrorManger
    {
        /// <summary>
        /// One shared instance. The tables are filled by field initialisers and only read
        /// afterwards.
        /// </summary>
        private static readonly VALNOTRAServerErrorManger _default = new VALNOTRAServerErrorManger();

        public static VALNOTRAServerErrorManger Default
        {
            get { return _default; }
        }

        /// <summary>
        /// Holds the codes raised by the local Baidu validators (910001 for the account and
        /// 950001–950010 for ads, in the 9x000x scheme) together with other Baidu codes. Codes must
        /// be unique within this table.
        /// </summary>
        private readonly Dictionary<int, string> dicBaiduMessages = new Dictionary<int, string>()
        {
            { 910001, "账户预算须为0（不限定）或在50到10000000之间" },
            { 901201, "推广计划名称不能为空" },
            { 901202, "推广计划名称长度不能超过30个字符" },
            { 920001, "推广计划预算须为0（不限定）或在50到10000000之间" },
            { 920002, "移动出价比例须在0.1到10之间" },
            { 901412, "推广单元名称不能为空" },
            { 901413, "推广单元名称长度不能超过30个字符" },
            { 930001, "推广单元出价须大于0且小于1000" },
            { 901633, "关键词不能为空" },
            { 901634, "关键词长度不能超过40个字符" },
            { 940001, "关键词含有非法字符" },
            { 940002, "关键词不能以逗号结尾" },
            { 901662, "关键词访问URL长度不能超过1024个字符" },
            { 940003, "关键词访问URL格式不正确" },
            { 901669, "关键词移动访问URL长度不能超过1017个字符" },
            { 940004, "关键词移动访问URL格式不正确" },
            { 940005, "关键词出价须在0到999.99之间" },
            { 950001, "创意标题不能为空" },
            { 950002, "创意标题长度不能超过50个字符" },
            { 950003, "创意描述1不能为空" },
            { 950004, "创意描述1长度不能超过80个字符" },
            { 950005, "创意访问URL不能为空" },
            { 950006, "创意访问URL长度不能超过1024个字符" },
            { 950007, "创意访问URL格式不正确" },
            { 950008, "创意显示URL不能为空" },
            { 950009, "创意显示URL长度不能超过36个字符" },
            { 950010, "创意显示URL格式不正确" },
        };

        /// <summary>
        /// Kept apart from the Baidu table because the two code sets are looked up independently.
        /// Passing a Qihu code to GetBaiduServerMessage gives the fallback text.
        /// </summary>
        private readonly Dictionary<int, string> dicQihuMessages = new Dictionary<int, string>()
        {
            { 29001, "账户预算须为0（不限定），或不小于30且为10的整数倍" },
            { 39001, "推广计划名称不能为空" },
            { 39002, "推广计划名称长度不能超过32个字符" },
            { 39003, "推广计划预算须为0（不限定）或在30到1000000之间" },
            { 39004, "推广计划的开始日期不能晚于结束日期" },
            { 39005, "新建推广计划的开始日期不能早于今天" },
            { 49001, "推广组名称不能为空" },
            { 49002, "推广组名称长度不能超过32个字符" },
            { 49003, "推广组出价须在0.3到999.99之间" },
            { 59001, "关键词不能为空" },
            { 59002, "关键词长度不能超过40个字符" },
            { 59003, "关键词出价须为0或在0.3到999.99之间" },
            { 59004, "关键词含有非法字符" },
            { 59005, "关键词访问URL长度不能超过1024个字符" },
            { 59006, "关键词访问URL格式不正确" },
            { 69001, "创意标题不能为空" },
            { 69002, "创意标题长度不能超过50个字符" },
            { 69003, "创意标题含有非法字符" },
            { 69004, "创意描述1不能为空" },
            { 69005, "创意描述1长度不能超过80个字符" },
            { 69006, "创意描述1含有非法字符" },
            { 69008, "创意显示URL长度不能超过36个字符" },
            { 69009, "创意显示URL格式不正确" },
            { 69010, "创意URL不能为空" },
            { 69011, "创意访问URL长度不能超过1024个字符" },
            { 69012, "创意访问URL格式不正确" },
        };

        public string GetBaiduServerMessage(int code)
        {
            return GetMessage(dicBaiduMessages, code);
        }

        public string GetQihuServerMessage(int code)
        {
            return GetMessage(dicQihuMessages, code);
        }

        private static string GetMessage(Dictionary<int, string> messages, int code)
        {
            string message;
            // An unknown code never throws. For example, 123 gives "错误码：123".
            return messages.TryGetValue(code, out message) ? message : "错误码：" + code;
        }
    }
}
