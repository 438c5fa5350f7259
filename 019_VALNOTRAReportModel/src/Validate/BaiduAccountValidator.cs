using System;
using System.Collections.Generic;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// Validates only the account budget, with the same range as a plan budget. Codes follow the
    /// 9x000x scheme of the other Baidu validators (account 91, plan 92, unit 93, keyword 94, ad 95).
    /// </summary>
    class BaiduAccountValidator : VALNOTRAObjectBaseValidator
    {
        /// <summary>
        /// Returns true only with an empty list. On failure the list holds every property failure,
        /// never null.
        /// </summary>
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results)
        {
            // A wrong object type is a caller error, so it throws instead of being reported as a
            // validation result.
            BaiduAccount account = valnotraObj as BaiduAccount;
            if (account == null)
            {
                throw new ArgumentException("BaiduAccount is required.");
            }
            results = new List<VALNOTRAObjectValidationResult>();
            List<VALNOTRAObjectValidationResult> propertyResults;
            if (!TryValidate(valnotraObj, (int)BaiduAccountProperty.Budget, account.Budget, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            return results.Count == 0;
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results)
        {
            BaiduAccount account = valnotraObj as BaiduAccount;
            if (account == null)
            {
                throw new ArgumentException("BaiduAccount is required.");
            }
            // Stays null when the value passes, so callers of this overload must accept null
            // results on success.
            results = null;
            switch ((BaiduAccountProperty)propertyEnum)
            {
                case BaiduAccountProperty.Budget:
                    // 0 means no limit; any other budget must lie within 50 to 10000000.
                    double budget = propertyValue == null ? 0 : Convert.ToDouble(propertyValue);
                    if (budget != 0 && (budget < 50 || budget > 10000000))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(account, BaiduAccountProperty.Budget.ToString(), 910001) };
                    }
                    break;
                // Properties this validator does not know always pass.
                default:
                    break;
            }
            return results == null || results.Count == 0;
        }
    }

    /// <summary>
    /// Validates an ad's title, first description and PC landing and display URLs; the first
    /// failing rule of each property is reported.
    /// </summary>
    class BaiduAdValidator : VALNOTRAObjectBaseValidator
    {
        /// <summary>
        /// Properties are checked in the order title, description 1, destination URL, display URL,
        /// and results keep that order. Every property is checked even after an earlier one fails.
        /// </summary>
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results)
        {
            BaiduAd ad = valnotraObj as BaiduAd;
            if (ad == null)
            {
                throw new ArgumentException("BaiduAd is required.");
            }
            results = new List<VALNOTRAObjectValidationResult>();
            List<VALNOTRAObjectValidationResult> propertyResults;
            if (!TryValidate(valnotraObj, (int)BaiduAdProperty.Name, ad.Name, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)BaiduAdProperty.Description1, ad.Description1, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)BaiduAdProperty.PcDestinationUrl, ad.PcDestinationUrl, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)BaiduAdProperty.PcDisplayUrl, ad.PcDisplayUrl, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            return results.Count == 0;
        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results)
        {
            BaiduAd ad = valnotraObj as BaiduAd;
            if (ad == null)
            {
                throw new ArgumentException("BaiduAd is required.");
            }
            results = null;
            BaiduAdProperty property = (BaiduAdProperty)propertyEnum;
            // A non-string value becomes null here, so it is reported as empty (950001, 950003,
            // 950005 or 950008).
            string text = propertyValue as string;
            // 0 means valid. Each property branch stops at its first failing rule, so at most one
            // code is reported per property.
            int code = 0;
            switch (property)
            {
                case BaiduAdProperty.Name:
                    // 标题：必填，1-50
                    if (string.IsNullOrEmpty(text)) code = 950001;
                    else if (!VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(text, 1, 50)) code = 950002;
                    break;
                case BaiduAdProperty.Description1:
                    // 描述1：必填，1-80
                    if (string.IsNullOrEmpty(text)) code = 950003;
                    else if (!VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(text, 1, 80)) code = 950004;
                    break;
                case BaiduAdProperty.PcDestinationUrl:
                    // 访问URL：必填，不超过 1024，格式正确
                    if (string.IsNullOrEmpty(text)) code = 950005;
                    else if (!VALNOTRAObjectValidationUtility.CheckTextFieldLength(text, 1024)) code = 950006;
                    else if (!VALNOTRAObjectValidationUtility.CheckDestinationUrl(text)) code = 950007;
                    break;
                case BaiduAdProperty.PcDisplayUrl:
                    // 显示URL：必填，不超过 36，格式正确
                    if (string.IsNullOrEmpty(text)) code = 950008;
                    else if (!VALNOTRAObjectValidationUtility.CheckTextFieldLength(text, 36)) code = 950009;
                    else if (!VALNOTRAObjectValidationUtility.CheckDisplayUrl(text)) code = 950010;
                    break;
                default:
                    break;
            }
            if (code != 0)
            {
                // The property name from the enum is the key the result carries.
                results = new List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(ad, property.ToString(), code) };
            }
            return results == null || results.Count == 0;
        }
    }
}
