/*
 * Drives the lantern info panel: it reads the static LanternData to show star, star dust and
 * crystal counts, and it opens the star reward, star dust and piece sub-panels from button clicks.
 * Start routes server replies to handlers. Most handlers re-read LanternData and refresh the
 * labels. A handler refreshes an open sub-panel only if it is active. SetDustInfo caches whether a
 * rub is possible, and the dust button reads that cache. SetCrystalInfo sets a flag that makes
 * Update redraw the crystal countdown every frame.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

public class LanternInfomation : NetMonoBehaviour 
{
	/// <summary>
	/// These three sub-panels start hidden in both init methods and are shown only by the click
	/// handlers.
	/// </summary>
	[SerializeField] private LanternStarDust      m_StarDust;
	[SerializeField] private LanternStarReward    m_StarReward;
	[SerializeField] private LanternPiece         m_Piece;
	
	[SerializeField] private GameObject           m_InfoContent;
	[SerializeField] private GameObject           m_GoWishStar;
	[SerializeField] private GameObject           m_GoPieces;
	[SerializeField] private GameObject           m_GoStarEffect;
	[SerializeField] private GameObject 	      m_GoDustEffect;
	
	[SerializeField] private UILabel              m_LabelStarCount;
	[SerializeField] private UILabel              m_LabelDustCount;
	[SerializeField] private UILabel              m_LabelDustTips;
	[SerializeField] private UILabel              m_LabelCrystalCount;
	[SerializeField] private UILabel              m_LabelCrystalCD;
	
	/// <summary>
	/// SetCrystalInfo sets this flag and Update reads it. While it is true, the countdown label is
	/// redrawn every frame.
	/// </summary>
	private bool                                  m_bNeedCountdown;
	/// <summary>
	/// SetDustInfo caches this flag, so it must have run before OnClickDustBtn can decide anything.
	/// </summary>
	private bool 								  m_bCanRubLantern;

	//初始化神灯信息
	public void InitLanternInfo(bool isMainPlot)
	{
		m_StarDust.gameObject.SetActive(false);
		m_StarReward.gameObject.SetActive(false);
		m_Piece.gameObject.SetActive(false);
		m_InfoContent.SetActive(true);
		
		// Each of these setters reads LanternData. SetDustInfo also sets m_bCanRubLantern, which
		// the dust button needs.
		SetStarInfo();
		SetDustInfo();
		SetCrystalInfo();
		
		// isMainPlot chooses which of the two entries is visible: the wish star entry or the
		// pieces entry.
		m_GoWishStar.SetActive(isMainPlot);
		m_GoPieces.SetActive(!isMainPlot);
	}

	//初始化时先隐藏所有GameObject
	public void InitToHide()
	{
	    m_StarDust.gameObject.SetActive(false);
		m_StarReward.gameObject.SetActive(false);
		m_Piece.gameObject.SetActive(false);
		m_InfoContent.SetActive(false);
	}

	private void Start()
    {
		// Each reply type maps to one handler below. The success and failure pairs let a request
		// end either way.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetStarRewardSuc,    new NetMsgProcessor(OnGetStarRewardSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSF_S2C_GetStarRewardFail,   new NetMsgProcessor(OnGetStarRewardFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RubLanternSuc,       new NetMsgProcessor(OnRubLanternRewardSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSF_S2C_RubLanternFail,      new NetMsgProcessor(OnRubLanternRewardFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalSuc,		new NetMsgProcessor(OnBuyCrystalSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CrystalRecover,		new NetMsgProcessor(OnCrystalRecover));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangePieceRewardSuc,	new NetMsgProcessor(OnExchangePieceSuc));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangePieceRewardFail,	new NetMsgProcessor(OnExchangePieceFail));
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVitFromFrinedResult,		new NetMsgProcessor(OnGetVitFromFrined));
	}
	
	private void Update()
    {
		// The label is rebuilt each frame from LanternData.m_CrystalCountdown. This component
		// never changes that value itself.
		if (m_bNeedCountdown)
		{
			SetRemaindTime(LanternData.m_CrystalCountdown);
		}
	}
	
	//抽星抽奖信息设置与特效
	private void SetStarInfo()
	{
		m_LabelStarCount.text = LanternData.m_StarCount.ToString();
		// The star effect is shown only while LanternData.AchieveStarReward() returns true.
		m_GoStarEffect.SetActive(LanternData.AchieveStarReward());
	}
	
	//星尘可抽奖次数计算与信息设置
	//PS,此处星尘可抽奖次数计算为视觉效果，服务器必须要有校验
	private void SetDustInfo()
	{
		m_LabelDustCount.text = LanternData.m_StarDustCount.ToString();
		// Integer division rounds down. For example, 25 dust at a cost of 10 gives 2 rubs, and 9
		// dust gives 0. m_StarDustDemanded must not be zero, or this line throws
		// DivideByZeroException.
		int rubCount = LanternData.m_StarDustCount / LanternData.m_StarDustDemanded;
		// The arguments after string.Empty are positional: name, cost, name, rub count. Keep that
		// order when editing.
		m_LabelDustTips.text = SystemTips.GetTipsContent("LanternDust_RubTips",
			string.Empty, LanternData.m_StarDustName, LanternData.m_StarDustDemanded.ToString(), 
			LanternData.m_StarDustName, rubCount.ToString());
		// Any count of 1 or more enables rubbing and the dust effect. A count of 0 disables both.
		m_bCanRubLantern = rubCount > 0 ? true : false;
		m_GoDustEffect.SetActive(m_bCanRubLantern);
	}
	
	//水晶信息设置
	public void SetCrystalInfo()
	{
		m_LabelCrystalCount.text = 
			LanternData.m_CurCrystalCount.ToString() + "/" + LanternData.m_MaxCrystalCount.ToString();
		
		// There are three cases. At or above max, the label shows "--:--" and the countdown stops.
		// Below max with a positive countdown, Update takes over the label. Below max with no
		// countdown, for example 3/5 and 0 seconds, the label also shows "--:--".
		if (LanternData.m_CurCrystalCount >= LanternData.m_MaxCrystalCount)
		{
			m_bNeedCountdown = false;
			m_LabelCrystalCD.text = "--:--";
		}
		else if (LanternData.m_CrystalCountdown > 0)
		{
			m_bNeedCountdown = true;
		}
		else
		{
			m_bNeedCountdown = false;
			m_LabelCrystalCD.text = "--:--";
		}
	}
	
	private void SetRemaindTime(float times)
	{
		// A negative time shows "--:--". Otherwise minutes and seconds are each padded to two
		// digits, so 4 and 7 become "04:07".
		if (times >= 0)
		{
			GameTime time = new GameTime(times);
			m_LabelCrystalCD.text = time.Minute.ToString("D2") + ":" + time.Second.ToString("D2");
		}
		else
		{
			m_LabelCrystalCD.text = "--:--";
		}
	}
	
	private void OnClickPiecesBtn()
	{
		GlobalFunc.SendUmengEventName("mofa_sd_suipian");
		// The panel is activated before InitPieceList so that the list is built on an active
		// object.
		m_Piece.gameObject.SetActive(true);
		m_Piece.InitPieceList();
	}
	
	private void OnClickStarBtn()
	{
		GlobalFunc.SendUmengEventName("mofa_sd_xunyuan");
		m_StarReward.gameObject.SetActive(true);
		// The reward list opens at the index LanternData reports as current.
		m_StarReward.InitRewardList(LanternData.GetCurStarRewardIndex());
	}
	
	private void OnClickDustBtn()
	{
		GlobalFunc.SendUmengEventName("mofa_sd_cuo");
		
		// There are three outcomes. If a rub is possible and the story flag is set, the client
		// requests the story and waits for either the success or the failure reply. If a rub is
		// possible without the flag, it opens the dust panel with its rub guide. If no rub is
		// possible, it shows a tip with the cost and the dust name.
		if (m_bCanRubLantern)
		{
			if (LanternData.m_StarDustStroy)
			{
				GameMsg_C2S_RequestLanternStory storyMsg = new GameMsg_C2S_RequestLanternStory();
				storyMsg.m_StoryType = (int)LanternStroyType.StarDust;
				NetworkMgr.SendMsg(storyMsg);

				MsgWaitMgr.StartWaiting(new GameMsgType[] {
						GameMsgType.MSG_S2C_RequestLanternStoryRes,
						GameMsgType.MSG_S2C_RequestLanternStoryFail
					});
			}
			else
			{
				m_StarDust.gameObject.SetActive(true);
				m_StarDust.SetRubGuide();
			}
		}
		else
		{
			string tips = SystemTips.GetTipsContent("LanternDust_CanNotRub", 
				string.Empty, LanternData.m_StarDustDemanded.ToString(), 
				LanternData.m_StarDustName);
			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}
	
	private void OnClickCrystalBtn()
	{
		UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade, null);
	}
	
	private void OnGetStarRewardSuc(GameMsgBase msg)
	{
		// The "as" cast drops any message of another type, so nothing is refreshed for it.
		var resultMsg = msg as GameMsg_S2C_GetStarRewardSuc;
		if (resultMsg != null)
		{
			SetStarInfo();
			
			// The reward list is updated only if it is open, and it uses the reward index sent by
			// the server.
			if (m_StarReward.gameObject.activeSelf)
			{
				m_StarReward.ResetRewardInfo(resultMsg.m_RewardIndex);
			}
		}
	}
	
	private void OnGetStarRewardFail(GameMsgBase msg)
	{
		var ResultMsg = msg as GameMsg_S2C_GetStarRewardFail;
		if (ResultMsg != null)
		{
			// The tip text comes from the error key the server sends.
			string tips = SystemTips.GetTipsContent(ResultMsg.m_strError);
			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}
		
	private void OnRubLanternRewardSuc(GameMsgBase msg)
	{
		SetDustInfo();

		// The rub guide is redone for the new dust count, but only while the dust panel is open.
		if (m_StarDust.gameObject.activeSelf)
		{
			m_StarDust.SetRubGuide();
		}
	}
	
	private void OnRubLanternRewardFail(GameMsgBase msg)
	{
		var ResultMsg = msg as GameMsg_S2C_RubLanternFail;
		if (ResultMsg != null)
		{
			string tips = SystemTips.GetTipsContent(ResultMsg.m_strError);
			TipsBoxMgr.ShowOKTipsBox(tips, null);
			
			// On failure the counts are refreshed and the dust panel is closed, after the error
			// tip is shown.
			SetDustInfo();
			m_StarDust.gameObject.SetActive(false);
		}
	}
	
	private void OnBuyCrystalSuc(GameMsgBase msg)
	{
		// Buying crystals and crystal recovery both just redraw the count and countdown state.
		SetCrystalInfo();
	}
	
	private void OnCrystalRecover(GameMsgBase msg)
	{
		SetCrystalInfo();
	}

	private void OnExchangePieceSuc(GameMsgBase msg)
	{
		string tips = SystemTips.GetTipsContent("Lantern_ExchangePieceSuc");
		TipsBoxMgr.ShowOKTipsBox(tips, null);
		
		if (m_Piece.gameObject.activeSelf)
		{
			m_Piece.RefreshPieceList();
		}
	}
	
	private void OnExchangePieceFail(GameMsgBase msg)
	{
		var ResultMsg = msg as GameMsg_S2C_ExchangePieceRewardFail;
		if (ResultMsg != null)
		{
			// The tip key is built from the error type. For example, type 2 reads
			// "Lantern_ExchangePieceError_2".
			string tips = SystemTips.GetTipsContent("Lantern_ExchangePieceError_" + ResultMsg.m_nErrorType);
			TipsBoxMgr.ShowOKTipsBox(tips, null);
		}
	}

	//神灯模块获得水晶更新水晶信息回调
	private void OnGetVitFromFrined(GameMsgBase Msg)
	{
		SetCrystalInfo();
	}
}
