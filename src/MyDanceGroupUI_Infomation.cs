/*
 * Fills the information page of the player's own dance group from the shared MyDanceGroupData
 * state and sends its buttons on to sibling panels and the controller. SetMyDanceGroupInfo is the
 * entry point: it starts the badge texture load, writes every label, sets the upgrade button from
 * the player's authority and attaches the badge effect. The badge load completes later in
 * LoadIconFinish. The quit button asks for confirmation before the controller is asked to leave
 * the group.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_Infomation : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Control m_Control;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Upgrade m_Upgrade;

	[UnityEngine.SerializeField]
	private MyDanceGroupUI_Contribute m_Contribute;

	[UnityEngine.SerializeField]
	private UITexture m_LogoIcon;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_LoadingTexture;

	[UnityEngine.SerializeField]
	private UILabel m_DanceGroupId;

	[UnityEngine.SerializeField]
	private UILabel m_DanceGroupName;

	[UnityEngine.SerializeField]
	private UILabel m_DanceGroupLev;

	[UnityEngine.SerializeField]
	private UILabel m_LeaderName;

	[UnityEngine.SerializeField]
	private UILabel m_MemberCount;

	[UnityEngine.SerializeField]
	private UILabel m_Honor;

	[UnityEngine.SerializeField]
	private UILabel m_DanceGroupBrief;

	[UnityEngine.SerializeField]
	private UILabel m_MyPosition;

	[UnityEngine.SerializeField]
	private UILabel m_MyContribution;

	[UnityEngine.SerializeField]
	private UILabel m_ResAName;

	[UnityEngine.SerializeField]
	private UILabel m_ResBName;

	[UnityEngine.SerializeField]
	private UILabel m_ResCName;

	[UnityEngine.SerializeField]
	private UILabel m_ResA;

	[UnityEngine.SerializeField]
	private UILabel m_ResB;

	[UnityEngine.SerializeField]
	private UILabel m_ResC;

	[UnityEngine.SerializeField]
	private UIImageButton m_UpgradeBtn;

	[UnityEngine.SerializeField]
	private UnityEngine.Color32 m_BtnColor = UnityEngine.Color.white;

	[UnityEngine.SerializeField]
	private UILabel m_BtnWord;

	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_EffectTran;

	/// <summary>
	/// One descriptor is reused; AddTuanhuiEffect repositions this same instance on each refresh.
	/// </summary>
	private EffectElemTuanhui m_tuanhuiEffectBase = new EffectElemTuanhui();

	private void EnableLoadingTexture(bool isEnable)
	{
		// There is no null guard here, so m_LoadingTexture must be assigned in the inspector.
		m_LoadingTexture.SetActive(isEnable);
	}

	private void LoadIconFinish(string strIcon)
	{
		UnityEngine.Texture texture = IconLoader.GetTexture(strIcon);
		if (texture != null)
		{
			m_LogoIcon.mainTexture = texture;
		}
		else
		{
			UnityEngine.Debug.Log("MyDanceGroupUI_Infomation LoadIconFinish,no texture :" + strIcon);
		}
		// This runs whether or not a texture was found, so the indicator does not stay on after a
		// completed load.
		EnableLoadingTexture(false);
	}

	public void SetMyDanceGroupInfo()
	{
		EnableLoadingTexture(true);
		// The load is asynchronous, so the labels below are filled before the badge arrives.
		IconLoader.LoadTextureAsync("t_tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString(), LoadIconFinish);
		m_DanceGroupId.text = MyDanceGroupData.m_MyGroupInfo.m_nGroupID.ToString();
		m_DanceGroupName.text = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
		m_DanceGroupLev.text = "Lv " + MyDanceGroupData.m_MyGroupInfo.m_nLevel.ToString();
		m_LeaderName.text = MyDanceGroupData.m_MyGroupInfo.m_strLeaderRoleName;
		m_LeaderName.color = VIPData.GetVIPNameColor(MyDanceGroupData.GetLeaderShowVIPLevel());
		// Shown as current over maximum, e.g. 12 members with a cap of 30 gives "12/30".
		m_MemberCount.text = MyDanceGroupData.GetMemberCount().ToString() + "/" + MyDanceGroupData.m_MyGroupInfo.m_nMaxMemberCount.ToString();
		m_Honor.text = MyDanceGroupData.m_MyGroupInfo.m_nHonor.ToString();
		m_DanceGroupBrief.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
		m_MyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
		m_MyContribution.text = MyDanceGroupData.m_MyContribution.ToString();
		// Resource names come from the item table; if an ID is not found, that label keeps the
		// text it already had.
		CItemInfo byID = ItemDataMgr.GetByID(31012u);
		if (byID != null)
		{
			m_ResAName.text = byID.m_strName;
		}
		CItemInfo byID2 = ItemDataMgr.GetByID(31013u);
		if (byID2 != null)
		{
			m_ResBName.text = byID2.m_strName;
		}
		CItemInfo byID3 = ItemDataMgr.GetByID(31014u);
		if (byID3 != null)
		{
			m_ResCName.text = byID3.m_strName;
		}
		m_ResA.text = MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString();
		m_ResB.text = MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString();
		m_ResC.text = MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString();
		// Only members who hold the upgrade authority get an active button with the configured
		// colour; all others see a disabled button with white text.
		if (MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade))
		{
			m_UpgradeBtn.isEnabled = true;
			m_BtnWord.color = m_BtnColor;
		}
		else
		{
			m_UpgradeBtn.isEnabled = false;
			m_BtnWord.color = UnityEngine.Color.white;
		}
		// This runs on every refresh, so the effect follows the group's current effect value.
		AddTuanhuiEffect();
	}

	private void AddTuanhuiEffect()
	{
		m_tuanhuiEffectBase.tf = m_LogoIcon.transform;
		m_tuanhuiEffectBase.Pos = m_EffectTran.position;
		// The group's m_nEffect value selects the effect, and the controller attaches it to the
		// logo transform at m_EffectTran's world position.
		m_Control.AddEffectPartSync(m_tuanhuiEffectBase, MyDanceGroupData.m_MyGroupInfo.m_nEffect, true);
	}

	private void OnClickUpgradeBtn()
	{
		m_Upgrade.gameObject.SetActive(true);
		// InitUpgrade runs on every click, after activation, so the panel is rebuilt each time it
		// is opened.
		m_Upgrade.InitUpgrade();
	}

	private void OnClickContributeBtn()
	{
		GlobalFunc.SendUmengEventName("wutuan_give");
		m_Contribute.gameObject.SetActive(true);
		m_Contribute.InitContribute();
	}

	private void OnClickQuitBtn()
	{
		string tipsContent = SystemTips.GetTipsContent("DanceGroup_QuitGroup");
		// DoQuit runs only if the yes option is chosen in the tips box.
		TipsBoxMgr.ShowYesNoTipsBox(tipsContent, DoQuit);
	}

	private void DoQuit()
	{
		m_Control.RequestQuitDanceGroup();
	}
}
