/*
 * Hashes text as UTF-8, a byte array or a file's contents with MD5 and writes the 16-byte digest
 * as 32 lower-case hex characters. All three paths end in GetByteMd5String.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// MD5 as lower-case hex, for passwords and cached photo files.
    /// </summary>
    public class XQMD5
    {
        public static string getMd5Hash(string input)
        {
            // Null text is hashed as the empty string rather than rejected.
            return GetByteMd5String(Encoding.UTF8.GetBytes(input ?? string.Empty));
        }

        public static string GetByteMd5String(byte[] bytes)
        {
            if (bytes == null)
            {
                return string.Empty;
            }
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(bytes));
            }
        }

        /// <summary>
        /// Empty when the file does not exist.
        /// </summary>
        public static string GetFileMd5String(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            return GetByteMd5String(File.ReadAllBytes(path));
        }

        private static string ToHex(byte[] hash)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; ++i)
            {
                // "x2" pads each byte to two lower-case digits, so 0x0A becomes "0a" and the
                // length stays at 32.
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
