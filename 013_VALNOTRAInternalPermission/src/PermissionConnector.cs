/*
 * Links the client to the permission service held by PermissionHost. ValidateAccount asks whether
 * an account name is authorized, and RecordLogin reports each account with machine and network
 * details. In trial mode validation is answered locally. Each detail is gathered in its own try
 * block that logs failures, so a value that can't be read is sent as an empty string.
 */
using System;
using System.Text;
using System.Management;
using System.Net;
using System.IO;
using VALNOTRATools.Permission;
using VALNOTRA.Internal.Common;
using VALNOTRA.Common;

namespace VALNOTRA.Internal.Permission
{
    public class PermissionConnector
    {
        public static readonly PermissionConnector Default = new PermissionConnector();

        public AccountInfo ValidateAccount(string accountName)
        {
            // The trial result never expires, carries the current time and is built without
            // contacting the service.
            if (CommonCenter.IsTrialMode) return new AccountInfo()
            {
                 AccountName = accountName
                ,AuthorizedTime = DateTime.Now
                ,CreateTime = DateTime.Now
                ,ExpiredTime = null
                ,IsExpired = false
            };
            AccountInfo infoResult = null;
            // infoResult is only set inside the lambda, so it stays null if the lambda never
            // completes an assignment.
            CommonCenter.RunRetryAction(() => infoResult = PermissionHost.Service.VerifyPermissionByName(
                accountName
                , ProductCategory.BaiduMedicalBidding
                , AccountCategory.Baidu)
                , 2);         
            return infoResult;
        }

        public void RecordLogin(VALNOTRAAccountData[] accounts)
        {
            //获取Mac信息
            string MAC = string.Empty;
            try
            {
                ManagementClass mgc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mgc.GetInstances();
                // Each adapter with IPEnabled "True" overwrites MAC, so the last such adapter in
                // enumeration order wins.
                foreach (ManagementObject mo in moc)
                {

                    if (mo["IPEnabled"].ToString() == "True")
                        MAC = mo["MacAddress"].ToString();
                }
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
            //获取IP地址以及归属地
            var ip = string.Empty;
            var ipSource = string.Empty;
            try
            {
                Uri objUrl = new Uri("http://1111.ip138.com/ic.asp");
                HttpWebRequest objWebRequst = (HttpWebRequest)WebRequest.Create(objUrl);
                objWebRequst.Method = "GET";
                objWebRequst.ContentType = "text/html; charset=gb2312";
                objWebRequst.GetResponse();
                HttpWebResponse objWebResponse = (HttpWebResponse)objWebRequst.GetResponse();
                using (StreamReader objSR = new StreamReader(objWebResponse.GetResponseStream(), Encoding.GetEncoding("GB2312")))
                {
                    var objStr = objSR.ReadToEnd();
                    // The page is cut at its center tags and the second piece is parsed. The IP is
                    // the text inside the first square brackets, and the source is the text after
                    // "来自：". A page of any other shape throws IndexOutOfRangeException, which is
                    // logged, and ip may already be filled when ipSource fails.
                    var arry = objStr.Split(new string[] { "<center>", "</center>" }, StringSplitOptions.RemoveEmptyEntries);
                    ip = arry[1].Split(new string[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    ipSource = arry[1].Split(new string[] { "来自：" }, StringSplitOptions.RemoveEmptyEntries)[1];

                }
                objWebRequst.Abort();
                objWebResponse.Close();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
            string productVer = CommonCenter.GetVersion(4);
            string signature = string.Empty;
            try
            {
                // Formatted as host name, a slash, then Windows user name; a failure leaves it
                // empty.
                signature = System.Net.Dns.GetHostName() + "/" + System.Environment.UserName;
            }
            catch
            {
            }
            try
            {
                // One try wraps the whole loop, so an exception for one account stops reports for
                // the accounts after it. A null array is likewise caught and logged.
                foreach (VALNOTRAAccountData account in accounts)
                {
                    PermissionHost.Service.RecordPermission(
                        accountId: account.ID
                        , accountName: account.Name
                        , productCategory: ProductCategory.BaiduMedicalBidding
                        , accountCategory: AccountCategory.Baidu
                        , ip: ip
                        , mac: MAC
                        , machineName: signature
                        , area: ipSource
                        , versions: productVer
                        , remark: string.Empty);
                }
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }
        }
    }
}
