/*
 * Decodes the server's notices that one or several players left a lantern room. Both messages read
 * the quit type first, then the leaving player's room type and position (a single position, or a
 * counted list of them), then the host's room type, position and state, and finally the room
 * password read with GetPerfixString. The two layouts differ only in how positions are sent.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Lantern
{         
    public class GameMsg_S2C_QuitLanternPlayer : GameMsgBase
    {
        public byte m_nRoleRoomType;
        public byte m_nRoleRoomPos;
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        /// <summary>
        /// The default of 1 survives only on an instance that is never decoded, because doDecode
        /// reads the quit type before anything else.
        /// </summary>
        public byte m_nQuitType = 1; //退出类型（后续可以加其他的，如主机自行修改密码等）
        public string m_strRoomPwd = string.Empty;  //此房间密码
        public GameMsg_S2C_QuitLanternPlayer()
            : base(GameMsgType.MSG_S2C_QuitLanternPlayer)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitType = DataIn.GetByte();
            m_nRoleRoomType = DataIn.GetByte();
            m_nRoleRoomPos = DataIn.GetByte();
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternPlayer();
        }
    }

    public class GameMsg_S2C_QuitLanternMany : GameMsgBase
    {
        public byte m_nQuitType; //退出类型 QuitType
        public byte m_nRoleRoomType;
        public List<byte> m_lstRoleRoomPos = new List<byte>();
        public byte m_nHostRoomType;
        public byte m_nHostRoomPos;
        public byte m_nHostRoomState;
        public string m_strRoomPwd = string.Empty;  //此房间密码
        public GameMsg_S2C_QuitLanternMany()
            : base(GameMsgType.MSG_S2C_QuitLanternMany)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitType = DataIn.GetByte();
            m_nRoleRoomType = DataIn.GetByte();
            // Positions arrive as a ushort count followed by one byte each, so a count of 3
            // consumes 2 + 3 = 5 bytes before the host fields; a count of 0 leaves the list empty.
            ushort PosCount = DataIn.GetUShort();
            for (ushort i = 0; i < PosCount; i++)
            {
                m_lstRoleRoomPos.Add(DataIn.GetByte());
            }
            m_nHostRoomType = DataIn.GetByte();
            m_nHostRoomPos = DataIn.GetByte();
            m_nHostRoomState = DataIn.GetByte();
            m_strRoomPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLanternMany();
        }
    }
}
