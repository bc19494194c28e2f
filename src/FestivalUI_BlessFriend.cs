/*
 * Shows the player's friends as a reusable list of entries and passes the friend the player picks
 * on to FestivalUI_Control. SetFriendInfo first sets the reminder text, then rewinds the pool
 * counter, hides every pooled entry and claims one entry per friend in FriendData.m_FriendList.
 * Claiming reuses hidden entries before it creates new ones from the prefab. Each entry calls back
 * into ClickBlessFriend, which forwards the role ID to m_Control.RequestShowBlessWord.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;

public class FestivalUI_BlessFriend : MonoBehaviour
{

    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UILabel m_Remind;
    [SerializeField]
    private UIDraggablePanel m_FriendPanel;
    [SerializeField]
    private UISimpleGrid m_FriendGrid;
    [SerializeField]
    private GameObject m_FriendPrefab;

    /// <summary>
    /// Number of pooled entries handed out in the current fill; entries at or above this index are
    /// spare.
    /// </summary>
    private int mOccupyCount = 0;
    /// <summary>
    /// Every entry ever created is kept here and reused; entries are never removed from the list.
    /// </summary>
    private System.Collections.Generic.List<FestivalUI_BlessFriendItem> m_FriendList = new System.Collections.Generic.List<FestivalUI_BlessFriendItem>();

    public void SetFriendInfo()
    {
        m_Remind.text = SystemTips.GetTipsContent("Festival_BlessCard", new string[]{"", "1"});

        // The counter must be rewound before HideAllItem, because that method hides from
        // mOccupyCount onward; with the counter at 0 it hides every pooled entry.
        RecycleOccupyItem();
        // With an empty friend list nothing is claimed afterwards, so every entry stays hidden.
        HideAllItem();

        for (int i = 0; i < FriendData.m_FriendList.Count; i++)
        {
            FestivalUI_BlessFriendItem item = OccupyItem();
            if (item != null)
            {
                item.SetRewardItem(FriendData.m_FriendList[i], this);
            }
        }

        // Scrolls the panel back to its start after the contents change.
        m_FriendPanel.ResetPosition();
    }

    public void ClickBlessFriend(uint roleId)
    {
        m_Control.RequestShowBlessWord(roleId);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    private void RecycleOccupyItem()
    {
        mOccupyCount = 0;
    }
    
    private void HideAllItem()
    {
        for (int i = mOccupyCount; i < m_FriendList.Count; i++)
        {
            m_FriendList[i].gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Returns the next pooled entry, shown again, or creates one when the pool is used up. For
    /// example, with 3 pooled entries and 5 friends, calls 1 to 3 reuse the list and calls 4 and 5
    /// instantiate.
    /// </summary>
    private FestivalUI_BlessFriendItem OccupyItem()
    {
        FestivalUI_BlessFriendItem item = null;

        if (mOccupyCount < m_FriendList.Count)
        {
            item = m_FriendList[mOccupyCount];
            item.gameObject.SetActive(true);
            mOccupyCount++;
        }
        else
        {
            var obj = (GameObject)GameObject.Instantiate(m_FriendPrefab, m_FriendPrefab.transform.position, m_FriendPrefab.transform.rotation);
            if (obj != null)
            {
                item = obj.GetComponent<FestivalUI_BlessFriendItem>();
                if (item != null)
                {
                    m_FriendGrid.AddItemToGrid(obj);
                    m_FriendList.Add(item);
                    // The counter only advances once the entry is actually registered, so a failed
                    // creation does not leave a gap in the pool.
                    ++mOccupyCount;

                    GlobalFunc.SetFont(item.gameObject);
                }
                else
                {
                    // A prefab copy without the item component is destroyed and null is returned;
                    // the caller skips that friend.
                    Object.Destroy(obj);
                }
            }
        }

        return item;
    }
}
