/*
 * Holds the current match selection: a song mode for normal rooms or a lantern zone for lantern
 * rooms. PrepareMatchApply stores the room type, shows the matching chooser and resets the
 * selection. For normal rooms the reset is SongMode.None with the all-modes label; for lantern
 * rooms it is the player's best zone. List items call ChooseMode or ChooseZone, which update the
 * state and label and then close the list through its PlayMaker FSM. Apply sends a mode or zone
 * match request depending on the stored type, and the find-room dialog reads the same properties
 * for its searches.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// 匹配申请
/// </summary>
public class LobbyUI_DMatchApply : MonoBehaviour
{
    [SerializeField]
    LobbyUI_Ctrl m_LobbyMgr = null;

    [SerializeField]
    LobbyUI_DMatchModeList m_ModeList = null;

    [SerializeField]
    LobbyUI_DMatchZoneList m_ZoneList = null;

    [SerializeField]
    UILabel m_ModeLabel = null;

    [SerializeField]
    UILabel m_ZoneLabel = null;

    [SerializeField]
    PlayMakerFSM m_FsmMode = null;

    [SerializeField]
    PlayMakerFSM m_FsmZone = null;

    [SerializeField]
    GameObject m_GoModeChoose = null;

    [SerializeField]
    GameObject m_GoZoneChoose = null;

    /// <summary>
    /// Keeps the enum's default value until PrepareMatchApply or ChooseMode sets it.
    /// </summary>
    SongMode mMode;
    string mModeName = string.Empty;

    LobbyRoomType m_RoomType = LobbyRoomType.None;

    byte m_nLanternZoneID = 0;
    string m_strLanternZoneName = string.Empty;

    public string ModeName
    {
        get
        {
            return mModeName;
        }
    }

    public SongMode Mode
    {
        get
        {
            return mMode;
        }
    }

    public string ZoneName
    {
        get
        {
            return m_strLanternZoneName;
        }
    }

    public byte ZoneID
    {
        get
        {
            return m_nLanternZoneID;
        }
    }

    void OnChangeClickEvent()
    {
        m_ModeList.OpenModeList(mMode);
    }

    void OnApplyClickEvent()
    {
        // With type None (before preparing, or after a cancel) no request is sent and the panel
        // stays open.
        if(m_RoomType == LobbyRoomType.NormalRoom)
        {
            m_LobbyMgr.RequestApplyMatch(mMode);

            gameObject.SetActive(false);
            m_ModeList.SetPanelState(false);
        }
        else if(m_RoomType == LobbyRoomType.LanternRoom)
        {
            m_LobbyMgr.RequestApplyLanternMatch(m_nLanternZoneID);

            gameObject.SetActive(false);
            m_ZoneList.SetPanelState(false);
        }
    }

    void OnCancelClickEvent()
    {
        // Clearing the type makes a later apply send nothing until PrepareMatchApply runs again.
        m_RoomType = LobbyRoomType.None;

        gameObject.SetActive(false);
        m_ModeList.SetPanelState(false);
        m_ZoneList.SetPanelState(false);
    }

    public void ChooseMode(SongMode mode, string modeName)
    {
        mMode = mode;
        mModeName = modeName;

        m_ModeLabel.text = mModeName;

        CloseModeList();
    }

    public void ChooseZone(byte zoneID, string zoneName)
    {
        m_nLanternZoneID = zoneID;
        m_strLanternZoneName = zoneName;

        m_ZoneLabel.text = zoneName;

        CloseZoneList();
    }

    public void PrepareMatchApply(LobbyRoomType roomType)
    {
        m_RoomType = roomType;

        if(roomType == LobbyRoomType.NormalRoom)
        {
            m_GoModeChoose.SetActive(true);
            m_GoZoneChoose.SetActive(false);

            mMode = SongMode.None;
            mModeName = SystemTips.GetTipsContent("All_AllMode");
            m_ModeLabel.text = mModeName;
        }
        else if(roomType == LobbyRoomType.LanternRoom)
        {
            m_GoModeChoose.SetActive(false);
            m_GoZoneChoose.SetActive(true);

            // The zone ID is always taken from the best zone, but if no brief info exists the name
            // keeps its previous value.
            m_nLanternZoneID = LanternData.m_MyBestZone;
            LanternInstanceZoneBriefInfo tmp_Info = LanternData.GetZoneBriefInfoByIndex(LanternData.m_MyBestZone);
            if (tmp_Info != null)
            {
                m_strLanternZoneName = tmp_Info.m_ZoneName;
            }
            
            m_ZoneLabel.text = m_strLanternZoneName;
        }
    }

    void CloseModeList()
    {
        // The list is closed by sending the FSM its "OnClick" event.
        m_FsmMode.Fsm.Event("OnClick");
    }

    void CloseZoneList()
    {
        m_FsmZone.Fsm.Event("OnClick");
    }
}
