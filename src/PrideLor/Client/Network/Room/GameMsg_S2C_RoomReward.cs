using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The items the main player won at the end of a room's dance, kept until the room shows them.
    /// </summary>
    public class GameMsg_S2C_RoomReward : GameMsgBase
    {
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_RoomReward() : base(GameMsgType.MSG_S2C_RoomReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_RewardList.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoomReward();
        }
    }
}
