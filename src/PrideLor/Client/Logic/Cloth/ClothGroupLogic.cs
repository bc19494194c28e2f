/*
 * Applies the four cloth group replies to the static ClothGroupData. The full list reply sets both
 * the current group id and the group list. The select, contents and rename replies each carry an
 * error string: an empty one means success, while a non-empty one is shown as a system tip in an
 * OK box and no data changes. Contents and rename edit the matching group in place through
 * FindGroup, so they work on whatever list the last full reply stored.
 */
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Keeps ClothGroupData in step with the cloth group replies and tells the bag through the
    /// "ClothGroup_SelectGroup" and "ClothGroup_ChangeGroupName" messages.
    /// </summary>
    public class ClothGroupLogic : BaseLogic
    {
        public ClothGroupLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ClothGroupLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ClothGroupLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetClothGroups, OnGetClothGroups);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SelectClothGroupRes, OnSelectClothGroupRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateClothGroupRes, OnUpdateClothGroupRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateClothGroupNameRes, OnUpdateClothGroupNameRes);
        }

        /// <summary>
        /// Linear scan of ClothGroupData.m_listClothGroup; the first group with the id is returned,
        /// and null comes back when none has it.
        /// </summary>
        private static ClothGroupInfo FindGroup(byte groupId)
        {
            List<ClothGroupInfo> list = ClothGroupData.m_listClothGroup;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].m_nGroupID == groupId)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The error string is a tip key rather than display text: SystemTips turns it into the
        /// content the box shows.
        /// </summary>
        private static void ShowError(string error)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(error));
        }

        private void OnGetClothGroups(GameMsgBase msg)
        {
            GameMsg_S2C_GetClothGroups m = msg as GameMsg_S2C_GetClothGroups;
            if (m != null)
            {
                ClothGroupData.m_nCurrentGroupID = m.m_nCurGroup;
                // The list object from the message is stored as is, so later in-place edits
                // through FindGroup change the groups this message carried.
                ClothGroupData.m_listClothGroup = m.m_listClothGroup;
            }
        }

        private void OnSelectClothGroupRes(GameMsgBase msg)
        {
            GameMsg_S2C_SelectClothGroupRes m = msg as GameMsg_S2C_SelectClothGroupRes;
            if (m == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(m.m_strError))
            {
                ClothGroupData.m_nCurrentGroupID = m.m_nSelectGroup;
                // DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing is listening
                // for it.
                Messenger.Broadcast("ClothGroup_SelectGroup", MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else
            {
                ShowError(m.m_strError);
            }
        }

        private void OnUpdateClothGroupRes(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateClothGroupRes m = msg as GameMsg_S2C_UpdateClothGroupRes;
            if (m == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(m.m_strError))
            {
                ClothGroupInfo group = FindGroup(m.m_nUpdateGroup);
                if (group != null)
                {
                    // Replaces the group's cloth list as a whole; no message is broadcast, and an
                    // id that matches no group is ignored.
                    group.m_listClothInfo = m.m_listClothInfo;
                }
            }
            else
            {
                ShowError(m.m_strError);
            }
        }

        private void OnUpdateClothGroupNameRes(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateClothGroupNameRes m = msg as GameMsg_S2C_UpdateClothGroupNameRes;
            if (m == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(m.m_strError))
            {
                ClothGroupInfo group = FindGroup(m.m_nUpdateGroup);
                if (group != null)
                {
                    group.m_strGroupName = m.m_strNewName;
                }
                // Broadcast after every successful reply, even when no group matched the id, so
                // listeners redraw either way.
                Messenger.Broadcast("ClothGroup_ChangeGroupName", MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else
            {
                ShowError(m.m_strError);
            }
        }
    }
}
