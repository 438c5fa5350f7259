/*
 * Talks to a licensing web service over form-encoded POSTs. Verification signs productcode,
 * accountname and time with Crypto, posts them with the account type, then decompresses and parses
 * the JSON reply into a ServiceResult. An AccountInfo is built only when the reply's own signature
 * over its time field matches. Recording sends usage details signed over the timestamp alone and
 * ignores any failure.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Web;

namespace VALNOTRATools.Permission
{
    public class PermissionService : IPermissionService
    {
        /// <summary>
        /// Endpoint for VerifyPermissionByName; the next constant is the endpoint for
        /// RecordPermission.
        /// </summary>
        private const string PermissinoUrl = "http://licensing.example/api/verifypermission";
        private const string PermissionRecordUrl = "http://licensing.example/api/recordpermission";

        /// <summary>
        /// 验证权限
        /// </summary>
        /// <param name="accountName"></param>
        /// <param name="productCategory"></param>
        /// <param name="accountCategory"></param>
        /// <returns></returns>
        public AccountInfo VerifyPermissionByName(string accountName, ProductCategory productCategory,
            AccountCategory accountCategory)
        {
            try
            {
                string timeStamp = Helper.GetNowTimeStamp();
                StringBuilder sb = new StringBuilder();
                //该字符串一定要按照productcode,accountname,time排序
                sb.AppendFormat("productcode={0}", (int)productCategory);
                // The signed text uses the raw account name and excludes accounttype, while the
                // posted body below URL-encodes the name and adds accounttype and sign.
                sb.AppendFormat("&accountname={0}", accountName);
                sb.AppendFormat("&time={0}", timeStamp);

                // Both this signature and the body reuse one timestamp, so they describe the same
                // moment.
                string sign = Crypto.Encrypt(sb.ToString());

                StringBuilder sign_data = new StringBuilder();
                sign_data.AppendFormat("productcode={0}", (int)productCategory);
                sign_data.AppendFormat("&accountname={0}", HttpUtility.UrlEncode(accountName));
                sign_data.AppendFormat("&time={0}", timeStamp);
                sign_data.AppendFormat("&accounttype={0}", (int)accountCategory);
                sign_data.AppendFormat("&sign={0}", sign);

                HttpWebRequest request = Helper.CreateRequest(PermissinoUrl);

                //编码设为ASCIIEncoding
                ASCIIEncoding encoding = new ASCIIEncoding();
                // The body is ASCII-safe because the only free-text field, the account name, was
                // URL-encoded.
                byte[] bs = encoding.GetBytes(sign_data.ToString());

                request.ContentLength = bs.Length;

                using (Stream reqStream = request.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }

                string code = string.Empty;

                using (var rsp = (HttpWebResponse)request.GetResponse())
                {
                    Stream stream = rsp.GetResponseStream();
                    using (Stream responseStream = stream)
                    {
                        // Picks a decompressing wrapper from Content-Encoding; the outer using
                        // still disposes the original response stream.
                        if (rsp.ContentEncoding.ToLower().Contains("gzip"))
                        {
                            stream = new GZipStream(stream, CompressionMode.Decompress);
                        }
                        else if (rsp.ContentEncoding.ToLower().Contains("deflate"))
                        {
                            stream = new DeflateStream(stream, CompressionMode.Decompress);
                        }
                        if (stream != null)
                        {
                            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                            {
                                code = reader.ReadToEnd();
                            }
                        }
                    }
                }

                AccountInfo result = null;

                var json = Helper.JsonDeserialize<ServiceResult>(code);
                // A status of 0 is the only case that can produce an account; every other status
                // returns null.
                if (json.status == 0)
                {
                    var service_time = json.time;
                    var service_sign = json.sign;
                    //"time=1357200101"
                    if (service_sign == Crypto.Encrypt("time=" + service_time) && json.account != null && !string.IsNullOrEmpty(json.account.account_name))
                    {
                        // AccountId, AdvertiserId and CreateTime are left at their defaults.
                        result = new AccountInfo()
                        {
                            AccountName = json.account.account_name,
                            AuthorizedTime = json.account.authorized_time,
                            ExpiredTime = json.account.expired_time,
                            IsExpired = (json.account.expired_time - DateTime.Now).Days < 0
                        };
                    }
                }

                return result;
            }
            catch (Exception)
            {
                // Network, HTTP error status and parse exceptions reach the caller unchanged.
                throw;
            }
        }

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
        public void RecordPermission(long accountId, string accountName, ProductCategory productCategory,
            AccountCategory accountCategory, string ip, string mac, string machineName, string area,
            string versions, string remark)
        {
            try
            {
                string timeStamp = Helper.GetNowTimeStamp();
                // Unlike verification, the signature covers only the timestamp, not the logged
                // fields.
                string sign = Crypto.Encrypt("time=" + timeStamp);

                HttpWebRequest request = Helper.CreateRequest(PermissionRecordUrl);
                StringBuilder sb = new StringBuilder();

                //该字符串一定要按照accountId,accountName,accountType,productCode,ip,mac,machineName,area,versions,remark排序
                sb.AppendFormat("accountId={0}", accountId);
                // Only accountName, area, versions and remark are URL-encoded; accountId, the two
                // codes, ip, mac and machineName are appended as given.
                sb.AppendFormat("&accountName={0}", HttpUtility.UrlEncode(accountName));
                sb.AppendFormat("&accountType={0}", (int)accountCategory);
                sb.AppendFormat("&productCode={0}", (int)productCategory);
                sb.AppendFormat("&ip={0}", ip);
                sb.AppendFormat("&mac={0}", mac);
                sb.AppendFormat("&machineName={0}", machineName);
                sb.AppendFormat("&area={0}", HttpUtility.UrlEncode(area));
                sb.AppendFormat("&versions={0}", HttpUtility.UrlEncode(versions));
                sb.AppendFormat("&remark={0}", HttpUtility.UrlEncode(remark));
                sb.AppendFormat("&time={0}", timeStamp);
                sb.AppendFormat("&sign={0}", sign);

                //编码设为ASCIIEncoding
                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] bs = encoding.GetBytes(sb.ToString());

                request.ContentLength = bs.Length;

                using (Stream reqStream = request.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }

                // The response is opened only so the request completes, then disposed unread.
                using (var rsp = (HttpWebResponse)request.GetResponse())
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
