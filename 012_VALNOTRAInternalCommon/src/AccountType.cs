/*
 * Account kinds; NotSpeed is an alias sharing Normal's value, 1.
 */
namespace VALNOTRA.Internal.Common
{
    public enum AccountType
    {
        Normal = 1,
        AccountSpeed = 2,
        NotSpeed = Normal,
    }
}
