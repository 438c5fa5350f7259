namespace VALNOTRATools.Permission
{
    /// <summary>
    /// In PermissionService, verification returns null unless the service reports status 0 and a
    /// matching signature, and recording swallows every failure.
    /// </summary>
    public interface IPermissionService
    {
        /// <summary>
        /// 验证权限
        /// </summary>
        /// <param name="accountName"></param>
        /// <param name="productCategory"></param>
        /// <param name="accountCategory"></param>
        /// <returns></returns>
        AccountInfo VerifyPermissionByName(string accountName, ProductCategory productCategory,
            AccountCategory accountCategory);

        /// <summary>
        /// 记录权限日志
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="accountName"></param>
        /// <param name="productCategory"></param>
        /// <param name="accountCategory"></param>
        /// <param name="ip"></param>
        /// <param name="mac"></param>
        /// <param name="machineName"></param>
        /// <param name="area"></param>
        /// <param name="versions"></param>
        /// <param name="remark"></param>
        void RecordPermission(long accountId, string accountName, ProductCategory productCategory,
            AccountCategory accountCategory, string ip, string mac, string machineName, string area,
            string versions, string remark);
    }
}
