/*
 * Decodes the rename result: a result byte, the role ID, then a string read with GetPerfixString.
 * The constructor zeroes both numbers and sets the string to String.Empty. CreateMsg returns such
 * an empty instance for doDecode to fill.
 */
using System;

namespace PrideLor.Client.Network.Player
{
    public class GameMsg_S2C_ChangeRoleName : GameMsgBase
    {
        public GameMsg_S2C_ChangeRoleName()
            : base(GameMsgType.MSG_S2C_ChangeRoleNameResultNew)
        {
            m_nRes = 0;
            m_nRoleId = 0;
            m_str = String.Empty;
        }

        public byte m_nRes;
        public uint m_nRoleId;
        public String m_str;

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoleName();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetByte(); //0，成功 1，服务器内部错误3002 2，名字长度不够3022 ，，3，敏感字检查3017 4，名字重复10001
            m_nRoleId = DataIn.GetUInt();
            m_str = DataIn.GetPerfixString(); //如果结果是成功，返回角色名
            return true;
        }
    }
}
