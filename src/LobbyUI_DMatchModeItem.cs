/*
 * Represents one mode entry in the mode list: it stores a mode and its display name, shows the
 * name, and on click passes both to the linked match-apply component.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class LobbyUI_DMatchModeItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_ModeLabel;

    LobbyUI_DMatchApply m_MatchApply;

    SongMode m_CurMode;
    string m_CurModeName = string.Empty;

    public SongMode Mode
    {
        get
        {
            return m_CurMode;
        }
    }

    public string ModeName
    {
        get
        {
            return m_CurModeName;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    public void SetMode(byte mode, string modeName)
    {
        // The byte is cast without a range check; the list's all-modes entry passes 0.
        m_CurMode = (SongMode)mode;
        m_CurModeName = modeName;
        m_ModeLabel.text = modeName;
    }

    public void SetMatchApply(LobbyUI_DMatchApply apply)
    {
        m_MatchApply = apply;
    }

    void OnChangeClickEvent(GameObject obj)
    {
        // Clicks do nothing until SetMatchApply has been called.
        if (m_MatchApply != null)
        {
            m_MatchApply.ChooseMode(m_CurMode, m_CurModeName);
        }
    }
}
