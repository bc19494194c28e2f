/*
 * Drives the mall shopping-cart window. On show it takes a MallCartParam and, once the mall
 * catalogue is loaded, copies either the parameter's own goods or the shared MallCartData into
 * shoppingCartGoods, leaving out precious goods. CartGoodsList builds its grid from that
 * dictionary, cart units are registered through AddToCartUnitDic, and Calculate sums their prices
 * into the totals on screen. Paying checks the experience-card limits, asks for confirmation and
 * passes the VIP total to PayUtility; present and ask-for hand the goods and the actual total to
 * the two GoodsPresent panels. Server replies registered in Start either close the window and
 * empty the cart, or rebuild it.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Experience;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PrideLor.Client.Network.SystemSetting;
namespace PrideLor.Client.Logic.Mall
{
	/// <summary>
	/// CartControl
	/// </summary>
	public class CartControl : UIWnd
	{
		/// <summary>
		/// 购物车类型
		/// </summary>
		public enum CartType : byte
		{
			Default,
			SaveCurrent,
			MyWish,
			InfoCard,
			Chat,
			ItemBag,
			CARTTYPE_DIVORCE,
			CARD,
			Mall_ItemDetail,
			UseToChat,
			Prop,
			/// <summary>
			/// Property is a second name for Prop, not a new value, so implicit numbering continues
			/// from Prop: counting Default as 0, Prop and Property are both 10 and
			/// ECart_TogetherGoods is 11.
			/// </summary>
			Property = Prop,
			ECart_TogetherGoods,
			FontEffect,
			ctGift,
			Special,
			Vehicle,
			Marriage,
			LanternPanel,
			ItemTimeLimit,
			NEW_DANCER_GROUP,
			TYPE_CHANGE_GROUP_NAME,
			CartType_Studio,
			StudioMultiAction,
			/// <summary>
			/// Normal, Bag and Buy_Wish share the values of Default, ItemBag and MyWish, so a
			/// switch on CartType cannot have case labels for both names of a pair.
			/// </summary>
			Normal = Default,
			Bag = ItemBag,
			Buy_Wish = MyWish,
		}

		/// <summary>
		/// 主摄像头
		/// </summary>
		[SerializeField]
		private Camera m_MainCamera;

		/// <summary>
		/// 购物车物品面板
		/// </summary>
		[SerializeField]
		private UIDraggablePanel cartGoodsPanel;

		/// <summary>
		/// 购物车物品列表
		/// </summary>
		[SerializeField]
		private CartGoodsList m_CartGoodsList;

		/// <summary>
		/// 总原始价格
		/// </summary>
		[SerializeField]
		private UILabel totalOrgPrice;

		/// <summary>
		/// 总折扣价格
		/// </summary>
		[SerializeField]
		private UILabel totalActPrice;

		/// <summary>
		/// 总拥有PT
		/// </summary>
		[SerializeField]
		private UILabel m_TotalOwnPt;

		/// <summary>
		/// 总拥绑定PT
		/// </summary>
		[SerializeField]
		private UILabel m_TotalOwnBindPt;

		/// <summary>
		/// 总拥有枚金币
		/// </summary>
		[SerializeField]
		private UILabel m_TotalOwnGoldCoin;

		/// <summary>
		/// 送礼
		/// </summary>
		[SerializeField]
		private GoodsPresent presentCtl;

		/// <summary>
		/// 求礼
		/// </summary>
		[SerializeField]
		private GoodsPresent askForCtl;

		/// <summary>
		/// 送礼按钮组
		/// </summary>
		[SerializeField]
		private GameObject presentAll;

		/// <summary>
		/// 求礼按钮组
		/// </summary>
		[SerializeField]
		private GameObject askForAll;

		/// <summary>
		/// 购物新手结果提示
		/// </summary>
		[SerializeField]
		private Transform m_NewGuidePayDock;

		/// <summary>
		/// 新手提示
		/// </summary>
		[SerializeField]
		private Transform m_NewGuidePayTL;

		/// <summary>
		/// 新手提示
		/// </summary>
		[SerializeField]
		private Transform m_NewGuidePayBR;

		/// <summary>
		/// 实际活力值价格单价图标
		/// </summary>
		[SerializeField]
		private UISprite m_iconActualMB;

		/// <summary>
		/// 实际绑定活力值价格单价图标
		/// </summary>
		[SerializeField]
		private UISprite m_iconActualMBbind;

		/// <summary>
		/// 实际金币价格单价图标
		/// </summary>
		[SerializeField]
		private UISprite m_iconActualGlodCoin;

		/// <summary>
		/// 原始活力值价格单价图标
		/// </summary>
		[SerializeField]
		private UISprite m_iconOriginalMB;

		/// <summary>
		/// 原始绑定活力值价格单价图标
		/// </summary>
		[SerializeField]
		private UISprite m_iconOriginalMBbind;

		/// <summary>
		/// 原始金币价格单价图标
		/// </summary>
		[SerializeField]
		private UISprite m_iconOriginalGlodCoin;

		/// <summary>
		/// 全部赠送
		/// </summary>
		[SerializeField]
		private UIImageButton m_BtnPresentAll;

		/// <summary>
		/// 全部求取
		/// </summary>
		[SerializeField]
		private UIImageButton m_BtnAskFor;

		/// <summary>
		/// 购物车类型
		/// </summary>
		private CartType cartType;

		/// <summary>
		/// 总会员折扣价格
		/// </summary>
		private CartUnit.GoodsPrice totalVIPPrice;

		/// <summary>
		/// 总原始价格
		/// </summary>
		private CartUnit.GoodsPrice totalOriginPrice;
		
		/// <summary>
		/// 总折扣价格
		/// </summary>
		private CartUnit.GoodsPrice totalActualPrice;

		/// <summary>
		/// 购物车参数
		/// </summary>
		private MallCartParam cartParam;

		/// <summary>
		/// 购物车体验物品数量
		/// </summary>
		private int m_ExperienceCount = 0;

		/// <summary>
		/// 是否使用体验卡
		/// </summary>
		private bool m_HasExpericeCard = false;

		/// <summary>
		/// 购物车物品集合
		/// </summary>
		private Dictionary<uint, MallGood> shoppingCartGoods = new Dictionary<uint, MallGood>();
		
		/// <summary>
		/// 购物车单元集合
		/// </summary>
		private Dictionary<uint, CartUnit> cartGoodsUnits = new Dictionary<uint, CartUnit>();

		/// <summary>
		/// 购物车贴图名称集合
		/// </summary>
		private List<string> m_IconNameList = new List<string>();

		/// <summary>
		/// 是否需要重置购物车物品集合物品图标显示状态
		/// </summary>
		private bool m_NeedResetChecked;

		#region 属性

		/// <summary>
		/// 购物车ID
		/// </summary>
		public override UIFlag UIID
		{
			// CallMallCart opens the window with this same flag.
			get
			{
				return UIFlag.ui_mallcart;
			}
		}

		/// <summary>
		/// 购物车物品集合
		/// </summary>
		public Dictionary<uint, MallGood> ShoppingCartGoods
		{
			// Returns the live dictionary itself. CartGoodsList reads it on every InitCartList, so
			// any change made here appears at the next rebuild.
			get { return shoppingCartGoods; }
		}

		/// <summary>
		/// 是否使用过体验卡
		/// </summary>
		public bool HasExpericeCard
		{
			get
			{
				// Clear sets this to false, and it becomes true again only in an InitGoods where
				// the main player holds at least one m_ExperienceCard item.
				return m_HasExpericeCard;
			}
		}

		#endregion



		#region 事件

		/// <summary>
		/// 打开窗口
		/// </summary>
		public override void OnShowWnd(WndData wndData)
		{
			// Icon names from the previous showing are dropped before InitGoods appends the new
			// ones.
			m_IconNameList.Clear();

			// The cast is direct, so an ExData of another type throws InvalidCastException. A null
			// ExData gets through the cast, and InitGoodsByParam then throws when it reads
			// CartType.
			cartParam = (MallCartParam)wndData.ExData;

			// Without the catalogue the cart cannot be built yet. RequestMallGoods asks the
			// server, and OnGetGoodsResult later calls InitGoodsByParam with the cartParam saved
			// above.
			if (!MallGoodsData.IsGoodsLoaded)
			{
				RequestMallGoods();
			}
			else
			{
				InitGoodsByParam(cartParam);
			}

			ShowNewGuideArrow();

			base.OnShowWnd(wndData);
		}

		/// <summary>
		/// 关闭窗口
		/// </summary>
		public override void OnHideWnd()
		{
			// Detaches the arrow under the same conditions ShowNewGuideArrow checks before
			// attaching it.
			HideNewGuideArrow();

			base.OnHideWnd();
		}

		#endregion


		/// <summary>
		/// 设置物品价格选择
		/// </summary>
		/// <param name="goodsID"></param>
		/// <param name="priceType"></param>
		public void SetPriceChecked(uint goodsID, byte priceType)
		{
			// Unknown ids are ignored. Once m_NeedResetChecked is set, the stored choice goes back
			// to 0 at the next InitGoods.
			if (shoppingCartGoods.ContainsKey(goodsID))
			{
				shoppingCartGoods[goodsID].m_CheckedPrice = priceType;
			}
		}

		/// <summary>
		/// 添加元素到物品集合
		/// </summary>
		/// <param name="newCartUnit"></param>
		public void AddToCartUnitDic(CartUnit newCartUnit)
		{
			// Null units are ignored, and a unit whose GoodsId is already present replaces the
			// earlier one. This keeps at most one unit per goods id, so Calculate adds each id
			// once.
			if (newCartUnit != null)
			{
				if (cartGoodsUnits.ContainsKey(newCartUnit.GoodsId))
				{
					cartGoodsUnits[newCartUnit.GoodsId] = newCartUnit;
				}
				else
				{
					cartGoodsUnits.Add(newCartUnit.GoodsId, newCartUnit);
				}
			}
		}

		/// <summary>
		/// 根据购物车参数加载购物车
		/// </summary>
		/// <param name="cartData"></param>
		public void InitGoodsByParam(MallCartParam cartData)
		{
			// Does nothing while the catalogue is unloaded. Within this class it is called from
			// OnShowWnd and OnGetGoodsResult.
			if (MallGoodsData.IsGoodsLoaded)
			{
				//购物当前状态
				if (cartData.CartType == CartType.SaveCurrent)
				{
					// A SaveCurrent cart carries its own goods in the parameter. Every other type
					// reads the shared MallCartData.Data, which CallMallCart fills.
					InitGoods(cartData.CartGoods, cartData.CartType);
				}
				else
				{
					InitGoods(MallCartData.Data, cartData.CartType);
				}
			}
		}

		/// <summary>
		/// 加载购物车物品
		/// </summary>
		/// <param name="cartGoods"></param>
		private void InitGoods(Dictionary<uint, MallGood> cartGoods, CartType ct)
		{
			// The copy is needed because ReinitCartData passes shoppingCartGoods itself. Without
			// it, clearing on the next line would empty the very source being iterated.
			Dictionary<uint, MallGood> goodsCopy = new Dictionary<uint, MallGood>(cartGoods);

			shoppingCartGoods.Clear();

			// Precious goods are skipped instead of added, and a single tip follows however many
			// were dropped.
			bool hasPreciousGoods = false;
			foreach (KeyValuePair<uint, MallGood> kvp in goodsCopy)
			{
				//去掉珍品商品
				if (kvp.Value.IsPrecious)
				{
					hasPreciousGoods = true;
				}
				else
				{
					//添加入购物车
					shoppingCartGoods.Add(kvp.Key, kvp.Value);

					//获取图片路径
					m_IconNameList.Add(kvp.Value.m_ItemInfo.m_strIcon);
				}
			}

			if (hasPreciousGoods)
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mall_CanNotAddPreciousGoodsInCart"));
			}
		    
			//是否需要重置商品图标状态
			if (m_NeedResetChecked)
			{
				// m_NeedResetChecked is set only by OnClickClose and is never cleared in this
				// class. After the first close, every InitGoods therefore resets all price choices
				// to 0.
				ClearGoodsChecked();
			}

			cartType = ct;

			// Clear empties cartGoodsUnits and the labels and sets m_HasExpericeCard to false, so
			// it must come before the experience-card check below. The later Calculate only sees
			// units registered through AddToCartUnitDic after this point.
			Clear();

			// The present and ask-for groups are shown only for a Default cart, and only while the
			// HideForIos switch is off. Every other case hides both.
			if (cartType == CartType.Default && !SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
			{
				presentAll.SetActive(true);
				askForAll.SetActive(true);
			}
			else
			{
				presentAll.SetActive(false);
				askForAll.SetActive(false);
			}

			PlayerBase player = CommonLogicData.MainPlayer;
			// Any positive count of the player's m_ExperienceCard items marks the cart as having
			// an experience card.
			if (player!=null&& player.RoleItem.GetAllItemTotalCount(SystemManager.SysMgr.m_ExperienceCard) > 0)
			{
				m_HasExpericeCard = true;
			}

			RefreshCartUI();
		}

		/// <summary>
		/// 移除购物车物品
		/// </summary>
		/// <param name="goodsId"></param>
		public void DeleteCartGoods(uint goodsId)
		{
			// Removes the id from the unit map, the shared MallCartData and the local goods map.
			// It is then gone from the next rebuild and from the next opening of a non-SaveCurrent
			// cart, and the totals are refreshed.
			cartGoodsUnits.Remove(goodsId);

			MallCartData.Remove(goodsId);

			shoppingCartGoods.Remove(goodsId);

			RefreshCartUI();
		}

		/// <summary>
		/// 显示拥有货币数量
		/// </summary>
		public void ShowOwnMoney()
		{
			// With no player or no attributes, the three labels keep what they held, which after
			// Clear is empty text.
			PlayerBase player = CommonLogicData.MainPlayer;
			if (player != null && player.RoleAttr != null)
			{
				m_TotalOwnPt.text = player.RoleAttr.Pt.ToString();
				m_TotalOwnGoldCoin.text = player.RoleAttr.Money.ToString();
				m_TotalOwnBindPt.text = player.RoleAttr.PtBind.ToString();
			}
		}

		/// <summary>
		/// 计算所有的物品
		/// </summary>
        public void Calculate()
        {
            //重置总价格
            totalOriginPrice = new CartUnit.GoodsPrice();
            totalActualPrice = new CartUnit.GoodsPrice();
            // totalVIPPrice is what the actual-price label shows and what PayOff charges.
            // totalActualPrice is what the present and ask-for panels receive.
            totalVIPPrice = new CartUnit.GoodsPrice();
			// Counted afresh on every call, so removing a unit and recalculating lowers it.
			m_ExperienceCount = 0;

            //计算全部物品总价格
            foreach (CartUnit Unit in cartGoodsUnits.Values)
            {

                //计算当前原价
                //如果物品没有参加折扣，就使用实际价格
                if (Unit.OriginGoodsPrice.IsRebate)
                {
                    // Example: a rebated unit with original 100 and actual 80 adds 100 here and 80
                    // to the actual total, while an unrebated unit with actual 50 adds 50 to both.
                    totalOriginPrice = totalOriginPrice + Unit.OriginGoodsPrice;
                }
                else
                {
                    totalOriginPrice = totalOriginPrice + Unit.ActualGoodsPrice;
                }

                //计算真实价格
                totalActualPrice = totalActualPrice + Unit.ActualGoodsPrice;
                //计算VIP会员价格
                totalVIPPrice = totalVIPPrice + Unit.VIPGoodsPrice;

				// Units with SellIndex 100 are counted as experience goods. OnClickPay checks this
				// count against the usage limit.
				if (Unit.SellIndex == 100)
				{
					m_ExperienceCount++;
				}
            }

			// A single experience good in the cart is enough to disable both the present-all and
			// ask-for buttons.
			SetBtnState(m_ExperienceCount==0);

			//显示原始总价
			totalOriginPrice.ToText(totalOrgPrice, totalOrgPrice.font, m_iconOriginalMB, m_iconOriginalMBbind, m_iconOriginalGlodCoin, 1.5f);
			//显示VIP总价
			totalVIPPrice.ToText(totalActPrice, totalActPrice.font, m_iconActualMB, m_iconActualMBbind, m_iconActualGlodCoin, 1.5f);
        }
      
        /// <summary>
        /// 支付后处理
        /// </summary>
        public void PayOffResult()
        {
            // Goes through OnClickClose, so textures are released, totals are cleared and
            // m_NeedResetChecked is set.
            OnClickClose();
        }

		/// <summary>
		/// 监听服务器消息
		/// </summary>
        private void Start()
        {
            //添加消息处理
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT, OnGetGoodsResult);
			
			// Start runs once per component, so each of these handlers is registered once. Each
			// handler works on whatever fields the window holds when its reply arrives.
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_BUYRESULT, OnBuyResult);
           
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_ASKFORRESULT, OnAskForResult);
            
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_SENDRESULT, OnSendResult);

			// Catalogue update packets go to OnCartDataChanged, which reconciles the open cart
			// with the new data.
			NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MALL_AllGoodsInfo, OnCartDataChanged);

        }

        /// <summary>
        /// 刷新购物车界面显示
        /// </summary>
        private void RefreshCartUI()
        {
            // The order is fixed: rebuild the goods list, compute totals, show balances, then
            // reset the scroll position of the panel.
            RefreshCartGoodsList();

            //计算物品的价格
            Calculate();

            //显示拥有的货币数量
            ShowOwnMoney();

            //设置内容的显示位置
            cartGoodsPanel.ResetPosition();
        }

        #region 发送请求

        /// <summary>
        /// 请求商城商品
        /// </summary>
        private void RequestMallGoods()
        {
            GameMsg_C2S_MallGoodsInfo msg_m2s_getMallgoodslist = new GameMsg_C2S_MallGoodsInfo();
            msg_m2s_getMallgoodslist.nGoodType = 0;
            NetworkMgr.SendMsg(msg_m2s_getMallgoodslist);
            // The wait is keyed on the goods-result message type, whose reply OnGetGoodsResult
            // handles.
            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT);
        }

        #endregion

        #region 私有函数

        /// <summary>
        /// 清除数据
        /// </summary>
        private void Clear()
        {
            // Only cartGoodsUnits is emptied, not shoppingCartGoods, so the goods stay while their
            // units and totals are rebuilt. totalVIPPrice is not reset here; Calculate resets it.
            cartGoodsUnits.Clear();
            totalOriginPrice = new CartUnit.GoodsPrice();
            totalActualPrice = new CartUnit.GoodsPrice();
            totalActPrice.text = string.Empty;
            totalOrgPrice.text = string.Empty;
            m_TotalOwnPt.text = string.Empty;
            m_TotalOwnGoldCoin.text = string.Empty;
            m_TotalOwnBindPt.text = string.Empty;
			m_HasExpericeCard = false;
        }

        /// <summary>
        /// 清除物品图标选择
        /// </summary>
        private void ClearGoodsChecked()
        {
            // Only a member of each stored good is written, not the dictionary itself, so
            // enumerating Keys stays valid.
            foreach (uint goodsID in shoppingCartGoods.Keys)
            {
                shoppingCartGoods[goodsID].m_CheckedPrice = 0;
            }
        }

        /// <summary>
        /// release all atlas
        /// </summary>
        private void ReleaseAllAtlas()
        {
            foreach (KeyValuePair<uint, CartUnit> kvp in cartGoodsUnits)
            {
                kvp.Value.ReleaseCartTexture();
            }

            m_IconNameList.Clear();
        }

        #endregion

        #region UI交互

        /// <summary>
        /// 关闭窗口按钮
        /// </summary>
        private void OnClickClose()
        {
            // From now on every InitGoods resets the price choices through ClearGoodsChecked.
            m_NeedResetChecked = true;

            // Textures are freed while cartGoodsUnits still holds the units. The Clear on the next
            // step empties it.
            ReleaseAllAtlas();

            Clear();

            UIMgr.CloseUI(this);

            // Tells the guide system to show its arrow again once the cart is closed.
            Messenger.Broadcast("NewGuide_ShowGuideArrow");
        }

        /// <summary>
        /// 求以太币
        /// </summary>
        private void OnClickAskFor()
        {
            // The ask panel is activated and the list refreshed. Its InitGoods coroutine then
            // receives the cart goods and the actual total, not the VIP total.
            askForCtl.Activate();
            RefreshCartGoodsList();
            StartCoroutine(askForCtl.InitGoods(shoppingCartGoods, totalActualPrice));
        }

        /// <summary>
        /// 送以太币
        /// </summary>
        private void OnClickPresent()
        {
            // Same as the ask-for path but with the present panel, and the goods list is not
            // refreshed first.
            presentCtl.Activate();
            StartCoroutine(presentCtl.InitGoods(shoppingCartGoods, totalActualPrice));

            //提示专属界面避免责任机制
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Present_Avoid_Responsibility"));
        }

        /// <summary>
        /// 支付
        /// </summary>
        private void OnClickPay()
        {
            // Payment is refused with a tip when no units are registered, even if
            // shoppingCartGoods has entries.
            if (cartGoodsUnits.Count == 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_EmptyCart"));
                return;
            }

			if (m_ExperienceCount > 0)
			{
				PrideLor.Client.Network.Experience.ExperienceCardInfo info = ExperienceData.m_ExperienceCardInfo;
				// The used count plus the experience goods in the cart may not exceed the limit.
				// For example, 2 used and 2 in the cart with a limit of 3 gives 4 > 3, so payment
				// is refused.
				if (info.m_HasUsedTime + m_ExperienceCount > SystemManager.SysMgr.m_ExperienceMaxUsedTime)
				{
					TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ExperienceOver", string.Empty, SystemManager.SysMgr.m_ExperienceMaxUsedTime.ToString()));
					return;
				}

				// Collects the names of experience goods the card info reports as already used,
				// with the localized comma placed before every name except the first. Any hit
				// blocks payment and lists those names.
				int experienceCount = 0;
				StringBuilder arrUnUseCard = new StringBuilder();
				//看看有没有重复使用体验卡
				foreach (CartUnit cartUnit in cartGoodsUnits.Values)
				{
					if (cartUnit.SellIndex == 100 && info.HasUsedItem(cartUnit.GoodsId))
					{
						if (experienceCount != 0)
						{
							arrUnUseCard.Append(SystemTips.GetTipsContent("All_Comma"));
						}
						arrUnUseCard.Append(cartUnit.itemInfo.m_strName);
						experienceCount++;
					}
				}
				if (experienceCount > 0)
				{
					TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_ExperienceRepeatTips", string.Empty, arrUnUseCard.ToString()));
					return;
				}
			}

            //确认购买
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Goods_SurePaying"), PayOff);
        }

        /// <summary>
        /// 支付
        /// </summary>
        private void PayOff()
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player == null)
            {
                Debug.LogError("CartControl PayOff, NewPlayer can not be null.");
                return;
            }

            // The player's Pt, Money and PtBind are packed into a GoodsPrice. PayUtility.OnPayOff
            // receives it with the VIP total, plus QueryWhetherNeedCharge and OnBuyGoods as its
            // two callbacks.
            CartUnit.GoodsPrice playerGP = new CartUnit.GoodsPrice(player.RoleAttr.Pt, player.RoleAttr.Money, player.RoleAttr.PtBind);

            PayUtility.OnPayOff(totalVIPPrice, playerGP, QueryWhetherNeedCharge, OnBuyGoods);
        }

        /// <summary>
        /// 支付成功处理
        /// </summary>
        private void PaySuccess()
        {
			// The backstage-lock tip is only extra. The window closes and the shared cart is
			// emptied in both cases.
			if (CatWalkData.TimeStage == CatWalkTimeStage.BackstageLock)
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkBackStageLock_BagTips"));
			}
            PayOffResult();
            //清空购物车
            PrideLor.Client.Logic.Mall.MallCartData.Clear();
        }

        /// <summary>
        /// 购买物品
        /// </summary>
        /// <param name="o"></param>
        private void OnBuyGoods(object o)
        {
            // Every good still in shoppingCartGoods goes into one bill.
            GoodsBill goodsBill = new GoodsBill();
            foreach (MallGood good in shoppingCartGoods.Values)
            {
                goodsBill.Add(good);
            }

            // The mode passed to MallUtil.OnBuy is 1 for a SaveCurrent cart and 0 for every other
            // type.
            if (cartType == CartType.SaveCurrent)
            {
                MallUtil.OnBuy(goodsBill, 1);
            }
            else
            {
                MallUtil.OnBuy(goodsBill, 0);
            }
        }

        /// <summary>
        /// 获取商城销售物品结果
        /// </summary>
        /// <param name="msg"></param>
        private void OnGetGoodsResult(GameMsgBase msg)
        {
            // Replies to RequestMallGoods. The message body is not read; only the saved cartParam
            // is used.
            InitGoodsByParam(cartParam);
        }

        /// <summary>
        /// 购买结果
        /// </summary>
        /// <param name="msg"></param>
        private void OnBuyResult(GameMsgBase msg)
        {
			// A message of another type casts to null and is ignored.
			GameMsg_S2C_MallMallBuyResult msg_s2c_buyresult = msg as GameMsg_S2C_MallMallBuyResult;
            //购买成功
            if (msg_s2c_buyresult != null)
            {
                // Result 0 shows the success tip, runs PaySuccess when it is confirmed, and
                // notifies the quest system.
                if (msg_s2c_buyresult.nResult == 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Goods_Pay_OK"), PaySuccess);

					Messenger<uint>.Broadcast("QuestFunction", (uint)QuestTalkDisplayState.MallIsPaySucceed);
                }
                else if (msg_s2c_buyresult.nResult == 4)
                {
                    // Result 4 leads to the recharge prompt instead of a tip.
                    QueryWhetherNeedCharge();
                }
                else if (msg_s2c_buyresult.strReturn == "MALL_TRANSFORM_BUY")
				{
					// This return string is checked only for results other than 0 and 4, and it
					// also ends in PaySuccess. Its text comes from the tip keyed by that same
					// string.
					TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg_s2c_buyresult.strReturn), PaySuccess);
				}
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg_s2c_buyresult.strReturn));
                }
            }
        }

        /// <summary>
        /// 求购回包
        /// </summary>
        /// <param name="msg"></param>
        private void OnAskForResult(GameMsgBase msg)
        {
			// A non-matching type is ignored.
			GameMsg_S2C_MallMallAskForResult msg_s2c_askresult = msg as GameMsg_S2C_MallMallAskForResult;
			if (msg_s2c_askresult != null)
			{
				// On result 0 the ask panel finishes, the window closes and the shared cart is
				// emptied. The tip keyed by strReturn is shown for every result, success included.
				if ( msg_s2c_askresult.nResult == 0)
				{
					askForCtl.SendResult();
					PayOffResult();
					//清空购物车
					MallCartData.Clear();
				}
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg_s2c_askresult.strReturn));
			}
           
        }

        /// <summary>
        /// 赠送结果
        /// </summary>
        /// <param name="msg"></param>
        private void OnSendResult(GameMsgBase msg)
        {
			// Follows the same steps as OnAskForResult, but with the present panel.
			GameMsg_S2C_MallMallSendResult msg_s2c_sendresult = msg as GameMsg_S2C_MallMallSendResult;
			if (msg_s2c_sendresult != null)
			{
				if (msg_s2c_sendresult.nResult == 0)
				{
					presentCtl.SendResult();
					PayOffResult();
					//清空购物车
					MallCartData.Clear();
				}
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(msg_s2c_sendresult.strReturn));
			}
          
        }

        /// <summary>
        /// 询问是否要充值
        /// </summary>
        private void QueryWhetherNeedCharge()
        {
            // The yes/no box gets a custom recharge label. Confirming goes to AskForCharge. This
            // is reached from PayUtility's callback and from buy result 4.
            string queryStr = SystemTips.GetTipsContent("Goods_AskForCharge");
            string okStr = SystemTips.GetTipsContent("All_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(queryStr, okStr, AskForCharge);
        }

        /// <summary>
        /// 请求充值
        /// </summary>
        private void AskForCharge()
        {
            // Recharge requires both the Recharge function switch and the settings flag; otherwise
            // a not-open tip is shown.
            if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
            {
                MainLogic.RequestRecharge();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"));
            }
        }
        #endregion



        #region 开放给外界状态调用

        /// <summary>
        /// 打开商城购物车，用于对外接口调用
        /// </summary>
        /// <param name="type">根据类型进行物品的购买购物车类型</param>
        /// <param name="itemList">物品列表，需要购买的物品</param>
        public static void CallMallCart(CartType type, List<uint> itemList)
        {
            //将要买的东西加载到购物车里面去，然后显示出购物车
            MallCartData.Clear();
            // Replaces the shared cart contents with itemList; a null list throws at Count.
            // CartGoods is left null, so type must be one that reads MallCartData.Data: with
            // SaveCurrent, InitGoods would get null and the Dictionary copy constructor throws.
            int itemCount = itemList.Count;
            for (int i = 0; i < itemCount; i++)
            {
                MallCartData.Add(itemList[i]);
            }

            MallCartParam cartData = new MallCartParam();
            cartData.CartType = type;
            // OnShowWnd reads this parameter when the window opens.
            UIMgr.ShowUISync(UIFlag.ui_mallcart, cartData);
        }

        #endregion

        /// <summary>
        /// 购物车数据更新通知，协议返回的数据要实例化可能要很久，所以这里不能直接覆盖掉，否则引起数据访问未知错误
        /// </summary>
        /// <param name="msg"></param>
        public void OnCartDataChanged(GameMsgBase msg)
        {
            // Catalogue data comes in several packets. The check runs only on the last one, where
            // m_CurrentIndex equals m_Total.
            GameMsg_S2C_AllMallGoodsInfo msg_s2c_AllMallGoodsInfo = msg as GameMsg_S2C_AllMallGoodsInfo;
            //当物品报请发送全部生成协议后，将所有数据与购物车数据进行检查，检查其中是否存在被删除了与被更新了
            if (msg_s2c_AllMallGoodsInfo != null && msg_s2c_AllMallGoodsInfo.m_CurrentIndex == msg_s2c_AllMallGoodsInfo.m_Total)
            {
                // Removals and replacements are collected first and applied after the loop,
                // because changing shoppingCartGoods while it is being enumerated would throw.
                List<uint> removeItem = new List<uint>();
                List<MallGood> updateItem = new List<MallGood>();

                MallGood newGoodData = null;
                string removeItemNames = string.Empty;
                string updateItemNames = string.Empty;

                //业务逻辑处理
                foreach (KeyValuePair<uint, MallGood> kvp in shoppingCartGoods)
                {
                    //获取当前的商城数据
                    newGoodData = MallGoodsData.GetMallGoods(kvp.Key);

                    // A cart id missing from the new catalogue is marked for removal, and its name
                    // is collected when item info exists.
                    if (newGoodData == null)//当旧数据存在，新数据不存在的记录，添加到移除映射表中  
                    {
                        removeItem.Add(kvp.Key);

						if (kvp.Value != null && kvp.Value.m_ItemInfo!=null)
						{
							removeItemNames += kvp.Value.m_ItemInfo.m_strName + ",";
						}
                    }
                    else if (!newGoodData.IsGoodsChanged(kvp.Value)) //新旧数据中记录都存在的记录，判断是否有不一致的地方，添加到更新映射表中
                    {
						// When IsGoodsChanged returns false for the stored entry, the catalogue's
						// new object is marked to replace it.
						updateItem.Add(newGoodData);

						if (kvp.Value != null && kvp.Value.m_ItemInfo != null)
						{
							updateItemNames += kvp.Value.m_ItemInfo.m_strName + ",";
						}
					}

                    //对象为新增对象不用处理，由于没有数据时是不可能加进购物车，故将不用对新增对象做处理
                }

                //没有不对应的商品
                if (removeItem.Count == 0 && updateItem.Count == 0)
                {
                    // With no stale entries, the cart is rebuilt straight away through
                    // ReinitCartData.
                    ProcRefreshCartData();
                }
                else
                {
					string tipsMsg = string.Empty;
					if (removeItem.Count > 0)
					{
						// Substring drops the trailing comma the loop appended; for example "A,B,"
						// becomes "A,B". ProcRefreshCartData is passed as the tip box's OK
						// callback.
						tipsMsg += SystemTips.GetTipsContent("Goods_HotUpdate_Cart_Remove", string.Empty, removeItemNames.Substring(0, removeItemNames.Length - 1)) + "\n";
					}
					if (updateItem.Count > 0)
					{
						tipsMsg += SystemTips.GetTipsContent("Goods_HotUpdate_Cart_Update", string.Empty, updateItemNames.Substring(0, updateItemNames.Length - 1)) + "\n";
					}
					tipsMsg += SystemTips.GetTipsContent("Goods_HotUpdate_Cart_Tip");

                    TipsBoxMgr.ShowOKTipsBox(tipsMsg, ProcRefreshCartData);

                    // The edits run in this same call, right after the box is shown.
                    if (null != shoppingCartGoods)
                    {
                        //执行操作
                        //删除数据
                        int removeDataCount = removeItem.Count;
                        for (int i = 0; i < removeDataCount; i++)
                        {
                            shoppingCartGoods.Remove(removeItem[i]);
                        }

                        //更新数据
                        int updateDataCount = updateItem.Count;
                        for (int i = 0; i < updateDataCount; i++)
                        {
                            // Each replacement is stored under its own m_nType, overwriting or
                            // adding that entry; null entries are only logged.
                            MallGood pGood = updateItem[i];
                            if (pGood != null)
                            {
                                //添加或覆盖
                                shoppingCartGoods[pGood.m_nType] = pGood;
                            }
                            else
                            {
                                Debug.LogError("CartControl OnCartDataChanged failed.MallGood can not be null.");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新购物车列表
        /// </summary>
        private void RefreshCartGoodsList()
        {
            // Skipped when no list is assigned in the Inspector.
            if (m_CartGoodsList != null)
            {
                m_CartGoodsList.InitCartList();
            }
        }

        /// <summary>
        /// 处理购物车数据刷新
        /// </summary>
        private void ProcRefreshCartData()
        {
            // Runs the rebuild as a coroutine on this component so it can spread over several
            // frames.
            StartCoroutine(ReinitCartData());
        }

        /// <summary>
        /// 重新初始化购物车数据
        /// </summary>
        /// <returns></returns>
        private IEnumerator ReinitCartData()
        {
            // Rebuilds from shoppingCartGoods itself, which InitGoods copies before clearing it.
            // Two frames then pass before the open panels are refilled.
            InitGoods(shoppingCartGoods, cartType);
            yield return null;
            yield return null;

            IEnumerator itor = null;
            // Only panels active in the hierarchy are refilled, using the actual total that
            // InitGoods has just recalculated.
            if (askForCtl != null && askForCtl.gameObject.activeInHierarchy)
            {
                itor = askForCtl.InitGoods(shoppingCartGoods, totalActualPrice);
                // The inner coroutine is stepped by hand, one MoveNext per frame. Whatever it
                // yields is discarded, so each of its steps takes exactly one frame, and the two
                // panels refill one after the other.
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
            if (presentCtl != null && presentCtl.gameObject.activeInHierarchy)
            {
                itor = presentCtl.InitGoods(shoppingCartGoods, totalActualPrice);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// 展示新手教学提示
        /// </summary>
        private void ShowNewGuideArrow()
        {
            // The arrow appears only while the mall window that opened this cart is in guide mode
            // at the GuideMall step. A blocking guide also passes the camera and the TL and BR
            // transforms; a non-blocking guide passes only the dock and direction.
            if (cartParam != null
                && cartParam.UIMallCtl != null
                && cartParam.UIMallCtl.InGuide
                && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePayDock, GuideArrowDir.T2B, m_MainCamera, m_NewGuidePayTL, m_NewGuidePayBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuidePayDock, GuideArrowDir.T2B);
                }
            }
        }

        /// <summary>
        /// 移除新手教学提示
        /// </summary>
        private void HideNewGuideArrow()
        {
            if (cartParam != null
                && cartParam.UIMallCtl != null
                && cartParam.UIMallCtl.InGuide
                && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMall)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
            }
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        /// <param name="isActive"></param>
        private void SetBtnState(bool isActive)
        {
            // Both buttons always share one enabled state.
            m_BtnPresentAll.isEnabled = isActive;
            m_BtnAskFor.isEnabled = isActive;
        }
    }
}
