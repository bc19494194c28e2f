/*
 * Decodes a server notice about another role's seven-color progress: a role ID, a suit ID and a
 * color type are read in wire order into public fields.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Player
{
    public class GameMsg_S2C_RefreshSevenColorProgressForOther : GameMsgBase
    {
        public uint m_RoleID;
        public uint m_SuitId;
        public ClothEffectSevenColorType m_ColorType;

        public GameMsg_S2C_RefreshSevenColorProgressForOther() : base((ushort)GameMsgType.MSG_S2C_RefreshColorProgressToOthersNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            // The suit ID travels as an unsigned short and is widened into the uint field.
            m_SuitId = DataIn.GetUShort();
            // Any byte value converts to the enum, including values the enum does not define.
            m_ColorType = (ClothEffectSevenColorType)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshSevenColorProgressForOther();
        }
    }

}
