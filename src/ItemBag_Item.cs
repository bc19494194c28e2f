/*
 * Drives one cell of the item bag: it binds a CItemBase, shows its name, remaining validity,
 * cooldown fill and a set of state buttons and signs, and forwards clicks, presses and drags to
 * the owning ItemBagControl. InitBagItem binds a new item and runs every refresh step.
 * RefreshItemDetialInfo reruns those steps for the bound item and plays the arrange tween when
 * arrange mode has just begun. Update reprints the item data every 30 seconds of accumulated time
 * and redraws the cooldown fill each frame while a cooldown runs.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.CoolDownData;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Itembag;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Data.Tips;

public class ItemBag_Item : DragpanelItem 
{
	#region SerializeField

	[SerializeField] private GlobUI_GoodsItem m_Item;

	[SerializeField] private UILabel m_ItemName;

	[SerializeField] private UILabel m_ValidTime;

	[SerializeField] private PlayMakerFSM m_ItemFSM;

	[SerializeField] private GameObject m_buttonDetail;

	[SerializeField] private GameObject m_buttonRenewal;

	[SerializeField] private GameObject m_GoCoolDown;

	[SerializeField] private UISprite m_SpriteCoolDown;

	[SerializeField] private Transform m_NewGuideDock;
	[SerializeField] private Transform m_NewGuideDockTL;
	[SerializeField] private Transform m_NewGuideDockBR;

	[SerializeField] private GameObject m_BtnReplace;
	[SerializeField] private GameObject m_BtnLevelUp;
	[SerializeField] private GameObject m_BtnToStore;
	[SerializeField] private GameObject m_BtnCancel;
	[SerializeField] private GameObject m_BtnHasEquip;
	[SerializeField] private GameObject m_BtnHasCollocation;

	[SerializeField] private GameObject m_BtnDefaultCloth;
	[SerializeField] private GameObject m_Mask;

	[SerializeField] private GameObject m_SignNew;
	[SerializeField] private Animation m_SwingAni;
	[SerializeField] private ArrangeTween m_ArrangeTween;

	[SerializeField] private Transform m_GuideNodeBtnToStore;
	[SerializeField] private Transform m_GuideNodeBtn;

	[SerializeField] private GameObject m_GoItemInfo;

	[SerializeField] private ItemTips_ViewCtrl m_TipsViewCtrl;

	[SerializeField] private UIClothEffectSign m_EffectSign;

	[SerializeField] private BoxCollider m_ItemCollider;
	#endregion 

	/// <summary>
	/// Time accumulated since the last 30-second data refresh; reset to zero whenever the item is
	/// bound or refreshed.
	/// </summary>
	private float m_fElapseTime;
	private CItemBase m_ItemBase;
	private ItemBagControl mItemBagControl;
	/// <summary>
	/// Set by RefreshCoolDown when the item's cooldown tag still has time left; while true, Update
	/// polls CoolDownData every frame.
	/// </summary>
	private bool m_bNeedCooldown;
	private int m_CooldownTime;
	private ushort m_nItemCoolDownType;
	/// <summary>
	/// Whether the arrange buttons offer cancel instead of move to storage; recomputed only in
	/// RefreshItemState during arrange mode for items that are neither equipped nor collocated.
	/// </summary>
	private bool mCanRevoke;
	/// <summary>
	/// Arrange state seen at the last bind or refresh, used to detect the switch into arrange mode.
	/// </summary>
	private bool mInArrange;
	/// <summary>
	/// One-based position on the page as passed in by the page unit; it selects the bag guide arrow
	/// direction.
	/// </summary>
	private int mGridIndex;
	private bool m_bShowRightTips;

	public CItemBase BagUnitItem { get { return m_ItemBase; } }
	public bool InCoolDown { get { return m_bNeedCooldown; } }

    void Start()
    {
        global::GlobalFunc.SetFont(this.gameObject);
    }
	
	private int mItervalcount = 0;
	void Update() 
	{
        this.m_fElapseTime += Time.deltaTime;

        // Example: 65.2 seconds accumulated gives 2 intervals, so 60 is subtracted, leaving 5.2,
        // and the data is refreshed once.
        mItervalcount = (int)(m_fElapseTime / 30f);  //每30秒刷新一次时间

        if (mItervalcount > 0 && m_ItemBase != null)
        {
            int times = 30 * mItervalcount;
            this.m_fElapseTime -= times;
            this.RefreshItemData(m_ItemBase);
        }

        if (m_bNeedCooldown)
        {
            // The remaining time is reread each frame; SetCoolDownSprite hides the overlay and
            // clears the flag once it reaches zero.
            m_CooldownTime = CoolDownData.GetCoolDownTime(m_nItemCoolDownType);
            SetCoolDownSprite(m_CooldownTime);
        }
	}
	
	#region 按钮点击事件
	void OnClickDetail() 
	{			
		m_TipsViewCtrl.ShowTips();
	}

	void OnClickHideTips()
	{
		m_TipsViewCtrl.HideTips();
	}

	void OnClickRenewal() 
	{
        // Offers renewal with the item intro as the message; confirming adds this item type to the
        // bag cart.
        if(m_ItemBase != null)
        {
            TipsBoxMgr.ShowYesNoTipsBox(m_ItemBase.ItemInfo.m_strIntro,
                PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Renewal"),
                AddMeToCart, null);
        }
	}

	void AddMeToCart()
	{
		CartControl.CallMallCart(CartControl.CartType.Bag, new List<uint>(){BagUnitItem.ItemInfo.m_nType});
	}

	#endregion

	/// <summary>
	/// Binds this cell to an item; a null item is logged and leaves the previous binding in place.
	/// The tween is stopped and the arrange state recorded without playing, so only a later refresh
	/// animates the switch.
	/// </summary>
	public void InitBagItem(CItemBase itemBase, ItemBagControl control, int index, bool showRightTips)
	{
		if (itemBase == null) {
			Debug.Log ("Init Bag Item Error: itemBase is null");
			return;
		}
		mGridIndex = index;
		m_ArrangeTween.Stop();
		mInArrange = InArrange();

		m_ItemBase = itemBase;
		mItemBagControl = control;

		m_Item.InitGlobItem(itemBase.ItemInfo.m_nType);
        RefreshItemData(itemBase);
        RefreshItemState(itemBase);
		RefreshClothEffect(itemBase);

		m_bShowRightTips = showRightTips;
		RefrshItemTips();

		m_GoItemInfo.SetActive(true);

		m_fElapseTime = 0;
		RefreshCoolDown();
	}

	public void RefreshItemDetialInfo()
	{
		if(m_ItemBase != null)
		{
			RefreshItemData(m_ItemBase);
			RefreshItemState(m_ItemBase);
			RefreshClothEffect(m_ItemBase);
			RefrshItemTips();
			m_fElapseTime = 0;
			RefreshCoolDown();

			// The tween plays only on the change from not arranging to arranging; leaving arrange
			// mode just updates the stored flag.
			bool inAr = InArrange();
			if(mInArrange != inAr && inAr)
			{
				m_ArrangeTween.Play();
			}
			mInArrange = inAr;
		}
	}

	void RefreshItemData(CItemBase itemBase)
	{
		if (itemBase == null) {
			Debug.Log ("Refresh Item Data Error: itemBase is null");
			return;
		}
        // UIItembase builds the display strings from the item, including the remaining validity
        // text.
        UIItembase uiItembase = new UIItembase(itemBase);
        m_ItemName.text = uiItembase.GetItemName();
        m_ValidTime.text = uiItembase.GetValidTime();
        m_ItemName.text = itemBase.ItemInfo.m_strName;
	}

	/// <summary>
	/// Stopping alone leaves the transform at its last animated pose, so it is returned to rest for
	/// a reused cell.
	/// </summary>
	void StopSwing()
	{
		m_SwingAni.Stop();
		m_SwingAni.transform.localPosition = Vector3.zero;
		m_SwingAni.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Sets buttons, signs, FSM state and guide hints for the item from the mall data, arrange
	/// mode, fitting state and new-guide progress.
	/// </summary>
	void RefreshItemState(CItemBase itemBase)
	{
		bool aniSwing = false;
		bool showLevelUp = false;
		bool arrange = InArrange();
		bool hasDefault = false;			//cloth singal
		bool hasEquip = false;				//cloth singal
		bool hasCollo = false;				//cloth singal


		// Dragging is re-enabled and the swing reset first; guide steps later in this method may
		// lock dragging again for this cell.
		SetDragState(true);
		StopSwing();

		//mall goods
		bool nearDue = false;
        // Any item sold in the mall shows the renewal button instead of detail, except equipment
        // whose m_nMatune is negative.
        MallGood goods = MallGoodsData.GetMallGoods(itemBase.ItemInfo.m_nType);
		if(goods != null)
		{
			nearDue = true;
			if(itemBase.ItemInfo.IsEquip())
			{
				if(itemBase.m_nMatune < 0)
				{
					nearDue = false;
				}
			}
		}
		
		if(nearDue)
		{
			m_buttonDetail.SetActive(false);
			m_buttonRenewal.SetActive(true);
		}
		else
		{
			m_buttonDetail.SetActive(true);
			m_buttonRenewal.SetActive(false);
		}

		if(arrange)
		{
			m_SwingAni.Play();
		}

        if (itemBase != null && itemBase.IsCloth())
        {
            // A default cloth suppresses the equipped and collocation signs. The FSM gets the
            // first event when the fitting view wears this cloth outside arrange mode, else the
            // second; for the guide target the try-on flag follows that state and the arrow
            // appears only when not worn.
            CEquipItem item = (CEquipItem)itemBase;
			hasDefault = ItemBagData.IsDefaultCloth(item);
			hasEquip = ItemBagData.HasEquip(item) && (!hasDefault)  ;
			hasCollo = ItemBagData.HasCollocation(itemBase) && (!hasDefault);

            if (mItemBagControl.Fitting.IsOnCloth(item) && (!arrange))
            {
				m_ItemFSM.SendEvent("gouxuan");

				if(NewGuideData.m_GuideQuestParam == itemBase.ItemInfo.m_nType)
				{
					NewGuideData.m_IsTryOnCloth = true;
					Messenger.Broadcast("NewGuide_ShowGuideArrow_BagTryOnCloth");
				}
            }
            else
            {
				m_ItemFSM.SendEvent("buxuan");

				if(NewGuideData.m_GuideQuestParam == itemBase.ItemInfo.m_nType)
				{
					NewGuideData.m_IsTryOnCloth = false;
					ShowNewGuideArrow();
				}
            }
        }
        else
        {
			// Non-cloth items always get the second event and, if they are the guide target, the
			// guide arrow.
			m_ItemFSM.SendEvent("buxuan");

			if(NewGuideData.m_GuideQuestParam == itemBase.ItemInfo.m_nType)
			{
				ShowNewGuideArrow();
			}
        }


		// Replace sits at y -23 and LevelUp at y 23; both move to y 0 only when both flags are
		// set.
		Vector3 lPos = Vector3.zero;

		if(m_BtnReplace != null)
		{
			lPos = m_BtnReplace.transform.localPosition;
			lPos.y =-23;
			m_BtnReplace.SetActive(aniSwing);
			if(aniSwing && showLevelUp)
			{
				lPos.y = 0;
			}
			m_BtnReplace.transform.localPosition = lPos;
		}

		if(m_BtnLevelUp != null)
		{
			lPos = m_BtnLevelUp.transform.localPosition;
			lPos.y = 23;
			m_BtnLevelUp.SetActive(showLevelUp);
			if(aniSwing && showLevelUp)
			{
				lPos.y = 0;
			}
			m_BtnLevelUp.transform.localPosition = lPos;
		}

		//addSignal------------
		if(arrange)
		{
			// In arrange mode the detail and renewal buttons are hidden; outside it the equipped
			// and collocation signs are cleared.
			if((!hasEquip) && (!hasCollo))
			{
				mCanRevoke = CanRevoke(itemBase);
			}
			m_buttonDetail.SetActive(false);
			m_buttonRenewal.SetActive(false);
		}
		else
		{
			hasEquip =false;
			hasCollo =false;
		}

		// Move or cancel buttons appear only in arrange mode for items with no default, equipped
		// or collocation sign.
		bool arrSingal = (arrange) && (!hasDefault) && (!hasEquip) && (!hasCollo);
		SetArrangeBtn(mCanRevoke,arrSingal);

		m_BtnHasEquip.SetActive(hasEquip);

		if(m_ItemCollider != null)
		{
			m_ItemCollider.enabled = true;
		}
		
		EnableCollocation(hasCollo);

		//以上两个都包含，则不显示已装备
		if(hasEquip || hasCollo)
		{
			hasDefault = false;
		}
		// So the default-cloth sign shows only in arrange mode for a default cloth carrying
		// neither of the other signs.
		m_BtnDefaultCloth.SetActive((hasDefault) && (arrange));
		//------------------------

		m_Mask.SetActive(arrange);

		// Runs after SetDragState(true) so a guide step can lock dragging on the target cell.
		ShowBagGuide();

		if(m_SignNew != null)
		{
			bool bNew = mItemBagControl.CheckNew(itemBase);
			m_SignNew.SetActive(bNew);
		}
	}

	/// <summary>
	/// Only the cell whose item type matches the bag guide's item reacts, and each step locks its
	/// dragging. Long-press and move-to-storage steps pass the dock corners converted to screen
	/// space by the main camera; the cancel step just points an arrow at the store button.
	/// </summary>
	void ShowBagGuide()
	{
		if(m_ItemBase != null)
		{
			ItemBagGuide.ItemBagGuideStep step = mItemBagControl.BagGuide.mCurStep;
			if(step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress
			   || step == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage
			   || step == ItemBagGuide.ItemBagGuideStep.CancelMove)
			{
				if(mItemBagControl.BagGuide.GuideItem ==  m_ItemBase.ItemInfo.m_nType)
				{
					if(step == ItemBagGuide.ItemBagGuideStep.BagStartLongPress)
					{
						SetDragState(false);
						Vector3 tl = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
						Vector3 br = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
						mItemBagControl.BagGuide.ShowGuideWithLongPrees(m_GuideNodeBtn, tl, br, GetBagGuideArrowDir(), GameLayer.UI);
					}
					else if(step == ItemBagGuide.ItemBagGuideStep.MoveItemToStorage)
					{
						SetDragState(false);
						Vector3 tl = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockTL.position);
						Vector3 br = mItemBagControl.MainCamera.WorldToScreenPoint(m_NewGuideDockBR.position);
						mItemBagControl.BagGuide.ShowGuideWithFinger(m_GuideNodeBtnToStore, tl, br, GetBagGuideArrowDir(), GameLayer.UI);
					}
                    else if (step == ItemBagGuide.ItemBagGuideStep.CancelMove)
                    {
                        SetDragState(false);
                        mItemBagControl.BagGuide.ShowGuideWithArrow(m_GuideNodeBtnToStore, GetBagGuideArrowDir(), GameLayer.UI);
                    }
				}
			}
		}
	}

	void SetDragState(bool state)
	{
		// GetComponentsInChildren without arguments skips inactive children, so only active drag
		// components are toggled.
		UIOverlappedContents[] comps = this.gameObject.GetComponentsInChildren<UIOverlappedContents>();
		for(int i = 0; i < comps.Length; i ++)
		{
			comps[i].enabled = state;
		}
	}

	/// <summary>
	/// Only items for which IsExpandable is true and whose cooldown tag has time left show the
	/// overlay; every other case, including missing item info, hides it and clears the flag.
	/// </summary>
	void RefreshCoolDown()
	{
		
		if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
		{
			m_nItemCoolDownType = m_ItemBase.m_ItemInfo.m_nCoolDownTag;
            if (m_ItemBase.IsExpandable())
            {
                m_CooldownTime = CoolDownData.GetCoolDownTime(m_ItemBase.m_ItemInfo.m_nCoolDownTag);
                if (m_CooldownTime > 0)
                {
                    SetCoolDownSprite(m_CooldownTime);
                    this.m_GoCoolDown.SetActive(true);
                    this.m_bNeedCooldown = true;
                }
                else
                {
                    CloseCoolDown();
                }
            }
            else
            {
                CloseCoolDown();
            }
		}
		else
		{
			CloseCoolDown();
		}
	}

	void CloseCoolDown()
	{
		this.m_GoCoolDown.SetActive(false);
		m_bNeedCooldown = false;
	}

	void SetCoolDownSprite(float time)
	{
		if (m_ItemBase != null && m_ItemBase.ItemInfo != null)
		{
			if (time > 0)
			{
				// Example: 37 left of a 120 cooldown gives 0.3083, truncated to 30 and back to
				// 0.30, so the fill moves in steps of one hundredth.
				float fillAmt = time / m_ItemBase.ItemInfo.m_nCooldownTime;
				int temp = (int)(fillAmt * 100.0f);
				fillAmt = temp * 0.01f;
				this.m_SpriteCoolDown.fillAmount = fillAmt;
			}
			else
			{
				CloseCoolDown();
			}
		}
	}

	public void ShowCoolDownTips()
	{
		// The first placeholder is left empty and the second gets the remaining time text.
		string msg = SystemTips.GetTipsContent("ItemBag_InCoolDown", new string[2] { string.Empty, GetCdTime(m_CooldownTime) });
		TipsBoxMgr.ShowOKTipsBox(msg, null);
        
	}
	
	/// <summary>
	/// Zero or negative time yields an empty string; with an hour part the text is HH:MM:SS,
	/// otherwise MM:SS, e.g. 1 h 5 min 9 s gives 01:05:09.
	/// </summary>
	string GetCdTime(float times)
	{
		string lefttime = string.Empty;
		if (times > 0)
		{
			GameTime gt = new GameTime(times);
			if (gt.Hour > 0)
			{
				lefttime = gt.Hour.ToString("D2") + ":" + gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
			}
			else
			{
				lefttime = gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
			}
		}

		return lefttime;
	}

    /// <summary>
    /// Acts only while the guide quest state is below 4 and NeedShowGuide holds. A blocking guide
    /// locks dragging and attaches the arrow with the camera and dock corners, so it needs
    /// ItemBagControl; a non-blocking guide just attaches at the dock.
    /// </summary>
    private  void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            if (NewGuideData.m_GuideBlocking)
            {
                if (mItemBagControl != null)
                {
                    SetDragState(false);
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(this.m_NewGuideDock, GuideArrowDir.L2B, mItemBagControl.MainCamera, m_NewGuideDockTL, m_NewGuideDockBR);
                }
            }
            else
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(this.m_NewGuideDock, GuideArrowDir.L2B);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Detaches under the same conditions that allow showing the arrow.
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// True only during the dress guide step before any cloth has been tried on.
    /// </summary>
    private bool NeedShowGuide()
    {
		bool ret = false;
		if(NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideDress)
		{
			if(!NewGuideData.m_IsTryOnCloth)
			{
				ret = true;
			}
		}
		return ret;
    }

	void RefreshClothEffect(CItemBase itemBase)
	{
		if(m_EffectSign != null)
		{
			m_EffectSign.Show(itemBase);
		}
	}


	void OnClickReplace()
	{
		ToClothEffect(ClothEffectUIParam.Zone.Replace);
	}

	void OnClickLevelUp()
	{
		ToClothEffect(ClothEffectUIParam.Zone.LevelUp);
	}

	/// <summary>
	/// Opens the cloth effect UI at the chosen zone for this item type, passing the bag's UIID in
	/// both id arguments.
	/// </summary>
	void ToClothEffect(ClothEffectUIParam.Zone zone)
	{
		if(m_ItemBase != null && mItemBagControl != null)
		{
			ClothEffectUIParam param = new ClothEffectUIParam();
			param.m_Zone = zone;
			param.m_itemType = m_ItemBase.ItemInfo.m_nType;
			UIMgr.ShowUISync(UIFlag.ui_clotheffect, mItemBagControl.UIID, param, mItemBagControl.UIID);
		}
	}

	void OnClickCancel()
	{
		if(mItemBagControl != null && m_ItemBase != null)
		{
			// After the control cancels the arrangement, the buttons switch to move-to-storage if
			// arrange mode is still on.
			mItemBagControl.OnCancelArrange(m_ItemBase);
			SetArrangeBtn(false, InArrange());
		}
	}

	void OnClickToStore()
	{
		if(mItemBagControl != null && m_ItemBase != null)
		{
			mItemBagControl.MoveItemToStorage(m_ItemBase, m_Item.m_IconSprite.cachedTransform);
		}
	}

	void OnClickItem()
	{
		// Clicks are ignored in arrange mode and during the long-press guide step.
		if(mItemBagControl != null && (!InArrange()) && (mItemBagControl.BagGuide.mCurStep != ItemBagGuide.ItemBagGuideStep.BagStartLongPress))
		{
			mItemBagControl.OnClickItem(this);
		}
	}

	void OnPress(bool pressed)
	{
		// Presses are ignored during the mall guide step.
		if(NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
		{
		}
		else if(mItemBagControl != null )
		{
			mItemBagControl.OnPressItem(pressed);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if(mItemBagControl != null)
		{
			mItemBagControl.OnDrag();
		}
	}

	bool InArrange()
	{
		if(mItemBagControl != null)
		{
			return mItemBagControl.InArrange;
		}

		return false;
	}

	bool CanRevoke(CItemBase itemBase)
	{
		bool ret = false;
		if(itemBase != null && mItemBagControl != null)
		{
			ret = mItemBagControl.CanRevoke(itemBase);
		}
		return ret;
	}

	void SetArrangeBtn(bool canRevoke, bool canArrange)
	{
		if(canArrange)
		{
			m_BtnToStore.SetActive(!canRevoke);
			m_BtnCancel.SetActive(canRevoke);
		}
		else
		{
			m_BtnToStore.SetActive(false);
			m_BtnCancel.SetActive(false);
		}
	}

	private GuideArrowDir GetBagGuideArrowDir()
	{
		// Positions 1, 2, 4 and 5 point right to left, position 3 bottom to top, and every other
		// position top to bottom.
		GuideArrowDir ret = GuideArrowDir.T2B;
		if(mGridIndex == 1 || mGridIndex == 2 || mGridIndex == 4 || mGridIndex == 5)
		{
			ret = GuideArrowDir.R2L;
		}
		else if(mGridIndex == 3)
		{
			ret = GuideArrowDir.B2T;
		}
		return ret;
	}

	void RefrshItemTips()
	{
		// Cells flagged by the page for right tips use the right-side layout, others the left; a
		// null intro is passed on when item info is missing.
		string itemIntro = null;
		if(m_ItemBase != null && m_ItemBase.ItemInfo != null)
		{
			itemIntro = m_ItemBase.ItemInfo.m_strIntro;
		}

		if(m_TipsViewCtrl != null)
		{
			if(m_bShowRightTips)
			{
				m_TipsViewCtrl.SetRightTips(itemIntro);
			}
			else
			{
				m_TipsViewCtrl.SetLeftTips(itemIntro);
			}
		}
		else
		{
			Debug.LogError("ItemBag_Item RefrshItemTips,m_TipsViewCtrl can not be null.");
		}
	}

	void EnableCollocation(bool isEnable)
	{
		if(m_BtnHasCollocation != null)
		{
			m_BtnHasCollocation.SetActive(isEnable);
		}
		else
		{
			Debug.LogError("ItemBag_Item EnableCollocation, m_BtnHasCollocation can no be null.");
		}
	}
}
