/*
 * Collects loading tips from a text stream, one per non-blank line, into a static list and returns
 * a random one. The list is never cleared, so each ParseTip call adds to the tips already held.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Tips
{
    public class LoadingTipsMgr
    {
        #region Static
        private static List<string> s_LoadingTipList = new List<string>();

        private static System.Random m_Random = new System.Random();

        public static void ParseTip(Stream tipStream)
        {
            using (StreamReader tipReader = new StreamReader(tipStream, CommonFunc.GetCharsetEncoding()))
            {
                char[] blankChars = new char[] { ' ', '\t' };
                char[] trimChars = new char[] { ' ', '\r', '\n', '\t' };

                string strParseContent = null;
                while ((strParseContent = tipReader.ReadLine()) != null)
                {
                    // Trailing space, tab, CR and LF are removed, but only space and tab are
                    // removed at the start. A line holding only whitespace becomes empty and is
                    // skipped.
                    strParseContent = strParseContent.TrimEnd(trimChars);
                    strParseContent = strParseContent.TrimStart(blankChars);

                    if (strParseContent.Length > 0)
                    {
                        s_LoadingTipList.Add(strParseContent);
                    }
                }

                tipReader.Close();
            }
        }

        /// <summary>
        /// Returns string.Empty until at least one tip has been parsed.
        /// </summary>
        public static string GetTipRandom()
        {
            int nCount = s_LoadingTipList.Count;
            if (nCount > 0)
            {
                // Next(nCount) yields 0 to nCount-1, so any stored tip can be picked.
                int nRandom = m_Random.Next(nCount);
                return s_LoadingTipList[nRandom];
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
