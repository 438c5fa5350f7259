/*
 * Extends the base account with licence dates, contact fields, speed-account settings and medical
 * account data, and turns them into Chinese display text for an account list. Local accounts are
 * the constructor's default. They show "-" for both dates and an unauthorized status, whatever the
 * stored dates or expiry flag say.
 */
using System;

namespace VALNOTRA.Internal.Common
{
    public class VALNOTRAAccountData : VALNOTRA.Common.VALNOTRAAccount
    {
        public int ImageIndex { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string SecretQuestion { get; set; }

        public string SecretAnwser { get; set; }

        public string Mobile { get; set; }

        public bool IsExpired { get; set; }

        public bool IsLocalAccount { get; set; }

        public VALNOTRAAccountData()
        {
            IsLocalAccount = true;
        }

        public string StartDateText
        {
            get
            {
                if (IsLocalAccount)
                    return "-";
                if (!StartDate.HasValue)
                    return "-";
                return StartDate.Value.ToString("yyyy-MM-dd");
            }
        }

        public string EndDateText
        {
            get
            {
                // Checked in order: local accounts show "-", and a stored end date is shown as
                // yyyy-MM-dd. With no end date, a non-expired account reads as never expiring and
                // an expired one shows "-".
                if (IsLocalAccount)
                    return "-";
                if (EndDate.HasValue)
                    return EndDate.Value.ToString("yyyy-MM-dd");
                if (!EndDate.HasValue && !IsExpired)
                    return "永不过期";
                return "-";
            }
        }

        public string LimitStatusText
        {
            get
            {
                // IsLocalAccount takes priority over IsExpired, so a local account never shows as
                // expired.
                if (IsLocalAccount)
                    return "未授权";
                if (IsExpired)
                    return "已过期";

                return "已授权";
            }
        }

        public string EditText
        {
            get
            {
                return "编辑";
            }
        }

        public string RemoveText
        {
            get
            {
                return "删除";
            }
        }

        public string LoginStatusText { get; set; }

        public string LoginText
        {
            get
            {
                return "手动登陆";
            }
        }

        #region 实现流量

        /// <summary>
        /// Maps the flag onto AccountType: true sets AccountSpeed and false sets NotSpeed. Reading
        /// it gives true only for AccountSpeed.
        /// </summary>
        public bool IsSpeedAccount
        {
            get
            {
                return AccountType == Internal.Common.AccountType.AccountSpeed;
            }
            set
            {
                AccountType = value ? AccountType.AccountSpeed : AccountType.NotSpeed;
            }
        }

        public AccountType AccountType { get; set; }

        public string[] Hospital { get; set; }

        public string[] UserSettingDomain { get; set; }

        public bool IsSpecifiedDomains { get; set; }

        public int[] RegionTarget { get; set; }

        #endregion

        #region 健康医疗账户

        public double AccountBalance { get; set; }

        public double AccountCost { get; set; }

        public VALNOTRAAccountDataType TMType { get; set; }

        public string TuiGuangMedicalAccountTypeText
        {
            get
            {
                // Only the Medical type reads as a health account; every other TMType value reads
                // as non-health.
                return TMType == VALNOTRAAccountDataType.Medical ? "健康账户" : "非健康账户";
            }
        }

        #endregion
    }
}
