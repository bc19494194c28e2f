/*
 * Draws one red envelope entry in one of three looks, new, opened or failed, each with its own
 * background picked by state from a serialized array. InitItem chooses the look from the
 * envelope's received and finished flags. ShowOpenResult redraws the item from the server's open
 * result, with the amount won, a failure text and star effects. Every redraw starts from HideAll
 * so no earlier look lingers. Clicks send open or detail requests keyed by the envelope ID, or ask
 * the owning controller to close the result view.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;

public class RedEnvelope_Item : MonoBehaviour 
{
	/// <summary>
	/// Serializable so each state's background and sender label can be wired in the inspector;
	/// GetRedEnvelopeUIBase returns the first entry whose state matches.
	/// </summary>
	[System.Serializable]
	class RedEnvelopeUIBase
	{
		[SerializeField]
		private	RedEnvelopeUIState	m_State;
		
		[SerializeField]
		private GameObject	m_Bg;
	
		[SerializeField]
		private UILabel	m_LabelSenderName;

		public	RedEnvelopeUIState	State	{	get {	return m_State; } }
		public 	GameObject			Bg		{	get {	return m_Bg;	} }
		public	UILabel			SenderNameLabel	{	get {	return m_LabelSenderName; } }	
	}

	/// <summary>
	/// 红包状态：  New->新创建（未打开） , Suc->打开成功, Fail->打开失败
	/// </summary>
	enum RedEnvelopeUIState : byte
	{
		New,
		Suc,
		Fail
	}

	[SerializeField]
	RedEnvelopeUIBase[] m_ArrayBg;

	[SerializeField]
	GameObject m_Detail;

	[SerializeField]
	UILabel m_LabelGetMoney;

	[SerializeField]
	UILabel m_LabelFail;

	[SerializeField]
	GameObject m_Blocking;

	[SerializeField]
	GameObject m_Finish;

	[SerializeField]
	GameObject m_SpriteSuc;



	[SerializeField]
	TweenScale[] m_TweenStar;

    private RedEnvelopeInfo m_RedEnvelopeInfo;
	private RedEnvelopeUI_Ctrl m_RedEnvelopeCtrl;

    /// <summary>
    /// Returns 0 until InitItem has supplied an info object.
    /// </summary>
    public uint RedEnvelopeID
    {
        get
        {
            if (m_RedEnvelopeInfo != null)
            {
                return m_RedEnvelopeInfo.m_RedEnvelopeId;
            }

            return 0;
        }
    }

    public void InitItem(RedEnvelopeInfo info, RedEnvelopeUI_Ctrl ctrl)
    {
        m_RedEnvelopeInfo = info;
		this.m_RedEnvelopeCtrl = ctrl;

		HideAll();

		// A copy of the fail label's position with only y changed; it is written back only in the
		// failed state.
		Vector3 localPos = m_LabelFail.cachedTransform.localPosition;
		localPos.y = -19;

		RedEnvelopeUIState state = RedEnvelopeUIState.New;

		m_Finish.SetActive(info.m_HasFinish);

        // Received takes priority over finished, so an envelope that is both shows the success
        // look.
        if (info.m_HasReceived)
        {
			state = RedEnvelopeUIState.Suc;
        }
		else if (info.m_HasFinish)
		{
			state = RedEnvelopeUIState.Fail;
		}


		RedEnvelopeUIBase ui = GetRedEnvelopeUIBase(state);
		
        // If the array has no entry for the state, no background or sender name is shown.
        if(ui != null)
        {
			ui.Bg.SetActive(true);
			// The first format argument is passed empty and the second is the sender name, or the
			// no-name text when the name is empty.
			ui.SenderNameLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_FromSimpleInfo", new string[]{"",CheckSenderName(info.m_strSenderName)});
        }

		if (state == RedEnvelopeUIState.Fail)
		{
            m_LabelFail.gameObject.SetActive(true);
			m_LabelFail.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_Finish");
			m_LabelFail.cachedTransform.localPosition = localPos;
		}
		else if (state == RedEnvelopeUIState.Suc)
        {
            m_SpriteSuc.gameObject.SetActive(true);
        }
		else if(state == RedEnvelopeUIState.New)
		{
			// A new envelope shows its stars still, without animation.
			ShowStar(true, false);
		}
    }

	/// <summary>
	/// 初始化红包打开结果
	/// </summary>
	/// <param name="msg">Message.</param>
	public void ShowOpenResult(GameMsg_S2C_OpenRedEnvelopeResult msg)
    {
		HideAll();
		
		m_Blocking.SetActive(true);

		Vector3 localPos = m_LabelFail.cachedTransform.localPosition;
		localPos.y = -19;
		
		RedEnvelopeUIState state = RedEnvelopeUIState.Suc;
		
		string failMsg = string.Empty;
		// Amount and currency text are joined directly; any money type other than gold or MB is
		// labeled as bound coin.
		string muney = msg.m_MoneyAmount + GetMoney((Money_Type)msg.m_MoneyType);
		string msg2 = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_Success", new string[]{"", muney});

		m_LabelGetMoney.text = msg2;

		// Defaults are fail label on and money line off; the branches below override them per
		// result.
		m_LabelFail.gameObject.SetActive(true);
		m_LabelGetMoney.gameObject.SetActive(false);
	
        // NotExist, DanceGroupError and AllBeOpen are failures; HasOpened shows the amount already
        // won with an "already opened" note; Success is a fresh success. Any other value keeps the
        // Suc look with an empty fail text and no money line.
        if (msg.m_ResultType == (uint)OpenRedEnvelopeResultType.NotExist)
        {
			state = RedEnvelopeUIState.Fail;
			failMsg = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_NotExist");
        }
        else if (msg.m_ResultType == (uint)OpenRedEnvelopeResultType.DanceGroupError)
        {
			state = RedEnvelopeUIState.Fail;
			failMsg = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_DanceGroupError");
		}
		else if (msg.m_ResultType == (uint)OpenRedEnvelopeResultType.HasOpened)
		{
			// Moves the fail label to y = 18 instead of the default -19, because in this case the
			// money line is shown with it.
			localPos.y = 18;
			state = RedEnvelopeUIState.Suc;
			failMsg = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_HasOpened");
            m_LabelGetMoney.gameObject.SetActive(true);
			ShowStar(true,true);
		}
		else if (msg.m_ResultType == (uint)OpenRedEnvelopeResultType.AllBeOpen)
		{
			state = RedEnvelopeUIState.Fail;
			failMsg = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_AllBeOpen");
		}
		else if (msg.m_ResultType == (uint)OpenRedEnvelopeResultType.Success)
		{
            m_LabelFail.gameObject.SetActive(false);
			m_LabelGetMoney.gameObject.SetActive(true);

            m_SpriteSuc.gameObject.SetActive(true);
			ShowStar(true,true);
		}

		// Applied after the branches so each failure text and the HasOpened position take effect;
		// on Success the label is hidden, so its empty text is not seen.
		m_LabelFail.text = failMsg;
		m_LabelFail.cachedTransform.localPosition = localPos;
		RedEnvelopeUIBase ui = GetRedEnvelopeUIBase(state);

		if (ui != null)
		{
			ui.Bg.SetActive(true);

			if (m_RedEnvelopeInfo != null)
			{
			    // Uses the detail format instead of the simple one used in InitItem, and is
			    // skipped if InitItem never set the info.
			    ui.SenderNameLabel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_FromDetail", new string[]{"",CheckSenderName(m_RedEnvelopeInfo.m_strSenderName)});


			}

		}
        
		m_Detail.SetActive(true);
    }

	private string GetMoney(Money_Type moneyType)
	{
		string res;
		if (moneyType == Money_Type.GoldCoin)
		{
			res = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Gold");;
		}
		else if (moneyType == Money_Type.MB)
		{
			res = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_Mcoin");
		}
		else
		{
			res = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Goods_MbindCoin");
		}

		return res;
	}

	/// <summary>
	/// Turns off every background, label, marker and star so each redraw starts from nothing.
	/// </summary>
	private void HideAll()
	{
		for (int i = 0; i < m_ArrayBg.Length; i++ )
		{
			m_ArrayBg[i].Bg.SetActive(false);
		}

		m_Detail.SetActive(false);
		m_LabelGetMoney.gameObject.SetActive(false);
		m_LabelFail.gameObject.SetActive(false);
		m_Blocking.SetActive(false);
		m_Finish.SetActive(false);
		m_SpriteSuc.SetActive(false);
		ShowStar(false,false);
	}

	
	private RedEnvelopeUIBase GetRedEnvelopeUIBase(RedEnvelopeUIState state)
	{
		for (int i = 0; i < m_ArrayBg.Length; i++ )
		{
			if (m_ArrayBg[i].State == state)
			{
				return m_ArrayBg[i];
			}
		}
		return null;
	}

    void OnClickItem()
    {
        if (m_RedEnvelopeInfo != null)
        {
            GameMsg_C2S_OpenRedEnvelope msg = new GameMsg_C2S_OpenRedEnvelope();

            msg.m_RedEnvelopeId = m_RedEnvelopeInfo.m_RedEnvelopeId;

            NetworkMgr.SendMsg(msg);
        }
    }

    void OnClickDetail()
    {
        if (m_RedEnvelopeInfo != null)
        {
            GameMsg_C2S_GetRedEnvelopeDetail msg = new GameMsg_C2S_GetRedEnvelopeDetail();

            msg.m_RedEnvelopeId = m_RedEnvelopeInfo.m_RedEnvelopeId;

            NetworkMgr.SendMsg(msg);
        }
    }

	/// <summary>
	/// 隐藏
	/// </summary>
	void OnClickEmpty()
	{
		if(this.m_RedEnvelopeCtrl!= null)
		{
			this.m_RedEnvelopeCtrl.OnCloseOpenResult();
		}

	}

	

	/// <summary>
	/// 显示星星闪光效果
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	/// <param name="showAni">If set to <c>true</c> show ani.</param>
	private void ShowStar(bool show, bool showAni)
	{
		for (int i = 0; i < m_TweenStar.Length; i++ )
		{
			// Stars animate only when both flags are set. The scale is snapped to the tween's end
			// value first, so a still star appears at full size.
			m_TweenStar[i].enabled =  show && showAni;
			m_TweenStar[i].transform.localScale = m_TweenStar[i].to;
			m_TweenStar[i].gameObject.SetActive(show);
		}
	}
	/// <summary>
	/// 优化：如果发起者名字为空时候
	/// </summary>
	/// <returns>The sender name.</returns>
	/// <param name="senderName">Sender name.</param>
	private string CheckSenderName(string senderName)
    {
		if(string.IsNullOrEmpty(senderName))
		{
			return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RedEnvelope_NoName");
		}

		return senderName;
    }
}
