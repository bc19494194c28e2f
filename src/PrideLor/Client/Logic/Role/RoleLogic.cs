using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// Gathers the main role's item packet into RoleData.
    /// </summary>
    public class RoleLogic : BaseLogic
    {
        public RoleLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static RoleLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new RoleLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SerializeItemInfo, OnSerializeItemInfo);
        }

        private void OnSerializeItemInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SerializeItemInfo m = msg as GameMsg_S2C_SerializeItemInfo;
            if (m != null)
            {
                RoleData.AddItemData(m.m_BuffData, m.m_IsEnd);
            }
        }
    }
}
