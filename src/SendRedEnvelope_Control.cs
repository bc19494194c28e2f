/*
 * Lets the player send red envelopes to a couple. The pair id arrives as the window's extra data,
 * the player types an envelope count, and the cost is that count times the per-envelope value from
 * SystemManager. Sending goes through a yes/no confirmation, then a local balance check against
 * RoleAttr.Pt, then a MoneyBlessingPair request that waits on either the success or the
 * blessing-error reply. A success reply shows a tip whose OK button closes the window, and hiding
 * clears the pair id and count.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Loading;

public class SendRedEnvelope_Control : UIWnd
{
    [SerializeField]
    private UILabel m_envelopeValue;

    [SerializeField]
    private UILabel m_totalMoney;

    [SerializeField]
    private UIInput m_input;

    /// <summary>
    /// Couple id taken from the window's extra data; zero is treated as an invalid target.
    /// </summary>
    private uint m_nPairId;

    /// <summary>
    /// Last parsed count: OnClickSend and OnSubmit both write it, and Send reads it later, after
    /// the confirmation box returns.
    /// </summary>
    private uint m_nEnvelopeCount;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_sendredenvelope;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                // ExData is cast straight to uint, so the caller must box a uint; base.OnShowWnd
                // still runs when the id is zero, but not when wndData or ExData is null.
                m_nPairId = (uint)wndData.ExData;

                if (m_nPairId > 0)
                {
                    OnInit(m_nPairId);
                }
                else
                {
                    Debug.LogError("Init UI_SendRedEnvelope fail");
                }

                base.OnShowWnd(wndData);
            }
            else
            {
                Debug.LogError("Init UI_SendRedEnvelope fail");
            }
        }
        else
        {
            Debug.LogError("Init UI_SendRedEnvelope fail");
        }
    }

    public override void OnHideWnd()
    {
        m_nPairId = 0;
        m_nEnvelopeCount = 0;
        base.OnHideWnd();
    }

    void Start()
    {
        // The success handler is registered once for the component's lifetime, not on each show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, OnMoneyBlessingPairSuc);
    }

    // 界面初始化
    private void OnInit(uint pairId)
    {
        m_nPairId = pairId;

        m_envelopeValue.text = SystemManager.SysMgr.m_nRedEnvelopeValue.ToString() + SystemTips.GetTipsContent("All_MCoin");
        m_totalMoney.text = "0" + SystemTips.GetTipsContent("All_MCoin"); 
        m_input.text = string.Empty;
    }

    private void OnClickSend()
    {
        // Zero and non-numeric text both take the else branch: "0" or "abc" show the empty-count
        // tip and clear the input.
        if (uint.TryParse(m_input.text, out m_nEnvelopeCount) && m_nEnvelopeCount > 0)
        {
            // Example: a count of 5 with an envelope value of 10 gives "50", which becomes the
            // second argument of the confirmation text.
            m_totalMoney.text = (m_nEnvelopeCount * SystemManager.SysMgr.m_nRedEnvelopeValue).ToString(); 
            string confirmStr = SystemTips.GetTipsContent("Give_packetToCouple", new string[]
                {
                    string.Empty,
                    m_totalMoney.text
                });
            TipsBoxMgr.ShowYesNoTipsBox(confirmStr, new CallBKNoData(Send));
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("RedEnvelopeCount_Null"));
            m_input.text = string.Empty;
        }
    }

    private void Send()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleAttr != null)
        {
            // The balance is checked here before sending; the message then carries the count, not
            // the total, in its m_nRedEnvelopeValue field.
            if (player.RoleAttr.Pt >= m_nEnvelopeCount * SystemManager.SysMgr.m_nRedEnvelopeValue)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_MoneyBlessingPair()
                {
                    m_nCoupleID = m_nPairId,
                    m_nRedEnvelopeValue = m_nEnvelopeCount
                });

                // Waits until either the success message or the blessing error arrives.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MoneyBlessingPairSuc, GameMsgType.MSG_S2C_BlessingError);
            }
            else
            {
                string strTips = SystemTips.GetTipsContent("Mall_Bill_Cash_Not_Enough");
                TipsBoxMgr.ShowOKTipsBox(strTips);
            }
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnMoneyBlessingPairSuc(GameMsgBase msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MoneyBlessing_Success"), new CallBKNoData(OnClickCloseBtn));

    }

    private void OnSubmit(string text)
    {
        // Live preview on submit; unlike OnClickSend it accepts zero and adds the currency suffix
        // to the total.
        if (uint.TryParse(text, out m_nEnvelopeCount))
        {
            m_totalMoney.text = (m_nEnvelopeCount * SystemManager.SysMgr.m_nRedEnvelopeValue).ToString() + SystemTips.GetTipsContent("All_MCoin");
        }
    }
}
