/*
 * Fills the invite panel's scrollable list, either with lobby players or with friends, reusing row
 * objects through a DragpanelItemCache. Each reset releases the cached rows, takes one row per
 * player that passes the filter, sets up new rows once, then writes the player's data into the
 * row. After filling, the draggable panel is returned to its start position so the new list is
 * shown from the top.
 */
using UnityEngine;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;

public class RoomUI_InviteItemsList : MonoBehaviour
{
    #region Variables
    [SerializeField]
    private RoomUI_Invite m_Invite; //control list parent view and that onInviteChoose and onInviteUnchoose messages,
                                    // which this script needs to register to when instatiated
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;//should be the draggablepanel (handles damping and ondragfinished, which we need) parent to the list we are instantianting in this function
    [SerializeField]
    private GameObject m_Prefab;        //Prefab that is to be instantianted
    [SerializeField]
    private UISimpleGrid m_InviteGrid; //grid to validate items depth

    /// <summary>
    /// Created on the first reset, so m_Prefab and m_InviteGrid are only read then.
    /// </summary>
    DragpanelItemCache<RoomUI_InviteItems> m_ItemCache = null;

    #endregion


    #region Event

    public void ResetRandomList(List<InviteePlayerInfo> inviteeList)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RoomUI_InviteItems>(m_Prefab, m_InviteGrid);
        }

        // Releases all rows before the loop takes back the ones it needs.
        m_ItemCache.ResetCache();


        for (int ii = 0; ii < inviteeList.Count; ++ii)
        {
            InviteePlayerInfo info = inviteeList[ii];

            // Players who are already friends are left out of the lobby list.
            if (!FriendData.IsInFriendList(info.m_nRoleID))
            {
                RoomUI_InviteItems item = m_ItemCache.OccupyItem();
                // One-time setup for a row; reused rows keep their manager and radio root.
                if (item.HasInit() == false)
                {
                    item.InviteMgr = m_Invite;
                    item.ChooseRadio.startsChecked = false;
                    item.ChooseRadio.radioButtonRoot = this.transform;
                }

                if (item != null)
                {
                    item.UpdateInvite(info.m_nRoleID, info.m_strRoleName, info.m_nRoleLevel, (Sex_Type)info.m_nRoleSex);
                    item.SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
                }
            }
        }

        // UIDraggablePanel.ResetPosition scrolls back to the start after the contents change.
        m_ParentPanel.ResetPosition();
    }

    public void ResetFriendList(List<FriendInfo> inviteeList, InviteeType inviteeType)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<RoomUI_InviteItems>(m_Prefab, m_InviteGrid);
        }

        m_ItemCache.ResetCache();        

        for (int ii = 0; ii < inviteeList.Count; ++ii)
        {
            FriendInfo info = inviteeList[ii];

            bool bCanInvite = true;
            // Only for room invites are friends already in this room left out: a friend in room 12
            // is skipped while RoomData.RoomID is 12.
            if ((byte)inviteeType == (byte)InviteeType.Room)
            {
                bCanInvite = (info.m_nRoomID != RoomData.RoomID);
            }

            // Friends must also be online and on the same line as the main player to be listed.
            if (info.IsOnLine && bCanInvite && info.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID)
            {
                RoomUI_InviteItems item = m_ItemCache.OccupyItem();
                if (item.HasInit() == false)
                {
                    item.InviteMgr = m_Invite;
                    item.ChooseRadio.startsChecked = false;
                    item.ChooseRadio.radioButtonRoot = this.transform;
                }

                if (item != null)
                { 
                    item.UpdateInvite(info.m_nRoleID, info.m_strRoleName, info.m_nLev, (Sex_Type)info.m_nSex);
                    // Friend rows show a room state; lobby rows do not.
                    item.SetState(info.m_State);
                    item.SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);
                }
            }
        }

        m_ParentPanel.ResetPosition();
    }
    #endregion
}
