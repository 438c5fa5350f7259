using System.Collections.Generic;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// 验证器基类：子类实现两个 TryValidate，Validate 在验证不通过时抛出 VALNOTRAObjectValidationException
    /// </summary>
    public abstract class VALNOTRAObjectBaseValidator : ISEMObjectValidation
    {
        #region ISEMObjectValidation 成员

        /// <summary>
        /// The exception carries the whole list. The shown validators only return false with a
        /// non-empty list.
        /// </summary>
        public void Validate(VALNOTRAObjectBase valnotraObj)
        {
            List<VALNOTRAObjectValidationResult> results;
            if (!TryValidate(valnotraObj, out results))
            {
                throw new VALNOTRAObjectValidationException(results);
            }
        }

        /// <summary>
        /// Checks a single property value, which may differ from the object's current value, and
        /// throws on the first rule it breaks.
        /// </summary>
        public void Validate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue)
        {
            List<VALNOTRAObjectValidationResult> results;
            if (!TryValidate(valnotraObj, propertyEnum, propertyValue, out results))
            {
                throw new VALNOTRAObjectValidationException(results);
            }
        }

        public abstract bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results);

        public abstract bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results);

        #endregion
    }
}
