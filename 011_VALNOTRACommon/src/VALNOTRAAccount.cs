namespace VALNOTRA.Common
{
    /// <summary>
    /// This class represents the VALNOTRA account and is used to hold the account information in memory.
    /// </summary>
    public class VALNOTRAAccount : VALNOTRAModelBase
    {
        /// <summary>
        /// The password of the VALNOTRA account.
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// The login token of the VALNOTRA account.
        /// </summary>
        public string Token { get; set; }
    }
}
