/*
 * Request to claim one achievement's reward, and the server's reply. The request writes the
 * achievement ID as a single unsigned short. The reply decodes the ID and then a result byte, in
 * that order, and CreateMsg supplies a fresh instance for decoding.
 */
using System;
using UnityEngine;

namespace PrideLor.Client.Network.Achieve
{
    public class GameMsg_C2S_GetAchieveReward : GameMsgBase
    {
        public UInt16 m_nAchieveID;

        public GameMsg_C2S_GetAchieveReward()
            : base(GameMsgType.MSG_C2S_AchievementGetReward)
        {
            m_nAchieveID = 0;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nAchieveID);

            return true;
        }
    }

   public class GameMsg_S2C_GetAchieveRewardResult : GameMsgBase
   {
       public UInt16 m_nAchieveID;
       public byte m_nRes;

       public GameMsg_S2C_GetAchieveRewardResult()
           : base(GameMsgType.MSG_S2C_AchievementGetRewardResult)
       { }

       public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetAchieveRewardResult();
        }

       public override bool doDecode(NetReadBuffer DataIn)
       {
           m_nAchieveID = DataIn.GetUShort();
           m_nRes = DataIn.GetByte();
           return true;
       }
   }
}
