/*
 * Decodes the incoming room-preparation message: scene, music, mode and level, then a prefixed
 * check-key string, a byte array and a countdown. HeartBeatTeamInfo and HeartBeatEffectInfo are
 * separate decoders with their own doDecode methods; GameMsg_S2C_PrepareRoom in this file does not
 * call them.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class HeartBeatTeamInfo
    {
        public byte m_HeartBeatTeam;
        public bool m_SelectEachOther;
        public List<uint> m_TeamMember = new List<uint>();

        public HeartBeatTeamInfo()
        { }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_HeartBeatTeam = DataIn.GetByte();
            m_SelectEachOther = DataIn.GetBool();
            // An unsigned 16-bit count precedes the member IDs, each an unsigned 32-bit value; a
            // zero count reads nothing more.
            ushort nTeamMemberCount = DataIn.GetUShort();
            for (int i = 0; i < nTeamMemberCount; i++)
            {
                uint nRoleID = DataIn.GetUInt();
                m_TeamMember.Add(nRoleID);
            }
        }
    }

    public class HeartBeatEffectInfo
    {
        public byte m_EffectLev;
        public int m_HBPoint;

        public HeartBeatEffectInfo()
        { }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_EffectLev = DataIn.GetByte();
            // Read as a signed int, so the point value can be negative.
            m_HBPoint = DataIn.GetInt();       
        }
    }

    public class GameMsg_S2C_PrepareRoom : GameMsgBase
    {
        /// <summary>
        /// Starts as an empty string, so it is non-null before any decode.
        /// </summary>
        public string m_strCheckKey = string.Empty;
        public byte m_nScene;
        public Int16 m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;
        public byte[] m_szStage;
        public ushort m_CountDownTime;

        public GameMsg_S2C_PrepareRoom() : base(GameMsgType.MSG_S2C_PrepareRoom)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            // The length rule inside GetFixLenBytes decides where the following ushort countdown
            // begins in the buffer.
            m_szStage = DataIn.GetFixLenBytes();
            m_CountDownTime = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareRoom();
        }
    }
}
