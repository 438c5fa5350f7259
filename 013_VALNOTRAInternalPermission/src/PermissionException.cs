/*
 * LoginException carries a LoginFaultType, exposed through FaultType, so callers can tell which
 * kind of login failure occurred.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;

namespace VALNOTRA.Internal.Permission
{  
    public class LoginException : ApplicationException
    {        
        LoginFaultType _faultType;

        public LoginException(LoginFaultType faultType)
        {
            _faultType = faultType;
        }

        public LoginFaultType FaultType { get { return _faultType; } }
    }

    public enum LoginFaultType
    { 
        UnmatchedUserNameAndPassword, //错误的用户名和密码
        UnpermissiveLogin,//不允许的登录
        NoAuthorization, //未经许可
        NoManagedAdvertiser //没可管理的账户
    }
}
