/*
 * Validates a BaiduUnit's name and price and reports each failure as a
 * VALNOTRAObjectValidationResult with a numeric message code. The whole-object TryValidate runs
 * the per-property TryValidate for Name and then Price, and gathers their failures in that order.
 * The per-property method can also be called alone with one value. Both methods throw
 * ArgumentException when the object is not a BaiduUnit, and they return true only when no result
 * was produced.
 */
using System;
using System.Collections.Generic;

namespace VALNOTRA.Report.Model.Validate
{
    class BaiduUnitValidator : VALNOTRAObjectBaseValidator
    {
        #region ISEMObjectValidation 成员

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results)
        {
            var unit = valnotraObj as BaiduUnit;
            if (unit == null) throw new System.ArgumentException("BaiduUnit is required.");

            results = new List<VALNOTRAObjectValidationResult>();

            var tempResult = new List<VALNOTRAObjectValidationResult>();

            //验证名称
            if (!TryValidate(valnotraObj, (int)BaiduUnitProperty.Name, unit.Name, out tempResult))
            {
                // The per-property call leaves its out list null on success, so AddRange is
                // reached only after a failure, when the list holds one result.
                results.AddRange(tempResult);
            }

            //出价
            if (!TryValidate(valnotraObj, (int)BaiduUnitProperty.Price, unit.Price, out tempResult))
            {
                results.AddRange(tempResult);
            }

            return results == null || results.Count == 0;
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results)
        {
            var unit = valnotraObj as BaiduUnit;
            if (unit == null) throw new System.ArgumentException("BaiduUnit is required.");

            results = null;

            var property = (BaiduUnitProperty)propertyEnum;
            switch (property)
            {
                case BaiduUnitProperty.Name:
                    var name = propertyValue as string;
                    // A null or empty name, or a value that is not a string, gives 901412 and
                    // skips the length check, so a name yields at most one result.
                    if (string.IsNullOrEmpty(name))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(unit, BaiduUnitProperty.Name.ToString(), 901412)
                        };
                        break;
                    }

                    if (!VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(name, 1, 30))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(unit, BaiduUnitProperty.Name.ToString(), 901413)
                        };
                        break;
                    }

                    break;

                case BaiduUnitProperty.Price:
                    float price = 0f;
                    // The value is parsed from its ToString text, so a boxed float, a double or a
                    // numeric string all work. The range is open at both ends: 0 and 1000 give
                    // 930001, while 0.01 and 999.99 pass.
                    if (propertyValue == null 
                        || !float.TryParse(propertyValue.ToString(), out price)
                        || price <= 0f
                        || price >= 1000)
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(unit, BaiduUnitProperty.Price.ToString(), 930001)
                        };
                    }
                    break;
                default:
                    break;
            }

            return results == null || results.Count == 0;
        }

        #endregion
    }
}
