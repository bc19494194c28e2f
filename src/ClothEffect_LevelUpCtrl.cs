/*
 * Drives the panel for levelling up the visual effect on an equipped clothing piece: it picks the
 * piece, shows the next-level cost and attribute range, previews the upgraded model, and sends the
 * level-up request. Show starts PrepareUI, which builds a PartPlayer and then runs RefreshWnd
 * inline. Later selections, server results and the close-success message restart RefreshWnd
 * through RefreshStuff. RefreshWnd fills the shared state (current effect info, cost info, money
 * type) that the click handlers and the failure handler read afterwards. Two iTween chains swap
 * the main view and the preview view, each move starting the next from its completion callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;

public class ClothEffect_LevelUpCtrl : NetMonoBehaviour, IClothEffectPickItemListener
{
	// 金钱不足的错误码
	private const int ERROR_MONEY_NOT_ENOUGH = 55;

	[SerializeField]
	private UIClothEffect_Ctrl m_ClothEffectCtrl;

	// 当前状态
	[SerializeField]
	private ClotEffectLevelUp_StuffList	m_StuffList;
	[SerializeField]
	private ClothEffect_PickCtrl		m_PickCtrl;
	[SerializeField]
	private ClothEffect_PreviewCtrl		m_PreviewCtrl;

	// UI动画
	[SerializeField]
    private UIiTweenParm m_MainUITween;
	[SerializeField]
    private UIiTweenParm m_PreviewTween;

    // 升级消耗的金币
	[SerializeField]
	private GameObject	m_GoMoney;
	[SerializeField]
	private GameObject	m_GoNoMoney;
	[SerializeField]
	private UISprite m_SpriteMoneyType;
	[SerializeField]
	private UILabel m_LabelMoney;

	// 按钮
	[SerializeField]
	private UIImageButton m_BtnLevelUp;
	[SerializeField]
	private UILabel m_LabelLevelUp;
    [SerializeField]
    private GameObject m_GuideCloth;
    [SerializeField]
    private GameObject m_GuideLevelUp;

	[SerializeField]
	private UIImageButton m_BtnHelp;
	[SerializeField]
	private UILabel m_LabelPreInfo;

	// 属性
	[SerializeField]
	private UISprite m_AttrPic = null;
	[SerializeField]
	private UILabel m_AttrValue = null;
	[SerializeField]
	private UISprite m_AttrUp = null;

	[SerializeField]
	private GameObject m_PickItemPrefab;

    /// <summary>
    /// Cost of the current level-up, set by RefreshWnd and cleared by Hide; OnClickLevelUp does
    /// nothing while it is null.
    /// </summary>
    private ClothEffectLevelUpCostInfo mCurEffectLevelUpCostInfo = null;

	/// <summary>
	/// Zero means no piece is selected, which disables the level-up button and shows the
	/// choose-cloth guide.
	/// </summary>
	private uint m_CurSelectItemType = 0;			// 当前显示的部件
	private ClothEffectInfo m_CurEffectInfo = null;	// 当前显示的部件的服装特效属性
	private PartPlayer	m_PartPlayer = null;
	/// <summary>
	/// Tracks which side the tween chain last moved toward, so a refresh only animates when the
	/// view actually has to switch.
	/// </summary>
	private bool m_IsShowPreview = false;			// 是否显示左侧的预览
	/// <summary>
	/// Written as a side effect of GetMoneySpriteName, and only when the cost is above zero, then
	/// read by OnLevelupEffectFail to name the missing currency.
	/// </summary>
	private Money_Type m_MoneyType = Money_Type.None;
	private ClothEffectFilter m_CurFilter;

	/// <summary>
	/// True while RefreshWnd is loading the preview model; OnClickLevelUp ignores clicks during
	/// that time.
	/// </summary>
	private bool m_InLoadPlayer = false;			// 是否正在加载模型

	/// <summary>
	/// Cloth slot of the model last loaded into m_PartPlayer, handed to the preview control when it
	/// is shown.
	/// </summary>
	private ItemCloth_Type m_ShowClothType = ItemCloth_Type.ItemCloth_Type_Begin;

	public uint ChooseItem 
	{
		get { return m_CurSelectItemType; }
	}
	
	public EClothEffectPickType PickType 
	{
		get { return EClothEffectPickType.LevelUp; }
	}
	
	public ClothEffectFilter Filter
	{
		get { return m_CurFilter; }
	}
	
	public GameObject PickItemPrefab
	{
		get { return m_PickItemPrefab; }
	}

	/// <summary>
	/// Restarting PrepareUI by name cancels any preparation still running from an earlier Show, so
	/// only one PartPlayer setup is in progress at a time.
	/// </summary>
	public void Show(uint itemId)
	{
		m_CurSelectItemType = itemId;
		gameObject.SetActive(true);
		
		AddEventListenser();

		StopCoroutine("PrepareUI");
		StartCoroutine("PrepareUI");
	}

	/// <summary>
	/// Stops both coroutines before destroying the PartPlayer so that no running refresh keeps
	/// loading into it; it also removes the listener that Show added.
	/// </summary>
	public void Hide()
	{
		m_CurSelectItemType = 0;

		// 取消异步调用协程
		StopCoroutine("PrepareUI");
		StopCoroutine("RefreshWnd");

        mCurEffectLevelUpCostInfo = null;
		gameObject.SetActive(false);
		if(m_PartPlayer != null)
		{
			m_PartPlayer.DestroyPlayer();
			m_PartPlayer = null;
		}

		RemveEventListener();
	}

	public void Init()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Refreshes only when the choice changes, so choosing the same piece again keeps the current
	/// view.
	/// </summary>
	public void OnChooseItem(uint itemType)
	{
		if(m_CurSelectItemType != itemType)
		{
			m_CurSelectItemType = itemType;
			
			RefreshStuff(m_CurSelectItemType);
		}
	}

	private void AddEventListenser()
	{
		Messenger.AddListener("Close_ClothEffectSuc", RefershOnCloseClotheffectSuc);
	}

	private void RemveEventListener()
	{
		Messenger.RemoveListener("Close_ClothEffectSuc", RefershOnCloseClotheffectSuc);
	}

	/// <summary>
	/// The network handlers are registered once per component, unlike the messenger listener, which
	/// follows Show and Hide.
	/// </summary>
	void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectResult, new NetMsgProcessor(OnLevelUpResult));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_LevelUpEffectFail, new NetMsgProcessor(OnLevelupEffectFail));
	}
	private void OnLevelUpResult(GameMsgBase msg)
	{
		GameMsg_S2C_LevelUpEffectResult backmsg = msg as GameMsg_S2C_LevelUpEffectResult;
		if (backmsg != null)
		{
			ClothEffectInfo curInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetNextLevelEffect(backmsg.m_EffectId);
			if(curInfo == null)
			{
				m_CurSelectItemType = 0;
			}

			// Refreshes with the stored selection, which is zero only when the piece has no next
			// level.
			RefreshStuff(m_CurSelectItemType);	// 刷新自己
		}
	}

	/// <summary>
	/// The tip is the generic failure text followed by the error-specific text, looked up as
	/// "ItemError_" plus the code. For code 55 the currency name fills the second format slot. If
	/// the cost was zero, m_MoneyType may still hold None or an older type, and the name falls back
	/// to an empty string.
	/// </summary>
	private void OnLevelupEffectFail(GameMsgBase msg)
	{
		GameMsg_S2C_LevelUpEffectFail receiveObj = msg as GameMsg_S2C_LevelUpEffectFail;
		if(receiveObj != null)
		{
			string contentStr = SystemTips.GetTipsContent("ClothEffect_LevelUpFail");
			if(receiveObj.m_nError == ERROR_MONEY_NOT_ENOUGH)
			{
				string moneyStr = string.Empty;
				if(m_MoneyType == Money_Type.GoldCoin)
				{
					moneyStr = SystemTips.GetTipsContent("Goods_Gold");
				}
				else if(m_MoneyType == Money_Type.MB)
				{
					moneyStr = SystemTips.GetTipsContent("Goods_Mcoin");
				}
				else if(m_MoneyType == Money_Type.MBbind)
				{
					moneyStr = SystemTips.GetTipsContent("Goods_MbindCoin");
				}
				contentStr += SystemTips.GetTipsContent("ItemError_" + receiveObj.m_nError, new string[]{string.Empty, moneyStr});
			}
			else
			{
				contentStr += SystemTips.GetTipsContent("ItemError_" + receiveObj.m_nError);
			}
			
			TipsBoxMgr.ShowOKTipsBox(contentStr, null);
		}
	}

	private void RefershOnCloseClotheffectSuc()
	{
		RefreshStuff(m_CurSelectItemType);
	}

	/// <summary>
	/// Uses the string overload so StopCoroutine("RefreshWnd") can cancel it; that overload passes
	/// a single object, which is why RefreshWnd takes object.
	/// </summary>
	private void RefreshStuff(uint selectItemType)
	{
		StopCoroutine("RefreshWnd");
		StartCoroutine("RefreshWnd", selectItemType);
	}

	/// <summary>
	/// Puts both tween targets back at their start positions and clears m_IsShowPreview, so the
	/// first refresh always starts from the main view.
	/// </summary>
	private IEnumerator PrepareUI()
	{
		// 子物体准备
		m_PartPlayer = PartPlayer.CreatePartPlayer();
		m_MainUITween.transform.localPosition = m_MainUITween.from;
		m_PreviewTween.transform.localPosition = m_PreviewTween.from;
		m_IsShowPreview = false;
		if(m_PickCtrl != null)
		{
			m_PickCtrl.Init();
		}
		if(m_StuffList != null)
		{
			m_StuffList.Hide();
		}
		// Stepping RefreshWnd inside this coroutine means that stopping "PrepareUI" also stops
		// this first refresh.
		IEnumerator itor = RefreshWnd(m_CurSelectItemType);
		while(itor.MoveNext())
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// The argument must be a boxed uint, because the cast to uint throws for any other boxed type.
	/// </summary>
	private IEnumerator RefreshWnd(object o)
	{
		uint curSelectItemType = (uint)o;

		SetBtnState();
		SetGuideState();

		IEnumerator itor = null;
		uint nextLevelEffectId = 0;
		bool showPlayer = false;

		Money_Type moneyType = Money_Type.None;
		uint moneyNum = 0;

		uint curEffectId = 0;
		// An empty or unequipped slot leaves effect id 0, so nextLevelEffectId stays 0 and the
		// model is released rather than loaded.
		CEquipItem nowItem = GetEquipItemByItemType(curSelectItemType) as CEquipItem;
		ItemCloth_Type clothPos = ItemCloth_Type.ItemCloth_Type_Begin;
		ClothEffectStaticDataMgr dataMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
		if(nowItem != null)
		{
			curEffectId = nowItem.m_EffectId;
			ClothEffectLevelUpInfo curLevelUpInfo = dataMgr.GetLevelUpInfo(curEffectId);
			if(curLevelUpInfo != null)
			{
				nextLevelEffectId = curLevelUpInfo.m_NextLevelEffectId;
			}
			clothPos = (ItemCloth_Type)nowItem.GetClothPos();
			m_CurFilter = GetChooseFilter(clothPos);
		}

		ClothEffectInfo curLevEffect = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(curEffectId);
		ClothEffectInfo nextLevEffect = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetNextLevelEffect(curEffectId);
		// The attribute range is updated only when a next level exists; otherwise the labels keep
		// their previous values.
		if(nextLevEffect != null)
		{
			ShowClothAttr(curSelectItemType, curLevEffect.m_RelatedItemId, nextLevEffect.m_RelatedItemId);
		}
		
		m_CurEffectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(curEffectId);
		if(m_StuffList != null)
		{
			// Must run after m_CurEffectInfo is set just above, because GetLevelCostItem reads it.
			mCurEffectLevelUpCostInfo = GetLevelCostItem();
            m_StuffList.InitItemList(mCurEffectLevelUpCostInfo.m_ListLevelCostItem);
			moneyType = (Money_Type)mCurEffectLevelUpCostInfo.m_LevelCostMoneyType;
            moneyNum = mCurEffectLevelUpCostInfo.m_LevelCostMoneyNum;
		}

		m_StuffList.InitIcon(nowItem);

		// A model is loaded only when the data table names a next-level effect; the preview then
		// shows that next-level effect on the piece's colour and atlas.
		if(nextLevelEffectId > 0)
		{
			if(nowItem.ItemInfo != null)
			{					
				string partRes = nowItem.ItemInfo.m_strAtlas + ".clh";

				itor = m_PartPlayer.Load(nowItem.ItemInfo.m_ClothColor, partRes, clothPos, nextLevelEffectId, IsBoy());

				m_InLoadPlayer = true;
				while(itor.MoveNext())
				{
					yield return null;
				}

				showPlayer = true;
				m_ShowClothType = clothPos;
			}
		}
		else
		{	// 还没有加载任何玩家
			m_PartPlayer.Release();
		}

		// Cleared on both branches, so the level-up button works again once loading has finished
		// or was skipped.
		m_InLoadPlayer = false;

		SetMoneyCost(moneyType, moneyNum);

		ShowTweenAni(showPlayer, nextLevelEffectId);
	}

	/// <summary>
	/// The help button is enabled only when no preview is shown. Entering the preview starts the
	/// chain preview tween, then PreviewTweenEnd, then main tween, then TweenEnd, which shows
	/// m_PreviewCtrl. Leaving it runs main tween, then TweenEnd, then the preview tween back. If
	/// the view is already in preview, the preview control is updated directly.
	/// </summary>
	private void ShowTweenAni(bool showPlayer, uint nextLevelEffectId)
	{
		// 加载完成,显示跳转按钮
		m_BtnHelp.isEnabled = !showPlayer;
		if(showPlayer)
		{  // 显示预览界面
			// Falls back to level 1 when the next effect id has no info entry.
			ushort nextLevel = 1;
			ClothEffectInfo nextLevelEffectInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetClothEffectInfoByEffectId(nextLevelEffectId);
			if(nextLevelEffectInfo != null)
			{
				nextLevel = nextLevelEffectInfo.m_Level ;
			}

			m_LabelPreInfo.text = SystemTips.GetTipsContent("ClothEffect_LevelUpPreview", new string[]{string.Empty, nextLevel.ToString()});			
			// 切换界面显示
			if(!m_IsShowPreview)
			{
				OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.to);
				m_IsShowPreview = true;
			}
			else
			{
				m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);
			}
		}
		else
		{ // 显示主界面
			if(m_IsShowPreview)
			{
				OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.from);
				m_IsShowPreview = false;				
			}
		}
	}

	/// <summary>
	/// 显示属性
	/// </summary>
	/// <param name="clothID"> 服装ID </param>
	/// <param name="curStoneID">当前宝石ID </param>
	/// <param name="nextStoneID"> 下个宝石ID </param>
	private void ShowClothAttr(uint clothID, uint curStoneID, uint nextStoneID)
	{
		// The attribute is scaled by the stone's added percentage and then by StyleTimes percent.
		// For example, a base of 10 with an added 20 gives 10*120/100 = 12, and 12 stays 12 if
		// StyleTimes is 100. The arrow compares only the two added values: up when the next is
		// larger, down when it is smaller, hidden when they are equal.
		if(clothID != 0)
		{
			CHandbookInfo handBookInfo = HandbookInfoMgr.GetHandBookInfo(clothID);
			if(handBookInfo != null)
			{
				ClothAttributeInfo attrInfo = handBookInfo.m_clothAttr;
				if(attrInfo != null)
				{
					// 设置属性名
					if(m_AttrPic != null)
					{
						m_AttrPic.spriteName = HandbookInfoMgr.GetAttrSpriteNameByID(attrInfo.m_nAttrID);
					}

					if(m_AttrValue != null)
					{
						// 计算当前加成倍数
						ushort curLevel = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetStoneEffectLevelByStoneID(curStoneID);
						ushort nextLevel = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetStoneEffectLevelByStoneID(nextStoneID);
						 
				        // 等级对应增加的属性数值
				        uint curStoneAttrValue = HandbookInfoMgr.GetAddedValueByAttrGroup((byte)curLevel);
				        uint curPreStoneAttrValue = HandbookInfoMgr.GetAddedValueByAttrGroup((byte)nextLevel);
						float curMaxAttr = attrInfo.m_nAttrValue * (100.0f+ curStoneAttrValue) / 100.0f;
						float nextMaxAttr = attrInfo.m_nAttrValue * (100.0f+ curPreStoneAttrValue) / 100.0f;
						
						curMaxAttr = curMaxAttr * ClothAttributeData.StyleTimes / 100.0f;
						nextMaxAttr = nextMaxAttr * ClothAttributeData.StyleTimes / 100.0f;
						
						m_AttrValue.text = curMaxAttr.ToString() + "% ~ " + nextMaxAttr.ToString() + "%";

						if(curStoneAttrValue < curPreStoneAttrValue)
						{
							m_AttrUp.spriteName = "paixu_up";
							m_AttrUp.gameObject.SetActive(true);
						}
						else if(curStoneAttrValue > curPreStoneAttrValue)
						{
							m_AttrUp.spriteName = "paixu_down";
							m_AttrUp.gameObject.SetActive(true);
						}
						else
						{
							m_AttrUp.gameObject.SetActive(false);
						}
					}
				}
			}
			else
			{
				Debug.Log("Show Cloth Attribye Error: Handbook Info is null! Cloth ID: " + clothID.ToString());
			}
		}		
	}

	/// <summary>
	/// Returns an empty cost info when there is no player, no current effect or no level-up entry.
	/// Handbook progress below 100 selects the normal cost; 100 or more selects the discounted one.
	/// </summary>
	private ClothEffectLevelUpCostInfo GetLevelCostItem()
	{
		ClothEffectLevelUpCostInfo LevelCostInfo = new ClothEffectLevelUpCostInfo();
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null)
		{
			if(m_CurEffectInfo != null)
			{
				ClothEffectLevelUpInfo curLevelUpInfo = EffectInfoMgr.m_ClothEffectStaticDataMgr.GetLevelUpInfo(m_CurEffectInfo.m_EffectID);

				if(curLevelUpInfo != null)
				{
					ClothEffectHandbookProgress progress = player.RoleItem.GetClothEffectHandbookcProgress(m_CurEffectInfo.m_SuitID);
					{
						uint completePro = progress.m_CompleteProgress;
						if(completePro < 100)
						{
							LevelCostInfo = curLevelUpInfo.m_LevelUpCostInfo;
						}
						else
						{
							LevelCostInfo = curLevelUpInfo.m_DiscountsLevelUpCostInfo;
						}
					}
				}
			}
		}
		else
		{
			Debug.LogError("ClothEffect_LevelUpCtrl GetLevelCostItem, NewPlayer can not be null.");
		}
		return LevelCostInfo;
	}

	private void OnClickClose()
	{
		Hide();

		if(m_ClothEffectCtrl != null)
		{
			m_ClothEffectCtrl.BackToMainUI();
		}
	}

	/// <summary>
	/// The confirm tip lists the cost items, and the money amount goes into the argument slot that
	/// matches its type (gold, then M, then bound M). An unknown type leaves the tip text null.
	/// Only "yes" calls SureLevelUp.
	/// </summary>
	private void OnClickLevelUp()
	{
		if(!m_InLoadPlayer)
		{
			if(m_CurEffectInfo == null)
			{
				return;
			}

			if(mCurEffectLevelUpCostInfo != null)
			{
				List<RewardItemElem> tmpStuffElemList = new List<RewardItemElem>();
				List<ClothEffectItemConfig> tmpList   = mCurEffectLevelUpCostInfo.m_ListLevelCostItem;
				for(int i = 0; i < tmpList.Count; ++i)
				{
					RewardItemElem tmpElem = new RewardItemElem();
					tmpElem.m_nItemID     = tmpList[i].ItemID;
					tmpElem.m_nCount      = tmpList[i].ItemCount;
					tmpStuffElemList.Add( tmpElem );
				}

				string tmpTipInfo = null;
				switch( (Money_Type)mCurEffectLevelUpCostInfo.m_LevelCostMoneyType )
				{
				case Money_Type.MBbind:
					{
						tmpTipInfo = GlobalFunc.GetExchangeTips( tmpStuffElemList, 0, 0, mCurEffectLevelUpCostInfo.m_LevelCostMoneyNum);
					}
					break;
				case Money_Type.MB:
					{
						tmpTipInfo = GlobalFunc.GetExchangeTips( tmpStuffElemList, 0, mCurEffectLevelUpCostInfo.m_LevelCostMoneyNum, 0 );
					}
					break;
				case Money_Type.GoldCoin:
					{
						tmpTipInfo = GlobalFunc.GetExchangeTips( tmpStuffElemList, mCurEffectLevelUpCostInfo.m_LevelCostMoneyNum, 0, 0 );
					}
					break;
				default:
					{
					}
					break;
				}
				TipsBoxMgr.ShowYesNoTipsBox( tmpTipInfo, SureLevelUp, null);
			}
		}
	}

	/// <summary>
	/// Shows a message instead of the picker when the player has no piece that can be levelled;
	/// otherwise the picker is opened with this panel as its listener.
	/// </summary>
	private void OnClickPickItem()
	{
		if(m_PickCtrl != null)
		{
			IClothEffectSeed pickCtrl = new ClothEffectLevelUpSeed(CommonLogicData.MainPlayer.RoleItem);
			if(pickCtrl.GetClothList().Count == 0)
			{
				string contentStr = SystemTips.GetTipsContent("ClothEffect_LevelupNoCloth");
				TipsBoxMgr.ShowOKTipsBox(contentStr, null);
				return;
			}
			m_PickCtrl.Show(pickCtrl, this);
		}
	}

	/// <summary>
	/// Looks up the item again by the current selection at confirmation time and sends its column
	/// and slot, not the effect id.
	/// </summary>
	private void SureLevelUp()
	{
		CItemBase item = GetEquipItemByItemType(m_CurSelectItemType);
		if(item != null)
		{
			NetworkMgr.SendMsg(new GameMsg_C2S_LevelUpEffect{m_nColumn = item.m_nColumn,m_nSlot = item.m_nIndex});
		}
	}
   
	private void PreviewTweenEnd()
	{
		if(m_IsShowPreview)
		{
			OnTween("TweenEnd", m_MainUITween.gameObject, m_MainUITween.to);
		}
	}

	private void TweenEnd()
	{
		if(m_IsShowPreview)
		{
			m_PreviewCtrl.Show(m_ShowClothType, m_PartPlayer);
		}
		else
		{
			OnTween("PreviewTweenEnd", m_PreviewTween.gameObject, m_PreviewTween.from);
		}
	}

	/// <summary>
	/// The move takes 0.2 s in local space and then calls finishMethod by name on this GameObject,
	/// so the callbacks must keep their names.
	/// </summary>
	private void OnTween(string finishMethod, GameObject tweenGo, Vector3 pos)
	{
		Hashtable ht = new Hashtable();
		ht.Add("position", pos);
		ht.Add("time", 0.2f);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("oncomplete", finishMethod);
		ht.Add("islocal", true);
		ht.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(tweenGo, ht);
	}

	/// <summary>
	/// A cost of zero shows the "no money" object in place of the amount and does not set
	/// m_MoneyType.
	/// </summary>
	private void SetMoneyCost(Money_Type moneyType, uint moneyNumber)
	{	
		if(moneyNumber > 0)
		{
			m_GoMoney.SetActive(true);
			m_GoNoMoney.SetActive(false);
			m_LabelMoney.text = moneyNumber.ToString();
			
			string spriteMoneyName = GetMoneySpriteName(moneyType);			
			m_SpriteMoneyType.spriteName = spriteMoneyName;
		}
		else
		{
			m_GoNoMoney.SetActive(true);
			m_GoMoney.SetActive(false);
		}

		RefreshMoneyPos();
	}

	/// <summary>
	/// Every type other than GoldCoin and MB, None included, gets the bound M-coin sprite.
	/// </summary>
	private string GetMoneySpriteName(Money_Type moneyType)
	{
		m_MoneyType = moneyType;
		if(moneyType == Money_Type.GoldCoin)	// 金币
		{
			return "shangcheng_quan";
		}
		else if(moneyType == Money_Type.MB)		// M币
		{
			return "shangcheng_M";
		}
		else
		{
			return "shangcheng_M_bd";			// 绑定M币
		}
	}

	/// <summary>
	/// Unlisted slot types fall through to Hair.
	/// </summary>
	private ClothEffectFilter GetChooseFilter(ItemCloth_Type clothType)
	{
		if(clothType == ItemCloth_Type.ItemCloth_Type_Body)
		{
			return ClothEffectFilter.Coat;
		}
		else if(clothType == ItemCloth_Type.ItemCloth_Type_Leg)
		{
			return ClothEffectFilter.Pant;
		}
		else if(clothType == ItemCloth_Type.ItemCloth_Type_Suit)
		{
			return ClothEffectFilter.Suit;
		}
		else if(clothType == ItemCloth_Type.ItemCloth_Type_Feet)
		{
			return ClothEffectFilter.Shoes;
		}
		else
		{
			return ClothEffectFilter.Hair;
		}
	}

	// 根据当前选择的模型，设置按钮状态
	private void SetBtnState()
	{
		bool isSelect = false;
		if(m_CurSelectItemType != 0)
		{
			isSelect = true;
		}

		if(m_BtnLevelUp != null)
		{
			m_BtnLevelUp.isEnabled = isSelect;
		}
		if(m_LabelLevelUp != null)
		{
			m_LabelLevelUp.effectStyle = isSelect ? UILabel.Effect.Outline : UILabel.Effect.None;
		}
	}

    //根据是否有选择服装进行提示处理
    private void SetGuideState()
    {
        bool bCloth = false;
        bool bLevelUp = false;
        if (m_CurSelectItemType == 0)
        {
            bCloth = true;
        }
        if (m_CurSelectItemType != 0)
        {
            bLevelUp = true;
        }

        if (m_GuideCloth != null)
        {
            m_GuideCloth.SetActive(bCloth);
        }
        if (m_GuideLevelUp != null)
        {
            m_GuideLevelUp.SetActive(bLevelUp);
        }
    }

	/// <summary>
	/// Places the label half an icon width right of zero, then places the icon left of it by half
	/// of (icon width + printed text width). For example, an icon 30 wide and text 40 wide give
	/// label x = 15 and icon x = 15 - 35 = -20.
	/// </summary>
	private void RefreshMoneyPos()
	{
		Vector3 pos = Vector3.zero;
		float symbolSizeX = GlobalValue.s_UIFont.CalculatePrintedSize(m_LabelMoney.text, true, m_LabelMoney.symbolStyle).x 
			* m_LabelMoney.cachedTransform.localScale.x;
		
		float iconSizeX = m_SpriteMoneyType.cachedTransform.localScale.x;

		// 设置数字
		pos = m_LabelMoney.cachedTransform.localPosition;
		pos.x = 0f;
		pos.x += m_SpriteMoneyType.cachedTransform.localScale.x * 0.5f;
		m_LabelMoney.cachedTransform.localPosition = pos;

		// 设置图片
		pos = m_SpriteMoneyType.cachedTransform.localPosition;
		pos.x = m_LabelMoney.cachedTransform.localPosition.x;
		pos.x -= (iconSizeX + symbolSizeX) * 0.5f;
		m_SpriteMoneyType.cachedTransform.localPosition = pos;
	}

	/// <summary>
	/// 根据部位获得部件
	/// </summary>
	private CItemBase GetEquipItemByItemType(uint itemType)
	{
		CItemBase equipItem = null;
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null && player.RoleItem != null)
		{
			equipItem = player.RoleItem.GetItemByType(itemType);
		}
		return equipItem;
	}

	/// <summary>
	///  是否男生
	/// </summary>
	private bool IsBoy()
	{
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null && player.RoleAttr != null)
		{
			return player.RoleAttr.IsBoy;
		}
		return false;
	}
}
