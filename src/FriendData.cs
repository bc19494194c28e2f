/*
 * Builds the friend-screen list widgets: a simple friend list with online friends first, a
 * nearby-player row, a player-search panel and its result rows. Each list controller fills its
 * item cache from a prefab in Awake and then releases every entry. On each refresh it resets the
 * cache and takes one row per non-null record. Rows keep their record plus a reference to a root
 * object or a shared option list. A click either sends "SetFriendSimpleItem" to the root object
 * and hides the simple list, or stores the selection in the option list and opens it at the row.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Data.Tips;

//好友界面的简单列表
public class FriendUI_SimpleCtrl : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid record;                            //列表容器
    [SerializeField]
    private UIDraggablePanel recordDraggablePanel;
    [SerializeField]
    private UIPanel recordPanel;
    [SerializeField]
    private GameObject simpleItemPrefab;                    //列表项
    /// <summary>
    /// Number of rows occupied and then released in Awake, so that many exist before the first
    /// Show.
    /// </summary>
    private int m_InitCount = 20;                           //列表默认显示数量20
    /// <summary>
    /// Read in Awake before any scrolling. SelectedItem subtracts it from the current clip y to
    /// find how far the list has already been dragged.
    /// </summary>
    private float m_OrgClipRangeY;                          //原始大小
    private ItemCache<FriendUI_SimpleItem> m_ItemCache;     //缓存数据

    void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        m_OrgClipRangeY = recordPanel.clipRange.y; //保存原始大小
        //初始化缓存
        if (m_ItemCache == null)
        {
            m_ItemCache = new ItemCache<FriendUI_SimpleItem>(simpleItemPrefab, record.transform);
        }
        // Occupying and then resetting builds the rows up front and leaves them all free for Init
        // to reuse.
        for (int i = 0; i < m_InitCount; ++i)
        {
            m_ItemCache.OccupyItem();
        }
        m_ItemCache.ResetCache();
    }

    //初始化功能入口
    public static FriendUI_SimpleCtrl Instatiate(Vector3 pos, int cameraDepth, GameObject mParent, GameObject prefab)
    {
        // The prefab needs FriendUI_SimpleCtrl on its root and a Camera somewhere below it. The
        // camera depth set here decides which camera draws the list over the others.
        GameObject go = NGUITools.AddChild(mParent, prefab);
        FriendUI_SimpleCtrl item = go.GetComponent<FriendUI_SimpleCtrl>();
        //该界面特殊处理
        var tempTarLocalCamera = item.GetComponentInChildren<Camera>();
        Transform mTrans = go.transform;
        mTrans.localPosition = pos;
        tempTarLocalCamera.depth = cameraDepth;
        return item;
    }

    //初始化列表
    public void Init(List<FriendInfo> list, GameObject target)
    {
        // Also built here so Init still has a cache when m_ItemCache is still null.
        if (m_ItemCache == null)
        {
            m_ItemCache = new ItemCache<FriendUI_SimpleItem>(simpleItemPrefab, record.transform);
        }
        // Releases every row from the previous call, so rows are handed out again from the start
        // of the cache.
        DisableList();
        int index = 0;
        int toCount = list.Count;
        for (int i = 0; i < toCount; ++i)
        {
            FriendInfo info = list[i];
            if (info != null)
            {
                FriendUI_SimpleItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    // Rows stack downward 45 units apart: first at y 0, second at -45, third at
                    // -90. index only moves when a row is occupied, so null records leave no gap.
                    item.transform.localPosition = Vector3.up * index;
                    index = index - 45;
                    item.m_FriendInfo = info;
                    item.m_RootTarget = target;
                    item.m_FriendSimpleCtrl = this;
                    // Offline friends get the grey sex icon from SetSex and the offline background
                    // from SetState; the name is shown either way.
                    bool isOnline = info.IsOnLine;
                    item.SetName(info.m_strRoleName, true);
                    //性别
                    if (info.m_nSex == (byte)Sex_Type.Male)
                    {
                        item.SetSex(Sex_Type.Male, isOnline);
                    }
                    else
                    {
                        // Any sex value other than Male, including unexpected ones, is passed as
                        // Female.
                        item.SetSex(Sex_Type.Female, isOnline);
                    }
                    // Every row starts unselected; SelectedItem marks one later.
                    item.SetState(isOnline, false);
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleCtrl Init failed.FriendInfo can not be null.");
            }
        }
    }

    //显示好友列表，在线好友在前
    public void Show(GameObject target)
    {
        // The object is activated even when there are no friends, and in that case Init is
        // skipped and the items from the last call are released.
        gameObject.SetActive(true);
        // Two passes keep each group in FriendData.m_FriendList order while online friends go
        // first: [A off, B on, C off, D on] becomes [B, D, A, C].
        List<FriendInfo> onlineFriends = new List<FriendInfo>();
        List<FriendInfo> offlineFriends = new List<FriendInfo>();
        List<FriendInfo> allFriends = FriendData.m_FriendList;
        for (int i = 0, toCount = allFriends.Count; i < toCount; ++i )
        {
            FriendInfo info = allFriends[i];
            if (info != null)
            {
                if (info.IsOnLine)
                {
                    onlineFriends.Add(info);
                }
                else
                {
                    offlineFriends.Add(info);
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleCtrl Show failed.FriendInfo can not be null.");
            }
        }
        onlineFriends.AddRange(offlineFriends);
        if (onlineFriends.Count > 0)
            Init(onlineFriends, target);
        else
            DisableList();
    }

    //选中指定好友
    public FriendInfo SelectedItem(uint roleId)
    {
        // Returns the friend's record after highlighting its row. Returns null when roleId is not
        // in FriendData or has no row in the current list.
        FriendInfo target = FriendData.GetFriend(roleId);
        if (target != null)
        {
            FriendUI_SimpleItem item = GetItem(roleId);
            if (item != null)
            {
                // Other rows are not touched here, so a row marked earlier keeps its selected
                // colors until Init redraws the list.
                item.SetState(target.IsOnLine, true);
                ///保证item可见
                Transform itemTrans = item.transform;
                // Rows at y -300 or lower count as outside the visible area and are scrolled up.
                if(itemTrans.localPosition.y <= -300.0f)
                {
                    // Scroll amount is the drag already applied plus the row's depth below -300.
                    // Example: a row at -360 with no prior drag moves the panel 0 + 60 = 60 units
                    // up.
                    float toMove = (recordPanel.clipRange.y - m_OrgClipRangeY);
                    float temp = Mathf.Abs(itemTrans.localPosition.y + 300.0f);
                    recordDraggablePanel.MoveRelative(Vector3.up * (toMove + temp), false);
                    // Pulls the panel back inside its content bounds if the move overshot.
                    recordDraggablePanel.RestrictWithinBounds(true);
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleItem can not be null");
                return null;
            }
        }
        else
        {
            Debug.LogError("Can not find this player,roleId=" + roleId);
            return null;
        }
        return target;
    }

    //读取指定id的item
    private FriendUI_SimpleItem GetItem(uint roleId)
    {
        // Linear search over the cache's ItemList; the first row whose friend role id matches is
        // returned.
        for (int i = 0, toCount = m_ItemCache.ItemList.Count; i < toCount; ++i)
        {
            FriendUI_SimpleItem item = m_ItemCache.ItemList[i];
            if (item != null)
            {
                if (item.m_FriendInfo.m_nRoleID == roleId)
                {
                    return item;
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleCtrl GetItem failed.FriendUI_SimpleItem can not be null.");
            }
        }
        return null;
    }

    //每次刷新都需要重置物体位置以及数据
    private void DisableList()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    //防穿透
    public void OnBlockClickEvent()
    {
        // Also called by a row after it forwards its click, so picking a friend closes the list.
        gameObject.SetActive(false);
    }
}
//好友简单列表Item
public class FriendUI_SimpleItem : CacheItemBase
{
    [SerializeField]
    private Color32 onlineColor = Color.white;
    [SerializeField]
    private Color32 offlineColor = Color.white;
    [SerializeField]
    private Color32 selectedColor = Color.white;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UISprite sexSprite;
    [SerializeField]
    private UISprite bgSprite;
    [SerializeField]
    private UIImageButton imageBtn;
    [SerializeField]
    private UIButtonColor imageColor;
    [HideInInspector]
    public GameObject m_RootTarget;
    [HideInInspector]
    public FriendInfo m_FriendInfo;
    [HideInInspector]
    public FriendUI_SimpleCtrl m_FriendSimpleCtrl;
    /// <summary>
    /// Text used when SetName is called with isShow false.
    /// </summary>
    private string mDefaultStr = string.Empty;
    private Color m_OriNameColor = Color.white;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
        // Keeps the prefab's name color so SetState can restore it after a selection turned the
        // name white.
        m_OriNameColor = nameLabel.color;
    }

    void OnClickEvent()
    {
        if (m_RootTarget != null)
        {
            // Calls SetFriendSimpleItem with this row on the root object's components;
            // DontRequireReceiver makes it a no-op if none has that method. The list is then
            // hidden.
            m_RootTarget.SendMessage("SetFriendSimpleItem", this, SendMessageOptions.DontRequireReceiver);
            if(m_FriendSimpleCtrl != null)
            {
                m_FriendSimpleCtrl.OnBlockClickEvent();
            }
        }
    }

    //设置名称
    public void SetName(string val, bool isShow)
    {
        if (isShow)
        {
            nameLabel.text = val;
        }
        else
        {
            nameLabel.text = mDefaultStr;
        }
    }

    //设置性别
    public void SetSex(Sex_Type sType, bool isShow)
    {
        // Hidden sex and any value other than Male or Female both use the grey icon.
        if (isShow)
        {
            switch (sType)
            {
                case Sex_Type.Male:
                    sexSprite.spriteName = "dating_nan";
                    break;
                case Sex_Type.Female:
                    sexSprite.spriteName = "dating_nv";
                    break;
                default:
                    sexSprite.spriteName = "dating_huiren";
                    break;
            }
        }
        else
        {
            sexSprite.spriteName = "dating_huiren";
        }
    }

    //设置状态－在线，离线以及选中
    public void SetState(bool isOnline, bool isSelected)
    {
        // Every call first restores the online look, so the result depends only on the arguments.
        // Selection outranks online state: a selected offline friend still gets the normal sprite
        // plus the selected colors.
        imageBtn.hoverSprite = "chat_hy_button";
        imageBtn.normalSprite = "chat_hy_button";
        imageBtn.pressedSprite = "chat_hy_button";
        bgSprite.spriteName = "chat_hy_button";
        bgSprite.color = Color.white;
        imageColor.defaultColor = Color.white;
        imageColor.hover = Color.white;
        nameLabel.color = m_OriNameColor;
        if (isSelected)
        {
            bgSprite.color = CommonDef.FRIEND_SIMPLE_ITEM_SELECT;
            imageColor.defaultColor = CommonDef.FRIEND_SIMPLE_ITEM_SELECT;
            imageColor.hover = CommonDef.FRIEND_SIMPLE_ITEM_SELECT;
            nameLabel.color = Color.white;
            imageColor.pressed =selectedColor;
        }
        else if(isOnline)
        {
            imageColor.pressed = onlineColor;
        }
        else
        {
            imageBtn.hoverSprite = "chat_hy_button_a";
            imageBtn.normalSprite = "chat_hy_button_a";
            imageBtn.pressedSprite = "chat_hy_button_a";
            bgSprite.spriteName = "chat_hy_button_a";
            imageColor.pressed = offlineColor;
        }
    }

    //隐藏物体
    private void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}

//附近玩家Item
public class NearbyPlayerUI_Item : DragpanelItem
{
    [SerializeField]
    private UILabel relationshipLabel;      //人物与本人关系的显示
    [SerializeField]
    private UILabel nameUILabel;            //玩家的名字
    [SerializeField]
    private UISprite sexSprite;             //玩家的性别标识
    [SerializeField]
    private UILabel levelLabel;             //检查对象的等级
    [SerializeField]
    private UILabel locationLabel;           //位置

    [SerializeField]
    private UILabel distanceLabel;          //距离
    //显示的信息
    [HideInInspector]
    public NearbyPlayer m_PlayerInfo;
    [HideInInspector]
    public FriendUI_OptionList m_OptionList;
    [HideInInspector]
    public FriendType m_curType = FriendType.BlackList;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// 初始化Item
    /// </summary>
    /// <param name="info">玩家的信息</param>
    public void Init(NearbyPlayer info, FriendUI_OptionList list, FriendType type)
    {
        if (info == null)
        {
            Debug.Log("Init Nearby Player Item Error: info is null");
            return;
        }
        m_PlayerInfo = info;
        m_OptionList = list;
        m_curType = type;
        switch ((Sex_Type)info.m_nSex)
        {
            case Sex_Type.Male:
                sexSprite.spriteName = "dating_nan";
                break;
            case Sex_Type.Female:
                sexSprite.spriteName = "dating_nv";
                break;
            default:
                sexSprite.spriteName = "dating_huiren";
                break;
        }
        levelLabel.text = "Lv" + info.m_nLevel;
        nameUILabel.text = info.m_strRoleName;
        nameUILabel.color = VIPData.GetVIPNameColor(info.m_nVIPLevel, new Color(0f, 0f, 0f, 1f));
        // Above 1000 the distance shows in kilometres with one decimal, else as truncated metres:
        // 1534 gives "1.5KM", 1000 gives "1000M", 999.9 gives "999M".
        distanceLabel.text = info.m_fDist > 1000.0f? (info.m_fDist / 1000.0f).ToString("0.0") + "KM" : ((int)info.m_fDist) + "M";
        if (info.isStranger)
        {
           relationshipLabel.text = SystemTips.GetTipsContent("Fri_Stranger");
        }
        else
        {
            // Known players show the relationship name for m_callTo; strangers get the fixed
            // stranger tip.
            relationshipLabel.text = FriendData.GetRelNameTipString((PrideLor.Client.Logic.Friend.FriendRelationName)info.m_callTo);
        }
        // Line numbers are shown 1-based: m_nLine 0 displays as 1 followed by the line tip text.
        locationLabel.text = (info.m_nLine + 1) + SystemTips.GetTipsContent("All_Line");
    }

    /// <summary>
    /// 当点击的时候触发，就是显示选项列表
    /// </summary>
    private void OnClickEvent()
    {
        if (m_OptionList != null)
        {
            // Builds a fresh FriendInfo from the nearby record for the option list. m_bIsVIP is
            // true for any VIP level above zero.
            FriendInfo info = new FriendInfo();
            info.m_bIsVIP = m_PlayerInfo.m_nVIPLevel > 0;
            info.m_nRoleID = m_PlayerInfo.m_nRoleID;
            info.m_nSex = m_PlayerInfo.m_nSex;
            info.m_nVIPLevel = m_PlayerInfo.m_nVIPLevel;
            info.m_strRoleName = m_PlayerInfo.m_strRoleName;
            info.m_bSenderCallTo = m_PlayerInfo.m_callTo;
            info.Line = m_PlayerInfo.m_nLine;
            m_OptionList.m_CurSelFriend = info;
            m_OptionList.m_CurSelFriendType = m_curType;
            m_OptionList.SetOptions(transform);
        }
    }
}
/// <summary>
/// 查找玩家面板
/// </summary>
public class PlayerUI_Ctrl : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid recordGrid;                //列表容器
    [SerializeField]
    private UIDraggablePanel playerListDragPanel;
    [SerializeField]
    private GameObject itemPrefab;
    [SerializeField]
    private FriendUI_OptionList friendUI_OptionList;
    private int m_InitCount = 20;                           //列表默认显示数量20
    private DragpanelItemCache<PlayerUI_Item> m_ItemCache;     //缓存数据

    void Awake()
    {
        //初始化缓存
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<PlayerUI_Item>(itemPrefab, recordGrid);
        }
        // Starts hidden; rows open it on click through SetOptions.
        friendUI_OptionList.gameObject.SetActive(false);
        // Without a prefab no rows are pre-created, but ResetCache still runs.
        if (itemPrefab != null)
        {
            for (int i = 0; i < m_InitCount; ++i)
            {
                m_ItemCache.OccupyItem();
            }
        }
        else
        {
            Debug.LogError("ResultUI_Ctrl prefab miss");
        }
        m_ItemCache.ResetCache();
    }        

    /// <summary>
    /// 初始化玩家列表
    /// </summary>
    /// <param name="list">玩家列表</param>
    public void InitPlayerList(List<PrideLor.Client.Network.Friend.PlayerInfo> list, string wordName)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<PlayerUI_Item>(itemPrefab, recordGrid);
        }
        // Resets before filling. When the list is empty or the prefab is missing, the grid stays
        // empty and an error is logged.
        m_ItemCache.ResetCache();
        if (list.Count > 0 && itemPrefab != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                PlayerInfo item = list[i];
                if (item == null)
                {
                    Debug.LogError("playerInfo can not be null.");
                }
                else
                {
                    PlayerUI_Item temp = m_ItemCache.OccupyItem();
                    if (temp != null)
                    {
                        temp.Init(item, wordName, friendUI_OptionList);
                    }
                }
            }
            // Moves the panel back to its start after filling, so new results are seen from the
            // first row.
            playerListDragPanel.ResetPosition();
        }
        else
        {
            Debug.LogError("ResultUI_Ctrl can not get player list");
        }
    }

    //点击空白区域close
    private void OnClose()
    {
        gameObject.SetActive(false);
    }
}
/// <summary>
/// 玩家基本信息列表项
/// </summary>
public class PlayerUI_Item : DragpanelItem
{
    [SerializeField]
    private Color m_HighLightColor = Color.white;                    //高亮颜色
    [SerializeField]
    private UILabel m_NameUILabel;                  //名字
    [SerializeField]
    private UILabel m_IDLabel;                      //ID
    [SerializeField]
    private UILabel m_LevelLabel;                   //等级
    [SerializeField]
    private UILabel m_SexLabel;                     //性别
    [SerializeField]
    private UILabel m_ConstellationLabel;           //星座
    private FriendUI_OptionList m_OptionList;
    private PrideLor.Client.Network.Friend.PlayerInfo playerInfo;
    private string mHightLightColorStr = "000000";

    void Awake()
    {
        // Converts the inspector color to six lowercase hex digits for an NGUI color tag: r 1, g
        // 0.5, b 0 gives 255, 127, 0, so "ff7f00".
        string r = ((int)(m_HighLightColor.r * 255)).ToString("x2");
        string g = ((int)(m_HighLightColor.g * 255)).ToString("x2");
        string b = ((int)(m_HighLightColor.b * 255)).ToString("x2");
        mHightLightColorStr = r + g + b;
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

    /// <summary>
    /// 初始化函数
    /// </summary>
    /// <param name="info">玩家信息</param>
    public void Init(PrideLor.Client.Network.Friend.PlayerInfo info, string wordName, FriendUI_OptionList optionList)
    {
        if (info == null)
        {
            Debug.Log("Init Player Item Error: info is null");
            return;
        }
        playerInfo = info;
        m_OptionList = optionList;
        // Only the first match is highlighted: name "abcab" with word "ab" gives index 0 and
        // endIndex 2, so "[ff7f00]ab[-]cab". endIndex is only used when a match was found.
        int index = info.m_strName.IndexOf(wordName);
        int endIndex = index + wordName.Length;
        if (index >= 0)
        {
            m_NameUILabel.text = info.m_strName.Substring(0, index) + "["+mHightLightColorStr+"]" + wordName + "[-]" + info.m_strName.Substring(endIndex);
        }
        else
        {
            m_NameUILabel.text = info.m_strName;
        }
        m_IDLabel.text = info.m_nRoleID.ToString();
        m_LevelLabel.text = info.m_nLevel.ToString();
        string sex = string.Empty;
        if (info.m_nSex== (byte)Sex_Type.Male)
        {
            sex = "Sex_Type_Male";
        }
        else if (info.m_nSex == (byte)Sex_Type.Female)
        {
            sex = "Sex_Type_Female";
        }
        else
        {
            // Returning here leaves the sex and constellation labels unchanged.
            Debug.LogError("sex error");
            return;
        }
        m_SexLabel.text = SystemTips.GetTipsContent(sex);
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        // The constellation tip key comes from the main player's attribute object; without a main
        // player the label is not set.
        if (mainPlayer != null && mainPlayer.RoleAttr != null)
        {
            //星座
            m_ConstellationLabel.text = SystemTips.GetTipsContent(mainPlayer.RoleAttr.GetConstellationByID(info.m_nConstellation));
        }
        else 
        {
            Debug.LogError("PlayerUI_Item Init, PlayerBase can not be null.");
        }
    }

    /// <summary>
    /// 当点击的时候触发，就是显示选项列表
    /// </summary>
    private void OnClickEvent()
    {
        if (playerInfo != null&& m_OptionList != null)
        {
            FriendInfo info = new FriendInfo();
            // The search result is copied into a new FriendInfo, and the selection is marked as
            // FindPlayer before the option list opens at this row.
            info.SetPlayerInfo(playerInfo);
            m_OptionList.m_CurSelFriend = info;
            m_OptionList.m_CurSelFriendType = FriendType.FindPlayer;
            m_OptionList.SetOptions(transform);
        }
        else
        {
            Debug.LogError("PlayerUI_Item some information can not be null");
        }
    }
}
