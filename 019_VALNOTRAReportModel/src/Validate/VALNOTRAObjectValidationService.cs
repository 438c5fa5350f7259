/*
 * Routes model objects to the validator registered for their detail type and merges the results.
 * The constructor fills a dictionary with one validator for each of the Baidu and Qihu account,
 * plan, unit, keyword and ad detail types. The two TryValidate overloads walk the given objects,
 * look up each one's validator and call either its whole-object or its single-property check. A
 * shared instance is created once through a static field and exposed by Default.
 */
using System.Collections.Generic;
using System.Linq;
using VALNOTRA.Report.Model.Validate;

namespace VALNOTRA.Report.Model.Validate
{
    /// <summary>
    /// VALNOTRAObject验证服务
    /// </summary>
    public sealed class VALNOTRAObjectValidationService
    {
        /// <summary>
        /// VALNOTRAObject验证服务的默认实例
        /// </summary>
        public static VALNOTRAObjectValidationService Default
        {
            get { return _service; }
        }
        /// <summary>
        /// Keyed by detail type, with one validator per key; lookups find nothing for other types,
        /// such as the Sogou ones.
        /// </summary>
        private Dictionary<VALNOTRAModelDetailType, VALNOTRAObjectBaseValidator> dicValidators = new Dictionary<VALNOTRAModelDetailType, VALNOTRAObjectBaseValidator>();

        /// <summary>
        /// Each new instance builds its own set of validators, separate from the one Default
        /// returns.
        /// </summary>
        public VALNOTRAObjectValidationService()
        {
            RegisterValidator();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so registering a type twice
        /// would stop construction, and for the static instance it would surface as a
        /// TypeInitializationException.
        /// </summary>
        private void RegisterValidator()
        {
            dicValidators.Add(VALNOTRAModelDetailType.BaiduAccount, new BaiduAccountValidator());
            dicValidators.Add(VALNOTRAModelDetailType.BaiduPlan, new BaiduPlanValidator());
            dicValidators.Add(VALNOTRAModelDetailType.BaiduUnit, new BaiduUnitValidator());
            dicValidators.Add(VALNOTRAModelDetailType.BaiduKeyword, new BaiduKeywordValidator());
            dicValidators.Add(VALNOTRAModelDetailType.BaiduAd, new BaiduAdValidator());

            dicValidators.Add(VALNOTRAModelDetailType.QihuAccount, new QihuAccountValidator());
            dicValidators.Add(VALNOTRAModelDetailType.QihuPlan, new QihuPlanValidator());
            dicValidators.Add(VALNOTRAModelDetailType.QihuUnit, new QihuUnitValidator());
            dicValidators.Add(VALNOTRAModelDetailType.QihuKeyword, new QihuKeywordValidator());
            dicValidators.Add(VALNOTRAModelDetailType.QihuAd, new QihuAdValidator());
        }

        /// <summary>
        /// 判断SEMObject是否满足其提交要求（根据其中的SEMObjectDetailType，查找相应的SEMObjectBaseValidator进行验证）
        /// </summary>
        /// <param name="valnotraObjs">VALNOTRAObject集合</param>
        /// <param name="results">VALNOTRAObjectValidationResult集合（不满足的）</param>
        /// <returns>True：验证通过 False：验证不通过</returns>
        public bool TryValidate(IEnumerable<VALNOTRAObjectBase> valnotraObjs, out List<VALNOTRAObjectValidationResult> results)
        {
            // An empty but non-null sequence also throws ArgumentNullException. Any() and the loop
            // below each enumerate the sequence, so it is read twice.
            if (valnotraObjs == null || valnotraObjs.Any() == false)
            {
                throw new System.ArgumentNullException("TryValidate:valnotraObjs");
            }
            results = new List<VALNOTRAObjectValidationResult>();

            foreach (VALNOTRAObjectBase valnotraObj in valnotraObjs)
            {
                VALNOTRAObjectBaseValidator validator;
                // Objects with no registered validator are skipped and add nothing, so they count
                // as passing.
                if (dicValidators.TryGetValue(valnotraObj.VALNOTRAModelDetailType, out validator))
                {
                    List<VALNOTRAObjectValidationResult> partResults;
                    // The boolean result is ignored; only the out list decides what is merged.
                    validator.TryValidate(valnotraObj, out partResults);
                    if (partResults != null && partResults.Count > 0)
                    {
                        results.AddRange(partResults);
                    }
                }
            }
            // results is never null, so true means no object produced a failure.
            return (results == null || results.Count == 0);
        }
        /// <summary>
        /// 判断SEMObject是否满足其提交要求（根据其中的SEMObjectDetailType，查找相应的SEMObjectBaseValidator进行验证）
        /// </summary>
        /// <param name="valnotraObjs">VALNOTRAObject集合</param>
        /// <param name="propertyEnum">属性枚举</param>
        /// <param name="propertyValue">属性值</param>
        /// <param name="results">VALNOTRAObjectValidationResult集合（不满足的）</param>
        /// <returns>True：验证通过 False：验证不通过</returns>
        public bool TryValidate(IEnumerable<VALNOTRAObjectBase> valnotraObjs, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results)
        {
            if (valnotraObjs == null || valnotraObjs.Any() == false)
            {
                throw new System.ArgumentNullException("TryValidate:valnotraObjs");
            }
            results = new List<VALNOTRAObjectValidationResult>();

            foreach (VALNOTRAObjectBase valnotraObj in valnotraObjs)
            {
                VALNOTRAObjectBaseValidator validator;
                if (dicValidators.TryGetValue(valnotraObj.VALNOTRAModelDetailType, out validator))
                {
                    List<VALNOTRAObjectValidationResult> partResults;
                    // The same property number is cast to each object's own property enum, so in a
                    // mixed collection it names different properties for different object types.
                    validator.TryValidate(valnotraObj, propertyEnum, propertyValue, out partResults);
                    if (partResults != null && partResults.Count > 0)
                    {
                        results.AddRange(partResults);
                    }
                }
            }
            return (results == null || results.Count == 0);
        }
        /// <summary>
        /// Built during type initialization and returned by Default.
        /// </summary>
        private static readonly VALNOTRAObjectValidationService _service = new VALNOTRAObjectValidationService();
    }
}
