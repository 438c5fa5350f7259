/*
 * Converts the status of a medical plan, unit or keyword into a DetailInfo code and a message
 * string, both written back through ref parameters. Each method is one switch, and a status with
 * no matching case leaves both ref arguments exactly as the caller passed them in.
 */
using VALNOTRA.Internal.Common.KeywordModel;
using VALNOTRA.Medical.Model;

namespace VALNOTRA.Baidu.Medical.Business
{
    public static class ErrorCodeHelper
    {
        /// <summary>
        /// 获取账户下计划的错误状态和提示
        /// </summary>
        public static void GetPlanErrorInfo(MedicalPlanStatus status, ref DetailInfo errorCode, ref string errorMessage)
        {
            // Because both outputs are ref parameters, the caller must initialise them first, and
            // those starting values become the result for any plan status other than the three
            // listed.
            switch (status)
            {
                // Each message is the name of the DetailInfo member it goes with. For example,
                // BudgetExceeded gives DetailInfo.PlanBudgetOut and "PlanBudgetOut".
                case MedicalPlanStatus.BudgetExceeded:
                    errorCode = DetailInfo.PlanBudgetOut;
                    errorMessage = "PlanBudgetOut";
                    break;
                case MedicalPlanStatus.Paused:
                    errorCode = DetailInfo.PlanPaused;
                    errorMessage = "PlanPaused";
                    break;
                case MedicalPlanStatus.Pending:
                    errorCode = DetailInfo.PlanPending;
                    errorMessage = "PlanPending";
                    break;
            }
        }
        /// <summary>
        /// 获取账户下单元的错误状态和提示
        /// </summary>
        public static void GetUnitErrorInfo(MedicalUnitStatus status, ref DetailInfo errorCode, ref string errorMessage)
        {
            switch (status)
            {
                // BudgetExceeded falls through to Failed, so these two unit statuses get the same
                // code and message. Paused is the only unit status with its own pair.
                case MedicalUnitStatus.BudgetExceeded:
                case MedicalUnitStatus.Failed:
                    errorCode = DetailInfo.PlanPaused;
                    errorMessage = "PlanPaused";
                    break;
                case MedicalUnitStatus.Paused:
                    errorCode = DetailInfo.UnitPaused;
                    errorMessage = "UnitPaused";
                    break;
            }
        }
        /// <summary>
        /// 获取账户下关键词的错误状态和提示
        /// </summary>
        public static void GetKeywordErrorInfo(MedicalWordStatus status, ref DetailInfo errorCode, ref string errorMessage)
        {
            // Five keyword statuses are mapped. Any other status leaves the caller's code and
            // message as they were.
            switch (status)
            {
                case MedicalWordStatus.Paused:
                    errorCode = DetailInfo.KeywordPaused;
                    errorMessage = "KeywordPaused";
                    break;
                case MedicalWordStatus.SystemPause:
                    errorCode = DetailInfo.KeywordNotSuitable;
                    errorMessage = "KeywordNotSuitable";
                    break;
                case MedicalWordStatus.WaitActivate:
                    errorCode = DetailInfo.KeywordToBeActivated;
                    errorMessage = "KeywordToBeActivated";
                    break;
                case MedicalWordStatus.OnCheck:
                    errorCode = DetailInfo.KeywordUnderReview;
                    errorMessage = "KeywordUnderReview";
                    break;
                case MedicalWordStatus.LowSearchVolume:
                    errorCode = DetailInfo.KeywordLowSearchVolume;
                    errorMessage = "KeywordLowSearchVolume";
                    break;
            }
        }
    }
}
