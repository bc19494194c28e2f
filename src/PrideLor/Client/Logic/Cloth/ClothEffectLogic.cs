/*
 * Handles four server messages about the main player's cloth effects, each registered in
 * RegistNetMessage and each writing straight into shared state with no reply or broadcast of its
 * own. A level-up result sets the effect id on the equipped item found by column and slot; the two
 * progress refreshes are handed to the player's RoleItem; the transform sync hands the suit list
 * to the theme checks. Each handler does nothing when the message is of another type, and the item
 * and progress handlers also do nothing while there is no main player or RoleItem.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Logic.ThemeCheck;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Keeps the main player's cloth effects, handbook progress, colour progress and effect suits
    /// (the theme checks') in step with what the server reports, before the screens listening to
    /// the same replies redraw.
    /// </summary>
    public class ClothEffectLogic : BaseLogic
    {
        public ClothEffectLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        /// <summary>
        /// Builds a logic bound to the given observer; the handlers are attached only when
        /// RegistNetMessage is called.
        /// </summary>
        public static ClothEffectLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ClothEffectLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectResult, OnLevelUpEffectResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshClothEffectHandbookProgress, OnRefreshHandbookProgress);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshSevenColorProgress, OnRefreshSevenColorProgress);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncClothEffectTransformInfo, OnSyncClothEffectTransformInfo);
        }

        private void OnLevelUpEffectResult(GameMsgBase msg)
        {
            GameMsg_S2C_LevelUpEffectResult m = msg as GameMsg_S2C_LevelUpEffectResult;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (m != null && player != null && player.RoleItem != null)
            {
                // The column byte is cast to Item_Column; an empty slot, or one holding an item
                // that is not a CEquipItem, gives null here, and the message then changes nothing.
                CEquipItem equip = player.RoleItem.GetItemByPos((Item_Column)m.m_nColumn, m.m_nSlot) as CEquipItem;
                if (equip != null)
                {
                    equip.m_EffectId = m.m_EffectId;
                }
            }
        }

        private void OnRefreshHandbookProgress(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshClothEffectHandbookProgress m = msg as GameMsg_S2C_RefreshClothEffectHandbookProgress;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (m != null && player != null && player.RoleItem != null)
            {
                player.RoleItem.SetClothEffectHandbookProgress(m.m_Progress);
            }
        }

        private void OnRefreshSevenColorProgress(GameMsgBase msg)
        {
            GameMsg_S2C_RefreshSevenColorProgress m = msg as GameMsg_S2C_RefreshSevenColorProgress;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (m != null && player != null && player.RoleItem != null)
            {
                player.RoleItem.SetClothEffectSevenColorProgress(m.m_Progress);
            }
        }

        private void OnSyncClothEffectTransformInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncClothEffectTransformInfo m = msg as GameMsg_S2C_SyncClothEffectTransformInfo;
            if (m != null)
            {
                // The received suit list goes to ThemeCheckBase in one call; unlike the other
                // handlers, this one does not check for a main player.
                ThemeCheckBase.SetClothEffectSuits(m.m_ListSuit);
            }
        }
    }
}
