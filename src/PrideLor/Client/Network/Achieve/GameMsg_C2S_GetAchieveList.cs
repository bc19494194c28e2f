/*
 * Holds per-achievement entries and a category-grouped list with totals, plus the request that
 * asks the server for the achievement list. The request has no payload: doEncode writes nothing
 * and reports success, so only the message type identifies it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.Achieve
{
   public class AchieveItemInfo
    {
       public UInt16 m_nID;
       public UInt32 m_nCompleteTime;
       public UInt32 m_nItemTotalCondition;
       public UInt32 m_nItemCompleteCondition;
       public byte m_nStat;
    }

   public class AchieveListInfo
   {
       public UInt16 m_nTotalCount;
       public UInt32 m_nTotalScore;
       public List<AchieveItemInfo> m_ListGrow = new List<AchieveItemInfo>();
       public List<AchieveItemInfo> m_ListTech = new List<AchieveItemInfo>();
       public List<AchieveItemInfo> m_ListSocial = new List<AchieveItemInfo>();
       public List<AchieveItemInfo> m_ListOther = new List<AchieveItemInfo>();
       public List<AchieveItemInfo> m_ListTotal = new List<AchieveItemInfo>();
   }

   public class GameMsg_C2S_GetAchieveList : GameMsgBase
   {
       public GameMsg_C2S_GetAchieveList()
           : base(GameMsgType.MSG_C2S_GetAchievementList)
        {}

       public override bool doEncode(NetWriteBuffer DataOut)
       {         
           return true;
       }
   }
}
