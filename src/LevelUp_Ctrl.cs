/*
 * Shows the level-up reward window. On show it hides all sections, takes the pending reward
 * parameters and builds the normal reward list, the VIP reward list and the unlocked-feature icon
 * in a coroutine. A section with no data stays hidden, and the shown sections are stacked
 * vertically with a fixed gap. After three frames the panel scales up with iTween, and only when
 * that tween ends are clipping enabled and the items revealed. A VIP info update from the server
 * relabels the VIP section and toggles the buy button, and hiding the window clears all lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;

public class LevelUp_Ctrl : UIWnd 
{
	[SerializeField]
	LevelUp_RewardList		m_ItemList_Normal = null;

	[SerializeField]
	LevelUp_RewardList		m_ItemList_VIP = null;

	[SerializeField]
	LevelUp_UnLockIconList	m_ListUnLockIcon = null;

	[SerializeField]
	GameObject	m_BtnBuyVIP = null;

	[SerializeField]
	GameObject	m_TweenPanel = null;


	[SerializeField]
	UILabel m_txtTitle = null;

	[SerializeField]
	UIPanel m_Panel = null;

	[SerializeField]
	UIDraggablePanel m_DraggablePanel = null;


	/// <summary>
	/// Reward data taken over from LevelUpRewardData when the window opens.
	/// </summary>
	LevUpRewardParam m_CurItemParam = null;

	/// <summary>
	/// Vertical gap in local units, added after the normal section and again after the VIP section
	/// whether or not either section is shown.
	/// </summary>
	[SerializeField]
	float	m_nPartSpace = 35.0f;

	public override UIFlag UIID 
    {
        get 
        {
            return UIFlag.ui_rewardlevup;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
		// Clipping stays off while the window builds and scales in; OnScaleEnd turns it back on.
		m_Panel.enabled = false;
		// Runs on every show; repeated calls just overwrite the same icon-name keys.
		FunIconHelper.Instance.Init();
		EnableAll(false);
		VIPData.Instance.PushRewardFromToList(RewardFrom.LevelUp);
		InitItemLists();
    }

    public override void OnHideWnd()
    {
		VIPData.Instance.RemoveRewardFrom(RewardFrom.LevelUp);
		ResetAll();
        base.OnHideWnd();
    }

	// 点击退出查看界面
	public void OnClick_Close()
	{
		UIMgr.CloseUI(this);
	}

	// 点击购买VIP按键
	public void OnClick_BuyVIP()
	{
		UIMgr.ShowUISync(UIFlag.ui_vip,UIID,null);
	}

	void InitItemLists()
	{
		m_CurItemParam = LevelUpRewardData.m_RewardData;
		// Cleared after being read, so each stored reward is consumed by a single window show.
		LevelUpRewardData.m_RewardData = null;

		List<int> listIcons = new List<int>();
		PlayerBase pb = CommonLogicData.MainPlayer;
		if (pb != null)
		{
			int nID = pb.RoleAttr.FunUnLockID;
			// A zero ID means no feature unlocked at this level, so the list holds at most one
			// icon.
			if (nID != 0)
			{
				listIcons.Add(nID);
			}
		}
		else
		{
			Debug.LogError("LevelUp_Ctrl InitItemLists, PlayerBase can not be null.");
		}

		StartCoroutine(CreateItemLists(m_CurItemParam.m_ThisLev
		                               , m_CurItemParam.m_ThisLevReward
		                               , m_CurItemParam.m_ThisLevMoney
		                               , m_CurItemParam.m_ThisLevBindMCoin
		                               , m_CurItemParam.m_ThisLevVIPReward
		                               , m_CurItemParam.m_ThisLevVIPMoney
		                               , m_CurItemParam.m_ThisLevVIPBindMCoin
		                               , listIcons));
	}
							                                   

	IEnumerator CreateItemLists(ushort nLevel
	                            ,List<RewardItemElem> itemNormals
	                            ,int nMoneyNormal
	                            ,int nMCoinNormal
	                            ,List<RewardItemElem> itemVIPs
	                            ,int nMoneyVIP
	                            ,int nMCoinVIP
	                            ,List<int> listIcons)
	{
		m_txtTitle.text = nLevel.ToString();
		
		if (itemNormals.Count != 0)
		{
			m_ItemList_Normal.CreateRewardItems(itemNormals
			                                    , nMoneyNormal
			                                    , nMCoinNormal
			                                    , SystemTips.GetTipsContent("Reward_LevelUp"));
			m_ItemList_Normal.gameObject.SetActive(true);
		}

		if (itemVIPs.Count != 0)
		{
			string strWord = string.Empty;
			// Without valid VIP the section shows a purchase prompt and the buy button; with VIP
			// it shows the VIP-holder text and hides the button. OnUpdateVIPInfo repeats this
			// choice later.
			if (VIPData.Instance.VIPInfo.m_bValid == false)
			{
				strWord = SystemTips.GetTipsContent("Reward_LevelUpBuyVIP");
				m_BtnBuyVIP.SetActive(true);
			}
			else
			{
				strWord = SystemTips.GetTipsContent("RewardWithVip_IsVip");
				m_BtnBuyVIP.SetActive(false);
			}
			m_ItemList_VIP.CreateRewardItems(itemVIPs
			                                 , nMoneyVIP
			                                 , nMCoinVIP
			                                 , strWord);
			m_ItemList_VIP.gameObject.SetActive(true);
		}

		if (listIcons.Count != 0)
		{
			m_ListUnLockIcon.CreateIcons(listIcons, SystemTips.GetTipsContent("Reward_LevelUpUnLockFun") + ":");
			m_ListUnLockIcon.gameObject.SetActive(true);
		}

		m_txtTitle.gameObject.SetActive(true);

		// Must run after the sections are activated, because ArrayDataObj reads activeSelf to
		// decide which sections to place.
		ArrayDataObj();

		yield return null;
		yield return null;
		yield return null;

		if (m_TweenPanel != null)
		{
			// Starts at one tenth size and eases to full size over half a second; iTween then
			// calls OnScaleEnd by name on this object.
			m_TweenPanel.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
			Hashtable hash = new Hashtable();
			hash["time"] = 0.5f;
			hash["easetype"] = iTween.EaseType.easeInOutBack;
			hash["x"] = 1;
			hash["y"] = 1;
			hash["oncomplete"] = "OnScaleEnd";
			hash["oncompletetarget"] = this.gameObject;
			iTween.ScaleTo(m_TweenPanel, hash);
		}
		// Marked ready and the loading indicator dropped only once layout is done and the tween
		// has started.
		this.ReadyShow = true;
		LoadingMgr.ShowLoading(false);
		yield break;
	}

	public void OnScaleEnd()
	{
		m_Panel.enabled = true;
		m_ItemList_Normal.ShowItems();
		m_ItemList_VIP.ShowItems();
		m_DraggablePanel.ResetPosition();
	}

	

	void ResetAll()
	{
		m_ItemList_Normal.ClearAll();
		m_ItemList_VIP.ClearAll();
		m_ListUnLockIcon.ResetIcons();
	}


	/// <summary>
	/// Example: normal height 100 and gap 35 put VIP at y = -135; a VIP height of 80 then puts the
	/// icons at y = -(135 + 80 + 35) = -250. If the normal list is hidden, VIP still starts at -35,
	/// because the gap is always added.
	/// </summary>
	void ArrayDataObj()
	{
		float nBegin = 0.0f;
		
		if (m_ItemList_Normal.gameObject.activeSelf)
		{
			m_ItemList_Normal.transform.localPosition = Vector3.zero;
			nBegin += m_ItemList_Normal.GetHeight();
		}
		
		nBegin += m_nPartSpace;

		if (m_ItemList_VIP.gameObject.activeSelf)
		{
			m_ItemList_VIP.transform.localPosition = new Vector3(0, -nBegin, 0);
			nBegin += m_ItemList_VIP.GetHeight();
		}

		nBegin += m_nPartSpace;
		
		if (m_ListUnLockIcon.gameObject.activeSelf)
		{
			m_ListUnLockIcon.transform.localPosition = new Vector3(0, -nBegin, 0);
		}
	}

	void EnableAll(bool isEnable)
	{
		m_ItemList_Normal.gameObject.SetActive(isEnable);
		m_ItemList_VIP.gameObject.SetActive (isEnable);
		m_ListUnLockIcon.gameObject.SetActive(isEnable);
		m_txtTitle.gameObject.SetActive(isEnable);
	}

	void Start () 
	{
		// Start runs once per component, so the handler is registered only once even if the window
		// is shown many times.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
	}

    public void OnUpdateVIPInfo(GameMsgBase msg)
    {
        string strWord = string.Empty;
        if (VIPData.Instance.VIPInfo.m_bValid == false)
        {
            strWord = SystemTips.GetTipsContent("Reward_LevelUpBuyVIP");
            m_BtnBuyVIP.SetActive(true);
        }
        else
        {
            strWord = SystemTips.GetTipsContent("RewardWithVip_IsVip");
            m_BtnBuyVIP.SetActive(false);
        }
        
        // Only the section title changes; the VIP reward items already built are left as they are.
        m_ItemList_VIP.SetTitle(strWord);
    }
	
}
