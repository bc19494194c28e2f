/*
 * Runs the create-room dialog. PrepareCreate records the room type, fills in the default room name
 * and clears the password. For normal rooms it also shows the theme checkbox only when the player
 * holds a create-room clothing power, and then attaches the new-player guide arrow. On confirm, a
 * password containing Chinese is rejected with a tip box; otherwise a normal or lantern
 * create-room message is sent, depending on the stored type. Confirm and cancel both try to detach
 * the guide arrow, and cancel also hides the dialog and broadcasts a guide message.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using ThemeCheck = PrideLor.Client.Logic.ThemeCheck;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;
using Messengers = PrideLor.Client.Common.Messengers;

public class LobbyUI_DCreateRoom : MonoBehaviour
{
    [SerializeField]
    Camera m_MyCamera = null;
    
    [SerializeField]
    UIInput m_RoomName = null;

    [SerializeField]
    UIInput m_RoomPwd = null;
    [SerializeField]
    UICheckbox m_CreateThemeCheck = null;

    [SerializeField]
    Transform m_NewGuideConfirmDock = null;

    [SerializeField]
    Transform m_NewGuideConfirmTL = null;

    [SerializeField]
    Transform m_NewGuideConfirmBR = null;

    /// <summary>
    /// Set only by PrepareCreate. While it is None, OnConfirmClick sends nothing and NeedShowGuide
    /// returns false.
    /// </summary>
    LobbyRoomType m_RoomType = LobbyRoomType.None;

    public string RoomName
    {
        get { return m_RoomName.text; }
    }

    public string RoomPwd
    {
        get { return m_RoomPwd.text; }
    }

    void ShowNewGuideArrow()
    {
        // The arrow appears only while the guide quest is not yet Completed and NeedShowGuide
        // holds, so only normal rooms during the dance or tradition guide steps get it.
        if (NewGuideData.m_GuideQuestState < (int)GuideQuestState.Completed && NeedShowGuide())
        {
            // In blocking guide mode the arrow also receives the camera and the two corner
            // transforms; otherwise only the dock and direction are passed.
            if (NewGuideData.m_GuideBlocking)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideConfirmDock, GuideArrowDir.eUp, m_MyCamera, m_NewGuideConfirmTL, m_NewGuideConfirmBR);
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideConfirmDock, GuideArrowDir.eUp);
            }
        }
    }

    void HideNewGuideArrow()
    {
        // This repeats the show condition, so the arrow is detached only when the guide state
        // still matches the one that attached it.
        if (NewGuideData.m_GuideQuestState < (int)GuideQuestState.Completed && NeedShowGuide() )
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
    
    bool NeedShowGuide()
    {
        return (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDance ||
            NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideTradition) && m_RoomType == LobbyRoomType.NormalRoom;
    }
    
    void OnConfirmClick()
    {
        // Only the normal-room branch uses this value; the lantern branch sends
        // CreateRoomType.Lantern instead.
        CreateRoomType type = CreateRoomType.Normal;

        // Only the password is checked for Chinese characters; the room name is sent as typed.
        if (!CommonFunc.HasChinese(m_RoomPwd.text))
        {
            if (m_RoomType == LobbyRoomType.NormalRoom)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_CreateRoom()
                {
                    m_strRoomName = m_RoomName.text,
                    m_strRoomPwd = m_RoomPwd.text,
                    m_nRoomType = (byte)type,
                    m_nPhoneOS = (byte)CommonValue.PhoneOS,
                    m_ThemeRoom = m_CreateThemeCheck.isChecked,
                });
                GlobalFunc.SendUmengEventName("ApplyActiveRoom");
            }
            else if (m_RoomType == LobbyRoomType.LanternRoom)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_CreateLanternRoom()
                {
                    m_strRoomName = m_RoomName.text,
                    m_strRoomPwd = m_RoomPwd.text,
                    m_nRoomType = (byte)CreateRoomType.Lantern,//地宫房间
                    m_nPhoneOS = (byte)CommonValue.PhoneOS,
                });
            }
        }
        else
        {
            string strTip = SystemTips.GetTipsContent("Login_RegChinesePwd");
            TipsBoxMgr.ShowOKTipsBox(strTip, (CallBKNoData)null);
        }
        // This runs after both the send and the rejected-password path, while the dialog itself
        // stays open.
        HideNewGuideArrow();
    }

    void OnCancelClick(GameObject obj)
    {
        gameObject.SetActive(false);

        HideNewGuideArrow();
        // The broadcast comes after this dialog's arrow is detached.
        Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow_LobbyCreate");
    }

    public void PrepareCreate(LobbyRoomType roomType)
    {
        m_RoomType = roomType;

        m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
        m_RoomPwd.text = string.Empty;

        // For any other room type the checkbox's visibility and state are left unchanged.
        if(roomType == LobbyRoomType.NormalRoom)
        {
            // Unchecking before hiding makes sure a player without the power cannot send a theme
            // room from a leftover checked state.
            m_CreateThemeCheck.isChecked = false;
            bool canCreateTheme = CanCreateThemeRoom();
            m_CreateThemeCheck.gameObject.SetActive(canCreateTheme);
        }
        else if(roomType == LobbyRoomType.LanternRoom)
        {
            m_CreateThemeCheck.gameObject.SetActive(false);
        }

        ShowNewGuideArrow();
    }

    bool CanCreateThemeRoom()
    {
        ThemeCheck.ThemeCheckBase cosPart = new ThemeCheck.ThemeCheckBase();
        // The result is true when at least one owned effect grants CreateRoom; a count of 0 hides
        // the checkbox.
        int powerNum = cosPart.GetHasPowerCount(EClothEffectPower.CreateRoom);
        return (powerNum > 0);
    }
}
