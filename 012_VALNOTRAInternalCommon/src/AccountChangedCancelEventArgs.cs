using System.ComponentModel;

namespace VALNOTRA.Internal.Common
{
    /// <summary>
    /// Raised before a valid account is removed; a handler sets Cancel and CancelMessage to veto
    /// the removal.
    /// </summary>
    public class AccountChangedCancelEventArgs : CancelEventArgs
    {
        public VALNOTRAAccountData Account { get; private set; }
        public string CancelMessage { get; set; }

        /// <summary>
        /// Starts uncancelled, so removal proceeds unless a handler objects.
        /// </summary>
        public AccountChangedCancelEventArgs(VALNOTRAAccountData account) : base(false)
        {
            Account = account;
        }
    }
}
