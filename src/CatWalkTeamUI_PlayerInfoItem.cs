/*
 * Fills one player's row in the team lobby with name, count and score labels, showing both numbers
 * as plain integer text.
 */
using UnityEngine;

public class CatWalkTeamUI_PlayerInfoItem : MonoBehaviour
{
    [SerializeField]
    UILabel             m_txtName;
    [SerializeField]
    UILabel             m_txtEquipCount;
    [SerializeField]
    UILabel             m_txtScore;

    public void InitInfoItem(string strName, int nCount, int nScore)
    {
        m_txtName.text = strName;
        m_txtEquipCount.text = nCount.ToString();
        m_txtScore.text = nScore.ToString();
    }
}
