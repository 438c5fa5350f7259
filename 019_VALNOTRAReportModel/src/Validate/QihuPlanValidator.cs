/*
 * Validates a QihuPlan's name, budget and start date. The whole-object TryValidate calls the
 * per-property TryValidate for Name, Budget and StartDate in turn and gathers the failures. The
 * StartDate and EndDate cases ignore the passed value and read StartDate, EndDate and LocalStatus
 * straight from the plan, so they check the plan's current state rather than a proposed value.
 */
using System;
using System.Collections.Generic;

namespace VALNOTRA.Report.Model.Validate
{
    class QihuPlanValidator : VALNOTRAObjectBaseValidator
    {
        #region ISEMObjectValidation 成员

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, out List<VALNOTRAObjectValidationResult> results)
        {
            var plan = valnotraObj as QihuPlan;
            if (plan == null) throw new System.ArgumentException("QihuPlan is required.");

            results = new List<VALNOTRAObjectValidationResult>();

            var tempResult = new List<VALNOTRAObjectValidationResult>();

            if (!TryValidate(valnotraObj, (int)QihuPlanProperty.Name, plan.Name, out tempResult))
            {
                results.AddRange(tempResult);
            }


            if (!TryValidate(valnotraObj, (int)QihuPlanProperty.Budget, plan.Budget, out tempResult))
            {
                results.AddRange(tempResult);
            }

             // The StartDate case never reads the value argument; it takes its dates from the plan
             // itself.
             if (!TryValidate(valnotraObj, (int)QihuPlanProperty.StartDate, plan.Budget, out tempResult))
            {
                results.AddRange(tempResult);
            }

             return results == null || results.Count == 0;

        }

        public override bool TryValidate(VALNOTRAObjectBase valnotraObj, int propertyEnum, object propertyValue, out List<VALNOTRAObjectValidationResult> results)
        {
            var plan = valnotraObj as QihuPlan;
            if (plan == null) throw new System.ArgumentException("QihuPlan is required.");

            results = null;

            var property = (QihuPlanProperty)propertyEnum;
            switch (property)
            {
                case QihuPlanProperty.Name:
                    var name = propertyValue as string;
                    // A null, empty or non-string name gives 39001. Otherwise the length must lie
                    // between 1 and 32 by CheckTextFieldLengthContainsCN, or 39002 is reported.
                    if (string.IsNullOrEmpty(name))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(plan, QihuPlanProperty.Name.ToString(), 39001)
                        };
                        break;
                    }

                    if (!VALNOTRAObjectValidationUtility.CheckTextFieldLengthContainsCN(name, 1, 32))
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(plan, QihuPlanProperty.Name.ToString(), 39002)
                        };
                        break;
                    }
                    break;

                case QihuPlanProperty.Budget:
                    float budget = 0f;
                    // A null, unparseable or zero budget is accepted with no result.
                    if (propertyValue == null
                        || !float.TryParse(propertyValue.ToString(), out budget)
                        || budget == 0f)
                    {
                        break;
                    }
                    // The value is unboxed here, so it must be a boxed double such as the plan's
                    // Budget; any other boxed type throws InvalidCastException.
                    double v2 = (double)propertyValue;
                    
                    // The accepted range is 30 up to but not including 1000000: 29.99 and 1000000
                    // give 39003, while 30 and 999999.99 pass.
                    if ( v2 < 30 || v2 >= 1000000)
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        {
                            new VALNOTRAObjectValidationResult(plan, QihuPlanProperty.Budget.ToString(), 39003)
                        };
                    }
                    break;
                case QihuPlanProperty.StartDate:

                    var plan_S = valnotraObj as QihuPlan;
                    if (plan_S.EndDate != null)
                    {
                        // Only the date part of the start is used, but EndDate keeps its time of
                        // day. A start on day 5 with an end at noon on day 5 passes, while an end
                        // at midnight of day 4 fails with 39004.
                        if (plan_S.StartDate.Date > plan_S.EndDate)
                        {
                            results = new List<VALNOTRAObjectValidationResult>(1)
                            { new VALNOTRAObjectValidationResult(plan, QihuPlanProperty.StartDate.ToString(), 39004) };
                            break;
                        }
                    }
                    // A plan marked NewCreated may not start before today's local date, which
                    // gives 39005. Plans in other local states may keep past start dates.
                    if (plan_S.LocalStatus == LocalStatus.NewCreated && plan_S.StartDate.Date < DateTime.Now.Date)
                    {
                        results = new List<VALNOTRAObjectValidationResult>(1)
                        { new VALNOTRAObjectValidationResult(plan, QihuPlanProperty.StartDate.ToString(), 39005) };
                        break;
                    }
                    break;

                case QihuPlanProperty.EndDate:

                    var plan_E = valnotraObj as QihuPlan;
                    if (plan_E.EndDate != null)
                    {
                        // Here the full StartDate, time included, is compared. The failure is
                        // reported under the StartDate property name with the same code, 39004.
                        if (plan_E.StartDate > plan_E.EndDate)
                        {
                            results = new List<VALNOTRAObjectValidationResult>(1)
                            { new VALNOTRAObjectValidationResult(plan, QihuPlanProperty.StartDate.ToString(), 39004) };
                            break;
                        }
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
