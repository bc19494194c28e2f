/*
 * Renders one row of the line list. SetLineInfo fills the name, a load label and a row of load
 * icons from a server info record, and styles the row for the player's current line. It also keeps
 * the line id that OnLineClick passes to the window controller. The label colours are captured
 * from the first fill so that a reused row can be restored after it was shown as the current line.
 */
using UnityEngine;
using PrideLor.Client.Network.SwitchLine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.SwitchLine;

public class SwitchLineUI_LineItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LineName;

    [SerializeField]
    private UILabel m_LineState;

    [SerializeField]
    private UISprite[] m_StateIcon;

    [SerializeField]
    private UIImageButton m_LineButton;

    [SerializeField]
    private GameObject m_AuditionLine;

    /// <summary>
    /// The list sets this before each SetLineInfo call; a click does nothing while it is null.
    /// </summary>
    public SwitchLineUI_Controle m_EventReciv;
    private int m_LineId;
    private byte m_LineStateLev;
    private Color m_NameColor;
    private Color m_StateColor;
    private bool m_ColorSaved;
    
    public void SetLineInfo(CGameServerInfo info)
    {
        // Icons from an earlier fill are hidden first, because ShowState only switches on the
        // first m_LineStateLev icons.
        HideAllState();
        if (!m_ColorSaved)
        {
            m_NameColor = m_LineName.color;
            m_StateColor = m_LineState.color;
            m_ColorSaved = true;
        }
        m_LineId = info.m_nLineId;
        m_LineName.text = info.m_strServerName;
        ShowState(info.m_nOnlinePlayersNum, info.m_nLimitNum);
        // The current line is drawn white with its button disabled so it cannot be picked again;
        // other lines get their saved colours back.
        if (m_LineId == SwitchLineData.m_CurrentLineID)
        {
            SetAsCurrentLine();
        }
        else
        {
            m_LineName.color = m_NameColor;
            m_LineState.color = m_StateColor;
            m_LineButton.isEnabled = true;
        }
        m_AuditionLine.SetActive(info.m_bIsAuditionLine);
    }

    private void SetAsCurrentLine()
    {
        m_LineName.color = Color.white;
        m_LineState.color = Color.white;
        m_LineButton.isEnabled = false;
    }

    private void HideAllState()
    {
        int len = m_StateIcon.Length;
        for (int i = 0; i < len; i++)
        {
            UISprite tempUISpirte = m_StateIcon[i];
            if (tempUISpirte != null)
            {
                tempUISpirte.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("SwitchLineUI_LineItem HideAllState failed.UISprite can not be null.");
            }
        }
    }

    private void ShowState(int curLinePlayer, int curLineLimit)
    {
        // Load is players over limit: 45 of 100 gives 0.45, which fails the 0.55 test and passes
        // the 0.4 test, so the level is 3.
        float linePlayerRate = (float)curLinePlayer / curLineLimit;

        // Levels run from 1 to 7. The top three bands include their lower bound and the next three
        // exclude it. A rate matching no band keeps the level from the previous fill.
        if (linePlayerRate >= 0.9f)
        {
            m_LineStateLev = 7;
        }
        else if (linePlayerRate >= 0.8)
        {
            m_LineStateLev = 6;
        }
        else if (linePlayerRate >= 0.7f)
        {
            m_LineStateLev = 5;
        }
        else if (linePlayerRate > 0.55f)
        {
            m_LineStateLev = 4;
        }
        else if (linePlayerRate > 0.4f)
        {
            m_LineStateLev = 3;
        }
        else if (linePlayerRate > 0.2f)
        {
            m_LineStateLev = 2;
        }
        else if (linePlayerRate >= 0)
        {
            m_LineStateLev = 1;
        }

        string iconName = string.Empty;
        // Levels 1 to 3 use the smooth tip and icon, 4 and 5 the busy ones, 6 and 7 the crowded
        // ones.
        if (m_LineStateLev < 4)
        {
            iconName = "xx_liuchang";
            m_LineState.text = SystemTips.GetTipsContent("SwitchLine_LineSmooth");
        }
        else if (m_LineStateLev < 6)
        {
            iconName = "xx_fanmang";
            m_LineState.text = SystemTips.GetTipsContent("SwitchLine_LineBusy");
        }
        else
        {
            iconName = "xx_baoman";
            m_LineState.text = SystemTips.GetTipsContent("SwitchLine_LineCrowd");
        }

        // The loop is capped by the icon count, so a level above the number of icons lights all of
        // them.
        for (int i = 0; i < m_LineStateLev && i < m_StateIcon.Length; i++)
        {
            m_StateIcon[i].gameObject.SetActive(true);
            m_StateIcon[i].spriteName = iconName;
        }
    }

    void OnLineClick()
    {
        if (m_EventReciv != null)
        {
            m_EventReciv.RequestSwitchLine(m_LineId);
        }
    }

}
