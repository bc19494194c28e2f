/*
 * Drives one cell that displays a goods entry: an icon, a name label, a second label for a count
 * or time left, and markers for VIP reward, cloth effect and an unresolved resource. Each Init
 * overload first frees whatever icon the previous content requested, then starts an async icon
 * load. When that load completes, it swaps in the texture or the default one and hides the loading
 * object. Currencies and experience are looked up by numeric type and leave the button disabled;
 * catalog items are looked up by id, enable the button, and show either a count or a time limit.
 * OnDisable frees the icon and hides the VIP marker.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;


public class GlobUI_GoodsItem : DragpanelItem 
{
	[SerializeField]
	private UILabel m_NameLabel = null;
	[SerializeField]
	private UILabel m_OtherLabel = null;
	[SerializeField]
	public UITexture m_IconSprite = null;
	[SerializeField]
	private Texture2D m_DefaultTexture = null;
	[SerializeField]
	private GameObject m_LoadingTexture = null;
	[SerializeField]
	private UIDragPanelContents m_PanelContent = null;
	[SerializeField]
	private UIImageButton m_Button = null;
	[SerializeField]
	private GameObject m_NoneRes = null; //UI未解析完成效果
	[SerializeField]
	private UISprite m_VipIconSprite = null;
	
	[SerializeField]
	private UIClothEffectSign m_EffectSign = null; //装备时装效果标识

	private CItemInfo m_CurItemInfo;
	private bool m_IsVipReward = false;
	/// <summary>
	/// Set only by the icon-name overload; freeing releases it separately from the item-info icon.
	/// </summary>
	private string m_CurIconName;
	

	public CItemInfo CurItemInfo {
		get {
			return m_CurItemInfo;
		}
	}

	public override UIDragPanelContents DragPanelContents {
		get {
			return m_PanelContent;
		}
	}

	/// <summary>
	/// The VIP marker is hidden in Awake and OnDisable, so this must be set again after every
	/// re-enable.
	/// </summary>
	public bool IsVipReward {
		get {
			return m_IsVipReward;
		}
		set {
			m_IsVipReward = value;
			if (m_VipIconSprite != null) {
				m_VipIconSprite.gameObject.SetActive(m_IsVipReward);
			}
		}
	}

	private void Awake()
	{
		if(m_VipIconSprite!=null)m_VipIconSprite.gameObject.SetActive (false);
	}

	private void Start() 
	{
		if (m_NameLabel != null) {
			m_NameLabel.font = GlobalValue.s_UIFont;
		}
		if (m_OtherLabel != null) {
			m_OtherLabel.font = GlobalValue.s_UIFont;
		}
	}

	public void ShowDefaultItem()
	{
		// The labels are written directly here, so both label fields must be assigned, unlike the
		// guarded SetName and SetOther.
		m_NameLabel.text = string.Empty;
		m_OtherLabel.text = string.Empty;
		SetIcon(m_DefaultTexture);
	}

	public void ShowDefaultItem(string name, string other)
	{
		m_NameLabel.text = name;
		m_OtherLabel.text = other;
		SetIcon(m_DefaultTexture);
	}

	public float GetHeight() 
	{
		// m_Button must be assigned; without a BoxCollider the height is 0.
		BoxCollider collider = m_Button.GetComponent<BoxCollider>();
		if (collider != null) {
			return collider.size.y;
		}
		return 0f;
	}

	public void SetNameShadowStyle(Color shadowColor, UILabel.Effect effStyle)
	{
		if (m_NameLabel == null) {
			return;
		}
		m_NameLabel.effectColor = shadowColor;
		m_NameLabel.effectStyle = effStyle;
	}
	
	public void SetNameTextColor(Color txtColor)
	{
		if (m_NameLabel == null) {
			return;
		}
		m_NameLabel.color = txtColor;
	}

	public void SetState(bool hasScale, bool isBtnEnable)
	{
		UIButtonScale btnScale = this.GetComponent<UIButtonScale>();
		if(btnScale != null)
		{
			btnScale.enabled = hasScale;
		}
		
		if(m_Button != null)
		{
			m_Button.isEnabled = isBtnEnable;
		}
	}

	public void ResetState()
	{
		SetState(true,true);
	}
	public void InitExp(int nExp)
	{
		InitGlobItem(ItemNumerical_Type.Exp, nExp);
	}

	public void InitMcoin(int mcoin)
	{
		InitGlobItem(ItemNumerical_Type.Mcoin, mcoin);
	}

	public void InitMbindcoin(int mbCoin)
	{
		InitGlobItem(ItemNumerical_Type.Mbcoin, mbCoin);
	}

	public void InitMoney(int money)
	{
		InitMoney(money, true);
	}
	
	public void InitMoney(int money, bool isShowName)
	{
		InitGlobItem(ItemNumerical_Type.Money, money, isShowName);
	}

	public void InitMysterious()
	{
		SetName(SystemTips.GetTipsContent("Festival_Mysterious"));
		SetOther(string.Empty);
		if(m_Button != null)m_Button.isEnabled = false;
		if(m_NoneRes != null)m_NoneRes.SetActive(false);
	}

	public void InitGlobItem(uint itemId) {
		// Passes -1 as the time, which GetTimeStr turns into the forever text, then clears the
		// second label anyway.
		InitGlobItem(itemId, 0, -1);
		SetOther(string.Empty);
	}

	public void InitGlobItem(ItemNumerical_Type numType, int nValue)
	{
		InitGlobItem(numType, nValue, true);
	}

	public void InitGlobItem(ItemNumerical_Type numType, int nValue, bool isShowName)
	{
		// The previous icon is freed before the new one is requested, so no earlier request is
		// still held when the new load starts.
		FreeResourcesAll();
		CItemInfo info = ItemDataMgr.GetByNumType(numType);
		if (info != null) {
			m_CurItemInfo = info;
			EnableLoadingTexture(true);
			IconLoader.LoadTextureAsync(info.m_strIcon, LoadIconFinish);
			if (isShowName) {
				// This path looks the name up as a tips key, while the item-id path shows
				// m_strName as it is.
				SetName(SystemTips.GetTipsContent(info.m_strName));
			}
			// A value of 5 shows "x5"; zero or a negative value leaves the label empty.
			if (nValue > 0) {
				SetOther("x" + nValue);
			}
			else {
				SetOther(string.Empty);
			}
		}
		else {
			Debug.LogError("CItemInfo can not be null. Num Type : " + numType);
		}
		
		if(m_Button != null)
		{
			m_Button.isEnabled = false;
		}
		
		if(m_NoneRes != null)
		{
			m_NoneRes.SetActive(false);
		}
		// Id 0 is passed for entries that are not catalog items.
		RefreshClothEffect(0);
	}

	private void LoadIconFinish(string strKey) {
		Texture curTexture = IconLoader.GetTexture(strKey);
		if (curTexture != null) {
			SetIcon(curTexture);
		}
		else {
			SetIcon(m_DefaultTexture);
		}
		EnableLoadingTexture(false);
	}

	public void InitGlobItem(IItemBriefInfo info)
	{
		if (info != null) {
			InitGlobItem(info.ItemId, info.Count, info.Matune);
		}
	}

	public void InitGlobItem(uint itemId, ushort itemCount, int validTime)
	{
		FreeResourcesAll();
		bool isNew = true;
			CItemInfo info = ItemDataMgr.GetByID(itemId);
			if (info != null) {
				EnableLoadingTexture(true);
				IconLoader.LoadTextureAsync(info.m_strIcon, LoadIconFinish);
				
				m_CurItemInfo = info;
				SetName(info.m_strName);
				// Expandable items show the count plus a unit text; other items show the time
				// limit built by GetTimeStr.
				if (info.IsExpandable()) {
					SetOther(itemCount + SystemTips.GetTipsContent("ItemBag_Unit"));
				}
				else {
					string timeStr = GetTimeStr(validTime, info);
					SetOther(timeStr);
				}
				// The missing-resource state, shown by m_NoneRes, is set only in a New package
				// when a cloth item is not flagged m_bIsNew.
				if (CommonValue.s_PackageType == Package_Type.New && !info.m_bIsNew && info.IsCloth()) {
					isNew = false;
				}
			}
			else {
				Debug.LogError("CItemInfo can not be null. ItemId : " + itemId);
			}
		
		if(m_Button != null)
		{
			m_Button.isEnabled = true;
		}
		
		if(m_NoneRes != null)
		{
			m_NoneRes.SetActive(!isNew);
		}
		RefreshClothEffect(itemId);
	}

	/// <summary>
	/// A validTime of 0 uses the item's m_nMatune, -1 gives the forever text, and any other
	/// negative value gives an empty string.
	/// </summary>
	private string GetTimeStr(int validTime, CItemInfo itemInfo)
	{
		string timeStr = string.Empty;
		if (validTime >= 0) {
			if(validTime == 0) {
				validTime = itemInfo.m_nMatune;
			}
			GameTime gTime = new GameTime(validTime);
			// When there are days, only the day and hour parts appear, so Day 2, Hour 0, Minute 30
			// shows the day text alone. Without days, the hour and minute parts each appear only
			// when above zero.
			if (gTime.Day > 0) {
				timeStr += gTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
				
				if (gTime.Hour > 0) {
					timeStr += gTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				}
			}
			else {
				if (gTime.Hour > 0) {
					timeStr += gTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				}
				if (gTime.Minute > 0) {
					timeStr += gTime.Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
				}
			}
		}
		else if (validTime == -1) {
			timeStr = SystemTips.GetTipsContent("ItemBag_Forever");
		}
		return timeStr;
	}

	public void InitGlobItem(string iconName, string describeName, uint itemCount)
	{
		FreeResourcesAll();
		
		EnableLoadingTexture(true);
		m_CurIconName = iconName;
		IconLoader.LoadTextureAsync(iconName, LoadIconFinish);
		SetName(describeName);
		SetOther(itemCount.ToString() + SystemTips.GetTipsContent("ItemBag_Unit"));
		if(m_Button != null)
		{
			m_Button.isEnabled = false;
		}		
		if(m_NoneRes != null)
		{
			m_NoneRes.SetActive(false);
		}
		RefreshClothEffect(0);
	}

	public void SetDragPanelContents(UIDraggablePanel panel) {
		if (m_PanelContent != null) {
			m_PanelContent.draggablePanel = panel;
		}
	}

	private void EnableLoadingTexture(bool isEnable) {
		if (m_LoadingTexture != null) {
			m_LoadingTexture.SetActive(isEnable);
		}
	}
	
	private void SetName(string val)
	{
		if(m_NameLabel != null)
		{
			m_NameLabel.text = val;
		}
	}
	
	private void SetOther (string val)
	{
		if(m_OtherLabel != null)
		{
			m_OtherLabel.text = val;
		}
	}
	
	private void SetIcon(Texture spName)
	{
		// m_IconSprite must be assigned; the scale is taken from the texture so icons of different
		// sizes fit.
		m_IconSprite.mainTexture = spName;
		m_IconSprite.cachedTransform.localScale = CommonFunc.GetTextureScale(spName);
	}
	
	private void OnClickEvent () 
	{
		if (m_CurItemInfo != null) {
			// In a New package, an item not flagged m_bIsNew offers to download the full package
			// instead of showing its intro.
			if (CommonValue.s_PackageType == Package_Type.New && !m_CurItemInfo.m_bIsNew) {
				TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips",new string[]{string.Empty,CommonValue.PackageSize}), OnDownPackageCallBk, null);
			}
			else {
				TipsBoxMgr.ShowOKTipsBox(m_CurItemInfo.m_strIntro, null);
			}
		}
	}

	private void FreeResourcesByItem() {
		if (m_EffectSign != null) {
			m_EffectSign.Hide();
		}
		// Each icon is released with the same callback it was loaded with, after the default
		// texture is put back.
		if (m_CurItemInfo != null) {
			SetIcon(m_DefaultTexture);
			IconLoader.ReleaseTexture(m_CurItemInfo.m_strIcon, LoadIconFinish);
			EnableLoadingTexture(false);
			m_CurItemInfo = null;
		}
		if (m_CurIconName != null) {
			SetIcon(m_DefaultTexture);
			IconLoader.ReleaseTexture(m_CurIconName, LoadIconFinish);
			EnableLoadingTexture(false);
			m_CurIconName = null;
		}
	}

	public void FreeResourcesAll()
	{
		FreeResourcesByItem();
	}

	
	void OnDisable () 
	{
		FreeResourcesAll();
		if(m_VipIconSprite!=null)m_VipIconSprite.gameObject.SetActive (false);
	}

	private void OnDownPackageCallBk () 
	{
		PAutoUpdateLogic.DownloadPackage();
	}

	/// <summary>
	/// The lookup result, including a null, is passed to Show as it is.
	/// </summary>
	private void RefreshClothEffect(uint itemId) {
		if (m_EffectSign != null) {
			CItemInfo itemInfo = ItemDataMgr.GetByID(itemId);
			m_EffectSign.Show(itemInfo);
		}
	}

	public void SetNameOtherOnly(CItemInfo itemInfo, int validTime, int itemCount)
	{
		FreeResourcesAll();
		
		// The icon is shrunk instead of loaded; itemInfo must not be null, because it is
		// dereferenced directly.
		m_IconSprite.cachedTransform.localScale = new Vector3(0.1f,0.1f,0.1f);
		SetName(itemInfo.m_strName);
		string timeStr = GetTimeStr(validTime, itemInfo);
		SetOther(timeStr);
		
		if(m_NoneRes != null)
		{
			m_NoneRes.SetActive(false);
		}
	}
}
