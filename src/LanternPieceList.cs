/*
 * Keeps a pool of LanternPieceItem objects for the piece list and fills it from
 * LanternData.m_ListPiece. m_nOccupyCount marks how many pooled items are in use: items before it
 * are shown, and items from it onward are hidden and cleared. Items are reused in order, and new
 * ones are instantiated only when the pool runs out.
 */
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 孔明灯碎片列表
/// </summary>
public class LanternPieceList : MonoBehaviour
{
    [SerializeField]
    private LanternPiece m_LanternPiece;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private GameObject m_GoPiecePrefab;

    /// <summary>
    /// Number of pooled items handed out since the last recycle; it never exceeds
    /// m_ListPieces.Count.
    /// </summary>
    private int m_nOccupyCount;
    private List<LanternPieceItem> m_ListPieces = new List<LanternPieceItem>();
    /// <summary>
    /// 碎片列表初始化
    /// </summary>
    public void InitPieceList()
    {
        // Resetting the count to 0 before hiding makes HideAllItem clear every pooled item, after
        // which items are handed out again from index 0. Example: with 5 pooled items and 3
        // pieces, items 3 and 4 end up hidden.
        RecycleOccupyItem();
        HideAllItem();
        for (int i = 0; i < LanternData.m_ListPiece.Count; i++)
        {
            LanternPieceItem tempItem = OccupyItem();
            if (tempItem != null)
            {
                tempItem.InitGiftItem(LanternData.m_ListPiece[i], m_LanternPiece);
                if (i == 0)
                {
                    // The first entry is marked checked so that a piece is selected as soon as the
                    // list opens.
                    tempItem.PieceCheckBox.CheckedInstantly = true;
                }
            }
        }
        m_DragPanel.ResetPosition();
    }
    /// <summary>
    /// 清空所有碎片视图
    /// </summary>
    public void ClearAllItem()
    {
        RecycleOccupyItem();
        HideAllItem();
    }

    private void RecycleOccupyItem()
    {
        m_nOccupyCount = 0;
    }

    private void HideAllItem()
    {
        for (int i = m_nOccupyCount; i < m_ListPieces.Count; i++)
        {
            // The uncheck is made while radioButtonRoot is null, then the root is set back to this
            // list's transform so that all items share one radio group.
            m_ListPieces[i].PieceCheckBox.radioButtonRoot = null;
            m_ListPieces[i].PieceCheckBox.CheckedInstantly = false;
            m_ListPieces[i].PieceCheckBox.radioButtonRoot = transform;
            m_ListPieces[i].ClearPieceItem();
            m_ListPieces[i].gameObject.SetActive(false);
        }
    }

    private LanternPieceItem OccupyItem()
    {
        LanternPieceItem tempItem = null;
        if (m_nOccupyCount < m_ListPieces.Count)
        {
            tempItem = m_ListPieces[m_nOccupyCount];
            tempItem.PieceCheckBox.radioButtonRoot = null;
            tempItem.PieceCheckBox.CheckedInstantly = false;
            tempItem.PieceCheckBox.radioButtonRoot = transform;
            tempItem.gameObject.SetActive(true);
            m_nOccupyCount++;
        }
        else
        {
            // The pool is exhausted here: a new copy of the prefab is added to the grid and kept.
            // If it has no LanternPieceItem it is destroyed and null is returned, which the caller
            // skips.
            GameObject pieceObj = (GameObject)Instantiate(m_GoPiecePrefab, m_GoPiecePrefab.transform.position, m_GoPiecePrefab.transform.rotation);
            if (pieceObj != null)
            {
                tempItem = pieceObj.GetComponent<LanternPieceItem>();
                if (tempItem != null)
                {
                    m_SimpleGrid.AddItemToGrid(pieceObj);
                    tempItem.PieceCheckBox.radioButtonRoot = null;
                    tempItem.PieceCheckBox.CheckedInstantly = false;
                    tempItem.PieceCheckBox.radioButtonRoot = transform;
                    m_ListPieces.Add(tempItem);
                    m_nOccupyCount++;
                    GlobalFunc.SetFont(tempItem.gameObject);
                }
                else
                {
                    Destroy(pieceObj);
                }
            }
        }
        return tempItem;
    }
}
