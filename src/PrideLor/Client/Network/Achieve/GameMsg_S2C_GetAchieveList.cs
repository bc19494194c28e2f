/*
 * Decodes the server's achievement list, starting with an unsigned short count and then one
 * fixed-layout entry per count. Entries are appended to m_AchieveList, and a count of 0 leaves it
 * empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.Achieve
{
    public class GameMsg_S2C_GetAchieveList : GameMsgBase
    {
        public List<AchieveItemInfo> m_AchieveList = new List<AchieveItemInfo>();

        public GameMsg_S2C_GetAchieveList()
            : base(GameMsgType.MSG_S2C_GetAchievementList)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (m_AchieveList != null)
            {
                // Each entry is read in this order: ID (ushort), completion time (uint),
                // completion condition (uint), state byte.
                UInt16 count = DataIn.GetUShort();

                for (int i = 0; i < count; ++i)
                {
                    AchieveItemInfo temp = new AchieveItemInfo();
                    
                    if (temp != null)
                    {
                        temp.m_nID = DataIn.GetUShort();
                        temp.m_nCompleteTime = DataIn.GetUInt();
                        temp.m_nItemCompleteCondition = DataIn.GetUInt();
                        temp.m_nStat = DataIn.GetByte();
                    }
                    m_AchieveList.Add(temp);
                }


            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAchieveList();
        }
    }
}
