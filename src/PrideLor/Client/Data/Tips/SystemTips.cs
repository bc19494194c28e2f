using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PrideLor.Client.Data.Tips
{
    /// <summary>
    /// The game's texts by key, read once from StreamingAssets/Data/tips.txt: one tip a line,
    /// "key&lt;TAB&gt;text", where "\n" in the text stands for a line break. Places written {1}, {2}...
    /// are filled from the arguments by index (callers leave argument 0 empty). A key that is not
    /// in the file gives the key itself.
    /// </summary>
    public static class SystemTips
    {
        private static Dictionary<string, string> s_Tips = null;

        private static Dictionary<string, string> Tips
        {
            get
            {
                if (s_Tips == null)
                {
                    s_Tips = new Dictionary<string, string>();
                    string path = Path.Combine(Application.streamingAssetsPath, "Data/tips.txt");
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                s_Tips[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("SystemTips: no tips file at " + path);
                    }
                }
                return s_Tips;
            }
        }

        public static string GetTipsContent(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            string text;
            if (!Tips.TryGetValue(key, out text))
            {
                text = key;
            }
            return text;
        }

        public static string GetTipsContent(string key, params string[] args)
        {
            string text = GetTipsContent(key);
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    text = text.Replace("{" + i + "}", args[i] ?? string.Empty);
                }
            }
            return text;
        }
    }
}
