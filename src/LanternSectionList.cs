/*
 * Pools LanternSectionItem objects under a UISimpleGrid and shows one page of zone entries.
 * m_nOccupyCount marks how many items from the front of the pool are in use. RecycleOccupy resets
 * it, OccupyItem hands out the next pooled item or instantiates a new one, and HideAllItem clears
 * and hides every item past it.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Common;

public class LanternSectionList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    private int m_nSectionCount = 8;
    [SerializeField]
    private GameObject m_GoSectionPrefab;
    [SerializeField]
    private Vector3 m_VectFirstPageShifting = Vector3.zero;
    [SerializeField]
    private Vector3 m_VectOtherPageShifting = Vector3.zero;

    private Vector3 m_VectShifting = Vector3.zero;
    private int m_nShowCount;
    private int m_nOccupyCount;

    private List<LanternSectionItem> m_ListSectionItems = new List<LanternSectionItem>();

    public int SectionCount
    {
        get { return m_nSectionCount; }
    }

    /// <summary>
    /// Resets the pool, then shows up to SectionCount entries. The page's shifting is chosen before
    /// any item is occupied, because newly created items are added to the grid with it. On page 0
    /// every item uses the first-page x. On later pages the first MaxPerLine items use the
    /// other-page x and the rest use the first-page x.
    /// </summary>
    public void InitItems(int curPage, int totalCount, List<LanternInstanceZoneBriefInfo> infoList, bool isMainPlot)
    {
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;

        RecycleOccupy();
        HideAllItem();

        if (curPage == 0)
        {
            m_VectShifting = m_VectFirstPageShifting;
        }
        else
        {
            m_VectShifting = m_VectOtherPageShifting;
        }

        m_nShowCount = m_nSectionCount > infoList.Count ? infoList.Count : m_nSectionCount;
        for (int i = 0; i < m_nShowCount; ++i)
        {
            LanternSectionItem sectionItem = OccupyItem();
            if (sectionItem != null)
            {
                sectionItem.InitSectionItem(infoList[i], isMainPlot);

                Vector3 vect = sectionItem.transform.localPosition;
                if (curPage == 0)
                {
                    vect.x = m_VectFirstPageShifting.x;
                }
                else
                {
                    if (i < m_SimpleGrid.MaxPerLine)
                    {
                        vect.x = m_VectOtherPageShifting.x;
                    }
                    else
                    {
                        vect.x = m_VectFirstPageShifting.x;
                    }
                }
                sectionItem.transform.localPosition = vect;
            }
        }
    }

    public void ClearAllItem()
    {
        RecycleOccupy();
        HideAllItem();
    }

    private void HideAllItem()
    {
        // Both callers run this right after RecycleOccupy, so every pooled item is cleared and
        // hidden.
        for (int i = m_nOccupyCount; i < m_ListSectionItems.Count; ++i)
        {
            m_ListSectionItems[i].ClearSectionItem();
            m_ListSectionItems[i].gameObject.SetActive(false);
        }
    }

    private void RecycleOccupy()
    {
        m_nOccupyCount = 0;
    }

    /// <summary>
    /// New items are appended to both the pool and the grid, so the pool only grows. If the prefab
    /// lacks a LanternSectionItem, the new instance is destroyed and null is returned, and
    /// InitItems skips that slot.
    /// </summary>
    private LanternSectionItem OccupyItem()
    {
        LanternSectionItem targetItem = null;

        if (m_nOccupyCount < m_ListSectionItems.Count)
        {
            targetItem = m_ListSectionItems[m_nOccupyCount];
            targetItem.gameObject.SetActive(true);
            Vector3 vect3 = targetItem.transform.localPosition;
            targetItem.transform.localPosition = vect3;
            m_nOccupyCount++;
        }
        else
        {
            GameObject newGo = GameObject.Instantiate(m_GoSectionPrefab, m_GoSectionPrefab.transform.position, m_GoSectionPrefab.transform.rotation) as GameObject;
            if (newGo != null)
            {
                targetItem = newGo.GetComponent<LanternSectionItem>();
                if (targetItem != null)
                {
                    m_SimpleGrid.AddItemToGrid(newGo, m_VectShifting);
                    newGo.transform.localRotation = Quaternion.identity;
                    newGo.transform.localScale = Vector3.one;
                    m_ListSectionItems.Add(targetItem);
                    m_nOccupyCount++;
                    GlobalFunc.SetFont(targetItem.gameObject);
                }
                else
                {
                    GameObject.Destroy(newGo);
                }
            }
        }
        return targetItem;
    }
}
