/*
 * Scrolls a column of claimer names upward in a loop, drawing labels from a pool that grows as
 * needed. InitList fills the column, StartRoll lets Update move it each frame, and DestroyAllItem
 * stops it and hides every label for reuse. Labels that rise past the top are moved to the bottom
 * of the column.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;

[RequireComponent(typeof(UIPanel))]
public class ReChargeCumulationUI_NameList : MonoBehaviour
{
    #region Inspector
    [SerializeField]
    private GameObject m_UILabelPrefab = null;

    /// <summary>
    /// The number of lines the column should fill. InitList always builds more labels than this, so
    /// the loop has no gap.
    /// </summary>
    [SerializeField]
    private int m_Line = 4;

    /// <summary>
    /// The local position of the first label. Each later label sits one m_LineHeight lower.
    /// </summary>
    [SerializeField]
    private Vector3 m_Pos = Vector3.back;

    [SerializeField]
    private int m_LineHeight = 20;

    /// <summary>
    /// Scroll speed in local units per second.
    /// </summary>
    [SerializeField]
    private float m_Speed = 12.0f;
    #endregion

    #region Field
    /// <summary>
    /// Pooled labels. The first m_OccupyCount of them are in use.
    /// </summary>
    private List<UILabel> m_UILabels = new List<UILabel>();

    private float m_Offset = 0.0f;

    private int m_OccupyCount = 0;

    /// <summary>
    /// Update rolls the column only when both this and m_IsMovable are set. A call to InitList with
    /// no strings leaves this false.
    /// </summary>
    private bool m_HasInit = false;

    private bool m_IsMovable = false;

    //Cache
    private UILabel mTempLabel = null;

    private Vector3 mTempVector = Vector3.zero;

    private Transform mLabelPrefabTrans = null;
    #endregion

    #region Property
    /// <summary>
    /// The prefab's transform is fetched lazily and cached. Its y scale is used as the top limit
    /// when rolling.
    /// </summary>
    private Transform CachePrefabTrans
    {
        get
        {
            if (mLabelPrefabTrans == null)
            {
                mLabelPrefabTrans = m_UILabelPrefab.transform;
            }

            return mLabelPrefabTrans;
        }
    }
    #endregion

    #region Unity
    private void Update()
    {
        if (m_HasInit && m_IsMovable)
        {
            RollList();
        }
    }
    #endregion

    #region Method
    public void InitList(List<string> strings)
    {
        // This is cleared first, so Update does not roll while the pool is being rebuilt.
        m_HasInit = false;

        DestroyAllItem();

        if (strings != null && strings.Count > 0)
        {
            // The count is the smallest multiple of the string count that is greater than m_Line,
            // so the names repeat whole. For example, m_Line 4 with 3 names gives 4/3*3+3 = 6
            // labels, with 5 names gives 5, and with 4 names gives 8.
            int count = m_Line / strings.Count * strings.Count + strings.Count;

            UILabel item = null;

            for (int i = 0; i < count; ++i)
            {
                item = OccupyItem();

                if (item != null)
                {
                    int nTemp = i % strings.Count;

                    item.text = strings[nTemp];

                    // Label i repeats name i mod count and is placed i lines below m_Pos.
                    item.cachedTransform.localPosition = m_Pos + new Vector3(0, 0 - m_LineHeight * i, 0);
                }
            }

            m_HasInit = true;
        }
    }

    public void StartRoll()
    {
        m_IsMovable = true;
    }

    public void StopRoll()
    {
        m_IsMovable = false;
    }

    /// <summary>
    /// Every label in use moves up by speed times frame time. The offset is not accumulated between
    /// frames.
    /// </summary>
    private void RollList()
    {
        m_Offset = m_Speed * Time.deltaTime;

        for (int i = 0; i < m_OccupyCount; ++i)
        {
            mTempLabel = m_UILabels[i];

            if (mTempLabel != null)
            {
                // A label above the prefab's y scale moves to that height minus one line per label
                // in use. For example, with a y scale of 20, a line height of 20 and 6 labels, it
                // moves to y = -100. The frame's offset is then added.
                if (mTempLabel.cachedTransform.localPosition.y > CachePrefabTrans.localScale.y)
                {
                    mTempVector = m_Pos;
                    mTempVector.y = CachePrefabTrans.localScale.y - m_LineHeight * m_OccupyCount;
                    mTempLabel.cachedTransform.localPosition = mTempVector;
                }

                mTempLabel.cachedTransform.localPosition = mTempLabel.cachedTransform.localPosition + m_Offset * Vector3.up;
            }
            else
            {
                Debug.LogWarning("NameList in ReChargeCumulation, RollList, label in m_UILabels can not be null, please check index:" + i);
            }
        }
    }

    /// <summary>
    /// Labels are hidden, not destroyed, so OccupyItem can hand them out again. The loop starts at
    /// the just-reset count of 0 and so covers the whole pool.
    /// </summary>
    public void DestroyAllItem()
    {
        StopRoll();

        m_OccupyCount = 0;

        for (int i = m_OccupyCount; i < m_UILabels.Count; ++i)
        {
            UILabel label = m_UILabels[i];

            if (label != null)
            {
                label.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the next pooled label, reactivated, or a new one made from the prefab and added to
    /// the pool. It returns null on failure. A null pooled slot is still counted as occupied.
    /// </summary>
    private UILabel OccupyItem()
    {
        UILabel m_GridItem = null;

        GameObject goGridItem = null;

        if (m_OccupyCount < m_UILabels.Count)
        {
            m_GridItem = m_UILabels[m_OccupyCount];

            if (m_GridItem != null)
            {
                m_GridItem.gameObject.SetActive(true);
            }

            ++m_OccupyCount;
        }
        else if (m_UILabelPrefab != null)
        {
            //GridItem
            goGridItem = Instantiate(m_UILabelPrefab, m_UILabelPrefab.transform.position, m_UILabelPrefab.transform.rotation) as GameObject;

            if (goGridItem != null)
            {
                // A new label is parented under this panel and given the prefab's scale and the
                // game font.
                goGridItem.transform.parent = transform;
                goGridItem.transform.localScale = m_UILabelPrefab.transform.localScale;
                GlobalFunc.SetFont(goGridItem);

                m_GridItem = goGridItem.GetComponent<UILabel>();

                if (m_GridItem != null)
                {
                    m_UILabels.Add(m_GridItem);
                    ++m_OccupyCount;
                }
                else
                {
                    // An instance without a UILabel is destroyed rather than kept in the pool.
                    Destroy(goGridItem);

                    Debug.LogError("Miss UILabel, please check");
                }
            }
            else
            {
                Debug.LogError("Instantiate UILabelPerfab fail, please check");
            }
        }
        else
        {
            Debug.LogError("Miss UILabel Perfab");
        }

        return m_GridItem;
    }
    #endregion
}
