using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// Process-wide account cache: LocalAccounts holds every stored account, ValidAccounts those
    /// licensed and not expired. Both lists are guarded by locker.
    /// </summary>
    public static class AccountCacheManager
    {
        private static readonly object locker = new object();

        /// <summary>
        ///  优先关注添加账户动作
        /// </summary>
        public static event Action<VALNOTRAAccountData> AfterValidAccountAdd;

        /// <summary>
        /// 优先关注删除账户动作
        /// </summary>
        public static event Action<AccountChangedCancelEventArgs> BeforeValidAccountRemove;

        public static event Action<VALNOTRAAccountData> AfterValidAccountRemove;

        public static List<VALNOTRAAccountData> LocalAccounts { get; private set; }

        public static List<VALNOTRAAccountData> ValidAccounts { get; private set; }

        static AccountCacheManager()
        {
            LocalAccounts = new List<VALNOTRAAccountData>();
            ValidAccounts = new List<VALNOTRAAccountData>();
        }

        private static bool IsValid(VALNOTRAAccountData account)
        {
            return !account.IsLocalAccount && !account.IsExpired;
        }

        /// <summary>
        /// Replaces both lists; null leaves both empty. No add or remove events are raised.
        /// </summary>
        public static void ResetLocalAccounts(List<VALNOTRAAccountData> accounts)
        {
            lock (locker)
            {
                LocalAccounts.Clear();
                ValidAccounts.Clear();
                if (accounts != null)
                {
                    LocalAccounts.AddRange(accounts);
                    ValidAccounts.AddRange(accounts.Where(IsValid));
                }
            }
        }

        /// <summary>
        /// 按账户Id查找有效账户，找不到为 null
        /// </summary>
        public static VALNOTRAAccountData GetAccount(long accountId)
        {
            lock (locker)
            {
                return ValidAccounts.FirstOrDefault(acc => acc.ID == accountId);
            }
        }

        /// <summary>
        /// Adds an account (by Name, a second one with the same name is ignored); a valid one newly
        /// in the valid list raises AfterValidAccountAdd.
        /// </summary>
        public static void AddAccount(VALNOTRAAccountData account)
        {
            lock (locker)
            {
                if (!LocalAccounts.Any(acc => acc.Name.Equals(account.Name)))
                {
                    LocalAccounts.Add(account);
                }
                if (IsValid(account) && !ValidAccounts.Any(acc => acc.Name.Equals(account.Name)))
                {
                    ValidAccounts.Add(account);
                    if (AfterValidAccountAdd != null)
                    {
                        AfterValidAccountAdd(account);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an account. For a valid one BeforeValidAccountRemove may veto: the veto throws
        /// with its message before anything is removed; afterwards AfterValidAccountRemove is raised.
        /// </summary>
        public static void RemoveAccount(VALNOTRAAccountData account)
        {
            lock (locker)
            {
                VALNOTRAAccountData valid = ValidAccounts.FirstOrDefault(acc => acc.Name.Equals(account.Name));
                if (valid != null && BeforeValidAccountRemove != null)
                {
                    AccountChangedCancelEventArgs args = new AccountChangedCancelEventArgs(valid);
                    BeforeValidAccountRemove(args);
                    if (args.Cancel)
                    {
                        throw new Exception(args.CancelMessage);
                    }
                }
                LocalAccounts.RemoveAll(acc => acc.Name.Equals(account.Name));
                if (valid != null)
                {
                    ValidAccounts.Remove(valid);
                    if (AfterValidAccountRemove != null)
                    {
                        AfterValidAccountRemove(valid);
                    }
                }
            }
        }
    }
}
