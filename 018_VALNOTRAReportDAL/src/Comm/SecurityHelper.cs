using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VALNOTRA.Report.DAL.Comm
{
    /// <summary>
    /// 本地保存账户密码的加解密（AES-256-CBC，密钥由程序内固定口令派生，随机IV置于密文前，Base64输出）
    /// </summary>
    public static class SecurityHelper
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("VALNOTRA.Report.DAL");
        /// <summary>
        /// The key is derived once per process; changing the passphrase, salt or iteration count
        /// makes stored values undecryptable.
        /// </summary>
        private static readonly byte[] Key = new Rfc2898DeriveBytes("VALNOTRA-local-account-store", Salt, 1000).GetBytes(32);

        /// <summary>
        /// 加密；null或空串保存为空串
        /// </summary>
        public static string EncryptVALNOTRA(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                // A new IV on every call means the same text encrypts differently each time. A
                // 5-byte text gives a 16-byte IV plus one 16-byte block, which is 44 Base64
                // characters.
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    // Disposing the CryptoStream writes the final padded block before ToArray
                    // reads the stream; ToArray still works after the stream is closed.
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(plainText);
                        cs.Write(data, 0, data.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// 解密EncryptVALNOTRA的结果；空串返回空串
        /// </summary>
        public static string DecryptVALNOTRA(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return string.Empty;
            }
            // Invalid Base64 throws FormatException, and data shorter than the IV throws in
            // Array.Copy.
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                // A 128-bit block gives a 16-byte IV, matching what the encryptor wrote.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
