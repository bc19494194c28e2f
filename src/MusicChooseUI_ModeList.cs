/*
 * Fills a draggable mode strip with one MusicChooseUI_ModeItem per model-table entry except
 * SongMode.None, then records the first and last mode in grid order. Those two ends decide which
 * scroll arrows CheckMode shows. SelectMode scrolls the panel so the chosen item sits on m_Dock;
 * if it is called before Start has built the items, the mode is stored and applied once they
 * exist.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using UnityEngine;

public class MusicChooseUI_ModeList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_Grid;

    [SerializeField]
    private Transform m_Dock;

    [SerializeField]
    private GameObject m_ElemPreb;

    [SerializeField]
    private UISprite m_LeftArrow;

    [SerializeField]
    private UISprite m_RightArrow;

    [SerializeField]
    private GameObject m_BothArrow;

    //是否开始准备显示了
    private bool mStart = false;

    //是否忽略ui初始选择
    private bool mIgnore = false;

    //初始选中模式
    private SongMode mStartMode = SongMode.None;

    //当前停靠模式
    private SongMode mDockMode = SongMode.None;

    //第一个模式
    private SongMode mFirstMode = SongMode.None;

    //最后一个模式
    private SongMode mLastMode = SongMode.None;
    
    /// <summary>
    /// A row per mode of the mode table; the mode asked for before this goes to the dock.
    /// </summary>
    void Start()
    {
        // Set before building, so a SelectMode arriving after Start scrolls immediately instead of
        // being deferred.
        mStart = true;

        if (m_ElemPreb != null && m_Grid != null)
        {
            foreach (CModelInfo model in ModelDataMgr.GetAllModel().Values)
            {
                // The None entry gets no item.
                if (model.m_nModelID == (byte)SongMode.None)
                {
                    continue;
                }

                GameObject elem = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
                var item = elem.GetComponent<MusicChooseUI_ModeItem>();
                if (item != null)
                {
                    // The item is added to the grid before InitMode, and SetMode reads each item's
                    // Mode only after the loop.
                    m_Grid.AddItemToGrid(elem);
                    item.InitMode(model);
                }
                else
                {
                    // A prefab copy without the item component is destroyed rather than left in
                    // the grid.
                    Destroy(elem);
                }
            }

            SetMode();

            // Applies the mode that SelectMode stored before Start ran.
            if (mIgnore)
            {
                MoveToMode(mStartMode);
            }
        }
    }

    /// <summary>
    /// 设置mode列表模式
    /// </summary>
    void SetMode()
    {
        var items = m_Grid.GridItems;
        // An empty grid leaves the first and last modes at None.
        if (items.Count <= 0) return;

        int i = 0;
        if (items[i] != null)
        {
            var item = items[i].GetComponent<MusicChooseUI_ModeItem>();
            if (item != null)
            {
                mFirstMode = item.Mode;
            }
        }
        i = items.Count - 1;
        if (items[i] != null)
        {
            var item = items[i].GetComponent<MusicChooseUI_ModeItem>();
            if (item != null)
            {
                mLastMode = item.Mode;
            }
        }
    }

    /// <summary>
    /// 设置选中哪个模式
    /// </summary>
    /// <param name="mode"></param>
    public void CheckMode(SongMode mode)
    {
        // The first mode shows only the right arrow and the last only the left; with a single
        // item, first equals last and the first branch wins.
        if (mode == mFirstMode)
        {
            m_BothArrow.SetActive(false);
            m_LeftArrow.gameObject.SetActive(false);
            m_RightArrow.gameObject.SetActive(true);
        }
        else if (mode == mLastMode)
        {
            m_BothArrow.SetActive(false);
            m_LeftArrow.gameObject.SetActive(true);
            m_RightArrow.gameObject.SetActive(false);
        }
        else
        {
            m_BothArrow.SetActive(true);
            m_LeftArrow.gameObject.SetActive(false);
            m_RightArrow.gameObject.SetActive(false);
        }
    }

   
    /// <summary>
    /// 窗口关闭时恢复modelist
    /// </summary>
    public void RevertModeList()
    {
        // Clearing the dock mode makes the next MoveToMode scroll even when asked for the same
        // mode again.
        mDockMode = SongMode.None;
    }

    /// <summary>
    /// 移动到目标模式
    /// </summary>
    /// <param name="mode"></param>
    void MoveToMode(SongMode mode)
    {
        if (mDockMode != mode)
        {
            // Searches this object's direct children for the item whose Mode matches.
            foreach (Transform elem in transform)
            {
                var item = elem.GetComponent<MusicChooseUI_ModeItem>();
                if (item != null && item.Mode == mode)
                {
                    //记录查找到的对象位置
                    Vector3 original = m_ParentPanel.cachedTransform.InverseTransformPoint(elem.position);

                    //获取dock位置
                    Vector3 dockLocalPosition = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);

                    //相对偏移量
                    Vector3 posOffset = dockLocalPosition - original;

                    //修改
                    m_ParentPanel.MoveRelative(posOffset, false);

                    //完成确保坐标不会移除界限
                    m_ParentPanel.RestrictWithinBounds(true);

                    // Recording the docked mode makes later calls for the same mode do nothing; if
                    // no child matches, nothing moves or changes.
                    mDockMode = mode;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 收到选中目标模式通知
    /// </summary>
    /// <param name="mode"></param>
    public void SelectMode(SongMode mode)
    {
        if (mStart == true)
        {
            MoveToMode(mode);
        }
        else
        {
            mIgnore = true;
            mStartMode = mode;
        }
    }

    void OnDisable()
    {
        //停止修改
        var sp = m_ParentPanel.gameObject.GetComponent<SpringPanel>();
        // Removing the SpringPanel stops any spring motion still running on the panel while this
        // list is disabled.
        if (sp != null)
        {
            Destroy(sp);
        }
    }
}
