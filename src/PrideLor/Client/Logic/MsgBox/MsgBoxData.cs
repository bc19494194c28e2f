using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MsgBox;
using UnityEngine;

namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// Keeps the message box: the entries queued by the game (messages and functions) and the
    /// news keys and contents sent by the server.
    /// </summary>
    public static class MsgBoxData
    {
        private static List<MsgBoxInfo> s_listMsg = new List<MsgBoxInfo>();
        private static List<MsgKeyInfo> s_listSnsKeys = new List<MsgKeyInfo>();
        private static Dictionary<uint, MsgSnsInfo> s_dicSnsInfo = new Dictionary<uint, MsgSnsInfo>();

        public static List<MsgBoxInfo> ListMsg
        {
            get { return s_listMsg; }
        }

        /// <summary>
        /// The unopened entries and the unread news.
        /// </summary>
        public static int NewCountAll
        {
            get
            {
                int nCount = s_listMsg.Count;
                for (int i = 0; i < s_listSnsKeys.Count; i++)
                {
                    if (!s_listSnsKeys[i].m_hasRead)
                    {
                        nCount++;
                    }
                }
                return nCount;
            }
        }

        public static int SnsCount
        {
            get { return s_listSnsKeys.Count; }
        }

        public static void AddMsg(MsgBoxInfoType type, UIFlag flag, object wndData, string content)
        {
            MsgBoxInfo info = new MsgBoxInfo();
            info.m_Type = type;
            info.m_UIFlag = flag;
            info.m_WndData = wndData;
            info.m_Content = content;
            s_listMsg.Add(info);
        }

        /// <summary>
        /// Queues a tip; opening it sends functionName with the tip to target.
        /// </summary>
        public static void AddTipMsg(MsgBoxInfoType type, string content, TipInfo tip, GameObject target, string functionName)
        {
            MsgBoxInfo info = new MsgBoxInfo();
            info.m_Type = type;
            info.m_UIFlag = UIFlag.none;
            info.m_WndData = tip;
            info.m_Content = content;
            info.m_Target = target;
            info.m_FunctionName = functionName;
            s_listMsg.Add(info);
        }

        public static List<MsgBoxInfo> GetMsgList(MsgBoxInfoType type)
        {
            List<MsgBoxInfo> listType = new List<MsgBoxInfo>();
            for (int i = 0; i < s_listMsg.Count; i++)
            {
                if (s_listMsg[i].m_Type == type)
                {
                    listType.Add(s_listMsg[i]);
                }
            }
            return listType;
        }

        public static void RemoveMsg(MsgBoxInfo info)
        {
            s_listMsg.Remove(info);
        }

        public static void ClearMsg()
        {
            s_listMsg.Clear();
        }

        /// <summary>
        /// True when the window is the one showing now.
        /// </summary>
        public static bool IsInShow(UIFlag flag)
        {
            return UIMgr.IsUIShowing(flag);
        }

        /// <summary>
        /// Reads the news keys sent at login: a count, then each MsgKeyInfo.
        /// </summary>
        public static void SerializeMsgBoxData(NetReadBuffer DataIn)
        {
            s_listSnsKeys.Clear();
            if (DataIn == null)
            {
                return;
            }
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MsgKeyInfo key = new MsgKeyInfo();
                key.doDecode(DataIn);
                AddSnsKey(key);
            }
        }

        /// <summary>
        /// Applies a change notice: 0 adds, 1 and 3 delete, 2 marks read.
        /// </summary>
        public static void ChangeSnsKey(byte nChangeType, MsgKeyInfo key)
        {
            int nIndex = s_listSnsKeys.FindIndex(k => k.m_nID == key.m_nID);
            if (nChangeType == 0)
            {
                if (nIndex < 0)
                {
                    AddSnsKey(key);
                }
            }
            else if (nChangeType == 2)
            {
                if (nIndex >= 0)
                {
                    s_listSnsKeys[nIndex].m_hasRead = true;
                }
            }
            else if (nIndex >= 0)
            {
                s_listSnsKeys.RemoveAt(nIndex);
                s_dicSnsInfo.Remove(key.m_nID);
            }
        }

        public static void AddSnsInfos(List<InfoCenterTranFull> listInfos)
        {
            for (int i = 0; i < listInfos.Count; i++)
            {
                InfoCenterTranFull full = listInfos[i];
                MsgSnsInfo info = new MsgSnsInfo();
                info.m_nID = full.m_id;
                info.m_StrIcon = full.m_icon;
                info.m_strTitle = full.m_strTitle;
                info.m_strData = full.m_strContext;
                info.m_strLink = full.m_strHref;
                info.m_hasLink = !string.IsNullOrEmpty(full.m_strHref);
                s_dicSnsInfo[info.m_nID] = info;
            }
        }

        /// <summary>
        /// The news IDs of one page, or null when there is no news at all.
        /// </summary>
        public static List<uint> GetSnsListRange(int nStart, int nCount)
        {
            if (s_listSnsKeys.Count == 0)
            {
                return null;
            }
            List<uint> listIDs = new List<uint>();
            for (int i = System.Math.Max(nStart, 0); i < s_listSnsKeys.Count && i < nStart + nCount; i++)
            {
                listIDs.Add(s_listSnsKeys[i].m_nID);
            }
            return listIDs;
        }

        /// <summary>
        /// The IDs whose contents have not been received yet.
        /// </summary>
        public static List<uint> CheckHasSnsData(List<uint> listIDs)
        {
            List<uint> listMissing = new List<uint>();
            for (int i = 0; i < listIDs.Count; i++)
            {
                if (!s_dicSnsInfo.ContainsKey(listIDs[i]))
                {
                    listMissing.Add(listIDs[i]);
                }
            }
            return listMissing;
        }

        public static MsgSnsInfo GetSnsInfo(uint nID)
        {
            MsgSnsInfo info = null;
            s_dicSnsInfo.TryGetValue(nID, out info);
            return info;
        }

        /// <summary>
        /// True while the news has not been read.
        /// </summary>
        public static bool isNewSns(uint nID)
        {
            MsgKeyInfo key = s_listSnsKeys.Find(k => k.m_nID == nID);
            return key != null && !key.m_hasRead;
        }

        public static void ClearMsgBoxCache()
        {
            s_listMsg.Clear();
            s_listSnsKeys.Clear();
            s_dicSnsInfo.Clear();
        }

        /// <summary>
        /// Only news keys are kept; the newest first.
        /// </summary>
        private static void AddSnsKey(MsgKeyInfo key)
        {
            if (key.m_nGroupID != (byte)MsgInfoType.Sns && key.m_nType != (byte)MsgInfoType.Sns)
            {
                return;
            }
            s_listSnsKeys.Insert(0, key);
        }
    }
}
