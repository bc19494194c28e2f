/*
 * Displays the single gift slot of the time egg setting cart. OnInit loads the goods' icon
 * asynchronously, shows one checkbox per nonzero price tier (up to three) and prices the checked
 * tier. The settings controller reads the result through OriginGoodsPrice and ActualGoodsPrice
 * when NoticeCalculate calls its Calculate. Null goods, delete and disable all fall back to the
 * default icon and release the texture request.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Logic.Mall;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.TimeEgg;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Amusement;

public class TimeEggSetting_CartUnit : MonoBehaviour {
	[SerializeField]
	private TimeEggSetting_Ctrl m_EggSettingCtrl;
	[SerializeField]
	private UITexture goodsIcon;
	[SerializeField]
	private GameObject m_LoadingTexture;
	[SerializeField]
	private UISprite tagIcon;
	[SerializeField]
	private UILabel goodsName;
	[SerializeField]
	private UICheckbox sevenDays;
	[SerializeField]
	private UICheckbox thirtyDays;
	[SerializeField]
	private UICheckbox forever;
	[SerializeField]
	private UILabel sevenLabel;
	[SerializeField]
	private UILabel thirtyLabel;
	[SerializeField]
	private UILabel foreverLabel;
	[SerializeField]
	private UILabel sevenLabelChoosed;
	[SerializeField]
	private UILabel thirtyLabelChoosed;
	[SerializeField]
	private UILabel foreverLabelChoosed;
	[SerializeField]
	private UILabel actualPrice;
	[SerializeField]
	private UILabel rebate;
	[SerializeField]
	private GameObject m_NoneRes;
	[SerializeField]
	private Texture2D m_DefaultIcon;
	[SerializeField]
	private GameObject m_DeleteBtn;
	
	private MallGood m_mallGoods;
	/// <summary>
	/// Holds the icon asset last requested, so its load callback can be released when the goods
	/// change. It is null after a reset.
	/// </summary>
	private string m_AssetName = string.Empty;

	private void Start() {
		GlobalFunc.SetFont(gameObject);
	}
	
	/// <summary>
	/// These three lists run in parallel by slot: index 0 is seven days, 1 is thirty days and 2 is
	/// forever, in the order CheckLabels adds them.
	/// </summary>
	private List<UICheckbox> checkboxes = new List<UICheckbox>();
	private List<UILabel> labels = new List<UILabel>();
	private List<UILabel> labelsChoosed = new List<UILabel>();
	
	/// <summary>
	/// prices maps a tier index (0 to 3, from m_nPrice to m_nPrice3) to its price. list holds the
	/// present tier indexes in ascending order, so slot i shows tier list[i].
	/// </summary>
	private Dictionary<uint, uint> prices = new Dictionary<uint, uint>();
	private List<uint> list = new List<uint>();

	private int actualCount;
	/// <summary>
	/// Caps the visible tiers at the three checkboxes.
	/// </summary>
	private int labelCount = 3;
	private uint nActualPrice;
	private uint nOriginPrice;

	private List<string> numbersLabel = new List<string>();
	
	private CartUnit.GoodsPrice actualGP = new CartUnit.GoodsPrice();
	private CartUnit.GoodsPrice originGP = new CartUnit.GoodsPrice();
	
	private CItemInfo itemInfo {
		get {
			return m_mallGoods.m_ItemInfo;
		}
	}
	
	public MallGood MallGoods {
		get {
			return m_mallGoods;
		}
	}
	
	private uint Rebate {
		get {
			return m_mallGoods.m_nDiscount;
		}
	}
	
	
	private uint CouponRate {
		get {
			return m_mallGoods.m_nUseChangePercent;
		}
	}
	
	public CartUnit.GoodsPrice OriginGoodsPrice {
		get {
			return originGP;
		}
	}

	public CartUnit.GoodsPrice ActualGoodsPrice {
		get {
			return actualGP;
		}
	}

	/// <summary>
	/// Passing the goods already shown does nothing, so the icon is not reloaded. A different goods
	/// first releases the old icon request and then runs Init. Null resets to the default.
	/// </summary>
	public void OnInit(MallGood mallGoods) {
		EnableLoadingTexture(false);
		MallGood newGoods = mallGoods;
		if (newGoods != null) {
			if (m_mallGoods != newGoods) {
				if (m_AssetName != null)
					IconLoader.ReleaseTexture(m_AssetName, LoadTexFinish);

				Init(newGoods);
			}
		}
		else {
			InitDefault();
		}
	}
	
	private void EnableLoadingTexture(bool isEnable) {
		m_LoadingTexture.SetActive(isEnable);
	}

	//Load texture callback
	private void LoadTexFinish(string strKey) {
		// When the loader has no texture for the key, the default cart icon is used. The loading
		// indicator is hidden in both cases.
		Texture tex = IconLoader.GetTexture(strKey);
		if (tex != null) {
			goodsIcon.mainTexture = tex;
			goodsIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
		}
		else {
			SetToDefaultTimeEggCartIcon();
			Debug.Log("TimeEggSetting_CartUnit LoadTexFinish,No Texture: " + strKey + " not exist");
		}
		
		EnableLoadingTexture(false);
	}

	private void Init(MallGood mallGoods) {
		bool enableClick = true;
		// Clear hides every checkbox. CheckLabels then shows only the tiers that have a price.
		Clear();
		m_DeleteBtn.SetActive(true);
		
		m_mallGoods = mallGoods;
		
		// Coupon use is switched off on the goods object before pricing.
		m_mallGoods.m_bUseCoupon = false;
		
		goodsName.text = itemInfo.m_strName;
		CheckLabels();
		MallUtil.SetTagIconForGoods(m_mallGoods, tagIcon, false);
		tagIcon.gameObject.SetActive(false);		// 无需显示角标
		m_AssetName = itemInfo.m_strIcon;
		EnableLoadingTexture(true);
		IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadTexFinish);

		//已经拥有装扮道具的不能点选
		if (CommonValue.s_PackageType == Package_Type.New)
		{
			// Under the New package type, a clothing item whose m_bIsNew is false sets enableClick
			// to false, which shows m_NoneRes.
			if (itemInfo.IsCloth())
			{
				if (!itemInfo.m_bIsNew)
				{
					enableClick = false;
				}
			}
		}
		
		if (m_NoneRes != null)
			m_NoneRes.SetActive(!enableClick);
	}

	private void Clear() {
		goodsName.text = string.Empty;
		actualPrice.text = string.Empty;
		rebate.text = string.Empty;
		sevenDays.gameObject.SetActive(false);
		thirtyDays.gameObject.SetActive(false);
		forever.gameObject.SetActive(false);
		m_DeleteBtn.SetActive(false);
		tagIcon.gameObject.SetActive(false);
	}

	private void CheckLabels() {
		ConfigNumbersLabel();

		checkboxes.Add(sevenDays);
		checkboxes.Add(thirtyDays);
		checkboxes.Add(forever);
		
		labels.Add(sevenLabel);
		labels.Add(thirtyLabel);
		labels.Add(foreverLabel);
		
		labelsChoosed.Add(sevenLabelChoosed);
		labelsChoosed.Add(thirtyLabelChoosed);
		labelsChoosed.Add(foreverLabelChoosed);
		
		prices = new Dictionary<uint, uint>();
		list = new List<uint>();
		// For example, prices 0, 10, 0, 50 give prices {1:10, 3:50}, list [1,3] and actualCount 2.
		// Slot 0 is then labelled numbersLabel[1] and slot 1 numbersLabel[3].
		if (m_mallGoods.m_nPrice > 0) {
			prices[0] = m_mallGoods.m_nPrice;
			list.Add(0);
		}
		if (m_mallGoods.m_nPrice1 > 0) {
			prices[1] = m_mallGoods.m_nPrice1;
			list.Add(1);
		}
		if (m_mallGoods.m_nPrice2 > 0) {
			prices[2] = m_mallGoods.m_nPrice2;
			list.Add(2);
		}
		if (m_mallGoods.m_nPrice3 > 0) {
			prices[3] = m_mallGoods.m_nPrice3;
			list.Add(3);
		}

		// With all four tiers priced, the count is clipped to 3, so tier 3 gets no slot.
		actualCount = prices.Count;
		if (actualCount > 3)
			actualCount = labelCount;
		
		for (int i = 0, count = actualCount; i < count; i++) {
			checkboxes[i].gameObject.SetActive(true);
			labels[i].text = numbersLabel[(int)list[i]];
			labelsChoosed[i].text = numbersLabel[(int)list[i]];
		}

		// The last visible slot, which holds the highest tier shown, starts checked.
		checkboxes[actualCount - 1].isChecked = true;

		// 将最终价计算放在最后一步
		OnActivate(true);
	}

	/// <summary>
	/// On the checked slot, the plain label is swapped for the chosen label, that tier is priced
	/// and its index is stored in m_nIndexInMap. If several slots were checked, the last one would
	/// win.
	/// </summary>
	private void CalculatePrice() {
		for (int i = 0; i < actualCount; i++) {
			if (checkboxes[i].isChecked) {
				labels[i].gameObject.SetActive(false);
				labelsChoosed[i].gameObject.SetActive(true);
				CalculatePrice(prices[list[i]]);
				m_mallGoods.m_nIndexInMap = (byte)list[i];
			}
			else {
				labels[i].gameObject.SetActive(true);
				labelsChoosed[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The price is scaled by the TimeEggData.GiftRebate percentage. For discounted goods, the two
	/// percentages are multiplied first. For example, GiftRebate 80, Rebate 90 and price 200 give
	/// 72 and an actual price of 144, and the origin price of 200 is kept with the rebate flag.
	/// Without a discount, the same price gives 160 and an origin of 0.
	/// </summary>
	private void CalculatePrice(uint priceM) {
		nActualPrice = priceM;
		nOriginPrice = priceM;

		uint newGiftRebate = TimeEggData.GiftRebate;
		if (MallUtil.IsRebate(m_mallGoods)) {
			newGiftRebate = (uint)((float)newGiftRebate * Rebate / 100.0f);
			nActualPrice = (uint)((nActualPrice * newGiftRebate) / 100.0f);
			actualGP = new CartUnit.GoodsPrice(nActualPrice, 0, 0, true);
			originGP = new CartUnit.GoodsPrice(nOriginPrice, 0, 0, true);
		}
		else {
			nActualPrice = (uint)((nActualPrice * newGiftRebate) / 100.0f);
			actualGP = new CartUnit.GoodsPrice(nActualPrice, 0, 0);
			originGP = new CartUnit.GoodsPrice(0, 0, 0);
		}
		
		uint priceM1 = actualGP.PriceM;
		actualPrice.text = priceM1.ToString() + SystemTips.GetTipsContent("All_MCoin");
		// The rebate text appears only when the combined percentage is below 100.
		if (newGiftRebate < 100)
			rebate.text = SystemTips.GetTipsContent("TimeEgg_Rebate", new string[] { string.Empty, newGiftRebate.ToString() });
		else
			rebate.text = string.Empty;
	}

	private void OnActivate(bool activatied) {
		if (activatied)
			CalculatePrice();
	
		NoticeCalculate();
	}
	
	private void ConfigNumbersLabel() {
		numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
	}

	/// <summary>
	/// Tells the controller the gift is now 0, resets the slot, then asks the controller to
	/// recompute its totals.
	/// </summary>
	void OnClickDelete() {
		if (m_EggSettingCtrl != null)
			m_EggSettingCtrl.OnChooseGiftEnd(0);
		InitDefault();
		NoticeCalculate();
	}

	/// <summary>
	/// Releases by the current goods' icon when there is one, otherwise by the last requested asset
	/// name. Both are then nulled, so the next OnInit treats any goods as new.
	/// </summary>
	private void InitDefault() {
		SetToDefaultTimeEggCartIcon();
		if (m_mallGoods != null)
			IconLoader.ReleaseTexture(m_mallGoods.m_ItemInfo.m_strIcon, LoadTexFinish);
		else if (m_AssetName != null)
			IconLoader.ReleaseTexture(m_AssetName, LoadTexFinish);
		
		m_mallGoods = null;
		m_AssetName = null;
		Clear();
	}
	
	/// <summary>
	/// Because hiding resets the cart, a later OnInit with the same goods reloads it instead of
	/// being skipped.
	/// </summary>
	private void OnDisable() {
		InitDefault();
	}

	private void NoticeCalculate() {
		if (m_EggSettingCtrl != null) {
			m_EggSettingCtrl.Calculate();
		}
	}

	/// <summary>
	/// 设置购物车默认图
	/// </summary>
	void SetToDefaultTimeEggCartIcon() {
		goodsIcon.mainTexture = m_DefaultIcon;
		goodsIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultIcon);
	}
}
