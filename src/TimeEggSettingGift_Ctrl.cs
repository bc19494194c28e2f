/*
 * Runs the gift-picking panel of the time egg setup. Show fills the wish grid from TimeEggData's
 * desire list and the recommended grid from its gift list, filtered by sex. It then keeps a
 * pending goods id that OnChooseGift toggles and both grids read through IsChooseGoods. Confirm
 * hands the pending id to the settings controller. Close hands back the id that Show received.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Common;

public class TimeEggSettingGift_Ctrl : MonoBehaviour { 
	[SerializeField]
	private TimeEggSetting_Ctrl m_SettingCtrl;
	[SerializeField]
	private TimeEggSetting_GoodsGrid m_WishGrid;
	[SerializeField]
	private TimeEggSetting_GoodsGrid m_RecommendGrid;
	[SerializeField]
	private UILabel m_LabelDesire;
	[SerializeField]
	private UILabel m_LabelGift;
	
	/// <summary>
	/// m_CurGift is the pending choice, where 0 means none. m_TempGift keeps the id passed to Show
	/// so that closing can restore it.
	/// </summary>
	private uint m_CurGift = 0;
	private uint m_TempGift = 0;

	void Start() {
		m_LabelDesire.text = SystemTips.GetTipsContent("TimeEgg_LabelDesire");
		m_LabelGift.text = SystemTips.GetTipsContent("TimeEgg_LabelGift");
	}

	/// <summary>
	/// Goods ids that MallGoodsData cannot resolve are skipped, so a grid may show fewer cells than
	/// the list has ids.
	/// </summary>
	public void Show(uint gift, Sex_Type sex) {
		m_CurGift = gift;
		m_TempGift = gift;
		gameObject.SetActive(true);
		if (m_WishGrid != null) {
			List<MallGood> giftList = new List<MallGood>();
			int count = TimeEggData.GetDesireList().Count;
			for (int i = 0; i < count; i ++) {
				MallGood mallGoods = MallGoodsData.GetMallGoods(TimeEggData.GetDesireList()[i]);
				if (mallGoods != null)
					giftList.Add(mallGoods);
			}
			m_WishGrid.InitGoods(giftList);
		}
		if (m_RecommendGrid != null) {
			List<MallGood> giftList = new List<MallGood>();
			int count = TimeEggData.GetGiftList().Count;
			for (int i = 0; i < count; i ++) {
				MallGood mallGoods = MallGoodsData.GetMallGoods(TimeEggData.GetGiftList()[i]);
				// Only goods whose sex requirement is Sex_Both or equals the passed sex are
				// recommended.
				if (mallGoods != null)
					if (mallGoods.m_ItemInfo.m_SexNeed == Sex_Type.Sex_Both || mallGoods.m_ItemInfo.m_SexNeed == sex)
						giftList.Add(mallGoods);
			}
			m_RecommendGrid.InitGoods(giftList);
		}
	}

	/// <summary>
	/// The grids compare against the pending choice, not the confirmed one, so a toggle shows
	/// before it is confirmed.
	/// </summary>
	public bool IsChooseGoods(uint goodsID) {
		return goodsID == m_CurGift;
	}


	/// <summary>
	/// Tapping the chosen goods again clears it to 0, and tapping another replaces it. For example,
	/// with 5 chosen, tapping 5 gives 0 and tapping 7 gives 7. Both grids are refreshed because
	/// either may still draw the old choice.
	/// </summary>
	public void OnChooseGift(TimeEggSetting_GoodsUnit unit) {
		if (m_CurGift != unit.GoodsData.m_nType)
			m_CurGift = unit.GoodsData.m_nType;
		else
			m_CurGift = 0;

		if (m_WishGrid != null)
			m_WishGrid.RefreshState();
		if (m_RecommendGrid != null)
			m_RecommendGrid.RefreshState();
	}

	void OnClickCloseBtn() {
		Hide();
		ChooseGift(m_TempGift);	// 取消选择，回滚到之前的状态
	}

	/// <summary>
	/// The pending id is passed even when it is 0, which clears the gift.
	/// </summary>
	void OnClickConfirmBtn() {
		Hide();
		ChooseGift(m_CurGift);
	}

	void Hide() {
		gameObject.SetActive(false);
	}

	void ChooseGift(uint gift) {
		if (m_SettingCtrl != null)
			m_SettingCtrl.OnChooseGiftEnd(gift);
	}
}
