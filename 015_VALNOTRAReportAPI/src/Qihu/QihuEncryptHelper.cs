using System.Security.Cryptography;
using System.Text;

namespace VALNOTRA.Report.API.Qihu
{
    /// <summary>
    /// clientLogin 的密码加密：先取密码的MD5（32位小写十六进制），再用AES-128-CBC（PKCS7填充）加密，
    /// apiSecret 的前16位为密钥、第17到32位为向量，结果转为小写十六进制字符串。
    /// </summary>
    public static class QihuEncryptHelper
    {
        /// <summary>
        /// apiSecret needs at least 32 characters, or Substring throws; 16 ASCII bytes make an
        /// AES-128 key.
        /// </summary>
        public static string GetEncryptedStr(string password, string apiSecret)
        {
            string md5Password;
            using (var md5 = MD5.Create())
            {
                md5Password = ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(password)));
            }
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Encoding.ASCII.GetBytes(apiSecret.Substring(0, 16));
                aes.IV = Encoding.ASCII.GetBytes(apiSecret.Substring(16, 16));
                using (var encryptor = aes.CreateEncryptor())
                {
                    // 32 hex characters are 32 bytes, which is two full blocks, so PKCS7 adds a
                    // third block: 48 bytes, or 96 hex characters.
                    var plain = Encoding.ASCII.GetBytes(md5Password);
                    return ToHex(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }

        private static string ToHex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                // "x2" keeps the leading zero, e.g. 0x0a becomes "0a".
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
