/*
 * Exposes one shared PermissionService instance, created at type initialization.
 */
using VALNOTRATools.Permission;

namespace VALNOTRA.Report.Permission
{
    public static class PermissionHost
    {
        public readonly static PermissionService Service = new PermissionService();
    }
}
