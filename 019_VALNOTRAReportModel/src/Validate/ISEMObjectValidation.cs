/*
 * Declares validation of a VALNOTRAObjectBase, either whole or for one property chosen by an int
 * property-enum value. Validate returns nothing; TryValidate returns a bool and an out result
 * list.
 */
using System.Collections.Generic;

namespace VALNOTRA.Report.Model.Validate
{
    public interface ISEMObjectValidation
    {
        #region 方法

        void Validate(VALNOTRAObjectBase valnotraObj);
        void Validate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue);
        bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results);
        bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results);
        #endregion
    }
}
