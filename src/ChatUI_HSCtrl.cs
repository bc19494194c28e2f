/*
 * Runs the two small on-screen chat windows, a normal one and a horn one, and their zoomed mode.
 * Start registers network handlers for chat and private messages and saves each window's clip
 * range, softness and position. Incoming messages only set a refresh flag for the window their
 * channel belongs to, and Update rebuilds flagged windows every sixth frame. The zoom button
 * toggles between the saved layout and a fixed enlarged layout that also enables dragging; every
 * change ends with RefreshPanel. Enabling and disabling manage a new-guide arrow listener, and
 * Awake publishes the instance through a static property that OnDestroy clears.
 */
using UnityEngine;

using PrideLor.Client.Logic.Chat;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;

public class ChatUI_HSCtrl : NetMonoBehaviour
{
    [SerializeField]
    public ChatUI_ScreenList smallChatRecord;

    [SerializeField]
    private UIDraggablePanel smallDraggablePanel;

    [SerializeField]
    private BoxCollider m_SmallDraggableCollider;

    [SerializeField]
    private UIPanel smallPanel;

    [SerializeField]
    public ChatUI_ScreenList hornChatRecord;

    [SerializeField]
    private UIDraggablePanel hornDraggablePanel;

    [SerializeField]
    private BoxCollider m_HornDraggableCollider;

    [SerializeField]
    private UIPanel hornPanel;

    [SerializeField]
    private ChatType m_ChatType;

    [SerializeField]
    private Transform m_NewGuideChatDock;

    [SerializeField]
    private float m_nOffsetY = 0;

    [SerializeField]
    private GameObject m_ChatBg;

    [SerializeField]
    private GameObject m_Chat;

    /// <summary>
    /// Whether the zoomed layout is active; each zoom click flips it.
    /// </summary>
    private bool m_bEnLarged = false;
    //组件必须脚本的坐标
    private Vector3 m_smallPos;
    /// <summary>
    /// Values captured in Start so that leaving zoom mode can restore each window's original clip
    /// and content position.
    /// </summary>
    private Vector4 m_smallRange;
    private Vector2 m_smallSoftness;

    private Vector3 m_hornPos;
    private Vector4 m_hornRange;
    private Vector2 m_hornSoftness;

    public GameObject ChatBG { get { return m_ChatBg; } }
    public GameObject Chat { get { return m_Chat; } }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. If several instances exist, the property points to
    /// the last one that ran Awake.
    /// </summary>
    private static ChatUI_HSCtrl m_Instance;

    /// <summary>
    /// 需要刷新传音框的标志
    /// </summary>
    private bool m_NeedRefreshHorn = false;
    /// <summary>
    /// 需要刷新普通框的标志
    /// </summary>
    private bool m_NeedRefreshNormal = false;

    public static ChatUI_HSCtrl m_Singletion
    {
        get { return m_Instance; }
    }

    void Awake()
    {
        m_Instance = this;
    }

    /// <summary>
    /// True between OnEnable and OnDisable, which is while the guide-arrow listener is registered.
    /// OnDestroy removes the listener only in this state, so it is not removed a second time after
    /// OnDisable already did it.
    /// </summary>
    private bool m_InEnable = false;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_InEnable)
        {
            RemoveListenenr();
        }

        m_Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        // Both handlers only set dirty flags; the actual list rebuild happens in Update.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF, OnRecvWhisper);

        // The unzoomed values are read here, so OnZoomClickEvent relies on Start having run before
        // the first zoom. Dragging and its colliders start off and are only turned on in zoom
        // mode.
        m_smallRange = smallPanel.clipRange;
        m_smallSoftness = smallPanel.clipSoftness;
        m_smallPos = smallChatRecord.transform.localPosition;

        m_hornRange = hornPanel.clipRange;
        m_hornSoftness = hornPanel.clipSoftness;
        m_hornPos = hornChatRecord.transform.localPosition;

        smallDraggablePanel.enabled = false;
        hornDraggablePanel.enabled = false;
        m_SmallDraggableCollider.enabled = false;
        m_HornDraggableCollider.enabled = false;
    }

    /// <summary>
    /// 注：6帧两种聊天框会被同时刷新
    /// </summary>
    void Update()
    {
        // Rebuilds happen only on frames divisible by 6. Messages arriving in frames 601 to 605
        // all just set a flag, and each window is rebuilt at most once, in frame 606. Each flag is
        // cleared after its rebuild, so a later message sets it again for the next sixth frame.
        if (Time.frameCount % 6 == 0)
        {
            if (m_NeedRefreshNormal)
            {
                smallChatRecord.RefreshSmallWindowList();
                m_NeedRefreshNormal = false;
            }
            if (m_NeedRefreshHorn)
            {
                hornChatRecord.RefreshHornWindowList();
                m_NeedRefreshHorn = false;
            }
        }
    }

    private void OnRecvChat(GameMsgBase pMsg)
    {
        GameMsg_S2C_Chat msg = pMsg as GameMsg_S2C_Chat;
        if (msg != null)
        {
            ShowScreenChatWindow(msg.m_nChannel);
        }
    }

    /// <summary>
    /// 接收到私聊信息的时候调用
    /// </summary>
    /// <param name="pMsgBase"></param>
    private void OnRecvWhisper(GameMsgBase pMsgBase)
    {
        ShowScreenChatWindow(ChatChannel.Private);
    }

    private void ShowScreenChatWindow(ChatChannel nChannel)
    {
        // World and Global go to the horn window. Every other channel, including Private from
        // OnRecvWhisper, goes to the normal window.
        if (nChannel == ChatChannel.World || nChannel == ChatChannel.Global)
        {
            m_NeedRefreshHorn = true;
        }
        else
        {
            m_NeedRefreshNormal = true;
        }
    }

    /// <summary>
    /// 普通聊天框打开聊天窗口
    /// </summary>
    void OnBigWinChatClickEvent()
    {
        ChatWndParam param = null;
        // In a Fairy room the chat window always opens on the DanceGroup channel. Elsewhere it
        // reuses ChatData.m_CurrentChatParam, or creates a new Current-channel parameter when none
        // is stored.
        if (RoomData.RoomType == CreateRoomType.Fairy)
        {
            param = new ChatWndParam();
            param.m_Channel = ChatChannel.DanceGroup;
        }
        else if (ChatData.m_CurrentChatParam == null)
        {
            param = new ChatWndParam();
            param.m_Channel = ChatChannel.Current;
        }
        else
        {
            param = ChatData.m_CurrentChatParam;
        }

        UIMgr.ShowUISync(UIFlag.ui_chat, param);
    }

    /// <summary>
    /// 放大点击事件
    /// </summary>
    void OnZoomClickEvent()
    {
        if (m_bEnLarged == true)
            m_bEnLarged = false;
        else
            m_bEnLarged = true;

        if (smallDraggablePanel == null || hornDraggablePanel == null ||
            smallPanel == null || hornPanel == null || m_SmallDraggableCollider == null ||
            m_HornDraggableCollider == null)
        {
            Debug.LogError("UIDraggablePanel or UIPanel can not be null!");
            return;
        }

        // Zoom enables dragging for both windows and applies fixed clip rectangles, content
        // positions and collider bounds for the Common or Down layout. Any other ChatType only
        // enables dragging and keeps the current layout.
        if (m_bEnLarged == true)
        {
            smallDraggablePanel.enabled = true;
            hornDraggablePanel.enabled = true;
            m_SmallDraggableCollider.enabled = true;
            m_HornDraggableCollider.enabled = true;

            if (m_ChatType == ChatType.Common)
            {
                //设置放大了之后的窗口位置
                smallPanel.clipRange = new Vector4(162, 86.5f, 328, 197);
                smallPanel.clipSoftness = new Vector2(1, 10);
                smallChatRecord.transform.localPosition = new Vector3(5, 36.5f, -1);

                //喇叭放大窗口的参数,位置设置
                hornPanel.clipRange = new Vector4(-230, 63, 330, 152);
                hornPanel.clipSoftness = new Vector2(1, 10);
                hornChatRecord.transform.localPosition = new Vector3(-390, -6, -1);

                m_SmallDraggableCollider.center = new Vector3(162f, 130f, 0f);
                m_SmallDraggableCollider.size = new Vector3(336f, 195f, 0f);

                m_HornDraggableCollider.center = new Vector3(-230, 68f, 0f);
                m_HornDraggableCollider.size = new Vector3(335f, 150f, 0f);
            }
            else if (m_ChatType == ChatType.Down)
            {
                //普通对话框放大窗口的参数
                smallPanel.clipRange = new Vector4(162, -93f, 328, 197);
                smallPanel.clipSoftness = new Vector2(1, 10);
                smallChatRecord.transform.localPosition = new Vector3(5, -85f, -1);

                //喇叭放大窗口的参数
                hornPanel.clipRange = new Vector4(-230, -120f + m_nOffsetY, 340f, 145f);
                hornPanel.clipSoftness = new Vector2(1, 10);
                hornChatRecord.transform.localPosition = new Vector3(-395, -55f + m_nOffsetY, -1);

                m_SmallDraggableCollider.center = new Vector3(171f, -181f, 0f);
                m_SmallDraggableCollider.size = new Vector3(336f, 195f, 0f);

                m_HornDraggableCollider.center = new Vector3(-230, -120f + m_nOffsetY, 0f);
                m_HornDraggableCollider.size = new Vector3(335f, 150f, 0f);
            }
        }
        else
        {
            // Spring animations on the content are stopped before positions are restored, so an
            // in-flight scroll does not keep moving the lists away from the saved positions. This
            // only happens when both windows have a SpringPanel.
            SpringPanel newSmallChatSpringPanel = smallChatRecord.gameObject.GetComponent<SpringPanel>();
            SpringPanel newHornChatSpringPanel = hornChatRecord.gameObject.GetComponent<SpringPanel>();
            if (newSmallChatSpringPanel != null && newHornChatSpringPanel != null)
            {
                newSmallChatSpringPanel.enabled = false;
                newHornChatSpringPanel.enabled = false;
            }

            smallDraggablePanel.enabled = false;
            hornDraggablePanel.enabled = false;
            m_SmallDraggableCollider.enabled = false;
            m_HornDraggableCollider.enabled = false;

            // Restores exactly what Start captured, undoing the enlarged layout.
            smallPanel.clipRange = m_smallRange;
            smallPanel.clipSoftness = m_smallSoftness;
            smallChatRecord.transform.localPosition = m_smallPos;
            hornPanel.clipRange = m_hornRange;
            hornPanel.clipSoftness = m_hornSoftness;
            hornChatRecord.transform.localPosition = m_hornPos;
        }

        // Both branches end here, so the scroll bounds and visible areas match the new clip size.
        RefreshPanel();
    }

    /// <summary>
    /// Recomputes each window's panel bounds first and then its visible area. The horn window uses
    /// the general show-area call, and the normal window uses its own small-window variant.
    /// </summary>
    public void RefreshPanel()
    {
        if (hornChatRecord != null)
        {
            hornChatRecord.RefreshPanelBoundsPos();
        }

        if (smallChatRecord != null)
        {
            smallChatRecord.RefreshPanelBoundsPos();
        }

        hornChatRecord.RefreshPanelShowArea();
        smallChatRecord.RefreshSmallPanelShowArea();
    }

    public void OnRefreshUI()
    {
        RefreshPanel();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        m_InEnable = true;
        // Registered here and removed in OnDisable, so the arrow is re-evaluated on each guide
        // broadcast while this UI is active. The immediate call covers a guide state reached
        // before enabling.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        ShowNewGuideArrow();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        m_InEnable = false;
        RemoveListenenr();
        HideNewGuideArrow();
    }

    private void RemoveListenenr()
    {
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
    }

    /// <summary>
    /// 显示新手引导跳转箭头
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // During a Fairy or Lantern guide the arrow is detached instead of shown. Otherwise it
        // points east at the chat dock, but only while the guide quest state is below 4 and the
        // step is GuideHorn.
        if (SkipNewGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            return;
        }
        if (NewGuideData.m_GuideQuestState < 4
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideChatDock, GuideArrowDir.East);
        }
    }

    private void HideNewGuideArrow()
    {
        // Uses the same condition as the show path, so disabling detaches the arrow only in the
        // guide step that would have attached it.
        if (NewGuideData.m_GuideQuestState < 4
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideHorn)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    private bool SkipNewGuide()
    {
        return IsFairyGuide() || IsLanternGuide();
    }

    private bool IsFairyGuide()
    {
        return RoomData.RoomType == CreateRoomType.Fairy && DanceGroupFairyData.IsFairyRoomGuide();
    }

    private bool IsLanternGuide()
    {
        return RoomData.RoomType == CreateRoomType.Lantern && LanternData.IsLanternGuiding();
    }

    /// <summary>
    /// Rebuilds both windows right away instead of waiting for the flags and the next sixth frame.
    /// </summary>
    public void Init()
    {
        smallChatRecord.RefreshSmallWindowList();
        hornChatRecord.RefreshHornWindowList();
    }
}
