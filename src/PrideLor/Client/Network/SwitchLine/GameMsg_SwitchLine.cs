/*
 * Covers switching game lines: the client sends the wanted line id, the server answers with one
 * result byte, and a separate account message carries the list of lines to choose from. In each
 * class doEncode writes the same fields in the same order that doDecode reads them, so a change to
 * one side needs the same change to the other.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.SwitchLine
{
    /// <summary>
    /// Result codes of GameMsg_S2C_SwitchLineRes.m_Res.
    /// </summary>
    public enum SwitchLineErrorType : byte
    {
        SWITCH_SUCC = 0,
        NO_EXIST = 1,
        LIN_FULL = 2,
        PACK_ERO = 3,
    }

    public class GameMsg_C2S_SwitchLine : GameMsgBase
    {
        public int m_LineId;

        public GameMsg_C2S_SwitchLine()
            : base(GameMsgType.MSG_C2S_SwitchLine)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_LineId);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LineId = DataIn.GetInt();
            return true;
        }
    }

    public class GameMsg_S2C_SwitchLineRes : GameMsgBase
    {
        /// <summary>
        /// Compared against SwitchLineErrorType values, but held as a plain byte, so a value
        /// outside the enum is kept exactly as it arrived.
        /// </summary>
        public byte m_Res;

        public GameMsg_S2C_SwitchLineRes()
            : base(GameMsgType.MSG_S2C_SwitchLineRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchLineRes();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_Res);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Res = DataIn.GetByte();
            return true;
        }
    }

    /// <summary>
    /// The game lines: ushort count, then per line its type, id, name, players online, player
    /// limit and whether auditions run there.
    /// </summary>
    public class GameMsg_Account_S2C_GetGameServersInfoRes : GameMsgBase
    {
        public List<CGameServerInfo> m_ServerList = new List<CGameServerInfo>();

        public GameMsg_Account_S2C_GetGameServersInfoRes()
            : base(GameMsgType.MSG_Account_S2C_GetGameServersInfoRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_Account_S2C_GetGameServersInfoRes();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The count is cast to ushort, so the list must stay under 65536 entries for the
            // written count to match the entries that follow.
            DataOut.PutUShort((ushort)m_ServerList.Count);
            for (int i = 0; i < m_ServerList.Count; i++)
            {
                CGameServerInfo info = m_ServerList[i];
                DataOut.PutByte(info.m_nServerType);
                DataOut.PutInt(info.m_nLineId);
                DataOut.PutString(info.m_strServerName);
                DataOut.PutInt(info.m_nOnlinePlayersNum);
                DataOut.PutInt(info.m_nLimitNum);
                DataOut.PutBool(info.m_bIsAuditionLine);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            // ReadError is checked before each entry, so no new entry is started after a failed
            // read, but the entry being read when the failure happened is still added.
            for (int i = 0; i < count && !DataIn.ReadError; i++)
            {
                CGameServerInfo info = new CGameServerInfo();
                info.m_nServerType = DataIn.GetByte();
                info.m_nLineId = DataIn.GetInt();
                info.m_strServerName = DataIn.GetPerfixString();
                info.m_nOnlinePlayersNum = DataIn.GetInt();
                info.m_nLimitNum = DataIn.GetInt();
                info.m_bIsAuditionLine = DataIn.GetBool();
                // The list is never cleared here, so decoding into the same object twice appends
                // to the earlier entries.
                m_ServerList.Add(info);
            }
            return true;
        }
    }
}
