/*
 * Server reply listing cooldowns: a ushort count, then that many CoolDownInfo records. Each is
 * decoded in turn and appended to m_ListCoolDownData.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_GetCoolDown : GameMsgBase
    {
        public List<CoolDownInfo> m_ListCoolDownData = new List<CoolDownInfo>();

        public GameMsg_S2C_GetCoolDown()
            : base(GameMsgType.MSG_S2C_GetCoolDown)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The count is only a local; the list's own Count holds the same number afterwards.
            // With a count of 3, three type-and-duration pairs are read in order.
            ushort tempCount = DataIn.GetUShort();
            for (int i = 0; i < tempCount; i++)
            {
                CoolDownInfo tempInfo = new CoolDownInfo();
                tempInfo.doDecode(DataIn);
                m_ListCoolDownData.Add(tempInfo);
            }
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoolDown();
        }
    };
}
