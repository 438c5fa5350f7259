/*
 * Numbers project types from zero, and Single and MuliAccount alias the first two.
 */
namespace VALNOTRA.Report.Common.UIModel
{
    public enum ProjectType
    {
        SingleAccount = 0,
        MultiAccount = 1,
        Single = SingleAccount,
        MuliAccount = MultiAccount
    }
}
