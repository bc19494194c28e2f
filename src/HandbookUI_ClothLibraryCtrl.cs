/*
 * Builds the clothing handbook grid from one of three sources: the combined effect, cloth-type and
 * sort filters; a name or attribute search; or the player's collected items returned by the
 * server. Every source ends in the grid and in a linked-list copy of the same entries, and the
 * detail view gets a node from that list when an item is clicked. The filter checkmarks are shown
 * only while the grid reflects the filters. Each filter button chosen is copied into a summary
 * button showing the current choice.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using UnityEngine;

public class HandbookUI_ClothLibraryCtrl : NetMonoBehaviour, IUISearchHandler, IHandbookUI_LibraryHandler
{
  [SerializeField]
  private HandbookUI_ClothLibraryGrid mGrid;
  [SerializeField]
  private HandbookUI_DetailCtrl mDetailCtrl;
  [SerializeField]
  private HandbookUI_FilterUI mFilterCtrl;
  [SerializeField]
  private HandbookUI_FilterBtnBase mDefaultEffect;
  [SerializeField]
  private HandbookUI_FilterBtnBase mDefaultClothType;
  [SerializeField]
  private HandbookUI_FilterBtnBase mDefaultSort;
  [SerializeField]
  private HandbookUI_ClothLibraryCtrl.FilterBtn mFilterBtnEffect;
  [SerializeField]
  private HandbookUI_ClothLibraryCtrl.FilterBtn mFilterBtnClothType;
  [SerializeField]
  private HandbookUI_ClothLibraryCtrl.FilterBtn mFilterBtnSort;
  [SerializeField]
  private HandbookUI_EffectFilter mEffectFilter;
  [SerializeField]
  private HandbookUI_ClothTypeFilter mClothTypeFilter;
  [SerializeField]
  private HandbookUI_SortFilter mSortFilter;
  [SerializeField]
  private PlayMakerFSM m_ItemCountFSM;
  [SerializeField]
  private GameObject[] m_FilterChk;
  [SerializeField]
  private GameObject mLabelNoneCollect;
  /// <summary>
  /// Current filter and sort state combined in OnRefreshHandbook. Init resets these to All, All and
  /// NewFront each time the library is shown.
  /// </summary>
  private HandbookSortType mSortType;
  private EffectLevel mEffectLevel = EffectLevel.All;
  private HandbookClothTypeFilter mClothType = HandbookClothTypeFilter.All;
  /// <summary>
  /// Mirrors the list last given to the grid, in the same order, so a clicked entry can be handed
  /// to the detail view as a node with its neighbours.
  /// </summary>
  private LinkedList<CHandbookInfo> m_LinkedListHandbookInfo = new LinkedList<CHandbookInfo>();

  public void OnClickItem(CHandbookInfo handbookInfo)
  {
    if (handbookInfo == null)
      return;
    // Find returns the first node equal to handbookInfo; items not in the current result list are
    // ignored.
    LinkedListNode<CHandbookInfo> node = this.m_LinkedListHandbookInfo.Find(handbookInfo);
    if (node == null)
      return;
    this.mDetailCtrl.OnShow(node);
  }

  public void OnDragItem()
  {
    if (!(this.m_ItemCountFSM != null))
      return;
    this.m_ItemCountFSM.SendEvent("ShowPage");
  }

  public void Show(bool bShow)
  {
    this.gameObject.SetActive(bShow);
    if (!bShow)
      return;
    this.Init();
    this.OnRefreshHandbook();
  }

  private void Init()
  {
    this.mFilterCtrl.OnInit();
    this.mFilterBtnEffect.Init(this.mDefaultEffect);
    this.mFilterBtnClothType.Init(this.mDefaultClothType);
    this.mFilterBtnSort.Init(this.mDefaultSort);
    this.mEffectLevel = EffectLevel.All;
    this.mClothType = HandbookClothTypeFilter.All;
    this.mSortType = HandbookSortType.NewFront;
    // The "nothing collected" label is only shown after a collection request returns an empty
    // list.
    this.mLabelNoneCollect.SetActive(false);
  }

  /// <summary>
  /// Sets the level, rebuilds the grid, copies the chosen button's icon and name into the summary
  /// button, and closes the filter panel. The cloth-type and sort handlers below follow the same
  /// order.
  /// </summary>
  public void OnEffectFilter(HandbookUI_EffectFilterBtn btn)
  {
    this.mEffectLevel = btn.Level;
    this.mLabelNoneCollect.SetActive(false);
    this.OnRefreshHandbook();
    this.mFilterBtnEffect.Init(btn);
    this.mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.None);
  }

  public void OnClothTypeFilter(HandbookUI_ClothTypeFilterBtn btn)
  {
    this.mClothType = btn.ClothType;
    this.mLabelNoneCollect.SetActive(false);
    this.OnRefreshHandbook();
    this.mFilterBtnClothType.Init(btn);
    this.mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.None);
  }

  public void OnSortFilter(HandbookUI_SortFilterBtn btn)
  {
    this.mSortType = btn.SortType;
    this.OnRefreshHandbook();
    this.mFilterBtnSort.Init(btn);
    this.mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.None);
  }

  public void OnSearchName(string itemName)
  {
    // Blank or whitespace-only names are ignored; a null name would throw at Trim.
    if (string.IsNullOrEmpty(itemName.Trim()))
      return;
    bool isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
    SearchHandbookSeed handbookSeed = new SearchHandbookSeed(itemName, isBoy);
    // Search results ignore the current filters, so the filter checkmarks are hidden until a
    // filter refresh shows them again.
    this.SetFilterChk(false);
    this.RefreshHandbookSeed(handbookSeed);
  }

  public void OnSearchAttribute(EItemSearchFilter filter, byte nAttr)
  {
    HandbookClothTypeFilter clothType = this.GetClothType(filter);
    bool isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
    SearchHandbookSeed handbookSeed = new SearchHandbookSeed(clothType, nAttr, isBoy);
    this.SetFilterChk(false);
    this.RefreshHandbookSeed(handbookSeed);
  }

  /// <summary>
  /// Search categories offered for attribute search; GetClothType maps each of them, plus HANDWING,
  /// to a handbook cloth type.
  /// </summary>
  public List<EItemSearchFilter> GetFilterList()
  {
    return new List<EItemSearchFilter>()
    {
      EItemSearchFilter.HAIR,
      EItemSearchFilter.JACKET,
      EItemSearchFilter.PANT,
      EItemSearchFilter.SHOES,
      EItemSearchFilter.BADGE,
      EItemSearchFilter.OTHER,
      EItemSearchFilter.WEDDINGRING,
      EItemSearchFilter.TATTOO,
      EItemSearchFilter.HANDONLY,
      EItemSearchFilter.WINGONLY
    };
  }

  private HandbookClothTypeFilter GetClothType(EItemSearchFilter filter)
  {
    HandbookClothTypeFilter handbookClothTypeFilter = HandbookClothTypeFilter.All;
    switch (filter)
    {
      case EItemSearchFilter.HAIR:
        handbookClothTypeFilter = HandbookClothTypeFilter.Hair;
        break;
      case EItemSearchFilter.JACKET:
        handbookClothTypeFilter = HandbookClothTypeFilter.Coat;
        break;
      case EItemSearchFilter.PANT:
        handbookClothTypeFilter = HandbookClothTypeFilter.Pant;
        break;
      case EItemSearchFilter.SHOES:
        handbookClothTypeFilter = HandbookClothTypeFilter.Shoes;
        break;
      case EItemSearchFilter.BADGE:
        handbookClothTypeFilter = HandbookClothTypeFilter.Badge;
        break;
      case EItemSearchFilter.WINGONLY:
        handbookClothTypeFilter = HandbookClothTypeFilter.Wing;
        break;
      case EItemSearchFilter.HANDWING:
      case EItemSearchFilter.HANDONLY:
        handbookClothTypeFilter = HandbookClothTypeFilter.Hand;
        break;
      case EItemSearchFilter.WEDDINGRING:
        handbookClothTypeFilter = HandbookClothTypeFilter.WeddingRing;
        break;
      case EItemSearchFilter.OTHER:
        handbookClothTypeFilter = HandbookClothTypeFilter.Other;
        break;
      case EItemSearchFilter.TATTOO:
        handbookClothTypeFilter = HandbookClothTypeFilter.Tattoo;
        break;
      // Unmapped filters give Begin rather than All and log a message; that value is then passed
      // to the search seed.
      default:
        handbookClothTypeFilter = HandbookClothTypeFilter.Begin;
        Debug.Log("On Choose Item Filter Error!");
        break;
    }
    return handbookClothTypeFilter;
  }

  private void Awake()
  {
    // Registers this object as the grid's handler so grid clicks and drags reach OnClickItem and
    // OnDragItem; OnDestroy clears it.
    this.mGrid.SetHandler(this);
  }

  protected override void OnDestroy()
  {
    base.OnDestroy();
    this.mGrid.SetHandler(null);
  }

  private void OnRefreshHandbook()
  {
    bool isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
    HandbookSeed handbookSeed = new HandbookSeed(this.mEffectLevel, this.mClothType, this.mSortType, isBoy);
    this.SetFilterChk(true);
    this.RefreshHandbookSeed(handbookSeed);
  }

  /// <summary>
  /// Shared path for filter and search seeds: the label is hidden, and the grid and linked list are
  /// rebuilt from the same list so they stay in step.
  /// </summary>
  private void RefreshHandbookSeed(IHandbookSeed seed)
  {
    this.mLabelNoneCollect.SetActive(false);
    List<CHandbookInfo> handbookInfoList = seed.GetHandbookInfoList();
    this.mGrid.RefreshGrid(handbookInfoList);
    this.RefreshHandbookLinkedList(handbookInfoList);
  }

  private void OnClickMyCollect()
  {
    this.RequestMyCollect();
  }

  private void OnClickClose()
  {
    this.Show(false);
  }

  private void OnClickEffectFilter()
  {
    this.mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.EffectLevel);
    this.mEffectFilter.OnInit(this.mEffectLevel);
  }

  private void OnClickClothTypeFilter()
  {
    this.mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.ClothType);
    this.mClothTypeFilter.OnInit(this.mClothType);
  }

  private void OnClickSortFilter()
  {
    this.mFilterCtrl.OnShowFilter(HandbookUI_FilterUI.HandbookUIClothFilterType.Sort);
    this.mSortFilter.OnInit(this.mSortType);
  }

  private void RefreshHandbookLinkedList(List<CHandbookInfo> list)
  {
    this.m_LinkedListHandbookInfo.Clear();
    for (int index = 0; index < list.Count; ++index)
      this.m_LinkedListHandbookInfo.AddLast(list[index]);
  }

  private void SetFilterChk(bool show)
  {
    for (int index = 0; index < this.m_FilterChk.Length; ++index)
      this.m_FilterChk[index].SetActive(show);
  }

  private void Start()
  {
    // Collection responses are handled from Start onward; each arrives through OnGetMyCollect.
    NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMyCollectHandbook, new NetMsgProcessor(this.OnGetMyCollect));
  }

  private void RequestMyCollect()
  {
    GameMsg_C2S_RequestMyCollectHandbook msg = new GameMsg_C2S_RequestMyCollectHandbook();
    NetworkMgr.SendMsg((GameMsgBase) msg);
    // Waits for the matching response type, so the wait ends when MSG_S2C_RequestMyCollectHandbook
    // arrives.
    MsgWaitMgr.StartWaiting(new GameMsgType[1]
    {
      GameMsgType.MSG_S2C_RequestMyCollectHandbook
    });
  }

  private void OnGetMyCollect(GameMsgBase msg)
  {
    // Messages of any other type are ignored.
    if (!(msg is GameMsg_S2C_RequestMyCollectHandbook))
      return;
    GameMsg_S2C_RequestMyCollectHandbook requestMyCollectHandbook = (GameMsg_S2C_RequestMyCollectHandbook) msg;
    CollectHandbookSeed handbookSeed = new CollectHandbookSeed(requestMyCollectHandbook.mListCollectHandbook);
    List<CHandbookInfo> handbookInfoList = handbookSeed.GetHandbookInfoList();
    this.mGrid.RefreshGrid(handbookInfoList);
    this.RefreshHandbookLinkedList(handbookInfoList);
    // The label is driven by the server's raw collection count, and the filter checks are hidden
    // because this list is unfiltered.
    this.mLabelNoneCollect.SetActive(requestMyCollectHandbook.mListCollectHandbook.Count == 0);
    this.SetFilterChk(false);
  }

  /// <summary>
  /// Summary button showing the currently chosen filter. Init copies the icon sprite name and label
  /// text from the chosen button, and skips any part that is not assigned here.
  /// </summary>
  [Serializable]
  private class FilterBtn
  {
    [SerializeField]
    private UISprite mSpriteIcon;
    [SerializeField]
    private UILabel mLabelName;

    public void Init(HandbookUI_FilterBtnBase btn)
    {
      if (this.mSpriteIcon != null)
        this.mSpriteIcon.spriteName = btn.SpriteIcon.spriteName;
      if (!(this.mLabelName != null))
        return;
      this.mLabelName.text = btn.LabelName.text;
    }
  }
}
