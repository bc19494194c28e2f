/*
 * Keeps, per share screen flag, whether the server allows a first social share. UpdateShareState
 * stores the value from each server message, GetShareState reads it back with false for any screen
 * never reported, and DestroyData forgets all entries.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Share;

namespace PrideLor.Client.Logic.Share
{
    public class ShareData
    {
        public static Dictionary<ShareUIFlag, bool> m_MapShareState = new Dictionary<ShareUIFlag, bool>();

        public static string ExData { get; set; }

        public static void UpdateShareState(GameMsg_S2C_CanSocialShareFirst msg)
        {
            // The message's numeric m_nUIFlag is cast straight to ShareUIFlag; a later message for
            // the same flag overwrites the earlier value.
            ShareUIFlag uiflag = (ShareUIFlag) msg.m_nUIFlag;
            if (false == m_MapShareState.ContainsKey(uiflag))
            {
                m_MapShareState.Add(uiflag, false);
            }
            m_MapShareState[uiflag] = msg.m_bCanDoFirstShare;
        }

        public static bool GetShareState(ShareUIFlag uiFlag)
        {
            foreach (KeyValuePair<ShareUIFlag, bool> pair in m_MapShareState)
            {
                if (pair.Key == uiFlag)
                {
                    return pair.Value;
                }
            }

            return false;
        }

        public static void DestroyData()
        {
            m_MapShareState.Clear();
        }
    }
}
