/*
 * Shows one player in a replay row: a name label and a head icon loaded from the role id and
 * gender flag, released again by ReleaseReplayPlayerIcon.
 */
using System;
using UnityEngine;

public class CatWalkReplayUI_PlayerIcon : MonoBehaviour
{
    [SerializeField]
    HeadIconTexture m_headIcon;
    [SerializeField]
    UILabel         m_txtName;

    public void InitReplayPlayerIcon(UInt32 nRoleID, string strName, bool isBoy)
    {
        m_txtName.text = strName;
        m_headIcon.InitHeadIcon(nRoleID, isBoy);
    }

    public void ReleaseReplayPlayerIcon()
    {
        m_headIcon.ReleaseHeadIcon();
    }
}
