/*
 * Pages a clipped vertical list one row at a time. Each content item calls Regist, which raises
 * the item count and recomputes how many rows fit (m_nMaxCount) and how many are hidden
 * (m_nHideCount). The index runs from 0 to m_nHideCount. Arrow buttons and drag releases pick an
 * index, and ScrollToIndex tweens the scroll bar there with iTween, whose updates come back
 * through AnimationUpdate. Drag start and drag end can notify another object with the current
 * index.
 */
using UnityEngine;
using System.Collections;

public class UIScrollOnCenter : MonoBehaviour 
{
    #region Fields

    [SerializeField]
    private UIPanel m_Panel;

    [SerializeField]
    private UIGrid m_UIGrid;

    [SerializeField]
    private UISimpleGrid m_SpUIGrid;

    [SerializeField]
    private UIScrollBar m_ScrollBar;


    [SerializeField]
    private GameObject m_BtnLast;

    [SerializeField]
    private GameObject m_BtnNext;

    [SerializeField]
    private GameObject m_WhenDragMsgObj;

    [SerializeField]
    private string m_StartDragMsgMethod;

    [SerializeField]
    private string m_WhenDragMsgMethod;


    private int m_nItemCount;
    private int m_nHideCount;
    private int m_nMaxCount;
    private int m_nCurIndex;

    #endregion

    public int ActiveCount
    {
        get { return m_nMaxCount - m_nHideCount; }
    }

    public int CurIndex
    {
        get { return m_nCurIndex; }
    }

    #region Monobehaviour Methods

    /// <summary>
    /// Runs with zero registered items; each item's Start then registers it and recomputes the
    /// counts.
    /// </summary>
    private void Awake()
    {
        m_BtnNext.SetActive(true);
        m_BtnLast.SetActive(false);
        MathElememtCount();
    }

    #endregion

    #region Public Methods

    public void Regist()
    {
        m_nItemCount++;
        MathElememtCount();
    }

    public void ScrollLeft()
    {
        m_nCurIndex--;

        if (m_nCurIndex < 0) {
            m_nCurIndex = 0;
        }
        ScrollToIndex(m_nCurIndex);
    }

    public void ScrollRight()
    {
        m_nCurIndex++;

        // Clamps at the last index, m_nHideCount, or at 0 when every row fits.
        if (m_nCurIndex > m_nHideCount)
        {
            m_nCurIndex = Mathf.Max(m_nHideCount, 0);
        }

        ScrollToIndex(m_nCurIndex);
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Maps the index to an even share of the scroll range. With 2 hidden rows, index 1 targets
    /// 0.5. Values are multiplied by 1000 for the tween and divided back in AnimationUpdate. When
    /// nothing is hidden, the target is 0.
    /// </summary>
    private void ScrollToIndex(int nIndex)
    {
        float nPer = 1.0f / m_nHideCount;
        m_BtnNext.SetActive(nIndex != m_nHideCount);
        m_BtnLast.SetActive(nIndex != 0);
        Hashtable table = new Hashtable();
        table["time"] = 0.5f;
        table["easetype"] = iTween.EaseType.easeOutCubic;
        table["onupdate"] = "AnimationUpdate";
        table["onupdatetarget"] = gameObject;
        table["from"] = m_ScrollBar.scrollValue * 1000.0f;
        table["to"] = m_nHideCount > 0 ? nIndex * nPer * 1000.0f : 0f;
        iTween.ValueTo(gameObject, table);
    }

    /// <summary>
    /// Rows that fit equal the clip height divided by the cell height, truncated. For example, 400
    /// / 100 gives 4 visible rows, and 6 items leave 2 hidden.
    /// </summary>
    public void MathElememtCount()
    {
        float nHeight = 0;
        if (m_UIGrid != null)
        {
            nHeight = m_UIGrid.cellHeight;
        }
        else if (m_SpUIGrid != null)
        {
            nHeight = m_SpUIGrid.CellHeight;
        }
        m_nMaxCount = (int)(m_Panel.clipRange.w / nHeight);
        m_nHideCount = m_nItemCount - m_nMaxCount;
    }

    public void MathScrollPos(bool isPress)
    {
        if (isPress)
        {
            if (m_WhenDragMsgObj != null && !string.IsNullOrEmpty(m_StartDragMsgMethod))
            {
                m_WhenDragMsgObj.SendMessage(m_StartDragMsgMethod, m_nCurIndex, SendMessageOptions.DontRequireReceiver);
            }

            return;
        }
        else
        {
            // Returns early when m_nHideCount is -1, which is the only case where the reciprocal
            // equals -1.
            float nPer = 1.0f / m_nHideCount;

            if (nPer == -1)
            {
                return;
            }

            float nValue = m_ScrollBar.scrollValue / nPer;

            // Rounds to the nearest index by comparing the fractional part with 0.5. For example,
            // a scroll value of 0.55 with 4 hidden rows gives 2.2, which rounds to index 2.
            m_nCurIndex = (nValue * 10 - (int)(nValue) * 10) < 5 ? (int)nValue : (int)nValue + 1;

            ScrollToIndex(m_nCurIndex);

            if (m_WhenDragMsgObj != null && !string.IsNullOrEmpty(m_WhenDragMsgMethod))
            {
                m_WhenDragMsgObj.SendMessage(m_WhenDragMsgMethod, m_nCurIndex, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void AnimationUpdate(float nKey)
    {
        m_ScrollBar.scrollValue = nKey / 1000.0f;
    }

    /// <summary>
    /// Jumps straight to the top without a tween, and sets the arrow buttons for index 0.
    /// </summary>
    public void ResetPos()
    {
        m_ScrollBar.scrollValue = 0f;
        m_nCurIndex = 0;
        m_BtnNext.SetActive(m_nCurIndex != m_nHideCount);
        m_BtnLast.SetActive(m_nCurIndex != 0);
    }

    #endregion
}
