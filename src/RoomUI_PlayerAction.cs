/*
 * Drives the popup of actions on a player clicked in the room. ClickPlayer stores the target's ID,
 * name, sex, seat type, position and VIP data, then shows each action as either an enabled or a
 * disabled button according to host rights, VIP levels, room type, friend and black lists and
 * dance group rights. Each button handler forwards the stored target to RoomUI_Control (or opens
 * the couple apply window) and closes the popup. DisableAct clears the target and hides the
 * blocking layer.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Logic.VIP;

public class RoomUI_PlayerAction : MonoBehaviour
{
    #region Varuable

    [SerializeField]
    private RoomUI_Control m_Control;
    [SerializeField]
    private GameObject m_AddFriendBtn;
    [SerializeField]
    private GameObject m_AddBlackBtn;
    [SerializeField]
    private GameObject m_KickBtn;
    [SerializeField]
    private GameObject m_SetHostBtn;
    [SerializeField]
    private GameObject m_DisAddFriendBtn;
    [SerializeField]
    private GameObject m_DisAddBlackBtn;
    [SerializeField]
    private GameObject m_DisKickBtn;
    [SerializeField]
    private GameObject m_DisSetHostBtn;
    [SerializeField]
    private UIImageButton m_CoupleBtn;
    [SerializeField]
    private GameObject m_AddToDanceGroupBtn;
    [SerializeField]
    private GameObject m_Blocking;

    private uint m_RoleID = 0;
    private string m_RoleName = string.Empty;
    private Sex_Type m_RoleSex = Sex_Type.Male;
    private RoleRoomType m_RoleType = RoleRoomType.None;
    /// <summary>
    /// -1 means no player is selected; DisableAct sets it back.
    /// </summary>
    private int m_RolePos = -1;
    private bool m_bIsVIP = false;
    private ushort m_nVIPLevel = 0;

    #endregion

    /// <summary>
    /// Seat type of the selected player, or None after DisableAct.
    /// </summary>
    public RoleRoomType ActType
    {
        get { return m_RoleType; }
    }

    public int ActPos
    {
        get { return m_RolePos; }
    }

    #region Event

    void OnInfocardBtnClick()
    {
        m_Control.RequestShowCard(m_RoleID);
        this.gameObject.SetActive(false);
    }

    void OnAddFriendBtnClick()
    {
        m_Control.RequestAddFriend(m_RoleID, m_RoleName,(byte)m_RoleSex,m_bIsVIP,m_nVIPLevel);
        this.gameObject.SetActive(false);
    }

    void OnAddBlackBtnClick()
    {
        m_Control.RequestAddBlack(m_RoleID, m_RoleName);
        this.gameObject.SetActive(false);
    }

    void OnChatBtnClick()
    {
        m_Control.RequestChat(m_RoleID, m_RoleName);
        this.gameObject.SetActive(false);
    }

    void OnKickBtnClick()
    {
        m_Control.RequestKickPlayer(m_RoleType, m_RolePos,m_RoleID);
        this.gameObject.SetActive(false);
    }

    void OnSetHostBtnClick()
    {
        // Seat type and position are narrowed to bytes for the request.
        m_Control.RequestSetHost((byte)m_RoleType, (byte)m_RolePos);
        this.gameObject.SetActive(false);
    }

    void OnAddToDanceGroupBtnClick()
    {
        m_Control.RequestAddToDanceGroup(m_RoleID);
        this.gameObject.SetActive(false);
    }

    void OnCoupleBtnClick()
    {
        // Opens the couple apply window for the stored player instead of going through m_Control.
        CoupleApplyData tDate = new CoupleApplyData();
        tDate.m_RoleId = m_RoleID;
        tDate.m_RoleName = m_RoleName;
        UIMgr.ShowUISync(UIFlag.ui_couple_apply, tDate);
        this.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Each action has an enabled and a disabled button object, and every branch sets both so
    /// exactly one of a pair is visible.
    /// </summary>
    public void ClickPlayer(RoomPlayer playerInfo, bool bHost)
    {
        m_RoleID = playerInfo.RoleID;
        m_RoleName = playerInfo.RoleName;
        m_RoleSex = playerInfo.RoleSex;
        m_RoleType = playerInfo.RoleType;
        m_RolePos = playerInfo.RolePos;
        m_bIsVIP = playerInfo.IsVIP;
        m_nVIPLevel = playerInfo.VIPLevel;

        // bHost is whether the local player hosts the room; a host may always kick.
        if (bHost)
        {
            m_KickBtn.SetActive(true);
            m_DisKickBtn.SetActive(false);
            // Host can only be handed to a dancer, and not while RoomData.ClothEffectTransformID
            // is non-zero.
            if (playerInfo.RoleType == RoleRoomType.Dancer)
            {
                if (RoomData.ClothEffectTransformID != 0u)
                {
                    m_SetHostBtn.SetActive(false);
                    m_DisSetHostBtn.SetActive(true);
                }
                else 
                {
                    m_SetHostBtn.SetActive(true);
                    m_DisSetHostBtn.SetActive(false);
                }
            }
            else
            {
                m_DisSetHostBtn.SetActive(true);
                m_SetHostBtn.SetActive(false);
            }
        }
        else
        {
            m_DisSetHostBtn.SetActive(true);
            m_SetHostBtn.SetActive(false);

            // A non-host may kick only when the target is not the host and the local player is a
            // VIP who either faces a non-VIP or has a strictly higher VIP level: level 5 against 3
            // allows it, 5 against 5 does not, and a non-VIP local player never can.
            bool bCanUse = false;
            if (!playerInfo.IsHost && RoomData.Me.IsVIP)
            {
                if (playerInfo.IsVIP)
                {
                    bCanUse = RoomData.Me.VIPLevel > playerInfo.VIPLevel;
                }
                else
                {
                    bCanUse = true;
                }
            }

            m_DisKickBtn.SetActive(!bCanUse);
            m_KickBtn.SetActive(bCanUse);
        }

        // disable friend function for Fairy
        if (RoomData.RoomType == CreateRoomType.Fairy)
        { 
            m_DisAddFriendBtn.SetActive(true);
            m_AddFriendBtn.SetActive(false);

            m_DisAddBlackBtn.SetActive(true);
            m_AddBlackBtn.SetActive(false);
            m_CoupleBtn.gameObject.SetActive(false);
            m_AddToDanceGroupBtn.gameObject.SetActive(false);
        }
        else
        {
            // Add friend and blacklist stay enabled only for players not already in the matching
            // list.
            if (!FriendData.IsInFriendList(m_RoleID))
            {
                m_AddFriendBtn.SetActive(true);
                m_DisAddFriendBtn.SetActive(false);
            }
            else
            {
                m_DisAddFriendBtn.SetActive(true);
                m_AddFriendBtn.SetActive(false);
            }

            if (!FriendData.IsInBlackList(m_RoleID))
            {
                m_AddBlackBtn.SetActive(true);
                m_DisAddBlackBtn.SetActive(false);
            }
            else
            {
                m_DisAddBlackBtn.SetActive(true);
                m_AddBlackBtn.SetActive(false);
            }

            bool bShowCoupleBtn = true;
            // With the Homosexual function switch off, the couple button is hidden for a player of
            // the local player's own sex; with it on, the button always shows.
            if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Homosexual))
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null)
                {
                    Sex_Type mainPlayerSex = (mainPlayer.RoleAttr.IsBoy) ? (Sex_Type.Male) : (Sex_Type.Female);
                    if (mainPlayerSex == m_RoleSex)
                    {
                        bShowCoupleBtn = false;
                    }
                }
                else
                {
                    // The button stays visible when the main player cannot be read.
                    Debug.LogError("RoomUI_PlayerAction ClickPlayer, NewPlayer can not be null.");
                }
            }
            m_CoupleBtn.gameObject.SetActive(bShowCoupleBtn);

		    m_AddToDanceGroupBtn.gameObject.SetActive(ShouldShowAddToDanceGroupBtn());
        }

        // Shown while a target is selected and hidden again by DisableAct.
        if (m_Blocking != null)
        {
            m_Blocking.SetActive(true);
        }
    }

    /// <summary>
    /// Sex and VIP fields keep their last values; ClickPlayer overwrites them before the next use.
    /// </summary>
    public void DisableAct()
    {
        m_RoleID = 0;
        m_RoleName = string.Empty;
        m_RoleType = RoleRoomType.None;
        m_RolePos = -1;

        if (m_Blocking != null)
        {
            m_Blocking.SetActive(false);
        }
    }

	private bool ShouldShowAddToDanceGroupBtn()
	{
		// Needs the application right in the local player's dance group and a positive
		// LoadOverMyDanceInfo.
		return MyDanceGroupData.HasPower(AuthorityType.Auth_Application) && MyDanceGroupData.LoadOverMyDanceInfo > 0;
	}
}
