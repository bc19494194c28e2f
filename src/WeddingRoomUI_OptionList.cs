/*
 * Builds and places the action popup for one wedding guest. ShowOptionList keeps the player and
 * picks the buttons: the three common ones, plus the role and kick buttons when the local player
 * is host and the target is neither groom nor bride. It shows only those, sizes the background to
 * their count and moves the popup to the clicked row's height. Each click handler then acts on the
 * kept player through MainLogic, UIMgr or the room control, and hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network.Wedding;

/// <summary>
/// Popup of actions on a wedding room guest, placed beside the clicked row. Everyone may view the
/// card, add a friend or whisper; the host may also name best man, bridesmaid or plain guest
/// and kick.
/// </summary>
public class WeddingRoomUI_OptionList : MonoBehaviour
{
    [SerializeField]
    private WeddingRoomUI_Control m_Control;
    [SerializeField]
    private UIGrid m_Grid;
    [SerializeField]
    private UIImageButton m_ViewCardBtn;
    [SerializeField]
    private UIImageButton m_AddFriendBtn;
    [SerializeField]
    private UIImageButton m_ChatBtn;
    [SerializeField]
    private UIImageButton m_SetBestManBtn;
    [SerializeField]
    private UIImageButton m_SetBridesMaidBtn;
    [SerializeField]
    private UIImageButton m_SetGuestBtn;
    [SerializeField]
    private UIImageButton m_KickBtn;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;

    /// <summary>
    /// Set by ShowOptionList and kept after the popup hides; every click handler does nothing while
    /// it is null, as before the first show.
    /// </summary>
    private WeddingRoomPlayer m_PlayerInfo;

    public void ShowOptionList(Transform targetTran, WeddingRoomPlayer player)
    {
        if (player == null)
        {
            return;
        }
        m_PlayerInfo = player;

        List<GameObject> options = new List<GameObject>();
        options.Add(m_ViewCardBtn.gameObject);
        options.Add(m_AddFriendBtn.gameObject);
        options.Add(m_ChatBtn.gameObject);
        // The groom and bride cannot be given a role or kicked, even by the host; a player who is
        // not host sees only view card, add friend and chat.
        bool isCouple = player.m_RoleId == MyWeddingRoomData.m_GroomId || player.m_RoleId == MyWeddingRoomData.m_BrideId;
        if (MyWeddingRoomData.m_IsHost && !isCouple)
        {
            options.Add(m_SetBestManBtn.gameObject);
            options.Add(m_SetBridesMaidBtn.gameObject);
            options.Add(m_SetGuestBtn.gameObject);
            options.Add(m_KickBtn.gameObject);
        }

        // All seven buttons are hidden first so that buttons left from the previous player do not
        // stay visible; then only the chosen ones are turned on.
        m_ViewCardBtn.gameObject.SetActive(false);
        m_AddFriendBtn.gameObject.SetActive(false);
        m_ChatBtn.gameObject.SetActive(false);
        m_SetBestManBtn.gameObject.SetActive(false);
        m_SetBridesMaidBtn.gameObject.SetActive(false);
        m_SetGuestBtn.gameObject.SetActive(false);
        m_KickBtn.gameObject.SetActive(false);
        for (int i = 0; i < options.Count; i++)
        {
            options[i].SetActive(true);
        }
        m_Grid.repositionNow = true;
        gameObject.SetActive(true);

        // Each button takes 54 units plus 24 of padding.
        Vector3 scale = m_BackgroundTran.localScale;
        // Three buttons give 3 * 54 + 24 = 186; all seven give 7 * 54 + 24 = 402.
        scale.y = options.Count * 54 + 24;
        m_BackgroundTran.localScale = scale;

        // Only y follows the clicked row.
        Vector3 pos = m_OptionParentTran.position;
        pos.y = targetTran.position.y;
        m_OptionParentTran.position = pos;
    }

    public void HideObject()
    {
        gameObject.SetActive(false);
    }

    private void OnClickViewCardBtn()
    {
        if (m_PlayerInfo != null)
        {
            MainLogic.RequestViewInfocard(m_PlayerInfo.m_RoleId);
            HideObject();
        }
    }

    private void OnClickAddFriendBtn()
    {
        if (m_PlayerInfo != null)
        {
            // The friend request carries the guest's role id, name and sex.
            MainLogic.RequestAddFriend(new PrideLor.Client.Network.Friend.FriendInfo() { m_nRoleID = m_PlayerInfo.m_RoleId, m_strRoleName = m_PlayerInfo.m_RoleName, m_nSex = m_PlayerInfo.m_RoleSex });
            HideObject();
        }
    }

    private void OnClickChatBtn()
    {
        if (m_PlayerInfo != null)
        {
            // Opens the chat window on the private channel, addressed to the guest by id and name.
            ChatWndParam param = new ChatWndParam();
            param.m_RoleId = m_PlayerInfo.m_RoleId;
            param.m_Name = m_PlayerInfo.m_RoleName;
            param.m_Channel = ChatChannel.Private;
            UIMgr.ShowUISync(UIFlag.ui_chat, param);
            HideObject();
        }
    }

    private void OnClickSetBestManBtn()
    {
        SetPlayerType(EWeddingPlayerType.eWeddingPlayerType_BestMan);
    }

    private void OnClickSetBridesMaidBtn()
    {
        SetPlayerType(EWeddingPlayerType.eWeddingPlayerType_BridesMaid);
    }

    private void OnClickSetGuestBtn()
    {
        SetPlayerType(EWeddingPlayerType.eWeddingPlayerType_Guest);
    }

    private void SetPlayerType(EWeddingPlayerType type)
    {
        if (m_PlayerInfo != null)
        {
            // The enum value is narrowed to a byte and sent with the guest's role id.
            m_Control.RequestSetPalyerType(m_PlayerInfo.m_RoleId, (byte)type);
            HideObject();
        }
    }

    private void OnClickKickBtn()
    {
        if (m_PlayerInfo != null)
        {
            m_Control.RequestKickOutPlayer(m_PlayerInfo.m_RoleId);
            HideObject();
        }
    }
}
