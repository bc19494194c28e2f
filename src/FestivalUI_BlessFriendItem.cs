/*
 * A single friend row that shows the friend's name and sends the stored role ID to its owning
 * FestivalUI_BlessFriend when its bless button is clicked.
 */
using UnityEngine;
using PrideLor.Client.Network.Friend;

public class FestivalUI_BlessFriendItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_FriendName;

    private FestivalUI_BlessFriend m_Control;

    private uint m_FriendId;

    public void SetRewardItem(FriendInfo info, FestivalUI_BlessFriend control)
    {
        if (info == null)
        {
            Debug.Log("Set Bless Friend Item Error: info is null");
            // A null info leaves the row's earlier friend ID, owner and name unchanged.
            return;
        }

        m_Control = control;
        m_FriendId = info.m_nRoleID;

        m_FriendName.text = info.m_strRoleName;
    }

    private void OnClickBlessBtn()
    {
        // Before any successful SetRewardItem the owner is unset and the click is ignored.
        if (m_Control != null)
        {
            m_Control.ClickBlessFriend(m_FriendId);
        }
    }
}
