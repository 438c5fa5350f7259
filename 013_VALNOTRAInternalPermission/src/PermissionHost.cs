/*
 * Holds login state for the process: a shared PermissionHost whose CurrentUser records who is
 * signed in, and one PermissionService instance that PermissionConnector uses for its calls.
 */
using VALNOTRATools.Permission;
using VALNOTRA.Internal.Common;


namespace VALNOTRA.Internal.Permission
{   
    public class PermissionHost
    {
        public static PermissionHost Default = new PermissionHost();
        public static readonly PermissionService Service = new PermissionService();

        public LoginUser CurrentUser
        {
            get;
            set;
        }
    }

    public class LoginUser
    {
        private string _name;
        private string _pwd;
        
        /// <summary>
        /// 当前登录用户名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 当前登录用户密码
        /// </summary>
        public string Pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// 已授权的SEM账户
        /// </summary>
        public AccountInfo[] BaiduAccounts
        {
            // Holds AccountInfo records, the type ValidateAccount returns from the service.
            get;set;
        }
    }
}
