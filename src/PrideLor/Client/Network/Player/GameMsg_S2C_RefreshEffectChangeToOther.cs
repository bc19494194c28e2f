/*
 * Decodes a server notice that another role's effect changed: a role ID, an item type and an
 * effect ID are read in that order into public fields for callers to use after decoding.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Player
{
    public class GameMsg_S2C_RefreshEffectChangeToOther : GameMsgBase
    {
        public uint m_RoleID;
        public uint m_ItemType;
        public uint m_EffectId;

        public GameMsg_S2C_RefreshEffectChangeToOther() : base((ushort)GameMsgType.MSG_S2C_RefreshEffectChangeToOthersNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_ItemType = DataIn.GetUInt();
            m_EffectId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshEffectChangeToOther();
        }
    }
}
