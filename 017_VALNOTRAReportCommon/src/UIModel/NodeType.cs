/*
 * Numbers tree node kinds 0 to 2, and the upper-case names are aliases with identical values.
 */
namespace VALNOTRA.Report.Common.UIModel
{
    public enum NodeType
    {
        Account = 0,
        SingleAccountProject = 1,
        MultiAccountProject = 2,
        ACCOUNT_NODE = Account,
        SINGLE_PROJECT_NODE = SingleAccountProject,
        CROSS_PROJECT_NODE = MultiAccountProject
    }
}
