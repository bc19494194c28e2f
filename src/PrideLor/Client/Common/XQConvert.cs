using System;
using System.Text;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Masks text the client saves in its own local files (remembered account, new item marks) and
    /// unmasks what it saved. A line it cannot read gives an empty string.
    /// </summary>
    public class XQConvert
    {
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        public static string Decrypt(string text)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(text ?? string.Empty));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }
    }
}
