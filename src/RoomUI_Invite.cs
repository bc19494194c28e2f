/*
 * Keeps the room's invite panel state: which tab is open (lobby players or friends) and which role
 * IDs the player has ticked on each tab. Row items call ChooseInvitee and UnchooseInvitee as their
 * checkboxes change, and the network side refills the tabs through ResetInviteRandomList and
 * ResetInviteFriendList, which also empty the matching ID list. On confirm, the ticked IDs of the
 * current tab are sent to m_Control as a "RequestInvite" message. m_InviteType starts as None, so
 * choosing, unchoosing and confirming do nothing until OnClickRandom or OnClickFriend has run with
 * true.
 */
using UnityEngine;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;

public class RoomUI_Invite : MonoBehaviour
{
    #region Defines
    /// <summary>
    /// Sent as a byte inside the RequestInvite arguments, so the values are None 0, Lobby 1, Friend
    /// 2.
    /// </summary>
    private enum InviteType : byte
    {
        None = 0,
        Lobby, 
        Friend,
    }
    #endregion

    #region Variables

    [SerializeField]
    private GameObject m_Control;
    [SerializeField]
    private RoomUI_InviteItemsList m_InviteRandomList;
    [SerializeField]
    private RoomUI_InviteItemsList m_InviteFriendList;
    [SerializeField]
    private GameObject m_RandomList;
    [SerializeField]
    private GameObject m_FriendList;
    [SerializeField]
    private UICheckboxExtern m_FriendCheckbox;
    [SerializeField]
    private UILabel m_State;

    /// <summary>
    /// Decides which of the two ID lists ChooseInvitee, UnchooseInvitee and OnClickInviteTick work
    /// on.
    /// </summary>
    private InviteType m_InviteType;
    private List<uint> m_InviteRandomIdList = new List<uint>();
    private List<uint> m_InviteFriendIdList = new List<uint>();

    #endregion

    #region UI_Event

    void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the list of the open tab is sent; ticks left on the other tab are ignored.
    /// </summary>
    void OnClickInviteTick()
    {
        if (m_InviteType == InviteType.Friend)
        {
            if (m_InviteFriendIdList.Count > 0)
            {
                // SendMessage carries one parameter, so the ID list and the invite type are packed
                // into one object array; DontRequireReceiver keeps Unity from logging an error
                // when m_Control has no RequestInvite method.
                object[] args = new object[2];
                args[0] = m_InviteFriendIdList;
                args[1] = (byte)m_InviteType;
                m_Control.SendMessage("RequestInvite", args, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"), null);
            }
        }
        else if (m_InviteType == InviteType.Lobby)
        {
            if (m_InviteRandomIdList.Count > 0)
            {
                object[] args = new object[2];
                args[0] = m_InviteRandomIdList;
                args[1] = (byte)m_InviteType;
                m_Control.SendMessage("RequestInvite", args, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"), null);
            }
        }
    }

    /// <summary>
    /// Toggle callback; a call with false (the tab being unticked) is ignored, so only the tab
    /// being opened changes state.
    /// </summary>
    void OnClickRandom(bool isShowRandom)
    {
        if (isShowRandom)
        {
            m_RandomList.SetActive(isShowRandom);
            m_FriendList.SetActive(!isShowRandom);

            m_InviteType = InviteType.Lobby;
            // Opening a tab starts its selection empty; the friend selection is not touched here.
            m_InviteRandomIdList.Clear();
            // The state line is only shown on the friend tab.
            m_State.gameObject.SetActive(false);
        }
    }

    void OnClickFriend(bool isShowFriend)
    {
        if (isShowFriend)
        {
            m_FriendList.SetActive(isShowFriend);
            m_RandomList.SetActive(!isShowFriend);

            m_InviteType = InviteType.Friend;
            m_InviteFriendIdList.Clear();
            m_State.gameObject.SetActive(true);
        }
    }
#endregion

    #region Network_Event

    public void ChooseInvitee(uint roleID)
    {
        // List.Add keeps duplicates, so the same ID ticked twice is stored twice; with the type
        // still None the ID is dropped.
        if (m_InviteType == InviteType.Friend)
        {
            m_InviteFriendIdList.Add(roleID);
        }
        else if (m_InviteType == InviteType.Lobby)
        {
            m_InviteRandomIdList.Add(roleID);
        }
    }

    public void UnchooseInvitee(uint roleID)
    {
        if (m_InviteType == InviteType.Friend)
        {
            // Remove takes out only the first matching ID and does nothing if the ID is absent.
            m_InviteFriendIdList.Remove(roleID);
        }
        else if (m_InviteType == InviteType.Lobby)
        {
            m_InviteRandomIdList.Remove(roleID);
        }
    }

    public void ResetInviteRandomList(List<InviteePlayerInfo> inviteeList)
    {
        m_InviteRandomIdList.Clear();//reset the list, add invitee by UI checked

        m_InviteRandomList.ResetRandomList(inviteeList);
    }    

    public void ResetInviteFriendList(List<FriendInfo> inviteeList, InviteeType inviteeType)
    {
        m_InviteFriendIdList.Clear();//reset the list, add invitee by UI checked

        m_InviteFriendList.ResetFriendList(inviteeList, inviteeType);
    }

    /// <summary>
    /// Shows the friend tab and hides the lobby tab.
    /// </summary>
    public void InitInvite()
    {
        m_FriendCheckbox.CheckedInstantly = true;
        m_FriendList.SetActive(true);
        m_RandomList.SetActive(false);
    }
#endregion
}
