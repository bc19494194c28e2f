/*
 * Runs the find-room dialog, which searches by song mode, by lantern zone or by room number.
 * PrepareCreate seeds the number field with "001", prepares the shared match-apply component, and
 * shows either the mode chooser or the zone chooser depending on room type. The mode and zone
 * searches read their selection from that component and forward it to the lobby controller. While
 * the number field is being edited, Update waits for it to lose focus and clears text that is not
 * an unsigned 32-bit number. Every closing path hides the dialog and disables the list panels.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using System;
using UnityEngine;

/// <summary>
/// 开始模式房间
/// </summary>
public class LobbyUI_DFindRoom : MonoBehaviour
{
    [SerializeField]
    LobbyUI_Ctrl lobbyUI_Ctrl;

    [SerializeField]
    LobbyUI_DMatchApply lobbyUI_DMatchApply;

    [SerializeField]
    UIInput roomNumLabel;

    [SerializeField]
    LobbyUI_DMatchModeList m_ModelList;

    [SerializeField]
    LobbyUI_DMatchZoneList m_ZonelList;

    [SerializeField]
    GameObject m_GoModeChoose;

    [SerializeField]
    GameObject m_GoZoneChoose;

    /// <summary>
    /// This is true from StartInput until Update sees that the field has lost focus.
    /// </summary>
    bool m_InputRoomId;

    void OnModeFindClickEvent()
    {
        if (lobbyUI_Ctrl == null || lobbyUI_DMatchApply == null)
        {
            Debug.LogError("lobbyUI_Ctrl or lobbyUI_DMatchApply can not be null!");
            return;
        }

        // A mode with no case here calls nothing on the controller, but the dialog still closes.
        switch (lobbyUI_DMatchApply.Mode)
        {
            case SongMode.Taiko:
                lobbyUI_Ctrl.OnTaikoModeChecked();
                break;
            case SongMode.Tradition:
                lobbyUI_Ctrl.OnTraditionModeChecked();
                break;
            case SongMode.Osu:
                lobbyUI_Ctrl.OnOsuMideChecked();
                break;
            case SongMode.Rhythm:
                lobbyUI_Ctrl.OnRhythmModeChecked();
                break;
            case SongMode.HeartBeat:
                lobbyUI_Ctrl.OnHeartBeatModeChecked();
                break;
            case SongMode.Audition:
                lobbyUI_Ctrl.OnAuditionModeChecked();
                break;
            case SongMode.None:
                lobbyUI_Ctrl.OnAllRoomChecked();
                break;
            case SongMode.Rainbow:
                lobbyUI_Ctrl.OnRainbowModeChecked();
                break;
            case SongMode.SuperOsu:
                lobbyUI_Ctrl.OnSuperOusModeChecked();
                break;
        }

        gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
    }

    void OnZoneFindClickEvent()
    {
        if (lobbyUI_Ctrl == null || lobbyUI_DMatchApply == null)
        {
            Debug.LogError("lobbyUI_Ctrl or lobbyUI_DMatchApply can not be null!");
            return;
        }

        lobbyUI_Ctrl.OnSeachRoomByZoneID(lobbyUI_DMatchApply.ZoneID, lobbyUI_DMatchApply.ZoneName);

        gameObject.SetActive(false);
        m_ZonelList.SetPanelState(false);
    }

    void Update()
    {
        // Polled every frame, because focus loss is detected here rather than by an event.
        if (m_InputRoomId && roomNumLabel.selected == false)
        {
            FinishInput();
        }
    }

    /// <summary>
    /// 开始输入
    /// </summary>
    void StartInput()
    {
        m_InputRoomId = true;
    }

    /// <summary>
    /// 完成输入,清除其他字符
    /// </summary>
    void FinishInput()
    {
        m_InputRoomId = false; 

        if (!string.IsNullOrEmpty(roomNumLabel.text))
        {
            UInt32 num = 0;
            // TryParse rejects signs, letters and values above 4294967295. For example, "12a"
            // clears the field, while "007" parses and is kept as typed.
            bool flag = UInt32.TryParse(roomNumLabel.text, out num);
            
            if (flag == false)
            {
                roomNumLabel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// ID搜索
    /// </summary>
    void OnIdFindClickEvent()
    {
        // Empty text does nothing, and the dialog stays open.
        if (!string.IsNullOrEmpty(roomNumLabel.text))
        {
            UInt32 tempId = 0;
            try
            {
                // On failure the warning is logged, tempId stays 0, and the search below still
                // runs with 0.
                tempId = Convert.ToUInt32(roomNumLabel.text);
            }
            catch (FormatException e)
            {
                Debug.LogWarning("Pleas input number! " + e.ToString());
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.ToString());
            }
            lobbyUI_Ctrl.OnFindRoomById(tempId);

            gameObject.SetActive(false);
            m_ModelList.SetPanelState(false);
            m_ZonelList.SetPanelState(false);
        }
    }

    void OnCloseClickEvent()
    {
        gameObject.SetActive(false);
        m_ModelList.SetPanelState(false);
        m_ZonelList.SetPanelState(false);
    }

    public void PrepareCreate(LobbyRoomType roomType)
    {
        // The default text "001" converts to room ID 1.
        roomNumLabel.text = "001";

        // Must run before a mode or zone search, because those searches read Mode, ZoneID and
        // ZoneName from this component.
        lobbyUI_DMatchApply.PrepareMatchApply(roomType);

        m_GoModeChoose.SetActive(roomType == LobbyRoomType.NormalRoom);
        m_GoZoneChoose.SetActive(roomType == LobbyRoomType.LanternRoom);
    }
}
