/*
 * Drives a two-list reward preview and a 3D try-on view for one magic array index. Grid cells of
 * the top and bottom lists ask this control for a page. It stores the asking cell, sends a request
 * with the current index, level, page and count, and routes the matching response back to that
 * cell with the page-button state. Picking an item calls RequestPreviewEquip, whose coroutine
 * builds or reverts a preview player, dresses it with the cloth or vehicle and attaches a UI role
 * camera. ClearPreview tears the model, camera and photo dock down again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;

public class MagicArray_PreviewControl : NetMonoBehaviour
{
    [SerializeField]
    private MagicArray_PreviewList  m_PreviewList;
    [SerializeField]
    private UISprite                m_SpriteLoading;
    [SerializeField]
    private GameObject              m_GoShowArea;
    [SerializeField]
    private Transform               m_TransPhotoDock;
    [SerializeField]
    private Camera                  m_Camera;
    [SerializeField]
    private Transform               m_TransTopLeft;
    [SerializeField]
    private Transform               m_TransButtomRight;
    [SerializeField]
    private PlayerScrutinizeControl m_ScrutinizeControl;
    [SerializeField]
    private GameObject[]            m_GoNeedHide;
    [SerializeField]
    private GameObject              m_ObjBtnLeftTop;
    [SerializeField]
    private GameObject              m_ObjBtnRightTop;
    [SerializeField]
    private GameObject              m_ObjBtnLeftBottom;
    [SerializeField]
    private GameObject              m_ObjBtnRightBottom;
    [SerializeField]
    private MagicArray_PreviewListTop   m_PreviewListTop;

    /// <summary>
    /// Sent with every reward request; responses carrying any other index are ignored.
    /// </summary>
    private ushort m_nCurMagicArrayIndex;
    private byte m_nCurPreviewLev;
    private byte m_nCurPreview_Advance;
    private int m_nPageCount = 2;
    /// <summary>
    /// Bottom cell waiting for a response; set by RequestSearch and cleared by DestorySearch only
    /// while it is still the same cell.
    /// </summary>
    private MagicArray_PreviewUnit m_PreviewUnit;
    private MagicArray_PreviewUnitTop m_PreviewUnitTop;
    private PlayerBase m_PlayerModel { get; set; }
    /// <summary>
    /// When true, PreparePlayer destroys and rebuilds an existing model instead of reverting it;
    /// ProcDressPlayer and ClearPreview reset it to false.
    /// </summary>
    private bool m_bIsProcDress;
    /// <summary>
    /// Item the model was last fully dressed in; set only at the end of ProcDressPlayer, so an
    /// interrupted dressing never counts as a match for reuse.
    /// </summary>
    private CItemInfo m_LastItemInfo;

    /// <summary>
    /// Resets state for a new index without touching an existing model: the preview level becomes
    /// 1, the advance level 0, and both grids are initialised or reinitialised with two pages.
    /// </summary>
    public void InitPreview(ushort index)
    {
        m_SpriteLoading.gameObject.SetActive(false);
        m_GoShowArea.SetActive(false);

        m_nCurMagicArrayIndex = index;
        m_nCurPreview_Advance = 0;
        m_nCurPreviewLev = 1;
        m_nPageCount = 2;
        m_PreviewList.ReinitList(m_nPageCount);
        m_PreviewListTop.InitOverLappedGrid(m_nPageCount);
    }

    public void ClearPreview()
    {
        // Runs the close-show path first so the role camera and photo dock are released, then
        // stops every coroutine, including any dressing in progress.
        OnClickCloseShowBtn();

        StopAllCoroutines();

        m_bIsProcDress = false;
        m_LastItemInfo = null;
        m_SpriteLoading.gameObject.SetActive(false);
        m_GoShowArea.SetActive(false);

        if (m_PreviewUnit != null)
        {
            m_PreviewUnit.OnCellHide();
        }

        // The vehicle id, camera and scrutinize target are released before the player is
        // destroyed; the field is nulled first so it never refers to a destroyed player.
        if (m_PlayerModel != null)
        {
            m_PlayerModel.RoleAttr.VehicleID = 0;
            m_PlayerModel.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
            PlayerBase tempPlayer = m_PlayerModel;
            m_PlayerModel = null;
            tempPlayer.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// Clears the current top cell only when it is the cell passed in.
    /// </summary>
    public void DestorySearch(MagicArray_PreviewUnitTop previewUnitTop)
    {
        if (m_PreviewUnitTop == previewUnitTop)
        {
            m_PreviewUnitTop = null;
        }
    }

    /// <summary>
    /// Same identity check as the overload above, for bottom cells: a cell that hides after another
    /// cell has taken over does not clear the newer one.
    /// </summary>
    public void DestorySearch(MagicArray_PreviewUnit previewUnit)
    {
        if (m_PreviewUnit == previewUnit)
        {
            m_PreviewUnit = null;
        }
    }

    /// <summary>
    /// Only one top cell is tracked; a later request replaces the earlier cell, and the response
    /// fills whichever cell is stored when it arrives.
    /// </summary>
    public void RequestSearchTop(MagicArray_PreviewUnitTop previewUnitTop)
    {
        m_PreviewUnitTop = previewUnitTop;
        RequestPreciewList(m_PreviewUnitTop.PreviewPage, m_PreviewUnitTop.PreviewCount, (byte)MagicArrayRewardLevel.Advance);
    }

    public void RequestSearch(MagicArray_PreviewUnit previewUnit)
    {
        m_PreviewUnit = previewUnit;
        RequestPreciewList(previewUnit.PreviewPage, previewUnit.PreviewCount, (byte)MagicArrayRewardLevel.Preview);
    }

    /// <summary>
    /// If m_bIsNew is off while the package type is New, only a yes/no box is shown, and its yes
    /// answer starts the package download. Otherwise the show area opens with a photo dock. The
    /// same non-vehicle item on a live model only restores the camera and target. Any other case
    /// restarts dressing.
    /// </summary>
    public void RequestPreviewEquip(CItemInfo itemInfo)
    {
        if (itemInfo == null)
        {
            return;
        }

        if (!(itemInfo.m_bIsNew) && CommonValue.s_PackageType == Package_Type.New)
        {
            string tempStr = SystemTips.GetTipsContent("UpdateResource_DownTips", new string[]{ string.Empty, CommonValue.PackageSize });
            TipsBoxMgr.ShowYesNoTipsBox(tempStr, OnDownPackageCallBk, null);
            return;
        }

        m_GoShowArea.SetActive(true);

        PhotoCaptureControl.AttachPhotoCapture(m_TransPhotoDock, false, OnStartPhotoCallback, OnEndPhotoCallback, ShareUIFlag.None);

        if (m_LastItemInfo == itemInfo && !(itemInfo.IsVehicle()) && m_PlayerModel != null)
        {
            m_PlayerModel.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera);
            m_ScrutinizeControl.TargetPlayer = m_PlayerModel;
            m_PlayerModel.CurrentStyle = PlayerStyleType.Handbook;
        }
        else
        {
            // Cleared before restarting so that, if this dressing is stopped midway, a later
            // request for the same item does not take the half-dressed model as ready.
            m_LastItemInfo = null;
            StopAllCoroutines();
            // Started by name because OnClickCloseShowBtn stops it with
            // StopCoroutine("ProcDressPlayer"), which matches only string-started coroutines.
            StartCoroutine("ProcDressPlayer", itemInfo);
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestPreviewRewardRes, OnGetPreviewReward);
    }

    /// <summary>
    /// Drops responses of another type or index. A response whose level equals either tracked level
    /// is passed on, and InitList picks the top or bottom list from that level.
    /// </summary>
    void OnGetPreviewReward(GameMsgBase msg)
    {
        GameMsg_S2C_RequestPreviewRewardRes temp = msg as GameMsg_S2C_RequestPreviewRewardRes;

        if (temp != null && temp.m_nIndex == m_nCurMagicArrayIndex)
        {
            if (temp.m_nLevel == m_nCurPreviewLev)
            {
                InitList(temp.m_nPage, temp.m_nTotalCount, temp.m_ListReward, temp.m_strIconNameList, (MagicArrayRewardLevel)temp.m_nLevel);
            }
            else if (temp.m_nLevel == m_nCurPreview_Advance)
            {
                InitList(temp.m_nPage, temp.m_nTotalCount, temp.m_ListReward, temp.m_strIconNameList, (MagicArrayRewardLevel)temp.m_nLevel);
            }
        }
    }

    void OnDownPackageCallBk()
    {
        PAutoUpdateLogic.DownloadPackage();
    }

    /// <summary>
    /// While a photo is taken, hides the listed objects and sets the capture scale to 0.001;
    /// OnEndPhotoCallback restores both.
    /// </summary>
    void OnStartPhotoCallback()
    {
        for (int i = 0; i < m_GoNeedHide.Length; i++)
        {
            m_GoNeedHide[i].SetActive(false);
        }

        PhotoCaptureControl.ChangeScale(0.001f);
    }

    void OnEndPhotoCallback()
    {
        for (int i = 0; i < m_GoNeedHide.Length; i++)
        {
            m_GoNeedHide[i].SetActive(true);
        }

        PhotoCaptureControl.ChangeScale(1);
    }

    void RequestPreciewList(int page, int count, byte previewLv)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestPreviewReward(){m_nIndex = m_nCurMagicArrayIndex, m_nLevel = previewLv, m_nPage = page, m_nCount = count});
    }

    //Preview_Level lv: advanced is 0, unadvanced is 1
    void InitList(int page, int totle, List<RewardItemElem> previewList, List<string> itemNameList, MagicArrayRewardLevel lv)
    {
        // Pages round up: 5 items at 2 per page give CeilToInt(2.5) = 3. Page 0 then shows only
        // the right button, page 1 both, and page 2 only the left.
        if (lv == MagicArrayRewardLevel.Advance)
        {
            int totalPage = Mathf.CeilToInt(totle / (float)m_PreviewUnitTop.PreviewCount);
            SetButtonState(page, totalPage, m_ObjBtnLeftTop, m_ObjBtnRightTop);
            m_PreviewUnitTop.InitPreview(page, totle, previewList, itemNameList);
        }
        else
        {
            int totalPage = Mathf.CeilToInt(totle / (float)m_PreviewUnit.PreviewCount);
            SetButtonState(page, totalPage, m_ObjBtnLeftBottom, m_ObjBtnRightBottom);
            m_PreviewUnit.InitPreviews(page, totle, previewList);
        }
    }

    /// <summary>
    /// One page hides both buttons. Otherwise page 0 hides the left button, page totalPage - 1
    /// hides the right one, and middle pages show both.
    /// </summary>
    void SetButtonState(int currentPage, int totalPage, GameObject btnLeft, GameObject btnRight)
    {
        if (totalPage == 1)
        {
            btnLeft.SetActive(false);
            btnRight.SetActive(false);
        }
        else
        {
            if (currentPage == 0)
            {
                btnLeft.SetActive(false);
                btnRight.SetActive(true);
            }
            else if (currentPage == (totalPage - 1))
            {
                btnLeft.SetActive(true);
                btnRight.SetActive(false);
            }
            else
            {
                btnLeft.SetActive(true);
                btnRight.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keeps the model when its body exists and no rebuild is flagged, reverting it to a plain
    /// look; otherwise destroys it and builds a new one. Each inner iterator is stepped once per
    /// frame by MoveNext, and whatever it yields is dropped instead of being handed to Unity.
    /// </summary>
    IEnumerator PreparePlayer()
    {
        IEnumerator itor = null;
        if (m_PlayerModel != null)
        {
            if (!(m_PlayerModel.BodyCreated) || m_bIsProcDress)
            {
                PlayerBase tempPlayer = m_PlayerModel;
                m_PlayerModel = null;
                tempPlayer.DestroyPlayerImmediate();
            }
        }

        if (m_PlayerModel == null)
        {
            // The new model copies gender and skin color from the main player, or is a boy with
            // skin color 0 when there is no main player or attributes.
            BriefAttr tempAttr = new BriefAttr();
            tempAttr.m_strRoleName = "PreviewModel";
            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (gtMainPlayer != null && gtMainPlayer.RoleAttr != null)
            {
                tempAttr.m_bIsBoy = gtMainPlayer.RoleAttr.IsBoy;
                tempAttr.m_nSkinColor = gtMainPlayer.RoleAttr.SkinColor;
            }
            else
            {
                tempAttr.m_bIsBoy = true;
                tempAttr.m_nSkinColor = 0;
            }
            m_PlayerModel = PlayerManager.CreateLogic(tempAttr, true, null, null);
            itor = m_PlayerModel.CreatePhysics(false, PhysicsType.Sphear);
            while (itor.MoveNext())
            { yield return null; }

            // Moved to x = -10000, keeping y and z, so it sits apart from the scene and is seen
            // through the UI role camera.
            Vector3 tempPos = m_PlayerModel.cachedTransform.position;
            tempPos.x = -10000;
            m_PlayerModel.cachedTransform.position = tempPos;
            itor = AnimationLoader.LoadHandbookPoseAnimation(tempAttr.m_bIsBoy);
            while (itor.MoveNext())
            { yield return null; }            
            // Physics and animation loading can finish before the body exists, so the coroutine
            // waits a frame at a time until BodyCreated.
            while (!(m_PlayerModel.BodyCreated))
            {
                yield return null;
            }
        }
        else
        {
            itor = RevertPlayer();
            while (itor.MoveNext())
            { yield return null; }
        }
    }

    /// <summary>
    /// Strips what an earlier dressing added, in order: body image, effects, cloth effects, then
    /// vehicle.
    /// </summary>
    IEnumerator RevertPlayer()
    {
        if (m_PlayerModel != null)
        {
            IEnumerator itor = m_PlayerModel.ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            { yield return null; }

            itor = m_PlayerModel.RevertEffectAsync(false);
            while (itor.MoveNext())
            { yield return null; }

            itor = m_PlayerModel.RevertClothEffectAsync();
            while (itor.MoveNext())
            { yield return null; }

            itor = m_PlayerModel.RevertVehicleAsync(false);
            while (itor.MoveNext())
            { yield return null; }
        }
    }

    /// <summary>
    /// Cloth items load a body part from the atlas name plus the cloth extension. Vehicle items
    /// load the vehicle found for the item type, and nothing loads if there is no vehicle info.
    /// VehicleID is zeroed first so an earlier vehicle does not carry over.
    /// </summary>
    IEnumerator ProcDressPlayer(CItemInfo itemInfo)
    {
        if (itemInfo != null)
        {
            IEnumerator itor = PreparePlayer();
            while (itor.MoveNext())
            { yield return null; }

            if (itemInfo.IsCloth())
            {
                itor = m_PlayerModel.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION);
                while (itor.MoveNext())
                { yield return null; }
            }
            m_PlayerModel.RoleAttr.VehicleID = 0;

            if (itemInfo.IsVehicle())
            {
                VehicleInfo vehicleInfo = null;
                vehicleInfo = PrideLor.Client.Data.StaticData.VehicleMgr.GetVehicleInfoByItemType(itemInfo.m_nType);
                if (vehicleInfo != null)
                {
                    itor = m_PlayerModel.LoadVehicleAsync(vehicleInfo.m_nVehicleID, false);
                    while (itor.MoveNext())
                    { yield return null; }
                }
            }
            else
            {
                m_PlayerModel.RoleAttr.VehicleID = 0;
            }

            if (m_PlayerModel != null)
            {
                m_PlayerModel.CreateUIRoleCamera(m_TransTopLeft.position, m_TransButtomRight.position, m_Camera);
                m_ScrutinizeControl.TargetPlayer = m_PlayerModel;
                m_PlayerModel.CurrentStyle = PlayerStyleType.Handbook;
            }

            m_LastItemInfo = itemInfo;
        }

        // Reached even for a null item, so a coroutine that runs to its end always hides the
        // loading sprite and clears the flag.
        m_SpriteLoading.gameObject.SetActive(false);
        m_bIsProcDress = false;
    }

    void OnClickCloseBtn()
    {
        ClearPreview();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stops only the dressing coroutine, so a built model stays alive for reuse by
    /// RequestPreviewEquip, while the camera, target and photo dock are released.
    /// </summary>
    void OnClickCloseShowBtn()
    {
        StopCoroutine("ProcDressPlayer");
        if (m_PlayerModel != null)
        {
            m_PlayerModel.DestroyUIRoleCamera();
            m_ScrutinizeControl.TargetPlayer = null;
        }

        PhotoCaptureControl.DettachPhotoCapture();
        m_SpriteLoading.gameObject.SetActive(false);
        m_GoShowArea.SetActive(false);
    }

    void OnClickBtnLeftTop()
    {
        m_PreviewListTop.ShowPrevious();
    }

    void OnClickBtnRightTop()
    {
        m_PreviewListTop.ShowNext();
    }

    void OnClickBtnLeftBottom()
    {
        m_PreviewList.ShowPrevious();
    }

    void OnClickBtnRightBottom()
    {
        m_PreviewList.ShowNext();
        
    }
}
