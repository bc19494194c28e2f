/*
 * Drives one row of the invite list: it shows a player's name, level, sex icon, room state and VIP
 * name colour, and owns the checkbox used to pick that player. The checkbox callbacks report the
 * row's role ID to the RoomUI_Invite set through InviteMgr, which holds the actual selection. Rows
 * are reused by the list's item cache, so UpdateInvite, SetState and SetVIPColor rewrite every
 * shown field each time a row is filled.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.VIP;

public class RoomUI_InviteItems : DragpanelItem
{

    #region Variables
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UILabel m_LevLabel;
    [SerializeField]
    private UILabel m_StateLabel;
    [SerializeField]
    private UISprite m_BoySprite;
    [SerializeField]
    private UISprite m_GirlSprite;
    [SerializeField]
    private UIMultiCheckbox m_ChooseRadio;

    /// <summary>
    /// Role ID of the player this row currently shows; rewritten by UpdateInvite on each reuse.
    /// </summary>
    uint m_RoleID = 0u;
    RoomUI_Invite m_Invite = null;

    #endregion


    #region Event
    /// <summary>
    /// Nothing is reported until InviteMgr has been assigned; a row that is set up but has no
    /// manager logs an error instead of choosing.
    /// </summary>
    void OnInviteChoose()
    {
        if (HasInit())
        { 
            if (m_Invite != null)  
            {
                m_Invite.ChooseInvitee(m_RoleID);
            }
            else
            { 
                Debug.LogError("RoomUI_InviteItems OnInviteChoose,m_Invite can not be null.");
            }
        }
    }

    /// <summary>
    /// Unlike OnInviteChoose, a missing manager is skipped without logging.
    /// </summary>
    void OnInviteUnchoose()
    {
        if (HasInit() && m_Invite != null)
        {
            m_Invite.UnchooseInvitee(m_RoleID);
        }
    }

    /// <summary>
    /// Only shows a tip box; no selection is changed.
    /// </summary>
    void OnInviteForbidden()
    {
        string einfotext = SystemTips.GetTipsContent("Room_InviteTooMany");
        TipsBoxMgr.ShowOKTipsBox(einfotext, null);
    }
    #endregion

    public override void OnCreate() 
    {
        // Rows built from the prefab start unticked.
        ChooseRadio.startsChecked = false;
    }

    public override void OnShow() 
    {
        // the Invite_Panel behind will have twink issue when use checked
        ChooseRadio.CheckedInstantly = false;
    }

    public RoomUI_Invite InviteMgr
    {
        // Assigning the manager is what marks the row as set up, so the list assigns it only once
        // per row.
        set { m_Invite = value; this.m_HasInit = true; }
    }

    public UIMultiCheckbox ChooseRadio
    {
        get
        {
            return m_ChooseRadio; 
        }
    }

    /// <summary>
    /// The state label is hidden here, so only rows that then get SetState (friend rows) show a
    /// state; for example level 12 shows as "Lv 12", and any sex other than Male shows the girl
    /// icon.
    /// </summary>
    public void UpdateInvite(uint roleID, string roleName, int roleLevel, Sex_Type roleSex)
    {
        m_RoleID = roleID;
        m_NameLabel.text = roleName;
        m_LevLabel.text = "Lv " + roleLevel.ToString();
        
        if (roleSex == Sex_Type.Male)
        {
            m_BoySprite.gameObject.SetActive(true);
            m_GirlSprite.gameObject.SetActive(false);
        }
        else
        {
            m_BoySprite.gameObject.SetActive(false);
            m_GirlSprite.gameObject.SetActive(true);
        }
        m_StateLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// State values outside the four cases leave the label visible with empty text.
    /// </summary>
    public void SetState(byte roleState)
    {
        m_StateLabel.gameObject.SetActive(true);

        string stateTips = string.Empty;

        switch((FriendRoomState)roleState)
        {
            case FriendRoomState.FriendRoomState_Free:
                {
                    stateTips = SystemTips.GetTipsContent("All_Free");
                    break;
                }
            
            case FriendRoomState.FriendRoomState_Waiting:
                {
                    stateTips = SystemTips.GetTipsContent("All_Waiting");
                    break;
                }

            case FriendRoomState.FriendRoomState_Watching:
                {
                    stateTips = SystemTips.GetTipsContent("All_Watching");
                    break;
                }

            case FriendRoomState.FriendRoomState_Dancing:
                {
                    stateTips = SystemTips.GetTipsContent("All_Gaming");
                    break;
                }
        }

        m_StateLabel.text = stateTips;
    }

    /// <summary>
    /// Non-VIP players and VIP level 0 both use level 0: (true, 3) gives 3, while (false, 5) and
    /// (true, 0) give 0; black is passed as the second argument.
    /// </summary>
    public void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
    {
        ushort tVIPLevel = 0;
        if (bIsVIP && nVIPLevel > 0)
        {
            tVIPLevel = nVIPLevel;
        }

        m_NameLabel.color = VIPData.GetVIPNameColor(tVIPLevel, Color.black);
    }
}
