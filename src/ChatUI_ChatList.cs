/*
 * Shows a chat history as a scrollable list of bubbles, creating bubbles only for messages near
 * the visible area and returning the rest to a pool. Callers load or append ChatInfo records into
 * a list. RepositionAll scrolls back to the newest message, and OnReposition lays out the visible
 * window. LateUpdate reruns OnReposition once the panel is released at a new position. Bubble
 * heights come from parsed content cached per ChatInfo, and live bubbles are tracked per ChatInfo
 * so they can be moved instead of rebuilt.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using UnityEngine;

/// <summary>
/// 聊天列表,聊天窗口中的消息显示与复用
/// </summary>
public class ChatUI_ChatList : MonoBehaviour
{
    #region 属性
    #region Inspector变量
    /// <summary>
    /// Handed to every bubble created in InitItem as its ChatCtrl.
    /// </summary>
    [SerializeField]
    private ChatUI_Ctrl m_Ctrl;
    /// <summary>
    /// 记录聊天的DragPanel
    /// </summary>
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    /// <summary>
    /// 气泡预设
    /// </summary>
    [SerializeField]
    private GameObject m_ItemPreb;

    /// <summary>
    /// label宽,用于显示换行符
    /// </summary>
    [SerializeField]
    private float m_LblWidth;

    /// <summary>
    /// 聊天消息的字号
    /// </summary>
    [SerializeField]
    private float m_LblFontSize;

    /// <summary>
    /// 多加在高度上的偏移
    /// </summary>
    [SerializeField]
    private float m_OffsetY;

    /// <summary>
    /// 回到底部提示
    /// </summary>
    [SerializeField]
    private GameObject m_GoBackTop;

    /// <summary>
    /// 区域的左上
    /// </summary>
    [SerializeField]
    private Transform m_TransTL;

    /// <summary>
    /// 区域的右下
    /// </summary>
    [SerializeField]
    private Transform m_TransBR;

    /// <summary>
    /// Copied onto each newly created bubble's MaxNameWidth in InitItem.
    /// </summary>
    [SerializeField]
    private int m_MaxNameWidth;

    /// <summary>
    /// Only switched on and off together with this list, in Show.
    /// </summary>
    [SerializeField]
    private UIDragPanelContents m_DragPanelContents;

    /// <summary>
    /// Number of extra messages kept as live bubbles beyond each end of the visible run; with 3, an
    /// anchor index of 10 also keeps bubbles for 11 to 13.
    /// </summary>
    [SerializeField]
    private int m_CacheLine = 3;

    /// <summary>
    /// Added to every bubble's local position, shifting all bubbles by this vector on top of their
    /// computed heights.
    /// </summary>
    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;
    #endregion

    #region 成员变量
    /// <summary>
    /// True when the last layout put the newest message (last index) at the anchor; AddData then
    /// lays out at once instead of showing the back-to-bottom hint.
    /// </summary>
    private bool m_IsLastInfoShow;

    /// <summary>
    /// Panel position recorded after the last layout; LateUpdate compares against it so layout runs
    /// once per move, not every frame.
    /// </summary>
    private Vector3 m_LastGridPos = Vector3.zero; // 拽聊天记录Panel坐标值
    /// <summary>
    /// The vertical distance of the panel from this starting position is the scroll amount used by
    /// layout.
    /// </summary>
    private Vector3 m_OriPos = Vector3.zero; // 聊天记录Panel原始坐标值

    private Vector3 m_PanelBL = Vector3.zero; // 聊天记录Panel左下坐标
    private Vector3 m_PanelTR = Vector3.zero; // 聊天记录Panel右上坐标

    /// <summary>
    /// Clip height, used as the budget while filling bubbles outward from the anchor.
    /// </summary>
    private float m_PanelHeight; // 聊天记录Panel的高度

    // 索引 假设长为五的元素,TopIndex为1代表顶端为index1,为-1 代表0之前还有
    private int m_LastTopIndex = -1; //上次显示的顶端元素
    /// <summary>
    /// Index bounds from the previous layout; the recycle loops compare them with the new bounds to
    /// find bubbles that left the cached range.
    /// </summary>
    private int m_LastBottomIndex = -1; // 上次显示的底部元素
    private int m_CurTopIndex = -1; // 这次的顶端
    private int m_CurBottomIndex = -1; // 这次的底部

    /// <summary>
    /// Boundary height of the anchor message's slot from the previous layout; OnReposition walks
    /// message heights from it to find the new anchor.
    /// </summary>
    private float m_LastTopHeight; // 上次的顶端高
    /// <summary>
    /// Scroll amount for this layout, taken from the panel offset in LateUpdate and snapped to the
    /// matched slot boundary in OnReposition.
    /// </summary>
    private float m_CurTopHeight; // 当前的顶端高

    private Transform mTrans; // 当前聊天記錄Panel的Transform

    /// <summary>
    /// Scratch reference reused by the layout loops.
    /// </summary>
    private ChatInfo tempInfo;

    /// <summary>
    /// 数据缓存
    /// </summary>
    private List<ChatInfo> m_RefreshData;

    /// <summary>
    /// 数据和ItemContent对应的Dic
    /// </summary>
    private Dictionary<ChatInfo, ChatItemContent> m_ChatInfoDic;

    /// <summary>
    /// 显示的数据和itemDic
    /// </summary>
    private Dictionary<ChatInfo, ChatUIBubbleItem> m_ItemDic;

    private ComponentPool<ChatUIBubbleItem> m_ItemPool;
    #endregion
    #endregion
    #region  Unity Callback
    /// <summary>
    /// Derives the clip rectangle from clipRange, whose x and y are the centre and z and w the
    /// size; a centre y of 0 and height 400 gives corners at -200 and 200 and m_PanelHeight 400.
    /// Layout reads m_OriPos and m_PanelHeight, which stay zero until this runs.
    /// </summary>
    void Start()
    {
        m_LastGridPos = TransPanel.localPosition;
        m_OriPos = m_LastGridPos;

        // Panel clip范围
        Vector3 panelCenter = new Vector3(m_DragPanel.panel.clipRange.x, m_DragPanel.panel.clipRange.y, 0);
        m_PanelBL = new Vector3(panelCenter.x - m_DragPanel.panel.clipRange.z * 0.5f, panelCenter.y - m_DragPanel.panel.clipRange.w * 0.5f, 0);
        m_PanelTR = new Vector3(panelCenter.x + m_DragPanel.panel.clipRange.z * 0.5f, panelCenter.y + m_DragPanel.panel.clipRange.w * 0.5f, 0);

        m_PanelHeight = m_PanelTR.y - m_PanelBL.y;
    }
    /// <summary>
    /// Skips while the panel is held, so layout happens after release, and only if the position
    /// differs from the one SetChangedPosition recorded.
    /// </summary>
    void LateUpdate()
    {
        //  还没变化的话就不用重置了
        if (!m_DragPanel.IsPressed && TransPanel.localPosition != m_LastGridPos)
        {
            // 移动的位置
            m_CurTopHeight = (m_OriPos - TransPanel.localPosition).y;
            OnReposition();
        }
    }

    #endregion

    #region Properties
    ComponentPool<ChatUIBubbleItem> ItemPool
    {
        get
        {
            if (null == m_ItemPool)
            {
                // Built on first use from the bubble prefab and the panel transform.
                m_ItemPool = new ComponentPool<ChatUIBubbleItem>(m_ItemPreb, TransPanel);
            }

            return m_ItemPool;
        }
    }

    Transform TransPanel
    {
        get
        {
            // Stays null while m_DragPanel is unassigned, so later reads retry the lookup.
            if (null == mTrans && null != m_DragPanel) 
            {
                mTrans = m_DragPanel.cachedTransform;
            }

            return mTrans;
    }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// 展示聊天数据
    /// </summary>
    /// <param name="list"></param>
    public void RefreshChatInfoList(List<ChatInfo> list)
    {
        // Clearing first releases every live bubble and cached content; a null list leaves the
        // list empty, and RepositionAll then jumps to the newest message.
        ClearData();
        if (null == m_RefreshData)
        {
            m_RefreshData = new List<ChatInfo>();
        }
        if (list != null)
        {
            m_RefreshData.AddRange(list);
        }
        RepositionAll();
    }

    /// <summary>
    /// 添加聊天数据
    /// </summary>
    /// <param name="appendData">添加的聊天数据</param>
    public void AddData(List<ChatInfo> appendData)
    {
        if (null == m_RefreshData)
        {
            m_RefreshData = new List<ChatInfo>();
        }

        // appendData must be non-null, since AddRange is called on it directly. If the newest
        // message was not at the anchor, the scroll position is kept and only the hint appears.
        m_RefreshData.AddRange(appendData);
        //刷新列表
        if (m_IsLastInfoShow)
        {
            RepositionAll();
        }
        else
        {
            ShowBackTop(true);
        }
    }

    /// <summary>
    /// 停止播放语音
    /// </summary>
    public void StopAllVoice()
    {
        if (null != m_ItemDic)
        {
            // Only live bubbles in m_ItemDic are reached; messages without a bubble are not.
            foreach (var item in m_ItemDic.Values)
            {
                if (null != item)
                {
                    item.EndVoice();
                }
            }
        }
    }
    public void Show(bool isShow)
    {
        this.gameObject.SetActive(isShow);
        if (null != m_DragPanel)
        {
            m_DragPanel.gameObject.SetActive(isShow);
        }
        if (null != m_DragPanelContents)
        {
            m_DragPanelContents.gameObject.SetActive(isShow);
        }
        // The hint is hidden whether the list is being shown or hidden.
        ShowBackTop(false);

    }
    # endregion

    #region Private Methods
    /// <summary>
    /// 显示返回底部提示
    /// </summary>
    /// <param name="isShow">是否显示</param>
    private void ShowBackTop(bool isShow)
    {
        if (null != m_GoBackTop)
        {
            m_GoBackTop.SetActive(isShow);
        }
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearData()
    {
        // Index and height fields are left as they are, so RepositionAll must run before the next
        // layout uses them, as RefreshChatInfoList does.
        if (null != m_RefreshData)
        {
            m_RefreshData.Clear();
        }

        if (null != m_ChatInfoDic)
        {
            m_ChatInfoDic.Clear();
        }

        if (null != m_ItemDic)
        {
            foreach (var item in m_ItemDic.Values)
            {
                if (null != item)
                {
                    item.OnRelease();
                    ItemPool.ReleaseComponent(item);
                }
            }

            m_ItemDic.Clear();
        }
    }

    /// <summary>
    /// 初始化item位置
    /// </summary>
    /// <param name="y">距离顶端的距离</param>
    /// <param name="info">对应的chatInfo</param>
    private void InitItem(float y, ChatInfo info)
    {
        // A bubble already live for this info is only moved; otherwise a pooled one is configured
        // and filled from the cached parsed content.
        ChatUIBubbleItem item = GetItemInDic(info);
        if (null != item)
        {
            // y is the top edge of the message's slot; a message occupying heights -100 to -50 is
            // placed at -50.
            item.CachedTransform.localPosition = m_Offset + y * Vector3.up;
        }
        else
        {
            item = ItemPool.GetComponent();
            if (null != item)
            {
                item.CachedTransform.localPosition = m_Offset + y * Vector3.up;
                item.ChatCtrl = m_Ctrl;
                item.IsBothSize = true;
                item.MaxNameWidth = m_MaxNameWidth;
                item.InitData(info, GetChatItemContent(info), m_LblFontSize);
                item.SetDragablePanelItemShow(m_TransTL, m_TransBR);
                item.SetColliderEnable(true);
                if (null == m_ItemDic)
                {
                    m_ItemDic = new Dictionary<ChatInfo, ChatUIBubbleItem>();
                }
                // Either branch stores the item; the check keeps Add from throwing on an existing
                // key.
                if (m_ItemDic.ContainsKey(info))
                {
                    m_ItemDic[info] = item;
                }
                else
                {
                    m_ItemDic.Add(info, item);
                }
            }
            else
            {
                Debug.LogError("ChatUI_ChatList.InitItem item can not be null");
            }
        }
    }

    /// <summary>
    /// 重置当前视野
    /// </summary>
    private void OnReposition()
    {
        // Finds the anchor message whose slot sits at the scroll position, places bubbles from it
        // toward index 0 (each lower index stacked higher) until the clip height is filled, and
        // keeps m_CacheLine extra bubbles on each side. Bubbles that fell out of that range go
        // back to the pool.
        if (null != m_RefreshData)
        {
            // 求出顶端索引
            // 1. 先计算顶端索引
            m_CurTopIndex = m_LastTopIndex;
            // 1.1 数值向上移动，向下移动的话
            if (m_CurTopHeight < m_LastTopHeight)
            {
                float topHeight = m_LastTopHeight;
                // With 50 per message, previous anchor 2 at 0 and scroll -70, index 3 moves the
                // boundary to -50 (not reached) and index 4 to -100, so the anchor becomes 4 and
                // both heights snap to -100. If no boundary is reached, the anchor and heights
                // stay unchanged.
                for (int index = (m_LastTopIndex + 1); index < m_RefreshData.Count; ++index)
                {
                    topHeight -= GetChatHeight(m_RefreshData[index]);
                    if (m_CurTopHeight >= topHeight)
                    {
                        m_CurTopIndex = index;
                        m_LastTopHeight = topHeight;
                        m_CurTopHeight = m_LastTopHeight;
                        break;
                    }
                }
            }
            else if (m_CurTopHeight > m_LastTopHeight) // 数值向下移动，向上移动的话
            {
                float topHeight = m_LastTopHeight;
                // From anchor 4 at -100 with scroll -30 and 50 per message, -100 and -50 are not
                // reached but 0 is, so the anchor becomes 2 at 0. The loop stops above index 0, so
                // index 0 is never chosen here.
                for (int index = m_LastTopIndex; index > 0; --index)
                {
                    if (m_CurTopHeight <= topHeight)
                    {
                        m_CurTopIndex = index;
                        m_LastTopHeight = topHeight;
                        m_CurTopHeight = m_LastTopHeight;
                        break;
                    }

                    topHeight += GetChatHeight(m_RefreshData[index]);
                }
            }

            // 2. 计算底端的索引
            m_CurBottomIndex = m_CurTopIndex;

            //判断触底显示返回底部图片
            m_IsLastInfoShow = (m_CurTopIndex == m_RefreshData.Count - 1);
            if (m_IsLastInfoShow)
            {
                ShowBackTop(false);
            }

            // 2.1 添加item
            float tempHeight = m_CurTopHeight;
            // 回收顶端缓存之外的items
            for (int i = m_CurTopIndex + m_CacheLine + 1; i <= m_LastTopIndex + m_CacheLine; ++i)
            {
                // When the anchor moves to a lower index, the old cached bubbles past the new
                // cache edge are released; anchor 6 to 4 with m_CacheLine 3 releases 8 and 9.
                if (IsIndexInList(i))
                {
                    RecycleItemByInfo(m_RefreshData[i]);
                }
            }
            // 缓存顶端items
            for (int i = m_CurTopIndex + 1; i <= m_CurTopIndex + m_CacheLine; ++i)
            {
                // Higher indices are stacked below the anchor, each placed at the running height
                // before subtracting its own, so anchor+1 sits directly under the anchor's slot.
                if (IsIndexInList(i))
                {
                    tempInfo = m_RefreshData[i];
                    InitItem(tempHeight, tempInfo);
                    tempHeight -= GetChatHeight(tempInfo);
                }
            }

            // 底端item
            float chatHeight = 0;
            tempHeight = m_CurTopHeight;
            // Panel height is checked before placing, so the bubble that crosses the clip edge is
            // still placed, and filling stops after it.
            float panelHeight = m_PanelHeight;
            for (int i = m_CurTopIndex; i >= 0; --i)
            {
                if (IsIndexInList(i))
                {
                    if (panelHeight < 0)
                    {
                        break;
                    }
                    tempInfo = m_RefreshData[i];
                    chatHeight = GetChatHeight(tempInfo);

                    tempHeight += chatHeight;
                    InitItem(tempHeight, tempInfo);
                    // Ends as the lowest index placed: the visible end farthest from the anchor.
                    m_CurBottomIndex = i;
                    panelHeight -= chatHeight;
                }
            }

            // 缓存底部items
            for (int i = m_CurBottomIndex - m_CacheLine; i >= m_LastBottomIndex - m_CacheLine; --i)
            {
                // After RepositionAll the previous bound is -1, so this releases every bubble from
                // the new cache edge down to index 0.
                if (IsIndexInList(i))
                {
                    RecycleItemByInfo(m_RefreshData[i]);
                }
            }
            // Continues the running height from the last visible bubble, adding m_CacheLine more
            // bubbles above the visible run.
            for (int i = m_CurBottomIndex - 1; i >= (m_CurBottomIndex - m_CacheLine); --i)
            {
                if (IsIndexInList(i))
                {
                    tempInfo = m_RefreshData[i];
                    tempHeight += GetChatHeight(tempInfo);
                    InitItem(tempHeight, tempInfo);
                }
            }

            // These bounds drive the recycle ranges of the next call.
            m_LastTopIndex = m_CurTopIndex;
            m_LastBottomIndex = m_CurBottomIndex;
            SetChangedPosition();
        }
    }

    /// <summary>
    /// 判断索引是否在List的范围
    /// </summary>
    /// <param name="i"></param>
    /// <returns>true:在范围内  false:不在范围内</returns>
    private bool IsIndexInList(int i)
    {
        return i < m_RefreshData.Count && i >= 0;
    }

    /// <summary>
    /// 回收item
    /// </summary>
    /// <param name="chatInfo">对应的chatInfo</param>
    private void RecycleItemByInfo(ChatInfo chatInfo)
    {
        // Indices without a live bubble are skipped.
        ChatUIBubbleItem item = GetItemInDic(chatInfo);
        if (null != item)
        {
            m_ItemDic.Remove(chatInfo);
            item.OnRelease();
            ItemPool.ReleaseComponent(item);
        }
    }

    /// <summary>
    /// 设置改变过后的位置
    /// </summary>
    private void SetChangedPosition()
    {
        // Clamps the panel inside its bounds and then records the resulting position, so
        // LateUpdate does not rerun layout for that same position.
        m_DragPanel.RestrictWithinBounds(true);
        m_LastGridPos = TransPanel.localPosition;
    }

    /// <summary>
    /// 获得chatInfo的高度
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private float GetChatHeight(ChatInfo info)
    {
        // A slot is the parsed content height plus m_OffsetY; a null info still takes m_OffsetY.
        return GetChatSize(info).y + m_OffsetY;
    }

    private Vector2 GetChatSize(ChatInfo info)
    {
        if (null != info)
        {
            ChatItemContent itemContent = GetChatItemContent(info);
            if (null != itemContent)
            {
                return itemContent.ContentSize;
            }
        }
        return Vector2.zero;
    }

    /// <summary>
    /// 获得ItemContent,缓存优化，避免重复计算高度时重复算
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private ChatItemContent GetChatItemContent(ChatInfo info)
    {
        // Each ChatInfo is parsed once with the label width and font size and reused until
        // ClearData, since layout reads heights many times per pass.
        if (null == m_ChatInfoDic)
        {
            m_ChatInfoDic = new Dictionary<ChatInfo, ChatItemContent>();
        }
        ChatItemContent itemContent = null;
        if (m_ChatInfoDic.ContainsKey(info))
        {
            itemContent = m_ChatInfoDic[info];
        }
        else
        {
            itemContent = ChatUI_Util.ParseText(info, m_LblWidth, m_LblFontSize);
            m_ChatInfoDic.Add(info, itemContent);
        }

        return itemContent;
    }

    /// <summary>
    /// 点击聊天回到底部
    /// </summary>
    private void OnClickBackTop()
    {
        RepositionAll();
    }

    /// <summary>
    /// 重新排列全部元素
    /// </summary>
    private void RepositionAll()
    {
        // Makes the newest message the previous anchor at height 0 and moves the panel back to its
        // start, so OnReposition sees no scroll and lays out upward from the newest message.
        // m_RefreshData must already exist.
        m_LastTopIndex = m_RefreshData.Count - 1;
        m_LastBottomIndex = -1;
        m_LastTopHeight = 0;
        m_DragPanel.MoveRelative(m_OriPos - TransPanel.localPosition, true);
        ShowBackTop(false);
        m_CurTopHeight = 0;
        OnReposition();
    }

    /// <summary>
    /// 获得ChatBubbleItem
    /// </summary>
    /// <param name="info"></param>
    /// <returns>Null:找不到   Other:返回查到的item</returns>
    private ChatUIBubbleItem GetItemInDic(ChatInfo info)
    {
        if (null != m_ItemDic && m_ItemDic.ContainsKey(info))
        {
            return m_ItemDic[info];
        }
        return null;
    }
    #endregion
}
