/*
 * Builds two vehicle windows. The first is a chooser that pages through the vehicle item list,
 * previews the selected vehicle on a copy of the main player and asks the server to use it. The
 * second is an invite window that gathers the other players in an amusement or wedding scene and
 * sends them a carpool invite. In the chooser, a grid cell (Vehicle_ChooseUnit) asks the window
 * for its page; the window reads that page from VehicleData and hands it back through a coroutine
 * that waits until the list is set up, and the cell then fills recycled Vehicle_ChooseItem rows.
 * Checking a row calls back into the window, which records the vehicle, updates the call and buy
 * buttons and restarts the try-on load. In the invite window, checking or unchecking a row adds or
 * removes a role ID, and the invite button sends the collected IDs with the scene ID taken from
 * the window data.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Vehicle;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Vehicle;
using UnityEngine;

/// <summary>
/// 切换载具列表Item
/// </summary>
public class Vehicle_ChooseItem : DragpanelItem
{
    /// <summary>
    /// 物品控件实例
    /// </summary>
    [SerializeField]
    private GlobUI_GoodsItem m_Item;
    /// <summary>
    /// 遮盖Sprite控件
    /// </summary>
    [SerializeField]
    private UISprite m_SpriteBlock;
    /// <summary>
    /// 数量Label控件
    /// </summary>
    [SerializeField]
    private UILabel m_LabelCount;
    /// <summary>
    /// Checkbox
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_Checkbox;

    /// <summary>
    /// Owning window, set on each UpdateVehicle; OnCheckVehicle does nothing while it is null.
    /// </summary>
    private Vehicle_ChooseWnd m_Control;
    /// <summary>
    /// Item shown in this row; Update reads it for the remaining-time text, and ClearVehicle sets
    /// it to null when the row is recycled.
    /// </summary>
    private CItemBase m_ItemBase;
    /// <summary>
    /// Item type ID of the shown vehicle, sent to the window when the row is checked; ClearVehicle
    /// resets it to 0.
    /// </summary>
    private uint m_nItemID;
    /// <summary>
    /// Seconds gathered toward the next 30-second time-text refresh in Update.
    /// </summary>
    private float m_fElapseTime;

    #region Init
    /// <summary>
    /// 刷新载具
    /// </summary>
    public void UpdateVehicle(CItemBase itemInfo, Transform rootTrans, Vehicle_ChooseWnd control)
    {
        // A null item leaves the row exactly as it was, so an earlier ClearVehicle state stays in
        // place.
        if (null != itemInfo)
        {
            m_Control = control;
            m_ItemBase = itemInfo;
            
            // The radio root is cleared while the box is forced unchecked and only then set to
            // rootTrans, so the reset happens while the checkbox is outside the radio group.
            m_Checkbox.radioButtonRoot = null;
            m_Checkbox.CheckedInstantly = false;
            m_Checkbox.radioButtonRoot = rootTrans;
            
            m_Item.gameObject.SetActive(true);
            m_Item.InitGlobItem(itemInfo.ItemInfo.m_nType, itemInfo.Count, itemInfo.Matune);
            // The block sprite covers vehicles the main player does not own; the lookup is by item
            // type in the player's own items.
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleItem)
            {
                CItemBase localItem = player.RoleItem.GetItemByType(itemInfo.ItemInfo.m_nType);
                if (null != localItem)
                {
                    m_SpriteBlock.gameObject.SetActive(false);
                }
                else
                {
                    m_SpriteBlock.gameObject.SetActive(true);
                    m_LabelCount.text = string.Empty;
                }
            }
            else
            {
                // Without a player or item data, nothing is covered and the count text is blank.
                m_SpriteBlock.gameObject.SetActive(false);
                m_LabelCount.text = string.Empty;
            }

            m_nItemID = itemInfo.ItemInfo.m_nType;
            // The row matching the window's current choice is checked again, so paging away and
            // back keeps the selection. If this triggers OnCheckVehicle, RequestChooseVehicle sees
            // the same vehicle ID and does nothing.
            if (m_nItemID == m_Control.m_nCurVehicleItemID)
            {
                m_Checkbox.CheckedInstantly = true;
            }
        }
    }
    #endregion

    #region
    /// <summary>
    /// Refreshes the time text once every 30 seconds of gathered frame time, so the text first
    /// appears about 30 seconds after the row is filled.
    /// </summary>
    void Update()
    {
        m_fElapseTime += Time.deltaTime;
        // Example: an elapsed time of 65.2 gives multi = 2; 60 is subtracted, 5.2 s carries over,
        // and RefreshItemTime runs only once for both periods.
        int multi = (int)(m_fElapseTime / 30f);
        if (multi > 0 && null != m_ItemBase)
        {
            int tempForMin = 30 * multi;
            m_fElapseTime -= tempForMin;
            RefreshItemTime(m_ItemBase);
        }
    }
    /// <summary>
    /// Writes the remaining lifetime of the item into the count label.
    /// </summary>
    void RefreshItemTime(CItemBase itemBase)
    {
        if (null != itemBase)
        {
            // A value of -1 means the item never expires; zero or any other negative value gives
            // an empty label.
            if (itemBase.m_nMatune == -1)
            {
                m_LabelCount.text = SystemTips.GetTipsContent("ItemBag_Forever");
            }
            else if (itemBase.m_nMatune > 0)
            {
                GameTime gameTime = new GameTime(itemBase.m_nMatune);
                // At least one day left shows days and hours; otherwise hours and minutes are
                // shown, with minutes raised to at least 1 so a nearly expired item never reads as
                // zero minutes.
                if (gameTime.Day > 0)
                {
                    m_LabelCount.text = gameTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day")
                        + gameTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    if (gameTime.Minute < 1)
                        gameTime.Minute = 1;
                    m_LabelCount.text = gameTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour")
                        + gameTime.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
                }
            }
            else
                m_LabelCount.text = string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// 失活隐藏
    /// </summary>
    public override void OnHideItem()
    {
        // Runs whenever the cache hides this row, so a recycled row keeps no item, selection or
        // text from its earlier use.
        base.OnHideItem();
        ClearVehicle();
    }
    /// <summary>
    /// 清理
    /// </summary>
    private void ClearVehicle()
    {
        // Detaches the radio root before unchecking, as in UpdateVehicle, so the reset stays
        // outside the group.
        m_Checkbox.radioButtonRoot = null;
        m_Checkbox.CheckedInstantly = false;
        
        m_Item.gameObject.SetActive(false);
        m_SpriteBlock.gameObject.SetActive(false);
        m_LabelCount.text = string.Empty;
        
        m_ItemBase = null;
        m_nItemID = 0;
    }

    /// <summary>
    /// Only the checked state sends a request; unchecking, which happens when another row in the
    /// radio group is picked, is ignored.
    /// </summary>
    private void OnCheckVehicle(bool isCheck)
    {
        if (isCheck && null != m_Control)
        {
            m_Control.RequestChooseVehicle(m_nItemID);
        }
    }
}

/// <summary>
/// 载具选择列表
/// </summary>
public class Vehicle_ChooseList : MonoBehaviour
{
    /// <summary>
    /// Paged grid whose cells are Vehicle_ChooseUnit instances.
    /// </summary>
    [SerializeField]
    private UIOverlappedGrid m_OverLappedGrid;
    /// <summary>
    /// Block Sprite 
    /// </summary>
    [SerializeField]
    private UISprite m_SpriteLoading;
    /// <summary>
    /// Collider that blocks input on the list while a page is loading.
    /// </summary>
    [SerializeField]
    private BoxCollider m_ColliderBlock;

    /// <summary>
    /// Whether the grid has had its first InitGrid; later ReinitList calls use ReInitGrid instead.
    /// </summary>
    private bool m_bHasInit = false;
    private bool m_bIsLoading = false;

    /// <summary>
    /// Read and written from outside; ReinitList also sets it on its first call.
    /// </summary>
    public bool HasInit
    {
        get { return m_bHasInit; }
        set { m_bHasInit = value; }
    }
    /// <summary>
    /// Write-only switch that shows the loading sprite and the input-blocking collider together.
    /// </summary>
    public bool Loading
    {
        set
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_ColliderBlock.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// 重新初始化List
    /// </summary>
    public void ReinitList(int page)
    {
        // The page argument is used only on the first call; later calls rebuild the grid without
        // it.
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_OverLappedGrid.InitGrid(page);
        }
        else
        {
            m_OverLappedGrid.ReInitGrid();
        }
    }
    /// <summary>
    /// 展示List
    /// </summary>
    public void ShowList()
    {
        m_OverLappedGrid.ShowGrid();
    }
    /// <summary>
    /// 刷新当前List
    /// </summary>
    public void RefreshCurrent()
    {
        // Makes the grid refresh its current cell, which reaches Vehicle_ChooseUnit.OnCellRefresh
        // and requests that page again.
        m_OverLappedGrid.RefreshCell();
    }
}

/// <summary>
/// 载具列表切换单元
/// </summary>
public class Vehicle_ChooseUnit : UIOverlappedCell
{
    /// <summary>
    /// SimpleGrid
    /// </summary>
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// 载具Item
    /// </summary>
    [SerializeField]
    private GameObject m_GoVehiclePrefab;
    /// <summary>
    /// Rows per page. Awake raises it to at least 1, which keeps the page-count division in
    /// InitVehicles from dividing by zero.
    /// </summary>
    [SerializeField]
    private int m_nVehicleCount = 9;
    /// <summary>
    /// Offset passed to the item cache for laying out the rows.
    /// </summary>
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;
    /// <summary>
    /// Number of rows filled on the current page, at most m_nVehicleCount.
    /// </summary>
    private int m_nShowCount = 0;
    /// <summary>
    /// Window found in the parents; it serves page data and takes back the check callbacks.
    /// </summary>
    private Vehicle_ChooseWnd m_VehicleControl;
    private Vehicle_ChooseList m_VehicleList;
    private DragpanelItemCache<Vehicle_ChooseItem> m_ItemCache;

    /// <summary>
    /// The page this cell shows, which is the inherited cell index.
    /// </summary>
    public int VehicleChoosePage
    {
        get { return mCellIndex; }
    }
    public int VehicleCount
    {
        get { return m_nVehicleCount; }
    }

    /// <summary>
    /// Starts at page 0 whatever index is passed; the real page is set by OnCellShow or
    /// InitVehicles.
    /// </summary>
    public override void OnCellCreate(UIOverlappedGrid parent, int nCellIndex)
    {
        mParentGrid = parent;
        mCellIndex = 0;
        m_VehicleControl = NGUITools.FindInParents<Vehicle_ChooseWnd>(gameObject);
        m_VehicleList = NGUITools.FindInParents<Vehicle_ChooseList>(gameObject);
    }
    /// <summary>
    /// Selection and refresh act only when the grid's index matches the page this cell holds.
    /// Otherwise they log an error and request nothing.
    /// </summary>
    public override void OnCellSelect(int nCellIndex)
    {
        if (mCellIndex == nCellIndex)
        {
            if (null != m_VehicleList)
            {
                m_VehicleList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell select error!");
        }
    }
    /// <summary>
    /// The row count is reset before the new data arrives, then loading is shown until InitVehicles
    /// hides it.
    /// </summary>
    public override void OnCellRefresh(int nCellIndex)
    {
        m_nShowCount = 0;
        if (mCellIndex == nCellIndex)
        {
            if (null != m_VehicleList)
            {
                m_VehicleList.Loading = true;
            }
            RequestInit();
        }
        else
        {
            Debug.LogError("Overlapped cell refresh error!");
        }
    }
    /// <summary>
    /// Showing a cell adopts the grid's index as its page and clears the loading block without
    /// requesting data.
    /// </summary>
    public override void OnCellShow(int nCellIndex)
    {
        mCellIndex = nCellIndex;
        if (null != m_VehicleList)
        {
            m_VehicleList.Loading = false;
        }
    }
    /// <summary>
    /// Unregisters from the window first, so a page that is still loading is not delivered to a
    /// hidden cell, then returns every row to the cache.
    /// </summary>
    public override void OnCellHide()
    {
        mCellIndex = 0;
        m_nShowCount = 0;
        if (null != m_VehicleControl)
        {
            m_VehicleControl.DestorySearch(this);
        }
        HideAllVehicle();
    }

    /// <summary>
    /// Called back by the window with one page of items. It hides loading, refills rows from the
    /// cache and tells the grid the page count.
    /// </summary>
    public void InitVehicles(int curPage, int totalCount, List<CItemBase> vehicleList)
    {
        if (null != m_VehicleList)
        {
            m_VehicleList.Loading = false;
        }

        if (null == m_ItemCache)
        {
            // The cache is created on first use and reused for every later page.
            m_ItemCache = new DragpanelItemCache<Vehicle_ChooseItem>(m_GoVehiclePrefab, m_SimpleGrid, m_VectShifting);
        }
        HideAllVehicle();
        // Shows the smaller of the page size and the list length. For example, a page size of 9
        // with 4 items shows 4 rows.
        m_nShowCount = m_nVehicleCount > vehicleList.Count ? vehicleList.Count : m_nVehicleCount;
        for (int i = 0; i < m_nShowCount; ++i)
        {
            Vehicle_ChooseItem temp = m_ItemCache.OccupyItem();
            if (null != temp)
            {
                temp.UpdateVehicle(vehicleList[i], transform, m_VehicleControl);
            }
        }
        mCellIndex = curPage;
        // The page count is rounded up: 20 items at 9 per page gives 20 % 9 = 2, so 2 + 1 = 3
        // pages; 18 items gives exactly 2 pages; 0 items gives 0.
        int totalPage = (totalCount % m_nVehicleCount == 0)
                      ? (totalCount / m_nVehicleCount)
                      : (totalCount / m_nVehicleCount) + 1;
        if (null != mParentGrid)
        {
            mParentGrid.SyncCell(curPage, totalPage);
        }
    }

    void Awake()
    {
        if (m_nVehicleCount < 1)
        {
            m_nVehicleCount = 1;
        }
    }
    /// <summary>
    /// Unregisters on destruction so the window does not keep a destroyed cell as its search
    /// target.
    /// </summary>
    void OnDestroy()
    {
        if (null != m_VehicleControl)
        {
            m_VehicleControl.DestorySearch(this);
        }
    }
    #region 请求
    /// <summary>
    /// Asks the window for the data of this cell's page; the answer comes back through
    /// InitVehicles.
    /// </summary>
    private void RequestInit()
    {
        if (null != m_VehicleControl)
        {
            m_VehicleControl.RequestSearch(this);
        }
    }
    #endregion

    #region 显示控制
    /// <summary>
    /// Returns every occupied row to the cache; before the first page arrives there is no cache and
    /// this does nothing.
    /// </summary>
    private void HideAllVehicle()
    {
        if (null != m_ItemCache)
        {
            m_ItemCache.ResetCache();
        }
    }
    #endregion
}

/// <summary>
/// Chooser window. It holds the current selection as a vehicle ID and item type, both 0 when
/// nothing is chosen.
/// </summary>
public class Vehicle_ChooseWnd : UIWnd
{
    [SerializeField]
    private Vehicle_ChooseList m_ChooseList;
    //"召唤"Btn
    [SerializeField]
    private UIImageButton m_BtnCallVehicleBtn;
    //"购买"Btn
    [SerializeField]
    private UIImageButton m_BtnBuyVehicleBtn;
    // 摄像机
    [SerializeField]
    private Camera m_Camera;
    // 摄像机范围
    [SerializeField]
    private Transform m_TransTopLeft;
    /// <summary>
    /// Bottom-right corner that, with m_TransTopLeft, sets the area the preview camera draws into.
    /// </summary>
    [SerializeField]
    private Transform m_TransButtomRight;
    /// <summary>
    /// Receives the preview player once it is ready and is cleared on hide.
    /// </summary>
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;
    // 展示区遮挡
    [SerializeField]
    private GameObject m_GoShowBlock;

    /// <summary>
    /// Set after the list is first set up. InitList waits on it, so pages asked for earlier are
    /// held until then.
    /// </summary>
    private bool m_bListInit = false;
    /// <summary>
    /// The only cell that receives page data; DestorySearch clears it.
    /// </summary>
    private Vehicle_ChooseUnit m_ChooseUnit;
    /// <summary>
    /// Preview copy of the main player made by ShowPlayer, not the live player.
    /// </summary>
    private PlayerBase m_MainPlayer = null;
    /// <summary>
    /// Counter that lets only the newest InitList fill the cell.
    /// </summary>
    private int m_nInitListSerial = 0;

    /// <summary>
    /// Scene taken from the window data and sent with the use-vehicle request.
    /// </summary>
    private SceneMove m_SceneID = SceneMove.None;
    public uint m_nCurVehicleID = 0;
    public uint m_nCurVehicleItemID = 0;

    // 载具选择页数
    int m_nPageCount = 2;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_vehicle;
        }
    }

    #region 打开、隐藏
    /// <summary>
    /// Rebuilds the vehicle item data before the list is set up, so the first page request reads
    /// fresh data.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (null != wndData && null != wndData.ExData)
        {
            m_SceneID = (SceneMove)wndData.ExData;
        }
        VehicleData.PrepareAllVehicleItemList();
        // Each opening starts with no vehicle chosen, so CheckBtn shows a disabled call button.
        m_nCurVehicleID = 0;
        m_nCurVehicleItemID = 0;
        CheckBtn();

        m_nPageCount = 2;

        m_ChooseList.ReinitList(m_nPageCount);
        m_bListInit = true;
        StartCoroutine("ShowPlayer");
        base.OnShowWnd(wndData);
    }
    /// <summary>
    /// The cell is hidden first so it gives up its search, then the preview load stops and the copy
    /// is removed.
    /// </summary>
    public override void OnHideWnd()
    {
        if (null != m_ChooseUnit)
        {
            m_ChooseUnit.OnCellHide();
        }

        StopCoroutine("ShowPlayer");
        if (null != m_MainPlayer)
        {
            m_MainPlayer.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            // The field is cleared before the copy is destroyed, so a later hide skips this block.
            PlayerBase temp = m_MainPlayer;
            m_MainPlayer = null;
            temp.DestroyPlayerImmediate();
        }
        base.OnHideWnd();
    }
    #endregion

    #region 站位的搜索
    /// <summary>
    /// Clears the target only when the caller is the current one, so an old cell cannot unregister
    /// a newer one.
    /// </summary>
    public void DestorySearch(Vehicle_ChooseUnit chooseUnit)
    {
        if (m_ChooseUnit == chooseUnit)
        {
            m_ChooseUnit = null;
        }
    }
    /// <summary>
    /// The latest caller replaces any earlier target; its page and size decide what is read.
    /// </summary>
    public void RequestSearch(Vehicle_ChooseUnit chooseUnit)
    {
        m_ChooseUnit = chooseUnit;
        RequestVehicleInfo(chooseUnit.VehicleChoosePage, chooseUnit.VehicleCount);
    }
    #endregion

    #region 请求切换载具
    /// <summary>
    /// Turns an item type into its vehicle and acts only on a change of vehicle ID, so checking the
    /// same vehicle again does not reload the preview.
    /// </summary>
    public void RequestChooseVehicle(uint vehicleItemID)
    {
        VehicleInfo vehicleInfo = VehicleMgr.GetVehicleInfoByItemType(vehicleItemID);
        if (null != vehicleInfo)
        {
            uint vehicleID = vehicleInfo.m_nVehicleID;
            if (m_nCurVehicleID != vehicleID)
            {
                m_nCurVehicleID = vehicleID;
                m_nCurVehicleItemID = vehicleItemID;
                CheckBtn();
                // Stopping by name before starting means only one try-on load runs; an unfinished
                // one for the previous vehicle is dropped.
                StopCoroutine("TryOnVehicle");
                StartCoroutine("TryOnVehicle");
            }
        }
    }
    #endregion

    #region 协议请求
    /// <summary>
    /// Handlers are registered once, when the component starts, and not on each opening.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestUseVehicleRes, OnGetUseVehicleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
    }

    void OnGetUseVehicleRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUseVehicleRes response = msg as GameMsg_S2C_RequestUseVehicleRes;
        if (null != response)
        {
            // An error type of 0 closes the window. Any other value picks a tip by appending the
            // code, for example error 3 reads the tip "Vehicle_UseVehicleRes_3".
            if (response.m_nErrorType == 0)
            {
                OnClickCloseBtn();
            }
            else
            {
                string str = SystemTips.GetTipsContent("Vehicle_UseVehicleRes_" + response.m_nErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(str);
            }
        }
    }
    /// <summary>
    /// Only refreshed vehicle items rebuild the data, redraw the current page and recheck the
    /// buttons, since ownership may have changed.
    /// </summary>
    void OnRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_RefreshItem response = msg as GameMsg_S2C_RefreshItem;
        if (null != response)
        {
            CItemInfo itemInfo = ItemDataMgr.GetByID(response.nItemType);
            if (null != itemInfo && itemInfo.IsVehicle())
            {
                VehicleData.PrepareAllVehicleItemList();
                m_ChooseList.RefreshCurrent();
                CheckBtn();
            }
        }
    }
    /// <summary>
    /// The first vehicle entry in the batch triggers a single rebuild and returns, as one rebuild
    /// covers every entry.
    /// </summary>
    void OnBatchRefreshItem(GameMsgBase msg)
    {
        GameMsg_S2C_BatchRefreshItem response = msg as GameMsg_S2C_BatchRefreshItem;
        if (null != response)
        {
            for (int i = 0; i < response.m_nCount; ++i)
            {
                RefreshItemInfo refreshInfo = response.m_ListRefreshItemInfo[i];
                if (null != refreshInfo && null != refreshInfo.m_ItemBase)
                {
                    if (refreshInfo.m_ItemBase.IsVehicle())
                    {
                        VehicleData.PrepareAllVehicleItemList();
                        m_ChooseList.RefreshCurrent();
                        CheckBtn();
                        return;
                    }
                }
            }
        }
    }
    #endregion

    #region Btn
    /// <summary>
    /// Sets the buttons from the selection. An owned vehicle shows an enabled call button; an
    /// unowned one shows only the buy button. With no player data or no selection, a disabled call
    /// button is shown.
    /// </summary>
    private void CheckBtn()
    {
        if (m_nCurVehicleID != 0 && m_nCurVehicleItemID != 0)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (null != player && null != player.RoleItem)
            {
                CItemBase hasItem = player.RoleItem.GetItemByType(m_nCurVehicleItemID);
                if (null != hasItem)
                {
                    m_BtnBuyVehicleBtn.gameObject.SetActive(false);
                    m_BtnCallVehicleBtn.gameObject.SetActive(true);
                    m_BtnCallVehicleBtn.isEnabled = true;
                }
                else
                {
                    m_BtnBuyVehicleBtn.gameObject.SetActive(true);
                    m_BtnCallVehicleBtn.gameObject.SetActive(false);
                }
            }
            else
            {
                m_BtnBuyVehicleBtn.gameObject.SetActive(false);
                m_BtnCallVehicleBtn.gameObject.SetActive(true);
                m_BtnCallVehicleBtn.isEnabled = false;
            }
        }
        else
        {
            m_BtnBuyVehicleBtn.gameObject.SetActive(false);
            m_BtnCallVehicleBtn.gameObject.SetActive(true);
            m_BtnCallVehicleBtn.isEnabled = false;
        }
    }
    #endregion

    #region 请求数据
    /// <summary>
    /// Reads the total and the page slice right away and passes them to the coroutine, so the data
    /// is as it was at request time.
    /// </summary>
    private void RequestVehicleInfo(int page, int count)
    {
        if (null != m_ChooseUnit)
        {
            // 载具总数
            int totle = VehicleData.AllVehicleItemCount;
            // 载具信息
            List<CItemBase> vehicleItemList = VehicleData.GetVehicleItemListByPage(page, count);

            // Only the newest InitList fills the cell; an earlier one still waiting ends itself,
            // while ShowPlayer and TryOnVehicle keep running.
            ++m_nInitListSerial;
            StartCoroutine(InitList(page, totle, vehicleItemList));
        }
    }
    private IEnumerator InitList(int page, int totle, List<CItemBase> vehicleItemList)
    {
        // The body runs up to the first yield inside StartCoroutine, so the serial is read right
        // after its increment. Example: two requests before the list is ready get serials 1 and 2,
        // and only the one with serial 2 fills the cell.
        int serial = m_nInitListSerial;
        while (!m_bListInit)
        {
            yield return null;
        }
        if (serial != m_nInitListSerial)
        {
            yield break;
        }

        // m_ChooseUnit is not checked again here; DestorySearch can clear it while this waits.
        m_ChooseUnit.InitVehicles(page, totle, vehicleItemList);
    }
    #endregion

    #region 展示玩家
    /// <summary>
    /// Builds the preview, with the show-area block covering it until the player is ready.
    /// </summary>
    IEnumerator ShowPlayer()
    {
        m_GoShowBlock.SetActive(true);
        m_MainPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
        // Each nested loading step is driven here by hand, waiting one frame per step whatever the
        // inner iterator yields.
        IEnumerator itor = m_MainPlayer.CreatePhysics(false, PhysicsType.DEFAULT);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = m_MainPlayer.ReverBodyToNormalImageAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // 将人物移动到不能看见的地方
        m_MainPlayer.cachedTransform.position = new Vector3(-10000.0f, 0.0f, 0.0f);
        // World style on the Player_UI layer, with a role camera covering the area between the two
        // corner transforms, makes the far-off copy visible only in the window.
        m_MainPlayer.CurrentStyle = PlayerStyleType.World;
        m_MainPlayer.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.NONE);
        m_MainPlayer.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera);


        m_ScrutinizeControl.TargetPlayer = m_MainPlayer;
        m_GoShowBlock.SetActive(false);
    }
    #endregion

    #region 试骑载具
    /// <summary>
    /// Loads the chosen vehicle onto the preview copy, then adjusts the role camera view. It does
    /// nothing without a copy or a selection.
    /// </summary>
    IEnumerator TryOnVehicle()
    {
        if (null != m_MainPlayer && m_nCurVehicleID != 0)
        {
            VehicleInfo tempInfo = VehicleMgr.GetVehicleInfoByID(m_nCurVehicleID);
            if (null != tempInfo)
            {
                IEnumerator itor = m_MainPlayer.LoadVehicleAsync(tempInfo.m_nVehicleID, true);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                m_MainPlayer.ChangeRoleCameraField(true);
            }
            else
            {
                Debug.LogError("Vehicle Info not Exist ! Vehicle ID : " + m_nCurVehicleID);
            }
        }
    }
    #endregion

    #region
    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
    /// <summary>
    /// Opens the mall cart for the single selected vehicle item; with no selection nothing happens.
    /// </summary>
    private void OnClickBuylBtn()
    {
        if (m_nCurVehicleItemID != 0)
        {
            CartControl.CallMallCart(CartControl.CartType.Vehicle, new List<uint>() { m_nCurVehicleItemID });
        }
    }
    /// <summary>
    /// Runs only with a player and a selection. Each failing check overwrites the message, so the
    /// last one is shown. For example, a transform outfit while already riding shows the "other
    /// vehicle" tip.
    /// </summary>
    private void OnClickCallBtn()
    {
        bool canCall = true;
        string errorStr = string.Empty;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (null != player && m_nCurVehicleID != 0 && m_nCurVehicleItemID != 0)
        {
            if (null != player.RoleItem && player.RoleItem.HasTransformCloth())
            {
                canCall = false;
                errorStr = SystemTips.GetTipsContent("Vehicle_CanNot_Transform");
            }
            if (AmusementData.m_RoomId != 0 && AmusementData.m_MeItemIndex != 0)
            {
                canCall = false;
                errorStr = SystemTips.GetTipsContent("Vehicle_CanNot_AmuseItem");
            }
            if (VehicleData.IsOnVehicle)
            {
                canCall = false;
                errorStr = SystemTips.GetTipsContent("Vehicle_CanNot_OtherVehicle");
            }

            if (canCall)
            {
                // The scene is sent narrowed to ushort.
                NetworkMgr.SendMsg(new GameMsg_C2S_RequestUseVehicle()
                {
                    m_nVehicleItemID = m_nCurVehicleItemID,
                    m_nSceneID = (ushort)m_SceneID
                });
            }
            else
            {
                if (!string.IsNullOrEmpty(errorStr))
                {
                    TipsBoxMgr.ShowOKTipsBox(errorStr);
                }
            }
        }
    }
    #endregion
}

/// <summary>
/// 载具邀请列表Item
/// </summary>
public class Vehicle_InviteItem : DragpanelItem
{
    /// <summary>
    /// RoleName控件
    /// </summary>
    [SerializeField]
    private UILabel m_LabelName;
    /// <summary>
    /// 性别男控件
    /// </summary>
    [SerializeField]
    private UISprite m_SpriteBoy;
    /// <summary>
    /// 性别女控件
    /// </summary>
    [SerializeField]
    private UISprite m_SpriteGirl;
    /// <summary>
    /// CheckBox控件
    /// </summary>
    [SerializeField]
    private UIMultiCheckbox m_CheckBox;

    /// <summary>
    /// Window that takes the add and remove callbacks for this row.
    /// </summary>
    private Vehicle_InviteWnd m_Control;
    /// <summary>
    /// Role sent to the window when this row is checked or unchecked.
    /// </summary>
    uint m_nRoleID;

    /// <summary>
    /// 设置邀请Item
    /// </summary>
    public void SetInviteItem(FriendInfo info, Vehicle_InviteWnd control, Transform trans, int multiCount)
    {
        m_Control = control;
        m_nRoleID = info.m_nRoleID;
        m_LabelName.text = info.m_strRoleName;
        bool isBoy = (info.m_nSex == (byte)Sex_Type.Male) ? true : false;
        m_SpriteBoy.gameObject.SetActive(isBoy);
        m_SpriteGirl.gameObject.SetActive(!isBoy);

        // A checked recycled row is detached from its group and unchecked before taking the new
        // root and the number of rows that may be checked.
        if (m_CheckBox.isChecked)
        {
            m_CheckBox.radioButtonRoot = null;
            m_CheckBox.CheckedInstantly = false;
        }
            m_CheckBox.radioButtonRoot = trans;
        m_CheckBox.radioMultiCount = multiCount;
    }

    /// <summary>
    /// Adds this role to the window's invite list; OnCheckCancel removes it again.
    /// </summary>
    private void OnCheckInvite(GameObject go)
    {
        if (null != m_Control)
        {
            m_Control.RequestInvite(m_nRoleID);
        }
    }
    private void OnCheckCancel(GameObject go)
    {
        if(null != m_Control)
        {
            m_Control.RequestCancelInvite(m_nRoleID);
        }
    }
}

/// <summary>
/// 载具邀请列表
/// </summary>
public class Vehicle_InviteList : MonoBehaviour
{
    /// <summary>
    /// Vehicle_InviteWnd控件
    /// </summary>
    [SerializeField]
    private Vehicle_InviteWnd m_Control;
    /// <summary>
    /// UIDraggablePanel控件
    /// </summary>
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    /// <summary>
    /// UISimpleGrid控件
    /// </summary>
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    /// <summary>
    /// 邀请Item预制
    /// </summary>
    [SerializeField]
    private GameObject m_GoPrefab;
    /// <summary>
    /// Recycled row cache, created on the first SetInviteList.
    /// </summary>
    private DragpanelItemCache<Vehicle_InviteItem> m_ItemCache;
    [SerializeField]
    private Vector3 m_VectShifting = Vector3.zero;

    /// <summary>
    /// 设置邀请列表
    /// </summary>
    public void SetInviteList(List<FriendInfo> inviteList, int multiCount)
    {
        if (null == m_ItemCache)
        {
            m_ItemCache = new DragpanelItemCache<Vehicle_InviteItem>(m_GoPrefab, m_SimpleGrid, m_VectShifting);
        }
        m_ItemCache.ResetCache();
        for (int i = 0; i < inviteList.Count; ++i)
        {
            FriendInfo listInfo = inviteList[i];
            if (null != listInfo)
            {
                Vehicle_InviteItem listItem = m_ItemCache.OccupyItem();
                if (null != listItem)
                {
                    listItem.SetInviteItem(listInfo, m_Control, transform, multiCount);
                }
            }
        }
        // Moves the scroll panel back to its start after the rows are rebuilt.
        m_DragPanel.ResetPosition();
    }
    /// <summary>
    /// 清理邀请列表
    /// </summary>
    public void ClearInviteList()
    {
        if (null != m_ItemCache)
        {
            m_ItemCache.ResetCache();
        }
    }
}

/// <summary>
/// 载具邀请界面
/// </summary>
public class Vehicle_InviteWnd : UIWnd
{
    /// <summary>
    /// 载具邀请列表
    /// </summary>
    [SerializeField]
    private Vehicle_InviteList m_InviteList;

    /// <summary>
    /// Scene from the window data; it chooses whose players are listed and is sent with the invite.
    /// </summary>
    private SceneMove m_SceneID = SceneMove.None;
    /// <summary>
    /// Role IDs checked so far, kept without duplicates and emptied on each opening.
    /// </summary>
    private List<uint> m_ListRoleID = new List<uint>(); // 选中的ID列表

    #region 打开、隐藏
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_vehicleinvite;
        }
    }
    /// <summary>
    /// The selection is cleared before the list is rebuilt, so rows built now start with an empty
    /// selection.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (null != wndData && null != wndData.ExData)
        {
            m_SceneID = (SceneMove)wndData.ExData;
        }
        m_ListRoleID.Clear();
        InitInviteList();
        base.OnShowWnd(wndData);
    }
    public override void OnHideWnd()
    {
        m_InviteList.ClearInviteList();
        base.OnHideWnd();
    }
    #endregion

    #region 请求判断
    /// <summary>
    /// Ignores a role already selected, so one role is never sent twice.
    /// </summary>
    public void RequestInvite(uint roleID)
    {
        if (!m_ListRoleID.Contains(roleID))
        {
            m_ListRoleID.Add(roleID);
        }
    }
    public void RequestCancelInvite(uint roleID)
    {
        if (m_ListRoleID.Contains(roleID))
        {
            m_ListRoleID.Remove(roleID);
        }
    }
    #endregion

    #region 协议请求
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_InviteCarpoolVehicleRes, OnGetInviteVehicleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, OnSyncVehicleState);
    }
    /// <summary>
    /// Any invite reply closes the window; its content is not read.
    /// </summary>
    void OnGetInviteVehicleRes(GameMsgBase msg)
    {
        OnClickCloseBtn();
    }
    /// <summary>
    /// 玩家起乘或下乘协议返回
    /// </summary>
    void OnSyncVehicleState(GameMsgBase msg)
    {
        GameMsg_S2C_SyncPlayerVehicleState gamemsg = msg as GameMsg_S2C_SyncPlayerVehicleState;
        if (null != gamemsg)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (null != mainPlayer && null != mainPlayer.RoleAttr)
            {
                if (mainPlayer.RoleAttr.RoleID == gamemsg.m_nRoleID)
                {
                    if (gamemsg.m_nVehicleID == 0)
                    {
                        // 下载具
                        OnClickCloseBtn();
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// The multi-check count equals the number of rows, so every listed player can be checked at
    /// once.
    /// </summary>
    void InitInviteList()
    {
        List<FriendInfo> inviteList = GetInviteList();
        m_InviteList.SetInviteList(inviteList, inviteList.Count);
    }
    /// <summary>
    /// Lists the other players of the amusement room or the wedding room as friend records; any
    /// other scene gives an empty list.
    /// </summary>
    List<FriendInfo> GetInviteList()
    {
        List<FriendInfo> inviteList = new List<FriendInfo>();
        List<PlayerBase> players = null;
        if (m_SceneID == SceneMove.Amusement)
        {
            List<uint> idTemp = AmusementData.ListIDs;
            players = new List<PlayerBase>();
            for (int i = 0; i < idTemp.Count; ++i)
            {
                // Each ID is looked up, and IDs that give null are skipped later in the loop.
                players.Add(AmusementData.GetAmusementPlayerById(idTemp[i]));
            }
        }
        else if (m_SceneID == SceneMove.Wedding)
        {
            players = MyWeddingRoomData.m_WeddingPlayer;
        }
        if (null == players)
        {
            return inviteList;
        }
        for (int i = 0; i < players.Count; ++i)
        {
            PlayerBase temp = players[i];
            if (null != temp && null != temp.RoleAttr)
            {
                // The main player is left out, so nobody invites themselves.
                if (!CommonLogicData.IsMainPlayer(temp.RoleAttr.RoleID))
                {
                    FriendInfo info = new FriendInfo();
                    info.m_nRoleID = temp.RoleAttr.RoleID;
                    info.m_strRoleName = temp.RoleAttr.RoleName;
                    info.m_nLev = temp.RoleAttr.Level;
                    // Boys are stored as 1 and all others as 2, the value SetInviteItem compares
                    // with Sex_Type.Male.
                    info.m_nSex = (temp.RoleAttr.IsBoy) ? (byte)1 : (byte)2;
                    inviteList.Add(info);
                }
            }
        }
        return inviteList;
    }

    #region
    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }
    private void OnClickInviteBtn()
    {
        if (m_ListRoleID.Count > 0)
        {
            // The message holds this same list object, and the window closes right after sending
            // it.
            NetworkMgr.SendMsg(new GameMsg_C2S_InviteCarpoolVehicle()
            {
                m_ListRoleID = m_ListRoleID,
                m_nSceneID = (ushort)m_SceneID,
            });
            OnClickCloseBtn();
        }
        else
        {
            // With nothing selected, a tip is shown and the window stays open.
            string str = SystemTips.GetTipsContent("Vehicle_InviteNone");
            TipsBoxMgr.ShowOKTipsBox(str);
        }
    }
    #endregion
}
