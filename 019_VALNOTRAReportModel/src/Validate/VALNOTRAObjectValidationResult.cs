/*
 * Carries one validation failure: the object, the property name and the message code, plus the
 * engine type used to look up the message text. The engine type is set only by the constructors,
 * either from the object's SeachEngineType or as given directly.
 */
using System;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// VALNOTRA 对象属性验证结果
    /// </summary>
    public class VALNOTRAObjectValidationResult
    {
        /// <summary>
        /// 消息编码
        /// </summary>
        public int MessageCode { get; set; }

        public string Message
        {
            get 
            {
                // Baidu and Qihu codes are looked up through separate methods of
                // VALNOTRAServerErrorManger.Default. Sogou reaches the throw, as does the value 0
                // left by the parameterless constructor or a null object.
                if (VALNOTRASearchEngineType == SearchEngineType.Baidu)
                {
                    return VALNOTRAServerErrorManger.Default.GetBaiduServerMessage(MessageCode);
                }
                else if (VALNOTRASearchEngineType == SearchEngineType.Qihu)
                {
                    return VALNOTRAServerErrorManger.Default.GetQihuServerMessage(MessageCode);
                }
                throw new NotSupportedException(ValidateObject.SeachEngineType.ToString());
            }
        }

        /// <summary>
        /// 验证对象
        /// </summary>
        public VALNOTRAObjectBase ValidateObject { get; set; }

        /// <summary>
        /// 属性名称
        /// </summary>
        public string PropertyName { get; set; }

        public VALNOTRAObjectValidationResult() { }

        private SearchEngineType _valnoTraSearchEngineType;

        public SearchEngineType VALNOTRASearchEngineType
        {
            get { return _valnoTraSearchEngineType; }
            private set { _valnoTraSearchEngineType = value; }
        }

        public VALNOTRAObjectValidationResult(VALNOTRAObjectBase obj, string propertyName, int messageCode)
        {
            ValidateObject = obj;
            PropertyName = propertyName;
            MessageCode = messageCode;
            // With a null object the engine type stays at its default of 0, which Message does not
            // handle.
            if (obj != null)
            {
                VALNOTRASearchEngineType = obj.SeachEngineType;
            }
        }

        public VALNOTRAObjectValidationResult(SearchEngineType type, string propertyName, int messageCode)
        {
            VALNOTRASearchEngineType = type;
            PropertyName = propertyName;
            MessageCode = messageCode;
        }
    }

    /// <summary>
    /// 百度错误的类型
    /// </summary>
    public enum VALNOTRABaiduErrorType
    {
        Unknown = 0
    }
}
