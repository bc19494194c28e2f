/*
 * Game settings panel. Each time it is shown, it loads checkbox states from PlayerSetting,
 * MailData and the m_SomePlayerSetting table, hides rows for disabled features and restacks the
 * visible rows. It then rebuilds the cloth effect dropdown and the download network choice.
 * Local-only options are written straight to PlayerSetting from checkbox callbacks. Room invites,
 * location sharing and stranger mail are sent to the server only when the new state differs from
 * the stored one. Success replies set the matching checkbox to the confirmed state, and failure
 * replies show the server's error text.
 */
using System.Collections.Generic;

using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Network;

using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Data.Tips;

public class UIGameSetting_Control : NetMonoBehaviour
{
    [SerializeField]
    private UICheckboxExtern m_chkFixedCamera;
    [SerializeField]
    private UICheckboxExtern m_chkShowChatPhoto;
    [SerializeField]
    private UICheckboxExtern m_chkEmptyScene;
    [SerializeField]
    private UICheckboxExtern m_chkMoneyFirst;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteRoom;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteFriend;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptInviteAskFor;
    [SerializeField]
    private UICheckboxExtern m_chkAcceptCustomaryGesture;
    [SerializeField]
    private UICheckboxExtern m_chkOpenLBS;
    [SerializeField]
    private UICheckboxExtern m_chkWorldMapEffect;
    [SerializeField]
    private UICheckboxExtern m_chkWorldMapGryo;
    [SerializeField]
    private UICheckboxExtern m_chkStrangerMailFalg;
    [SerializeField]
    private UILabel m_lblShowText;
    [SerializeField]
    private GameObject m_ClothEffectItemPrefab;
    [SerializeField]
    private UISimpleGrid m_DropdownGrid;
    [SerializeField]
    private PlayMakerFSM m_FSMClothEffect;
    [SerializeField]
    private UILabel m_txtNetTypeOnlyWifi;
    [SerializeField]
    private UICheckboxExtern m_cbNetTypeOnlyWifi;
    [SerializeField]
    private UILabel m_txtNetTypeAll;
    [SerializeField]
    private UICheckboxExtern m_cbNetTypeAll;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;
    [SerializeField]
    private List<GameObject> m_DragList;
    [SerializeField]
    private Transform mDragListDock;
    [SerializeField]
    private float mDragListHeight;
    /// <summary>
    /// Created on the first cloth effect refresh and reused afterwards; each rebuild resets it
    /// first.
    /// </summary>
    private DragpanelItemCache<UIGameSetting_ClothEffectItem> m_ItemCache;

    /// <summary>
    /// Registers handlers for the server's success and failure replies to option changes sent by
    /// SendMsg_SetGameSetting.
    /// </summary>
    void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingSuc, OnOptionSettingSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OptionSettingFail, OnOptionSettingFail);
    }

    public void ShowGameSetting(bool bShow)
    {
        gameObject.SetActive(bShow);
        if (bShow)
        {
            InitData();
        }
    }

    private void InitData()
    {
        m_chkFixedCamera.CheckedInstantly = PlayerSetting.FixedCamera;
        // The chat photo checkbox may be left unassigned, so it is only set when present.
        if (null != m_chkShowChatPhoto)
        {
            m_chkShowChatPhoto.CheckedInstantly = PlayerSetting.ShowChatPhoto;
        }
        m_chkEmptyScene.CheckedInstantly = PlayerSetting.EmptyScene;
        m_chkMoneyFirst.CheckedInstantly = PlayerSetting.MoneyFirst;
        m_chkStrangerMailFalg.CheckedInstantly = MailData.StrangeMailFlag;
        // A missing AcceptInviteRoom entry only logs a warning and leaves the checkbox as it was.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
        {
            m_chkAcceptInviteRoom.CheckedInstantly = (PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0) ? false : true;
        }
        else
        {
            Debug.LogWarning("GameSetting init error: GameSettingType.AcceptInviteRoom");
        }
        bool lbsFuncState = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.LBS);
        // Row 8 holds the location setting and is shown only when the LBS function switch is on;
        // its checkbox is loaded only when the switch is on and the table has an LBS entry.
        m_DragList[8].SetActive(lbsFuncState);
        if (lbsFuncState && PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            m_chkOpenLBS.CheckedInstantly = !(PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0);
        }
        bool bWWWDownLoadOpen = SystemSetting.IsWWWDownLoadOpen;
        // Row 9 is shown only when WWW download is enabled.
        m_DragList[9].SetActive(bWWWDownLoadOpen);
        Vector3 vectemp = mDragListDock.localPosition;
        // Restacks the visible rows top-down from the dock, one mDragListHeight apart, skipping
        // hidden rows. With the dock at y=0, a height of 40, row 8 hidden and all other rows
        // active, row 7 sits at y=-280 and row 9 at y=-320.
        for (int i = 0; i < m_DragList.Count; i++)
        {
            if (m_DragList[i].activeSelf)
            {
                m_DragList[i].transform.localPosition = vectemp;
                vectemp.y -= mDragListHeight;
            }
        }
        RefreshClothEffectItem(PlayerSetting.ClothEffectLevel);
        RefreshNetTypeItem(PlayerSetting.AutoDownLoadNetWorkSetting);
        m_chkWorldMapEffect.CheckedInstantly = PlayerSetting.ShowWorldMapSpecialEffect;
        m_chkWorldMapGryo.CheckedInstantly = PlayerSetting.OpenWorldMapGyro;
        // Resets the scroll position after the rows have moved.
        m_DraggablePanel.ResetPosition();
    }
    /// <summary>
    /// Saves curLevel to PlayerSetting and rebuilds the dropdown. Each style whose level is not -1
    /// either supplies the label text, when its level equals curLevel, or becomes a dropdown item.
    /// With high, middle and low at levels 2, 1 and 0 and curLevel 1, the label shows the middle
    /// text and the dropdown holds high and low. The main player, if any, then reapplies its cloth
    /// effect.
    /// </summary>
    public void RefreshClothEffectItem(int curLevel)
    {
        PlayerSetting.ClothEffectLevel = curLevel;
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<UIGameSetting_ClothEffectItem>(m_ClothEffectItemPrefab, m_DropdownGrid);
        }

        // Returns the items from the previous build before new ones are occupied.
        m_ItemCache.ResetCache();

        List<string> menuPath = new List<string>(3) { "highDisplay", "middleDisplay", "lowDisplay" };
        int length = menuPath.Count;
        for (int index = 0; index < length; ++index)
        {
            string szStyle = menuPath[index];
            int level = SystemSetting.GetClothEffectLevel(szStyle);
            // A level of -1 skips that style, so fewer than three options may appear.
            if (-1 == level) continue;
            string strText = SystemTips.GetTipsContent("ClothEffect_" + szStyle);
            if (level == curLevel)
            {
                m_lblShowText.text = strText;
            }
            else
            {
                UIGameSetting_ClothEffectItem cmp = m_ItemCache.OccupyItem();
                if (null != cmp)
                {
                    cmp.SetItemInfo(level, strText, this, m_FSMClothEffect);
                }
                else
                {
                    // A null item is logged and that style is left out of the dropdown.
                    Debug.LogError("Can not create a cloth effect item.Level=" + szStyle);
                }
            }
        }

        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player)
        {
            player.ChangeClothEffect();
        }
    }
    public void OnCheckAllNetType()
    {
        PlayerSetting.AutoDownLoadNetWorkSetting = (byte)DownLoadTipsSetting.AllNetWorkType;
        RefreshDownLoadSetting();
    }

    public void OnCheckOnlyWifi()
    {
        PlayerSetting.AutoDownLoadNetWorkSetting = (byte)DownLoadTipsSetting.OnlyWifi;
        RefreshDownLoadSetting();
    }

    /// <summary>
    /// Clears IgnoreDownLoad and decides whether WWWDownLoader shows a tips box: only OnlyWifi
    /// while not on Wi-Fi gives true; the all-network setting, or being on Wi-Fi, gives false.
    /// </summary>
    private void RefreshDownLoadSetting()
    {
        WWWDownLoader.IgnoreDownLoad = false;
        if (PlayerSetting.AutoDownLoadNetWorkSetting == (byte)DownLoadTipsSetting.OnlyWifi)
        {
            if (CommonValue.NetWorkType != NetworkType._Wifi)
            {
                WWWDownLoader.IsShowTipsBox = true;
            }
            else
            {
               WWWDownLoader.IsShowTipsBox = false;
            }
        }
        else
        {
            WWWDownLoader.IsShowTipsBox = false;
        }
     }

    /// <summary>
    /// Fills both option labels from tips text and checks the box matching the stored
    /// AutoDownLoadNetWorkSetting; any other stored value leaves both boxes untouched.
    /// </summary>
    public void RefreshNetTypeItem(byte nType)
    {
        m_txtNetTypeOnlyWifi.text = SystemTips.GetTipsContent("DownLoad_SysSettingData1");
        m_txtNetTypeAll.text = SystemTips.GetTipsContent("DownLoad_SysSettingData2");
        switch ((DownLoadTipsSetting)PlayerSetting.AutoDownLoadNetWorkSetting)
        {
            case DownLoadTipsSetting.OnlyWifi:
                m_cbNetTypeOnlyWifi.CheckedInstantly = true;
                break;
            case DownLoadTipsSetting.AllNetWorkType:
                m_cbNetTypeAll.CheckedInstantly = true;
                break;
            default:
                break;
        }
    }

    private void OnActive_StrangerMail(bool bActivate)
    {
        // Sends only when the new value differs from MailData.StrangeMailFlag, so a callback
        // carrying the current value sends nothing.
        if (bActivate != MailData.StrangeMailFlag)
        {
            NetworkMgr.SendMsg(new PrideLor.Client.Network.Mail.GameMsg_C2S_SetStrangerMailFlag() 
            {
                m_IsOpenMailFlag = bActivate
            });
        }
    }

    /// <summary>
    /// This and the next three options are local: the callback writes PlayerSetting directly, with
    /// no server message.
    /// </summary>
    private void OnActive_ChatPhoto(bool bActivate)
    {
        PlayerSetting.ShowChatPhoto = bActivate;
    }
    private void OnActivate_FixedCamera(bool bActivate)
    {
        PlayerSetting.FixedCamera = bActivate;
    }
    private void OnActivate_EmptyScene(bool bActivate)
    {
        PlayerSetting.EmptyScene = bActivate;
    }
    private void OnActivate_MoneyFirst(bool bActivate)
    {
        PlayerSetting.MoneyFirst = bActivate;
    }
    private void OnClick_AcceptInviteRoom(bool isChecked)
    {
        // Sends only when the entry exists and the new state differs from the stored one;
        // m_SomePlayerSetting itself is not changed here.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
        {
            bool bTempState = (PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.AcceptInviteRoom] == 0) ? false : true;
            if (bTempState != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.AcceptInviteRoom, isChecked);
            }
        }
    }
    private void OnClick_AcceptInviteFriend()
    {
        // Flips the checkbox to the opposite of its current state using the gradual transition.
        m_chkAcceptInviteFriend.CheckedGradually = !m_chkAcceptInviteFriend.isChecked;
    }
    private void OnClick_AcceptInviteAskFor()
    {
       m_chkAcceptInviteAskFor.CheckedGradually = !m_chkAcceptInviteAskFor.isChecked;
    }
    private void OnClick_CustomaryGesture()
    {
        m_chkAcceptCustomaryGesture.CheckedGradually = !m_chkAcceptCustomaryGesture.isChecked;
    }

    /// <summary>
    /// Encodes the option as its byte type code and the state as 1 or 0.
    /// </summary>
    void SendMsg_SetGameSetting(GameSettingType gsType, bool bState)
    {
        GameMSG_C2S_OptionSetting msgSetGS = new GameMSG_C2S_OptionSetting();
        if (null != msgSetGS)
        {
            msgSetGS.m_nOption = (byte)gsType;
            msgSetGS.m_bState = (byte)(bState ? 1 : 0);
            NetworkMgr.SendMsg(msgSetGS);
        }
    }

    void OnOptionSettingSuc(GameMsgBase msg)
    {
        // Replies are matched by option code. The checkbox is set from the server's state, where
        // non-zero means checked, and only when the table has that option's entry; other codes are
        // ignored.
        GameMSG_S2C_OptionSettingSuc msgSuc = msg as GameMSG_S2C_OptionSettingSuc;
        if (null != msgSuc)
        {
            switch ((GameSettingType)msgSuc.m_nOption)
            {
                case GameSettingType.AcceptInviteRoom:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.AcceptInviteRoom))
                    {
                        m_chkAcceptInviteRoom.CheckedInstantly = !(msgSuc.m_bState == 0);
                    }
                    break;
                case GameSettingType.LBS:
                    if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
                    {
                        m_chkOpenLBS.CheckedInstantly = !(msgSuc.m_bState == 0);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    void OnOptionSettingFail(GameMsgBase msg)
    {
        // Shows the server's error string in an OK box; no checkbox is changed here.
        GameMSG_S2C_OptionSettingFail msgFail = msg as GameMSG_S2C_OptionSettingFail;
        if (null != msgFail)
        {
            TipsBoxMgr.ShowOKTipsBox(msgFail.m_strErr, null);
        }
    }

    void OnClick_ShareLocation(bool isChecked)
    {
        // Same rule as room invites: sends only when a stored LBS entry exists and differs from
        // the new state.
        if (PlayerSetting.m_SomePlayerSetting.ContainsKey((byte)GameSettingType.LBS))
        {
            bool bTempState = (PlayerSetting.m_SomePlayerSetting[(byte)GameSettingType.LBS] == 0) ? false : true;
            if (bTempState != isChecked)
            {
                SendMsg_SetGameSetting(GameSettingType.LBS, isChecked);
            }
        }
    }

    void OnClick_WorldMapEffect(bool isChecked)
    {
        // Stores the flag, then asks the current scene's WorldScene component, if there is one, to
        // reapply its special effect.
        PlayerSetting.ShowWorldMapSpecialEffect = isChecked;
        if (null != CSceneBehaviour.Current)
        {
            WorldScene worldScene = CSceneBehaviour.Current.GetComponent<WorldScene>();
            if (null != worldScene)
            {
                worldScene.SetWorldMapSpecialEffect();
            }
        }
    }

    void OnClick_WorldMapGyro(bool isChecked)
    {
        // Stores the flag and broadcasts GYRO_STATE_CHANGE with the new state to any listeners.
        PlayerSetting.OpenWorldMapGyro = isChecked;
        Messenger<bool>.Broadcast("GYRO_STATE_CHANGE", isChecked);
    }
}
