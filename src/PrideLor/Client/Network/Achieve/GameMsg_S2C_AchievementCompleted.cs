/*
 * Server notice that an achievement was completed. It decodes an unsigned short ID, then an
 * unsigned int completion time.
 */
using System;
using UnityEngine;

namespace PrideLor.Client.Network.Achieve
{
    public class GameMsg_S2C_AchievementCompleted : GameMsgBase
    {
        public UInt16 m_nID;
        public UInt32 m_nCompleteTime;

        public GameMsg_S2C_AchievementCompleted()
            : base(GameMsgType.MSG_S2C_AchievementCompleted)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetUShort();
            m_nCompleteTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AchievementCompleted();
        }
    }
}
