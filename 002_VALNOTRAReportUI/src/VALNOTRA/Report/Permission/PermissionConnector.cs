/*
 * Checks accounts against the permission service and reports logins to it, using a fixed product
 * category and an account category derived from the search engine. In trial mode both check
 * methods skip the service and return unexpired accounts built locally with the current time.
 * RecordLogin gathers a MAC address, a public IP and location read from a web page, the client
 * version and the host/user name. Each of those steps logs or swallows its own failure, so later
 * steps still run with empty strings.
 */
using VALNOTRA.Common;
using VALNOTRA.Report.Common;
using VALNOTRA.Report.Model;
using VALNOTRATools.Permission;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace VALNOTRA.Report.Permission
{
    public class PermissionConnector
    {
        public static readonly PermissionConnector Default = new PermissionConnector();
        public AccountInfo ValidateAccount(string accountName,SearchEngineType searchEngine)
        {
            if (CommonCenter.IsTrialMode)
            {
                AccountInfo account = new AccountInfo()
                {
                    AccountName = accountName,
                    AuthorizedTime = DateTime.Now,
                    CreateTime = DateTime.Now,
                    ExpiredTime = null,
                    IsExpired = false
                };
                
                return account;
            }
            // This runs before the service call, so an unsupported search engine throws
            // NotSupportedException here instead of reaching the service.
            AccountCategory accountCategory = GetAccountCategory(searchEngine);           
            AccountInfo ret=null;
            // ret stays null if no run of the action assigns it, and ValidateAccounts drops a null
            // result.
            CommonCenter.RunRetryAction(() => 
            {
                ret = PermissionHost.Service.VerifyPermissionByName(accountName, ProductCategory.JingZhunTong, accountCategory);                   
            }, 2);
            return ret;
        }
        public IEnumerable<AccountInfo> ValidateAccounts(IEnumerable<string> names, SearchEngineType searchEngine)
        {
            if (CommonCenter.IsTrialMode)
            {
                List<AccountInfo> accounts = new List<AccountInfo>();
                // In trial mode a null list gives an empty result instead of an exception.
                if (names!=null)
                {
                    foreach(var item in names)
                    {
                        AccountInfo account = new AccountInfo()
                        {
                            AccountName = item,
                            AuthorizedTime = DateTime.Now,
                            CreateTime = DateTime.Now,
                            ExpiredTime = null,
                            IsExpired = false
                        };
                        accounts.Add(account);
                    }
                }
                return accounts;
            }
            List<AccountInfo> ret = new List<AccountInfo>();
            // Each name is checked one by one through ValidateAccount, and names that return null
            // are left out, so the result can be shorter than the input.
            foreach (var item in names)
            {
                AccountInfo accountInfo = ValidateAccount(item, searchEngine);
                if (accountInfo != null)
                    ret.Add(accountInfo);
            }
            return ret;
        }
        public void RecordLogin(VALNOTRAAccountBase[] accounts, SearchEngineType searchEngine)
        {
            string strIP = string.Empty;
            // 通过函数获取本机 mac 地址            
            try
            { 
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                System.Management.ManagementObjectCollection moc2 = mc.GetInstances();
                // Only adapters with IPEnabled set are used. When several match, the last one's
                // MAC address wins, and strIP holds that MAC address despite its name.
                foreach (System.Management.ManagementObject mo in moc2)
                {
                   if (mo["IPEnabled"].ToString() == "True")
                        strIP = mo["MacAddress"].ToString();
                }
            }catch(Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }

            string strClientIP = string.Empty;
            string clientLocation = string.Empty;
            try
            {
                System.Uri RequestUri = new Uri("http://1111.ip138.com/ic.asp");
                System.Net.HttpWebRequest myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(RequestUri); //实例化HttpWebRequest类
                myHttpWebRequest.Method = "GET";                                  //定义Request调用方法为GET
                myHttpWebRequest.ContentType = "text/html; charset=gb2312";        //定义ContentType为htm
                myHttpWebRequest.GetResponse();                             //获取httpWebResponse
                System.Net.HttpWebResponse httpWebResponse = (System.Net.HttpWebResponse)myHttpWebRequest.GetResponse();
                using (System.IO.StreamReader httpStreamReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream(), System.Text.Encoding.GetEncoding("GB2312")))
                {
                    string responseContent = httpStreamReader.ReadToEnd();
                    // Takes the second piece of the page split on center tags, then uses the text
                    // between the first square brackets as the IP and the text after the location
                    // label as the location. A change in page layout throws here and can leave
                    // strClientIP set but clientLocation empty; the catch only logs.
                    string[] divContent = responseContent.Split(new string[] { "<center>", "</center>" }, StringSplitOptions.RemoveEmptyEntries);
                    strClientIP = divContent[1].Split(new string[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries)[1];
                    clientLocation = divContent[1].Split(new string[] { "来自：" }, StringSplitOptions.RemoveEmptyEntries)[1];
                }

                myHttpWebRequest.Abort();
                httpWebResponse.Close();
            }
            catch (Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }

            string clientVersion = CommonCenter.GetVersion(VALNOTRAToolVersion.MyPlanV2);

            string computer = string.Empty;
            try
            {
                // Host name and Windows user name joined by a slash. A failure leaves it empty
                // without logging.
                computer =System.Net.Dns.GetHostName()+"/"+System.Environment.UserName;
            }
            catch 
            {
            }
            try
            {
                // An unsupported search engine throws inside this try, so no login is recorded and
                // the exception is only logged. A failure on one account also skips the records
                // for the remaining ones.
                AccountCategory accountCategory = GetAccountCategory(searchEngine);
                foreach (VALNOTRAAccountBase account in accounts)
                {
                    PermissionHost.Service.RecordPermission(account.ID, account.Name, ProductCategory.JingZhunTong, accountCategory, strClientIP, strIP, computer, clientLocation, clientVersion, string.Empty);                  
                }
            }catch(Exception ex)
            {
                LogHandlerService.DefaultLogger.WriteLog(ex);
            }

        }
        private AccountCategory GetAccountCategory(SearchEngineType searchType)
        {
            // Maps each supported search engine to the account category of the same name; any
            // other value throws NotSupportedException carrying the value's name.
            AccountCategory accountCategory = AccountCategory.Baidu;
            if (searchType == SearchEngineType.Baidu)
                accountCategory = AccountCategory.Baidu;
            else if (searchType == SearchEngineType.Google)
                accountCategory = AccountCategory.Google;
            else if (searchType == SearchEngineType.Soso)
                accountCategory = AccountCategory.Soso;
            else
                throw new NotSupportedException(searchType.ToString());
            return accountCategory;
        }
    }



}
