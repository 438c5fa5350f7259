/*
 * Holds four validators, for Qihu units, Qihu accounts, Qihu ads and Baidu plans, each registered
 * by the validation service under its detail type. In each, the whole-object TryValidate passes a
 * fixed set of properties to the per-property TryValidate and collects the failures. The
 * per-property method casts the number to its own property enum and runs that property's rules in
 * order, each later rule only while results is still null, so a call reports at most one numeric
 * code. Both methods throw ArgumentException for an object of the wrong class.
 */
using System;

namespace VALNOTRA.Report.Model.Validate
{
    class QihuUnitValidator : VALNOTRAObjectBaseValidator
    {
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            QihuUnit unit = valnotraObj as QihuUnit;
            if (unit == null)
            {
                throw new ArgumentException("QihuUnit is required.");
            }

            // results starts empty and gains the failures of Name and then Price; the starting
            // propertyResults list is replaced by each out call.
            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            System.Collections.Generic.List<VALNOTRAObjectValidationResult> propertyResults = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            if (!TryValidate(valnotraObj, (int)QihuUnitProperty.Name, unit.Name, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)QihuUnitProperty.Price, unit.Price, out propertyResults))
            {
                results.AddRange(propertyResults);
            }

            // results is never null here, so true means both properties passed.
            return (results == null || results.Count == 0);
        }

        /// <summary>
        /// Called by the whole-object method and by the service for single-property checks;
        /// propertyValue is read as the type each case expects.
        /// </summary>
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            QihuUnit unit = valnotraObj as QihuUnit;
            if (unit == null)
            {
                throw new ArgumentException("QihuUnit is required.");
            }
            // Null stays the answer for a passing or unknown property, so callers must accept null
            // as success.
            results = null;
            QihuUnitProperty property = (QihuUnitProperty)propertyEnum;
            switch (property)
            {
                case QihuUnitProperty.Name:

                    string propertyValueStr = propertyValue as string;
                    // Name is required: null, a non-string or an empty value gives 49001. Because
                    // of the else, the length check only sees non-empty text and must find it
                    // within 1 to 32 by CheckTextFieldLengthContainsCN, else 49002.
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(unit, QihuUnitProperty.Name.ToString(), 49001) };
                    }
                    else if (!VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(propertyValueStr, 1, 32))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(unit, QihuUnitProperty.Name.ToString(), 49002) };
                    }
                    break;
                case QihuUnitProperty.Price:
                    float propertyvalueFloat = 0;
                    // Price is required, unlike the Baidu keyword price. The value goes through
                    // ToString and float.TryParse with the current culture, so null, non-numeric
                    // text, anything below 0.3 or anything above 999.99 gives 49003. The bounds
                    // compare as double: 0.3f widens to about 0.30000001 and 999.99f to about
                    // 999.98999, so both end values pass.
                    if (propertyValue == null
                        || !float.TryParse(propertyValue.ToString(), out propertyvalueFloat)
                        || propertyvalueFloat < 0.3
                        || propertyvalueFloat > 999.99
                        )
                    {
                        results =
                       new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                       {
                            new VALNOTRAObjectValidationResult(unit, QihuUnitProperty.Price.ToString(), 49003)
                       };
                    }
                    break;
                default:
                    break;
            }
            return (results == null || results.Count == 0);
        }
    }


    /// <summary>
    /// Validates a Qihu account, whose only checked property is Budget.
    /// </summary>
    class QihuAccountValidator : VALNOTRAObjectBaseValidator
    {
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            QihuAccount account = valnotraObj as QihuAccount;
            if (account == null)
            {
                throw new ArgumentException("QihuAccount is required.");
            }

            // Only Budget is checked, so results holds at most one entry.
            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            System.Collections.Generic.List<VALNOTRAObjectValidationResult> propertyResults = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            if (!TryValidate(valnotraObj, (int)QihuAccountProperty.Budget, account.Budget, out propertyResults))
            {
                results.AddRange(propertyResults);
            }

            return (results == null || results.Count == 0);
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            QihuAccount account = valnotraObj as QihuAccount;
            if (account == null)
            {
                throw new ArgumentException("QihuAccount is required.");
            }
            results = null;
            QihuAccountProperty property = (QihuAccountProperty)propertyEnum;
            switch (property)
            {
                case QihuAccountProperty.Budget:
                    int i = 0;
                    // The budget must parse as an int from its text, so decimal text such as 35.5
                    // fails; it must be 0 or at least 30, and a multiple of 10. So 0, 30 and 500
                    // pass, while 20, 35 and -10 give 29001. A null value throws
                    // NullReferenceException from ToString instead of reporting a result.
                    if (!int.TryParse(propertyValue.ToString(), out i) || i < 0 || ((i < 30 && i > 0) || i % 10 != 0))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(account, QihuAccountProperty.Budget.ToString(), 29001)
                        };
                    }
                    break;
                default:
                    break;
            }
            // True when the budget passed or the property number has no case.
            return (results == null || results.Count == 0);
        }
    }


    /// <summary>
    /// The whole-object check covers only Name and DestinationUrl (checked by the PcDestinationUrl
    /// rule). Description1 and PcDisplayUrl are checked only when asked for by property number.
    /// </summary>
    class QihuAdValidator : VALNOTRAObjectBaseValidator
    {
        /// <summary>
        /// Throws ArgumentException for anything but a QihuAd, then collects the failures of Name
        /// and DestinationUrl into a new list.
        /// </summary>
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            QihuAd ad = valnotraObj as QihuAd;
            if (ad == null)
            {
                throw new ArgumentException("QihuAd is required.");
            }

            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            System.Collections.Generic.List<VALNOTRAObjectValidationResult> propertyResults = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            if (!TryValidate(valnotraObj, (int)QihuAdProperty.Name, ad.Name, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)QihuAdProperty.DestinationUrl, ad.DestinationUrl, out propertyResults))
            {
                results.AddRange(propertyResults);
            }

            // results is never null, so true means neither property failed.
            return (results == null || results.Count == 0);
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            QihuAd ad = valnotraObj as QihuAd;
            if (ad == null)
            {
                throw new ArgumentException("QihuAd is required.");
            }
            // Unknown property numbers fall to default and return true with results null.
            results = null;
            QihuAdProperty property = (QihuAdProperty)propertyEnum;
            switch (property)
            {
                case QihuAdProperty.Name:
                    string propertyValueStr = propertyValue as string;
                    // Name fails with 69001 when it is null, not a string, or only whitespace,
                    // since it is trimmed before the emptiness test.
                    if (propertyValueStr == null || string.IsNullOrEmpty(propertyValueStr.Trim()))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, QihuAdProperty.Name.ToString(), 69001) };
                    }
                    // The length must be within 0 to 50 as measured by
                    // CheckTextFieldLengthCNTrimWildcardAndEnter, else 69002; the text reaches
                    // this check only when it is not blank.
                    if (results == null && !QihuObjectValidationUtility.CheckTextFieldLengthCNTrimWildcardAndEnter(propertyValueStr, 0, 50))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, QihuAdProperty.Name.ToString(), 69002) };
                    }
                    // Then none of #, @, $, * or the listed bracket and shape symbols may appear,
                    // else 69003.
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckContainBadChar(propertyValueStr, "#@$*【】『』○●△▲◎☆★◇◆□■▽▼⊙¤"))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, QihuAdProperty.Name.ToString(), 69003) };
                    }
                    break;
                case QihuAdProperty.Description1:
                    propertyValueStr = propertyValue as string;
                    // Description1 is required (69004), but unlike Name, whitespace-only text is
                    // not rejected here because it is not trimmed first.
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, QihuAdProperty.Description1.ToString(), 69004) };
                    }
                    // The bad-character check comes before the length check here, the reverse of
                    // Name, so text with both problems reports 69006, not 69005. This symbol list
                    // leaves out the #, @, $ and * that Name forbids.
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckContainBadChar(propertyValueStr, "【】『』○●△▲◎☆★◇◆□■▽▼⊙¤"))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, QihuAdProperty.Description1.ToString(), 69006) };
                    }
                    // The length must be within 0 to 80 under the Qihu utility, else 69005.
                    if (results == null && !QihuObjectValidationUtility.CheckTextFieldLengthCNTrimWildcardAndEnter(propertyValueStr, 0, 80))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, QihuAdProperty.Description1.ToString(), 69005) };
                    }
                    break;
                case QihuAdProperty.PcDestinationUrl:
                    propertyValueStr = propertyValue as string;
                    // The PC destination URL is required: empty gives 69010, failing the 1024
                    // length check gives 69011, and failing CheckDestinationUrl gives 69012.
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(ad, QihuAdProperty.PcDestinationUrl.ToString(), 69010)
                            };
                    }
                    // Null or empty text has already set results, so the length and URL checks
                    // only see non-empty text.
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckTextFieldLength(propertyValueStr, 1024))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(ad, QihuAdProperty.PcDestinationUrl.ToString(), 69011)
                            };
                    }
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckDestinationUrl(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(ad, QihuAdProperty.PcDestinationUrl.ToString(), 69012)
                            };
                    }
                    break;
                case QihuAdProperty.PcDisplayUrl:
                    propertyValueStr = propertyValue as string;
                    // The display URL reuses code 69010 for an empty value, so only the property
                    // name in the result tells the two URL cases apart.
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(ad, QihuAdProperty.PcDisplayUrl.ToString(), 69010)
                            };
                    }

                    // It must then pass a length check with limit 36 (69008) and CheckDisplayUrl
                    // (69009).
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckTextFieldLength(propertyValueStr, 36))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(ad, QihuAdProperty.PcDisplayUrl.ToString(), 69008)
                            };
                    }
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckDisplayUrl(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(ad, QihuAdProperty.PcDisplayUrl.ToString(), 69009)
                            };
                    }
                    break;
                default:
                    break;
            }
            return (results == null || results.Count == 0);
        }

    }


    /// <summary>
    /// Checks a Baidu plan's Name, Budget and PriceRatio; the ratio is passed under the Ratio
    /// property.
    /// </summary>
    class BaiduPlanValidator : VALNOTRAObjectBaseValidator
    {
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            BaiduPlan plan = valnotraObj as BaiduPlan;
            if (plan == null)
            {
                throw new ArgumentException("BaiduPlan is required.");
            }

            // Failures from the three checks are appended in the order Name, Budget, Ratio.
            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            System.Collections.Generic.List<VALNOTRAObjectValidationResult> propertyResults = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            if (!TryValidate(valnotraObj, (int)BaiduPlanProperty.Name, plan.Name, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            // Budget is passed boxed; its ToString text is what the Budget rule parses.
            if (!TryValidate(valnotraObj, (int)BaiduPlanProperty.Budget, plan.Budget, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            // PriceRatio is a float, so the Ratio rule receives a boxed float here.
            if (!TryValidate(valnotraObj, (int)BaiduPlanProperty.Ratio, plan.PriceRatio, out propertyResults))
            {
                results.AddRange(propertyResults);
            }

            return (results == null || results.Count == 0);
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            BaiduPlan plan = valnotraObj as BaiduPlan;
            if (plan == null)
            {
                throw new ArgumentException("BaiduPlan is required.");
            }
            // Null means pass for every case, including unknown property numbers.
            results = null;
            BaiduPlanProperty property = (BaiduPlanProperty)propertyEnum;
            switch (property)
            {
                case BaiduPlanProperty.Name:
                    string propertyValueStr = propertyValue as string;
                    // Name is required (901201); non-empty text must be 1 to 30 long by
                    // CheckTextFieldLengthContainsCN, else 901202.
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(plan, BaiduPlanProperty.Name.ToString(), 901201) };
                    }
                    else if (!VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(propertyValueStr, 1, 30))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(plan, BaiduPlanProperty.Name.ToString(), 901202) };
                    }
                    break;
                case BaiduPlanProperty.Budget:
                    float budgetFloat;
                    if (propertyValue != null && float.TryParse(propertyValue.ToString(), out budgetFloat) && budgetFloat != 0)
                    {
                        double budget = Convert.ToDouble(propertyValue);
                        if (budget < 50 || budget > 10000000)
                        {
                            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(plan, BaiduPlanProperty.Budget.ToString(), 920001) };
                        }
                    }
                    break;
                case BaiduPlanProperty.Ratio:
                    // Convert.ToSingle turns a null value into 0, which then fails; text that is
                    // not a number throws instead. The ratio must lie within 0.1 to 10, and the
                    // lower bound compares as a double, so 0.1f (about 0.1000000015) and 10 pass
                    // while 0.05 or 10.5 give 920002.
                    float ratio = Convert.ToSingle(propertyValue);
                    if (ratio < 0.1 || ratio > 10f)
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(plan, BaiduPlanProperty.Ratio.ToString(), 920002) };
                    }
                    break;
                default:
                    break;
            }
            return (results == null || results.Count == 0);
        }
    }
}
