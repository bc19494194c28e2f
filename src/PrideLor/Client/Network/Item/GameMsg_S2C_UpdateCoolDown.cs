/*
 * Server message updating one cooldown. Its CoolDownInfo is created along with the message and
 * filled in place by doDecode, type first, then duration.
 */
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_UpdateCoolDown : GameMsgBase
    {
        public CoolDownInfo m_ItemCoolDown = new CoolDownInfo();

        public GameMsg_S2C_UpdateCoolDown():base(GameMsgType.MSG_S2C_UpdateCoolDown)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ItemCoolDown.doDecode(DataIn);
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoolDown();
        }
    };
}
