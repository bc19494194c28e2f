/*
 * One entry of the mode drop-down. SetMode gives it a mode and a label, and a click passes that
 * mode to the lobby controller set by SetMatchApply, if one was set.
 */
using UnityEngine;
using PrideLor.Client.Common;

/*******************
 * 单条模式
 * *****************/
public class LiveLobbyUI_DMatchModeItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeLabel;

    LiveLobbyUI_Ctrl m_LiveLobbyCtrl;

    CreateRoomType m_CurMode = CreateRoomType.Personal;
    public CreateRoomType Mode
    {
        get { return m_CurMode; }
    }

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    public void SetMode(byte mode, string modeName)
    {
        m_CurMode = (CreateRoomType)mode;
        m_ModeLabel.text = modeName;
    }

    public void SetMatchApply(LiveLobbyUI_Ctrl lobbyCtrl)
    {
        m_LiveLobbyCtrl = lobbyCtrl;
    }

    void OnChangeClickEvent()
    {
        if(m_LiveLobbyCtrl != null)
        {
            m_LiveLobbyCtrl.ChooseMode(m_CurMode);
        }
    }
}
