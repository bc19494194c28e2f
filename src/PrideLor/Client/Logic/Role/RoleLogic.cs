/*
 * Registers handlers for four server messages on the observer given to the constructor and keeps
 * the main role in step with them. Item-info chunks are handed to RoleData.AddItemData, which
 * assembles the item packet; single and batch item refreshes write each slot straight into the
 * main role's items; a successful constellation change stores the new birthday and constellation
 * on the role attributes. Each handler casts the message and ignores anything of another type, and
 * all but the chunk handler do nothing while there is no main player.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// Gathers the main role's item packet into RoleData, and keeps the main role's items up to
    /// date with the server's refreshes of item places; a changed birthday goes to the role.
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
            // Keeps whatever the base class registers before these four are added.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SerializeItemInfo, OnSerializeItemInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeConstellationRes, OnChangeConstellationRes);
        }

        private void OnChangeConstellationRes(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeConstellationRes m = msg as GameMsg_S2C_ChangeConstellationRes;
            // Any result other than Success leaves the role's birthday and constellation
            // unchanged.
            if (m != null && m.m_nRes == (byte)GameMsg_S2C_ChangeConstellationRes.ChangeConstellationResault.Success && CommonLogicData.MainPlayer != null)
            {
                CommonLogicData.MainPlayer.RoleAttr.Birthday = m.m_birthday;
                CommonLogicData.MainPlayer.RoleAttr.Constellation = m.m_constellation;
            }
        }

        private void OnRefreshItem(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshItem m = msg as GameMsg_S2C_RefreshItem;
            if (m != null && CommonLogicData.MainPlayer != null)
            {
                // All entries of one refresh share the message's column; each key is an item index
                // within that column.
                foreach (System.Collections.Generic.KeyValuePair<ushort, CItemBase> kv in m.nDicItems)
                {
                    CommonLogicData.MainPlayer.RoleItem.SetItem((PrideLor.Client.Common.Item_Column)m.nColumn, kv.Key, kv.Value);
                }
            }
        }

        private void OnBatchRefreshItem(GameMsgBase msg)
        {
            GameMsg_S2C_BatchRefreshItem m = msg as GameMsg_S2C_BatchRefreshItem;
            if (m != null && CommonLogicData.MainPlayer != null)
            {
                // Each entry names its own column and index, so one batch message can touch
                // several columns at once.
                foreach (RefreshItemInfo info in m.m_ListRefreshItemInfo)
                {
                    CommonLogicData.MainPlayer.RoleItem.SetItem((PrideLor.Client.Common.Item_Column)info.m_nColumn, info.m_nIndex, info.m_ItemBase);
                }
            }
        }

        private void OnSerializeItemInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SerializeItemInfo m = msg as GameMsg_S2C_SerializeItemInfo;
            if (m != null)
            {
                // No main-player check here: chunks only go into RoleData's static buffer, which
                // can fill before the role exists.
                RoleData.AddItemData(m.m_BuffData, m.m_IsEnd);
            }
        }
    }
}
