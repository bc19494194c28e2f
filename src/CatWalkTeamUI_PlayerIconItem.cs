/*
 * One team member's head icon in the team lobby. InitPlayerItem stores the team id, role id and
 * name and loads the icon. A menu click passes those stored values to the team control window's
 * player menu. InitPlayerItem must run before OnClickMenu, because m_TeamControl is set only
 * there.
 */
using System;
using UnityEngine;

public class CatWalkTeamUI_PlayerIconItem : MonoBehaviour
{
    [SerializeField]
    HeadIconTexture             m_IconTexture;
    CatWalkTeamUI_Control       m_TeamControl;
    UInt32                      m_nRoleID = 0;
    UInt32                      m_nTeamID = 0;
    string                      m_strName;

    public void InitPlayerItem(UInt32 nTeamID, UInt32 nRoleID, string strName, CatWalkTeamUI_Control teamControl)
    {
        m_nRoleID = nRoleID;
        m_nTeamID = nTeamID;
        m_strName = strName;
        m_TeamControl = teamControl;

        if (m_IconTexture != null)
        {
            // The gender flag passed to the icon is always true here.
            m_IconTexture.InitHeadIcon(nRoleID, true);
        }
        else
        {
            Debug.LogError("CatWalkTeamUI_PlayerIconItem InitPlayerItem, m_IconTexture can not be null.");
        }
    }

    public void ReleasePlayerItem()
    {
        if (m_IconTexture != null)
        {
            m_IconTexture.ReleaseHeadIcon();
        }
        else
        {
            Debug.LogError("CatWalkTeamUI_PlayerIconItem ReleasePlayerItem, m_IconTexture can not be null.");
        }
    }

    public void     OnClickMenu()
    {
        m_TeamControl.ShowPlayerMenu(m_nTeamID, m_nRoleID, m_strName);
    }

    public void OnClickInfo()
    {
    }
}
