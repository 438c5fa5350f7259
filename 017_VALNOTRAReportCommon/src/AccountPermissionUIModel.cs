/*
 * Wraps one account for the authorization-status window and turns its nullable IsExpired flag,
 * dates and engine-specific figures into display strings. A null IsExpired means the account was
 * never authorized, so the date columns show "-" and the status reads 未授权. True selects 已过期 and
 * false selects 已授权. Cost and Balance choose the concrete account subclass from the engine type
 * and format the figure with two decimals.
 */
using System;

using VALNOTRA.Report.Model;

namespace VALNOTRA.Report.Common
{
    /// <summary>
    /// 账户授权状态窗口专用数据类
    /// </summary>
    public class AccountPermissionUIModel
    {
        VALNOTRAAccountBase account;
        /// <summary>
        /// 账户
        /// </summary>
        public VALNOTRAAccountBase Account
        {
            get { return account; }
        }

        public AccountPermissionUIModel(VALNOTRAAccountBase account )
        {
            this.account = account; 
        }

        /// <summary>
        /// 账户名称
        /// </summary>
        public string Name
        {
            get { return account.Name; }
        }

        /// <summary>
        /// 搜索引擎
        /// </summary>
        public string SearchEngineText
        {
            // Looks up the display text for the account's engine type in
            // CommonCenter.DicSearchEngineTypes, indexed by SeachEngineType.
            get { return CommonCenter.DicSearchEngineTypes[account.SeachEngineType]; }
        }

        public string StartDateText
        {
            get
            {
                // An unauthorized account (IsExpired null) has no meaningful dates, so both date
                // columns show "-" before either date is read.
                if (!this.account.IsExpired.HasValue)
                    return "-";

                DateTime? authDate = this.account.AuthorizedDate;
                return (authDate.HasValue == false) ? "-" : this.account.AuthorizedDate.Value.ToString("yyyy-MM-dd");
            }
        }

        public string EndDateText
        {
            get
            {
                if (!this.account.IsExpired.HasValue)
                    return "-";
                DateTime? expDate = this.account.ExpiredDate;
                // An authorized account with no expiry date never expires, so it shows 永不过期
                // instead of a yyyy-MM-dd date.
                return (expDate.HasValue == false) ? "永不过期" : this.account.ExpiredDate.Value.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 账户状态
        /// </summary>
        public string LimitStatusText
        {
            get
            {

                if (!account.IsExpired.HasValue)
                {
                    return "未授权";
                }
                else
                {

                    if (account.IsExpired.Value)
                    {
                        return "已过期";
                    }
                    else
                    {
                        return "已授权";
                    }
                }
            }
        }
        /// <summary>
        /// Fixed captions that don't depend on the account.
        /// </summary>
        public string EditText { get { return "编辑"; } }

        public string RemoveText { get { return "删除"; } }

        public string Cost
        {
            get
            {

                // The engine type decides which subclass the account is cast to with as, so each
                // account must be the subclass that matches its SeachEngineType. F2 gives two
                // decimals, so 12.5 becomes "12.50".
                if (account.SeachEngineType == SearchEngineType.BaiduEngine)
                {
                    return (account as BaiduAccount).Cost.ToString("F2");
                }
                else if (account.SeachEngineType == SearchEngineType.QihuEngine)
                {
                    return (account as QihuAccount).Cost.ToString("F2");
                }
                else if (account.SeachEngineType == SearchEngineType.SogouEngine)
                {
                    return (account as SogouAccount).Cost.ToString("F2");
                }

                // Any other engine type has no figure here and shows "0" rather than "0.00".
                return "0";
            }
        }

        public string Balance
        {
            get
            {
                // Uses the same engine-to-subclass dispatch as Cost but reads Balance; unmatched
                // engine types also fall through to "0".
                if (account.SeachEngineType == SearchEngineType.BaiduEngine)
                {
                    return (account as BaiduAccount).Balance.ToString("F2");
                }
                else if (account.SeachEngineType == SearchEngineType.QihuEngine)
                {
                    return (account as QihuAccount).Balance.ToString("F2");
                }
                else if (account.SeachEngineType == SearchEngineType.SogouEngine)
                {
                    return (account as SogouAccount).Balance.ToString("F2");
                }

                return "0";
            }
        }
    }
}
