using System;
using System.Collections.Generic;

namespace PrideLor.Client.Data.Chat
{
    /// <summary>
    /// 聊天屏蔽字过滤
    /// </summary>
    public class CChatDenyMgr
    {
        private const char MaskChar = '*';

        private static List<string> s_DenyWords = new List<string>();

        /// <summary>
        /// Replaces every deny word in text, ignoring case, with as many '*' as it has characters.
        /// Null gives an empty string.
        /// </summary>
        public static string FilterChatDeny(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            string result = text;
            for (int i = 0; i < s_DenyWords.Count; i++)
            {
                string word = s_DenyWords[i];
                if (string.IsNullOrEmpty(word))
                {
                    continue;
                }
                int index = result.IndexOf(word, StringComparison.OrdinalIgnoreCase);
                while (index >= 0)
                {
                    result = result.Substring(0, index) + new string(MaskChar, word.Length) + result.Substring(index + word.Length);
                    index = result.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
                }
            }
            return result;
        }
    }
}
