/*
 * Wraps a native Crypto.dll export to produce the 32-character signatures that PermissionService
 * attaches to outgoing requests and compares against server replies.
 */
using System;
using System.Text;

namespace VALNOTRATools.Permission
{
    class Crypto
    {
        [System.Runtime.InteropServices.DllImport("Crypto.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int Encrypt(string source, Int32 sourceLength, StringBuilder encrypt, Int32 encryptLength);

        public static string Encrypt(string source)
        {
            // Every & becomes @#@ before the native call, so a signature is computed over the
            // substituted text, not the raw query string.
            source = source.Replace("&", "@#@");
            StringBuilder encrpt = new StringBuilder(32);

            Encrypt(source, -1, encrpt, encrpt.Capacity);

            // ToString(0, 32) throws ArgumentOutOfRangeException if the native call leaves fewer
            // than 32 characters in the buffer.
            return encrpt.ToString(0, 32);
        }

        [System.Runtime.InteropServices.DllImport("Crypto.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int Decrypt(string source, Int32 sourceLength, StringBuilder decrypt, Int32 decryptLength);

        public static string Decrypt(string source)
        {
            return string.Empty;
        }
    }
}
