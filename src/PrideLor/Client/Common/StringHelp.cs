using System;

namespace PrideLor.Client.Common
{
    public class StringHelp
    {
        /// <summary>
        /// Splits "head:rest" at the first separator. Without a separator the whole text is the head
        /// and the rest is empty.
        /// </summary>
        public static void DepartString(string src, ref string pre, ref string dis, string separator)
        {
            if (src == null)
            {
                pre = string.Empty;
                dis = string.Empty;
                return;
            }
            int index = src.IndexOf(separator, StringComparison.Ordinal);
            if (index < 0)
            {
                pre = src.Trim();
                dis = string.Empty;
                return;
            }
            pre = src.Substring(0, index).Trim();
            dis = src.Substring(index + separator.Length).Trim();
        }
    }
}
