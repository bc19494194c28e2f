/*
 * One head-icon slot: it stores the role ID it was given and passes that ID to its group when
 * clicked.
 */
using UnityEngine;

public class CatWalkAmuseUI_HeadIconItem : MonoBehaviour {

    [SerializeField]
    private HeadIconTexture m_HeadIconTexture;
    [SerializeField]
    private CatWalkAmuseUI_HeadIconGroup m_HeadIconGroup;

    /// <summary>
    /// Set only by InitHeadIcon; the click reports whatever value it holds.
    /// </summary>
    private uint m_nRoleID;

    public void InitHeadIcon(uint nRoleID, bool isBoy)
    {
        m_nRoleID = nRoleID;
        m_HeadIconTexture.InitHeadIcon(nRoleID, isBoy);
    }

    public void ReleaseHeadIcon()
    {
        m_HeadIconTexture.ReleaseHeadIcon();
    }

    private void OnClickHeadIcon()
    {
        if(null != m_HeadIconGroup)
        {
            m_HeadIconGroup.ClickHeadIcon(m_nRoleID);
        }
        else
        {
            Debug.LogError("CatWalkAmuse_HeadIconItem OnClickHeadIcon,m_HeadIconGroup can not be null.");
        }
    }
}
