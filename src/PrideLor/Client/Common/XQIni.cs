/*
 * Keeps a settings file as a map of sections, each a map of keys to values, both matched without
 * regard to case. LoadIni fills the map from the file and remembers the path. The Get methods read
 * only from the map, and every Set changes the map and then Save rewrites the file from it. Until
 * LoadIni has set a path, a Set changes only the map.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// A settings file of "[Section]" lines and "key=value" lines. Sections and keys match without
    /// regard to case. Each Set writes the whole file back to the path it was loaded from.
    /// </summary>
    public class XQIni
    {
        /// <summary>
        /// LoadIni sets this even when the file is missing, so a later Set creates the file here,
        /// provided its directory exists.
        /// </summary>
        private string m_strPath = string.Empty;
        private Dictionary<string, Dictionary<string, string>> m_Sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A missing file leaves the settings empty, so every Get gives its default.
        /// </summary>
        public bool LoadIni(string path, bool bWritable, bool bEncrypt)
        {
            m_strPath = path;
            m_Sections.Clear();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            // This stays null until the first section header, so key lines above any header are
            // dropped.
            Dictionary<string, string> section = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                // Lines starting with ';' are comments. They are not kept, so a Save writes the
                // file back without them.
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A repeated header finds the existing section, so the keys of both blocks
                    // merge. A repeated key keeps the last value read.
                    section = GetSection(line.Substring(1, line.Length - 2).Trim(), true);
                    continue;
                }
                int eq = line.IndexOf('=');
                // eq > 0 needs a non-empty key, so "=5" and lines with no '=' are skipped. Only
                // the first '=' splits the line, so "a=b=c" gives key a and value "b=c".
                if (section != null && eq > 0)
                {
                    section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            return true;
        }

        public string GetString(string section, string key, string def)
        {
            Dictionary<string, string> sec = GetSection(section, false);
            string value;
            if (sec != null && sec.TryGetValue(key, out value))
            {
                return value;
            }
            return def;
        }

        public int GetInt(string section, string key, int def)
        {
            int value;
            // A missing key gives null, which TryParse rejects, so missing and non-numeric values
            // both fall back to def.
            if (int.TryParse(GetString(section, key, null), out value))
            {
                return value;
            }
            return def;
        }

        public void SetString(string section, string key, string value)
        {
            GetSection(section, true)[key] = value ?? string.Empty;
            Save();
        }

        public void SetInt(string section, string key, int value)
        {
            SetString(section, key, value.ToString());
        }

        private Dictionary<string, string> GetSection(string name, bool create)
        {
            Dictionary<string, string> sec;
            if (!m_Sections.TryGetValue(name, out sec) && create)
            {
                sec = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                m_Sections.Add(name, sec);
            }
            return sec;
        }

        private void Save()
        {
            if (string.IsNullOrEmpty(m_strPath))
            {
                return;
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(m_strPath));
            if (!Directory.Exists(dir))
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> sec in m_Sections)
            {
                lines.Add("[" + sec.Key + "]");
                foreach (KeyValuePair<string, string> kv in sec.Value)
                {
                    lines.Add(kv.Key + "=" + kv.Value);
                }
            }
            File.WriteAllLines(m_strPath, lines.ToArray());
        }
    }
}
