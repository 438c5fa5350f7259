/*
 * Pairs any value with the text it shows, so a bar item can display readable text while callers
 * read the stored object back through Value.
 */
namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// 自定义Bar按钮模型
    /// </summary>
    public class CustomBarItemModel
    {
        private object _value;
        private string _displayText;

        public object Value
        {
            get { return _value; }
        }

        public CustomBarItemModel(object value, string displayText)
        {
            _value = value;
            _displayText = displayText;
        }

        public override string ToString()
        {
            // A null or empty text falls back to object's ToString, which gives the class's full
            // type name.
            if (string.IsNullOrEmpty(_displayText))
            {
                return base.ToString();
            }
            return _displayText;
        }
    }
}
