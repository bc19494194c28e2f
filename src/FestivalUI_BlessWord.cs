/*
 * Offers the list of blessing phrases for one chosen friend and sends the selected phrase.
 * SetWordInfo stores the friend's ID, rebuilds the phrase items and preselects the first one. Item
 * buttons report clicks to OnChooseBlessWord, which updates the selected index. The send button
 * passes the friend ID and phrase index to FestivalUI_Control.RequestSendBlessWord.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;

public class FestivalUI_BlessWord : MonoBehaviour
{
    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_WordPanel;
    [SerializeField]
    private UISimpleGrid m_WordGrid;
    [SerializeField]
    private GameObject m_WordPrefab;

    private uint m_FriendId;
    /// <summary>
    /// Index of the selected phrase. If the phrase list is empty it keeps its value from an earlier
    /// call.
    /// </summary>
    private byte m_BlessWord;

    private DragpanelItemCache<FestivalUI_BlessWordItem> m_ItemCache;

    public void SetWordInfo(uint id)
    {
        m_FriendId = id;

        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FestivalUI_BlessWordItem>(m_WordPrefab, m_WordGrid);
        }

        m_ItemCache.ResetCache();
        
        if (AllActivityData.m_BlessInfo != null)
        {
            for (int i = 0; i < AllActivityData.m_BlessInfo.m_BlessWordList.Count; i++)
            {
                FestivalUI_BlessWordItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.SetWordItem(AllActivityData.m_BlessInfo.m_BlessWordList[i], this, m_WordGrid.transform);

                    // The first phrase is checked and stored as the choice, so sending without any
                    // click sends that phrase.
                    if (i == 0)
                    {
                        item.WordCheckBox.CheckedInstantly = true;
                        m_BlessWord = item.m_WordIndex;
                    }
                }
            }
        }
        else
        {
            Debug.Log("Set Bless Word Info Error: Bless Info is null");
        }

        m_WordPanel.ResetPosition();
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends whatever SetWordInfo and the last click left in m_FriendId and m_BlessWord.
    /// </summary>
    private void OnClickSendBlessBtn()
    {
        m_Control.RequestSendBlessWord(m_FriendId, m_BlessWord);
    }

    /// <summary>
    /// Receives the clicked item's GameObject; objects without a FestivalUI_BlessWordItem leave the
    /// selection unchanged.
    /// </summary>
    private void OnChooseBlessWord(GameObject go)
    {
        if (go != null)
        {
            FestivalUI_BlessWordItem item = go.GetComponent<FestivalUI_BlessWordItem>();
            if (item != null)
            {
                m_BlessWord = item.m_WordIndex;
            }
        }
    }
}
