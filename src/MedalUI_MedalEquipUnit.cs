/*
 * Shows one page of medal equip slots as a cell of a paged overlapped grid, and is told when it
 * becomes the current page. CreateMedalEquipItems walks the given slot positions and takes one
 * pooled item node per position from GetEmptyItemNode, which advances the shared m_nUsePos counter
 * and creates nodes only when the pool runs short. Each node is filled with the medal equipped at
 * its position, and FreeEmptyItemNode then hides any surplus nodes and resets the counter. Hook
 * mode and selection state come from the parent MedalUI_MedalEquip found in OnCellCreate, so
 * OnCellCreate must run before any fill or hook call.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Common;

public class MedalUI_MedalEquipUnit : UIOverlappedCell
{
    /// <summary>
    /// Template that is cloned whenever the pool needs one more slot node.
    /// </summary>
    [SerializeField]
    private MedalUI_MedalEquipItem m_preItem = null;

    [SerializeField] private UISimpleGrid m_selfGrid = null;

    /// <summary>
    /// Looked up in the parents during OnCellCreate and null until then; the fill, hook and select
    /// paths all dereference these two.
    /// </summary>
    private MedalUI_MedalEquip m_Control = null;
    private MedalUI_MedalEquipList m_ItemList = null;

    /// <summary>
    /// Pool of slot nodes that only grows; its order matches the order the nodes were added to
    /// m_selfGrid.
    /// </summary>
    private List<MedalUI_MedalEquipItem> m_ListItem = new List<MedalUI_MedalEquipItem>();

    // 当前有几个节点被使用了
    private int m_nUsePos = 0;

    /// <summary>
    /// Maps a medal ID to the node that shows it, for occupied slots with medal info only. It is
    /// rebuilt on every fill, and Add throws if one page holds the same medal ID twice.
    /// </summary>
    private Dictionary<int, MedalUI_MedalEquipItem> m_dicMedalItems = new Dictionary<int,MedalUI_MedalEquipItem>();

    /// <summary>
    /// The page number is the cell index, so it reads 0 while the cell is hidden.
    /// </summary>
    public int LibraryPage
    {
        get { return mCellIndex; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        // The passed index is ignored; the real index arrives later through OnCellShow.
        mCellIndex = 0;

        m_Control = NGUITools.FindInParents<MedalUI_MedalEquip>(gameObject);
        m_ItemList = NGUITools.FindInParents<MedalUI_MedalEquipList>(gameObject);
    }

    public override void OnCellSelect(int nCellIndex)
    {
        // Only a cell whose stored index matches becomes the list's current unit; a mismatch is
        // just logged.
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Medal_LibraryUnit OnCellSelect," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellRefresh(int nCellIndex)
    {
        // 如果刷新中心单元格
        if (mCellIndex == nCellIndex)
        {
            m_ItemList.ChangeCurUnit(this);
        }
        else
        {
            Debug.LogError("Pet_LibraryUnit OnCellRefresh," + mCellIndex + " != " + nCellIndex);
        }
    }

    public override void OnCellShow(int nCellIndex)
    {
        // Stores the index that OnCellSelect and OnCellRefresh compare against.
        mCellIndex = nCellIndex;
    }

    public override void OnCellHide()
    {
        // Releases the item resources but keeps the pooled nodes so the next fill can reuse them.
        mCellIndex = 0;
        HideAllItems();
    }

    private void OnDestory()
    {
        // 释放资源
        m_selfGrid.DestoryItems();

        // 释放列表
        m_ListItem.Clear();
    }

    private void OnDisable()
    {
        // Deactivating the object takes the same path as hiding the cell.
        OnCellHide();
    }

    public void EnableHookModel(bool isEnable)
    {
        // Every pooled node is switched, including inactive ones; after that, only medals listed
        // in the dictionary get a hook icon set from the selection list.
        for (int i = 0; i < m_ListItem.Count; i ++)
        {
            m_ListItem[i].EnableHookModel(isEnable);
        }

        foreach (var data in m_dicMedalItems)
        {
            bool isHook = m_Control.CheckMedalIsInSelectList(data.Key);
            data.Value.EnableHookIcon(isHook);
        }
    }

    public void CreateMedalEquipItems(int nPage, List<byte> listIDs)
    {
        m_dicMedalItems.Clear();

        // Starts handing out nodes from index 0; GetEmptyItemNode advances the counter once per
        // call.
        m_nUsePos = 0;

        for (int i = 0; i < listIDs.Count; i++)
        {
            MedalUI_MedalEquipItem emptyItem = GetEmptyItemNode();

            if (emptyItem != null)
            {
                emptyItem.SetEquipTitle(listIDs[i]);

                // A returned 0 is treated as an empty position and goes to the else branch, which
                // clears the node.
                int nMedalIDOnPos = MedalData.GetMedalIDOnUsingPos(listIDs[i]);
                if (nMedalIDOnPos != 0)
                {
                    var medalInfo = MedalData.GetMedalInfo(nMedalIDOnPos);
                    // Called even when the info lookup returns null; in that case the node is not
                    // put in the dictionary, but hook mode is still applied below.
                    emptyItem.InitEquipItem(medalInfo);
                    if (medalInfo != null)
                    {
                        m_dicMedalItems.Add(medalInfo.m_nID, emptyItem);

                        if (m_Control.IsHookModel)
                        {
                            bool hook = m_Control.CheckMedalIsInSelectList(medalInfo.m_nID);
                            emptyItem.EnableHookIcon(hook);
                        }

                        //是否展示
                        bool isShow = MedalData.CheckMedalOnShow(medalInfo.m_nID);
                        emptyItem.SetCurMedalOnShow(isShow);
                    }

                    emptyItem.EnableHookModel(m_Control.IsHookModel);
                }
                else
                {
                    emptyItem.InitEquipItem(null);
                    emptyItem.EnableHookIcon(false);
                    emptyItem.EnableHookModel(false);
                    emptyItem.SetCurMedalOnShow(false);
                }   
            }
        }

        // Example: a pool of 5 nodes filled with 3 positions frees and hides nodes 3 and 4, then
        // resets the counter to 0.
        FreeEmptyItemNode(listIDs.Count);
        // Tells the parent grid which page this is and the total page count.
        mParentGrid.SyncCell(nPage, m_Control.MaxPage);
    }

    public void EnableHookIcon(int nKey, bool isEnable)
    {
        // Used to update a single medal's hook icon; an ID that is not shown on this page is only
        // logged.
        if (m_dicMedalItems.ContainsKey(nKey))
        {
            m_dicMedalItems[nKey].EnableHookIcon(isEnable);
        }
        else
        {
            Debug.LogError("Medal_UseMedalUnit EnableHookIcon,m_dicMedalItems not contain key :" + nKey);
        }
    }

    /// <summary>
    /// 获取一个可用节点
    /// </summary>
    /// <returns></returns>
    private MedalUI_MedalEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalEquipItem emptyNode = null;

        // The pool is exhausted when the counter has reached its size. Example: with 2 nodes and
        // m_nUsePos 2, a third node is instantiated and added to both the pool and the grid.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject goNew = (GameObject)Instantiate(m_preItem.gameObject);
            if (goNew != null)
            {
                // The clone's scale is reset to one.
                goNew.transform.localScale = Vector3.one;
                emptyNode = goNew.GetComponent<MedalUI_MedalEquipItem>();

                m_ListItem.Add(emptyNode);
                m_selfGrid.AddItemToGrid(goNew);
            }
            else
            {
                Debug.LogError("MedalUI_MedalEquipUnit GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            emptyNode = m_ListItem[m_nUsePos];
        }

        if (emptyNode != null)
        {
            emptyNode.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MedalUI_MedalEquipUnit GetEmptyItemNode, returnObj can not be null.");
        }

        // The counter advances on every call, including one that returns null.
        m_nUsePos++;

        return emptyNode;
    }

    /// <summary>
    /// 从nPos下标开始，释放之后的资源
    /// </summary>
    /// <param name="nPos"></param>
    public void FreeEmptyItemNode(int nPos)
    {
        // The counter is reset first, so the next fill starts again at node 0 even when nothing is
        // freed.
        m_nUsePos = 0;

        // Nothing needs hiding when every pooled node is in use.
        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; i ++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    // 隐藏所有子物体
    public void HideAllItems()
    {
        // Unlike FreeEmptyItemNode, this leaves m_nUsePos untouched.
        for (int i = 0; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }
}
