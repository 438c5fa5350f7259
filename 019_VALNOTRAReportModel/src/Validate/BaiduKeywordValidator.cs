/*
 * Validates a Baidu keyword, either whole or one property at a time. The whole-object method feeds
 * Name, PcDestinationUrl, MobileDestinationUrl and Price in turn to the per-property method and
 * gathers every failure into one list. The per-property method maps the property number to
 * BaiduKeywordProperty and runs that property's rules in order, stopping at the first one that
 * fails, so each property yields at most one result carrying a numeric code.
 */
using System;
using VALNOTRA.Report.Model.Validate;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// Registered in the validation service under the BaiduKeyword detail type.
    /// </summary>
    class BaiduKeywordValidator : VALNOTRAObjectBaseValidator
    {
        /// <summary>
        /// Throws ArgumentException unless the object is a BaiduKeyword; results is always a new
        /// list, empty when all four properties pass.
        /// </summary>
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            BaiduKeyword keyword = valnotraObj as BaiduKeyword;
            if (keyword == null)
            {
                throw new ArgumentException("BaiduKeyword is required.");
            }
            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            // This initial list is replaced by each out call, so it only serves as a holder.
            System.Collections.Generic.List<VALNOTRAObjectValidationResult> propertyResults = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>();
            if (!TryValidate(valnotraObj, (int)BaiduKeywordProperty.Name, keyword.Name, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)BaiduKeywordProperty.PcDestinationUrl, keyword.PcDestinationUrl, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)BaiduKeywordProperty.MobileDestinationUrl, keyword.MobileDestinationUrl, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            if (!TryValidate(valnotraObj, (int)BaiduKeywordProperty.Price, keyword.Price, out propertyResults))
            {
                results.AddRange(propertyResults);
            }
            // results is never null here, so this is true exactly when no property failed.
            return (results == null || results.Count == 0);
        }

        /// <summary>
        /// Starts with results null, which is also what a passing or unknown property returns, so a
        /// caller must treat null as success.
        /// </summary>
        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out System.Collections.Generic.List<VALNOTRAObjectValidationResult> results)
        {
            BaiduKeyword keyword = valnotraObj as BaiduKeyword;
            if (keyword == null)
            {
                throw new ArgumentException("BaiduKeyword is required.");
            }
            results = null;
            BaiduKeywordProperty property = (BaiduKeywordProperty)propertyEnum;
            switch (property)
            {
                case BaiduKeywordProperty.Name:
                    // Name is required: null, a non-string value or an empty string gives 901633;
                    // then the length must pass CheckTextFieldLengthContainsCN with bounds 1 and
                    // 40 (901634), none of the listed ASCII and full-width punctuation may appear
                    // (940001), and it may not end in a comma (940002).
                    string propertyValueStr = propertyValue as string;
                    if (string.IsNullOrEmpty(propertyValueStr))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.Name.ToString(), 901633)
                        };
                    }
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(propertyValueStr, 1, 40))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.Name.ToString(), 901634)
                        };
                    }
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckContainBadChar(propertyValueStr, "!@$%^*()_{}=:|;\\<>?·！￥……（）——【】：“”；‘’《》？\\[\\]"))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.Name.ToString(), 940001)
                        };
                    }
                    if (results == null && !VALNOTRAObjectValidationUtility.CheckTextEndOfInvalidChar(propertyValueStr, ","))
                    {
                        results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.Name.ToString(), 940002)
                        };
                    }
                    break;
                case BaiduKeywordProperty.PcDestinationUrl:
                    propertyValueStr = propertyValue as string;
                    // The PC URL is optional, so null or empty passes; otherwise it must pass
                    // CheckTextFieldLength with a limit of 1024 (901662) and then
                    // CheckDestinationUrl (940003).
                    if (!string.IsNullOrEmpty(propertyValueStr))
                    {
                        if (!VALNOTRAObjectValidationUtility.CheckTextFieldLength(propertyValueStr, 1024))
                        {
                            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.PcDestinationUrl.ToString(), 901662)
                            };
                        }
                        if (results == null && !VALNOTRAObjectValidationUtility.CheckDestinationUrl(propertyValueStr))
                        {
                            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.PcDestinationUrl.ToString(), 940003) };
                        }
                    }
                    break;
                case BaiduKeywordProperty.MobileDestinationUrl:
                    propertyValueStr = propertyValue as string;
                    // Same optional rules as the PC URL, but with a limit of 1017 and the codes
                    // 901669 and 940004.
                    if (!string.IsNullOrEmpty(propertyValueStr))
                    {
                        if (!VALNOTRAObjectValidationUtility.CheckTextFieldLength(propertyValueStr, 1017))
                        {
                            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1)
                            {
                                new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.MobileDestinationUrl.ToString(), 901669)
                            };
                        }
                        if (results == null && !VALNOTRAObjectValidationUtility.CheckDestinationUrl(propertyValueStr))
                        {
                            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.MobileDestinationUrl.ToString(), 940004) };
                        }
                    }
                    break;
                case BaiduKeywordProperty.Price:
                    // A null price passes. Otherwise Convert.ToSingle converts the value, which
                    // throws for text that is not a number; the price must lie within 0 to 999.99
                    // inclusive, so 1000 or -0.5 give 940005 while 0 and 999.99 pass.
                    if (propertyValue != null)
                    {
                        float price = Convert.ToSingle(propertyValue);
                        if (price < 0 || price > 999.99f)
                        {
                            results = new System.Collections.Generic.List<VALNOTRAObjectValidationResult>(1) { new VALNOTRAObjectValidationResult(keyword, BaiduKeywordProperty.Price.ToString(), 940005) };
                        }
                    }
                    break;
                // Property numbers with no case pass and leave results null.
                default:
                    break;
            }
            return (results == null || results.Count == 0);
        }        
    }
}
