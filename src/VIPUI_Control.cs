/*
 * Drives the VIP window, which shows the level icon, the growth value with its progress bar and
 * the expiry text, and opens the VIPUI_BuyCard panel for buying or renewing. OnShowWnd reports the
 * open sources to the server and builds the view from VIPData. Replies for VIP updates and growth
 * rewards, registered in Start, rebuild the view or show rewards. Update re-renders the expiry
 * text every tenth frame while VIP is valid, and hiding marks the first opening and clears the
 * info list.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common.Messengers;

public class VIPUI_Control : UIWnd
{
    /// <summary>
    /// Floor for the growth fraction: nPercent starts at this value, and the bar is hidden when the
    /// fraction is not above it, which covers both zero experience and a missing next-level
    /// requirement.
    /// </summary>
    private const float MIN_SCALE_GROWTH_PROGRESS = 0.0001f;

    // ui
    [SerializeField]
    private UISprite m_spriteVIPLevel;      // VIP等级图标
    [SerializeField]
    private UILabel m_lblTimeValue;         // VIP时间数值
    [SerializeField]
    private UILabel m_lblGrowthValue;       // VIP成长值数值
    [SerializeField]
    private UISprite m_spriteGrowthValue;  // VIP成长值Progress显示
    [SerializeField]
    private UILabel m_lblBuyVIP;
    [SerializeField]
    private VIPUI_InfoList m_UIInfoList;    // 按照VIP等级显示的信息列表
    [SerializeField]
    private UIImageButton m_btnGetGrowth;   // 领取VIP成长值

    [SerializeField]
    private VIPUI_BuyCard m_UIBuyCard;      // 购买VIP的卡片

    [SerializeField]
    private GameObject m_progressGrowth;
    [SerializeField]
    private UILabel m_LablePrompt;
    [SerializeField]
    private Vector3 m_growthValuePos = Vector3.zero;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_vip; }
    }

	void Start ()
    {
        RegisterMsg();
	}
	
	void Update ()
    {
        // Re-renders the expiry text every tenth frame, only while VIP is valid; the expired and
        // not-VIP texts come from _InitWnd_SelfVIPInfo.
        if (Time.frameCount % 10 == 0
            && VIPData.Instance.VIPInfo.m_bValid)
        {
            _InitWnd_SelfVIPInfo_Time();
        }
	}

    // 注册网络回调
    private void RegisterMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateVIPInfo, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVIPExpRewardSuc, OnGetVIPExpRewardSuc);
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Each opening sends VIPData's ListRewardFrom to the server, while closing by the button
        // sends an empty list.
        NetworkMgr.SendMsg(new GameMsg_C2S_SendOpenVipFrom() { m_ListOpenVipFrom = VIPData.Instance.ListRewardFrom });
        InitVIPUI();
    }

    public override void OnHideWnd()
    {
        // HasOpenVIP flips once, so the first hide broadcasts FIRST_OPEN_VIP and later hides skip
        // it.
        if (!VIPData.HasOpenVIP)
        {
            VIPData.HasOpenVIP = true;
            Messenger.Broadcast("FIRST_OPEN_VIP");
        }
        
        m_UIInfoList.ClearData();
        base.OnHideWnd();
    }

    public void DoNotReturnLastUI()
    {
        // The buy panel calls this after a successful purchase or a VIP update.
        PreWndID = UIFlag.none;
    }

    // #初始化VIP面板
    private void InitVIPUI()
    {
        _InitWnd();
    }

    // #初始化VIP面板
    private void _InitWnd()
    {   
        // 按照VIP等级初始化信息列表
        m_UIInfoList.InitVIPInfoList();

        // 初始化自己VIP信息
        _InitWnd_SelfVIPInfo();

        // 标识界面已可以显示了
        ReadyShow = true;
    }

    // #初始化VIP面板，自己的VIP信息
    private void _InitWnd_SelfVIPInfo()
    {
        m_LablePrompt.text = SystemTips.GetTipsContent("VIP_Prompt", new string[] { string.Empty, VIPData.Instance.ConsumedPtExpBounsRate.ToString() } );

        CVIPInfo data = VIPData.Instance.VIPInfo;
        m_spriteVIPLevel.spriteName = VIPData.GetVIPSpriteName(data.m_bValid, data.m_nLevel);
        
        int nNeedExp = 0;
        // The requirement comes from the next level's privilege info; if none exists, nNeedExp
        // stays 0 and the label shows only the current value.
        ushort nNextLevel = data.m_nLevel;
        ++nNextLevel;
        CVIPPrivilegeInfo info = VIPData.Instance.GetVIPPrivilegeInfoByLevel(nNextLevel);
        if (info != null)
        {
            nNeedExp = info.m_nExp;
        }

        string strGrowthValue = data.m_nExp.ToString();  // we want to show:  2000 / 30000

        float nPercent = MIN_SCALE_GROWTH_PROGRESS;  // avoid C# decimal method BUG:  0.00000001.CompareTo(0)
        if (nNeedExp > 0)
        {
            strGrowthValue += " / " + nNeedExp.ToString();

            // Experience is capped at the requirement so the fraction stays within 0..1: 2000 of
            // 30000 gives about 0.067, and 35000 of 30000 gives 1.
            float nRealExp = data.m_nExp;
            if (nRealExp > nNeedExp)
            {
                nRealExp = nNeedExp;
            }

            nPercent = nRealExp / nNeedExp;
        }

        m_lblGrowthValue.text = strGrowthValue;
        if (data.m_nLevel > 0)
        {
            // With a level above zero, the bar shows only above the floor, so zero experience or
            // no next requirement hides it; otherwise the x scale becomes 190 times the fraction,
            // about 12.7 for 2000 of 30000.
            if (0 >= nPercent.CompareTo(MIN_SCALE_GROWTH_PROGRESS))
            {
                m_spriteGrowthValue.gameObject.SetActive(false);
            }
            else
            {
                m_spriteGrowthValue.gameObject.SetActive(true);
                Vector3 v = m_spriteGrowthValue.cachedTransform.localScale;
                v.x = (190 * nPercent);
                m_spriteGrowthValue.cachedTransform.localScale = v;
            }
            m_lblBuyVIP.text = SystemTips.GetTipsContent("VIP_BuyVIP_Renewal");
        }
        else
        {
            m_spriteGrowthValue.gameObject.SetActive(false);
            m_lblBuyVIP.text = SystemTips.GetTipsContent("VIP_BuyVIP_New");
        }
        // The claim button stays hidden; the daily claim is sent automatically below when
        // m_bCanGetGrowth is set.
        m_btnGetGrowth.gameObject.SetActive(false);

        // At or above the maximum level, the progress bar is hidden and the value label moves to
        // m_growthValuePos.
        if (data.m_nLevel >= VIPData.Instance.VIPMaxLevel)
        {
            m_progressGrowth.SetActive(false);
            m_lblGrowthValue.cachedTransform.localPosition = m_growthValuePos;
        }
        else
        {
            m_progressGrowth.SetActive(true);
        }

        _InitWnd_SelfVIPInfo_Time();

        if (data.m_bCanGetGrowth)
        {
            OnClick_GetGrowth();
        }
    }

    // #初始化VIP面板，自己的VIP信息，持续时间
    private void _InitWnd_SelfVIPInfo_Time()
    {
        CVIPInfo data = VIPData.Instance.VIPInfo;
        // Valid VIP shows the expiry time; otherwise a positive level means expired and level 0
        // means never VIP.
        if (data.m_bValid)
        {
            System.DateTime dt = CommonFunc.GetDateTimeByInt64From1970(data.m_nExpiredTime);
            string str = dt.ToString("yyyy-MM-dd HH:mm:ss");
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeValue_Countdown", new string[] { string.Empty, str });
        }
        else if (data.m_nLevel > 0)
        {
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_VIPExpired");
        }
        else
        {
            m_lblTimeValue.text = SystemTips.GetTipsContent("VIP_TimeTitile_NotVIP");
        }
    }

    private void OnClick_GetGrowth()
    {
        // The reply comes back in OnGetVIPExpRewardSuc.
        GameMSG_C2S_GetVIPExpReward msg = new GameMSG_C2S_GetVIPExpReward();
        if (msg != null)
        {
            NetworkMgr.SendMsg(msg);
        }
    }

    private void OnGetVIPExpRewardSuc(GameMsgBase msg)
    {
        GameMSG_S2C_GetVIPExpRewardSuc revMsg = msg as GameMSG_S2C_GetVIPExpRewardSuc;
        if (revMsg != null)
        {
            // The daily bonus is stored only when positive, so a zero reply keeps the previous
            // value.
            if (revMsg.m_nDailyExpBonus > 0)
            {
                VIPData.Instance.DailyExpBouns = revMsg.m_nDailyExpBonus;
            }

            // Items or bound currency open the reward window with both; only when neither exists
            // and a growth bonus is present does a plain OK box appear and the quest event go out.
            if (revMsg.m_RewardList.Count > 0 || revMsg.m_nBindMB > 0)
            {
                PrideLor.Client.Logic.Reward.RewardWndParam param = new PrideLor.Client.Logic.Reward.RewardWndParam();
                param.m_type = PrideLor.Client.Logic.Reward.RewardWndType.VIPDailyReward;
                param.m_str = string.Empty;
                param.AddMoney(PrideLor.Client.Common.Money_Type.MBbind, (uint)revMsg.m_nBindMB);
                param.SetReward(revMsg.m_RewardList);
                ShowRewardsManage.RegistUI(UIFlag.ui_reward, FunctionType.VIP, param, false, PrideLor.Client.Logic.MsgBox.MsgBoxInfoType.None, string.Empty);
            }
            else if (revMsg.m_nDailyExpBonus > 0)
            {
                string str = SystemTips.GetTipsContent("VIP_Get_Growth", new string[] { string.Empty, revMsg.m_nDailyExpBonus.ToString() });
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(str, null);
                // DONT_REQUIRE_LISTENER lets the broadcast go out even when no quest listener is
                // present.
                Messenger<uint>.Broadcast("QuestFunction", (uint)QuestBase.QuestFunctionType.ReceiveVIPDailyGrowth, MessengerMode.DONT_REQUIRE_LISTENER);
            }
        }
    }

    private void OnUpdateVIPInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateVIPInfo revMsg = msg as GameMsg_S2C_UpdateVIPInfo;
        if (revMsg != null)
        {
            // Any well-formed update rebuilds the whole self-info section, which can also send the
            // automatic growth claim again.
            _InitWnd_SelfVIPInfo();
        }
    }

    // 关闭
    private void OnClick_Close()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_SendOpenVipFrom()
        {
            m_ListOpenVipFrom = new List<byte>()
        });
        UIMgr.CloseUI(this);
    }

    // 购买
    private void OnClick_BuyVIP()
    {
        // ShowUI(true) activates the buy panel and refreshes its cards.
        m_UIBuyCard.ShowUI(true);
    }
}
