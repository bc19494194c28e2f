/*
 * Parses an INI-like text stream into named sections of lines and builds random share text from
 * them. ParseShareConfig creates one static instance on first use and reparses into it; GetContent
 * returns an empty string until that has happened. A share text is one random line from the Text
 * section followed by 1 to 5 random lines from the section named after the platform.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Tips
{                                   
    public class ShareContentMgr 
    {
        #region Static
        private static ShareContentMgr m_ShareContentInstance = null;
        /// <summary>
        /// Later calls reuse the same instance, and ParseShare clears its sections, so the last
        /// parsed stream wins.
        /// </summary>
        public static void ParseShareConfig(Stream shareStream)
        {
            if (null == m_ShareContentInstance)
                m_ShareContentInstance = new ShareContentMgr();

            m_ShareContentInstance.ParseShare(shareStream);
        }

        public static string GetContent(SharePlatform platform)
        {
            if (null != m_ShareContentInstance)
            {
                return m_ShareContentInstance.GetContentRandom(platform);
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        private readonly string TextSection = "Text";
        private void ParseShare(Stream shareStream)
        {
            // Cleared before reading, so sections from an earlier stream do not survive a reparse.
            m_AllShare.Clear();

            // Only file-not-found and directory-not-found are caught and logged; any other
            // exception leaves this method.
            try
            {
                using (StreamReader shareStreamReader = new StreamReader(shareStream, CommonFunc.GetCharsetEncoding()))
                {
                    // 首尾空格，制表符
                    char[] blankChars = new char[] { ' ', '\t' };
                    char[] trimChars = new char[] { ' ', '\r', '\n', '\t' };

                    string sectionTitle = string.Empty;
                    List<string> sectionList = null;

                    // 读取每一行
                    string strParseContent = null;
                    while ((strParseContent = shareStreamReader.ReadLine()) != null)
                    {
                        // 去除行首行尾的空格制表符
                        string content = strParseContent;
                        content = content.TrimStart(blankChars);
                        content = content.TrimEnd(trimChars);
                        // 判断Section
                        if (_ParseSection(content, ref sectionTitle))
                        {
                            // A header repeated later in the file resumes appending to the
                            // existing list instead of starting a new one.
                            if (m_AllShare.ContainsKey(sectionTitle))
                            {
                                sectionList = m_AllShare[sectionTitle];
                            }
                            else
                            {
                                sectionList = new List<string>();
                                m_AllShare.Add(sectionTitle, sectionList);
                            }
                        }
                        else if (null != sectionList && null != content && content != string.Empty && m_AllShare.ContainsKey(sectionTitle))
                        {
                            // Lines before the first accepted header are dropped because
                            // sectionList is still null, and empty lines are skipped. A bracketed
                            // line with an unrecognised title is not a header, so it and the lines
                            // after it go into the current section.
                            m_AllShare[sectionTitle].Add(content);
                        }
                    }

                    shareStreamReader.Close();
                }
            }
            catch (FileNotFoundException fileNotFoundEx)
            {
                Debug.LogException(fileNotFoundEx);
            }
            catch (DirectoryNotFoundException directoryNotFoundEx)
            {
                Debug.LogException(directoryNotFoundEx);
            }
        }

        private bool _ParseSection(string parseContent, ref string sectionTitle)
        {
            // Needs '[' as the first and ']' as the last character, so "[" alone or text with
            // brackets inside does not qualify.
            if (parseContent.Length > 0 && parseContent[0] == '[' && parseContent[parseContent.Length - 1] == ']')
            {
                // For "[WeChat]", the length is 8, so Substring(1, 6) gives "WeChat". "[]" gives
                // an empty title, which IsCorrectSection rejects.
                string newTitle = parseContent.Substring(1, parseContent.Length - 2);
                if (!IsCorrectSection(newTitle))
                {
                    return false;
                }
                sectionTitle = newTitle;

                return true;
            }

            return false;
        }
         
        /// <summary>
        /// Only four titles are accepted, compared with case-sensitive Equals.
        /// </summary>
        private bool IsCorrectSection(string section)
        {
            if (section.Equals("Qzone") ||
                section.Equals("SinaWeibo") ||
                section.Equals("WeChat") ||
                section.Equals(TextSection))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing or empty section contributes an empty string, so the result can be just the
        /// text, just the platform lines, or empty.
        /// </summary>
        public string GetContentRandom(SharePlatform platform)
        {
            string motion = GetMotionRandom(platform);

            string text = GetRandomBySection(TextSection);

            string content = text + motion;
            
            return content;
        }

        private string GetMotionRandom(SharePlatform platform)
        {
            StringBuilder motion = new StringBuilder();
            // The integer Range excludes its upper bound, so times is 1 to 5.
            int times = UnityEngine.Random.Range(1, 6);
            for (int n = 0; n < times; n++)
            {
                // Each pick is independent, so the same line can repeat. The platform's ToString()
                // text is the section key, so it must equal a header title such as WeChat to yield
                // anything.
                motion.Append(GetRandomBySection(platform.ToString()));
            }
            return motion.ToString();
        }

        private string GetRandomBySection(string section)
        {
            string content = string.Empty;
            if (m_AllShare.ContainsKey(section))
            {
                int count = m_AllShare[section].Count;
                if (count > 0)
                {
                    // The integer Range gives 0 to count-1, a valid index.
                    int random = UnityEngine.Random.Range(0, count);
                    content = m_AllShare[section][random];
                }
            }

            return content;
        }

        /// <summary>
        /// Maps each section title to its lines in file order.
        /// </summary>
        private Dictionary<string, List<string>> m_AllShare = new Dictionary<string, List<string>>();
    }
}
