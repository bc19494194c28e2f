/*
 * Builds the scrollable song-mode list on Start. The first entry is an all-modes item with ID 0,
 * followed by each model except SongMode.None and, for auto-match lists, SuperOsu. Every item is
 * linked to the match-apply component. OpenModeList shows the popup and scrolls the requested mode
 * to the dock point. If it runs before Start, the mode is stored, and m_bIgnore stops the first
 * item from overwriting it, so Start scrolls to it instead. Animation finish events switch the
 * panel on and off.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Model;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using UnityEngine;

[RequireComponent(typeof(UISimpleGrid))]
public class LobbyUI_DMatchModeList : MonoBehaviour
{
    [SerializeField]
    UIPanel m_ModePopupUI = null;

    [SerializeField]
    UIDraggablePanel m_ParentPanel;

    [SerializeField]
    Transform m_Dock = null;

    [SerializeField]
    GameObject m_ElemPreb = null;

    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    [SerializeField]
    LobbyUI_DMatchApply lobbyUI_DMatchApply;

    [SerializeField]
    UISimpleGrid m_SimpleGrid;

    [SerializeField]
    UIPanel m_SelfPanel;

    [SerializeField]
    ModeListType m_ListType;

    enum ModeListType : byte
    {
        None,

        /// <summary>
        /// 自动匹配
        /// </summary>
        AutoMatch,

        /// <summary>
        /// 指定房间
        /// </summary>
        FindRoom
    }

    /// <summary>
    /// m_bStart becomes true once the items exist; m_bIgnore records that OpenModeList ran before
    /// that.
    /// </summary>
    bool m_bStart;
    bool m_bIgnore;
    SongMode m_StartMode;
    /// <summary>
    /// The mode currently scrolled to the dock. It starts as the first item's mode, which sits
    /// there without scrolling.
    /// </summary>
    SongMode m_DockMode;


    void Start()
    {
        m_bStart = true;

        if (m_ElemPreb != null && m_SimpleGrid != null)
        {
            AddModelItem(0, SystemTips.GetTipsContent("All_AllMode"), true);

            XQHashtable modelList = ModelDataMgr.GetAllModel();
            foreach (CModelInfo model in modelList.Values)
            {
                // The all-modes entry above already stands for SongMode.None, so a model with that
                // ID is skipped.
                if (model.m_nModelID == (byte)SongMode.None)
                {
                    continue;
                }

                // 自动匹配去掉osu对战模式
                if (m_ListType == ModeListType.AutoMatch && model.m_nModelID == (byte)SongMode.SuperOsu)
                {
                    continue;
                }

                AddModelItem(model.m_nModelID, model.m_strModelName, false);
            }

            RelocateMode(m_StartMode);
        }
    }

    void AddModelItem(byte mode, string modeName, bool bFirst)
    {
        // An instance without a LobbyUI_DMatchModeItem is destroyed rather than added to the grid.
        GameObject model = Instantiate(m_ElemPreb, m_ElemPreb.transform.localPosition, m_ElemPreb.transform.localRotation) as GameObject;
        if (model != null)
        {
            LobbyUI_DMatchModeItem itemScript = model.GetComponent<LobbyUI_DMatchModeItem>();
            if (itemScript != null)
            {
                m_SimpleGrid.AddItemToGrid(model, m_Shifting);

                itemScript.SetMode(mode, modeName);
                itemScript.SetMatchApply(lobbyUI_DMatchApply);


                if (bFirst)
                {
                    m_DockMode = itemScript.Mode;

                    if (!m_bIgnore)
                    {
                        m_StartMode = m_DockMode;
                    }
                }
            }
            else
            {
                Destroy(model);
            }
        }
    }

    void RelocateMode(SongMode mode)
    {
        // Asking for the mode already at the dock skips the scroll.
        if (m_DockMode != mode)
        {
            foreach (Transform child in transform)
            {
                var itemScript = child.GetComponent<LobbyUI_DMatchModeItem>();
                if (itemScript != null && itemScript.Mode == mode)
                {
                    // 搞定当前中间item的位置
                    Vector3 startPosition = m_ParentPanel.cachedTransform.InverseTransformPoint(child.position);
                    // 获得显示视图中心地点
                    Vector3 endPosition = m_ParentPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
                    // For example, an item at (0,-120) and the dock at (0,0) in the panel's space
                    // give an offset of (0,120), and the panel moves by that amount.
                    Vector3 offset = endPosition - startPosition;

                    m_ParentPanel.MoveRelative(offset);
                    // Clamping can stop an item near the list ends short of the dock, but
                    // m_DockMode is still updated.
                    m_ParentPanel.RestrictWithinBounds(true);

                    m_DockMode = mode;
                }
            }
        }
    }
    public void OpenModeList(SongMode mode)
    {
        m_ModePopupUI.gameObject.SetActive(true);

        if (m_bStart)
        {
            RelocateMode(mode);
        }
        else
        {
            // Deferred until Start builds the items, which then scrolls to this mode.
            m_bIgnore = true;
            m_StartMode = mode;
        }
    }

    void OnTanchuFinishEvent()
    {
        SetPanelState(true);
    }

    void OnSuojinFinishEvent()
    {
        SetPanelState(false);
    }

    public void SetPanelState(bool stat)
    {
        m_SelfPanel.enabled = stat;
    }
}
