/*
 * Drives a shake-the-cat reward window that runs in either a money mode or a bound-MB mode, with
 * its state read from CatTreasureData. Each show and refresh updates the balances, costs, rock
 * counter, buttons and progress strip, then plays switch animations that turn the two cats and the
 * base plate toward the selected mode. A button click sets the draw kind and checks the cost
 * through PayUtility, then sends a request. The server reply picks a cat animation and particle
 * effect. Clip-end events added in Awake call back into the window. Network processors registered
 * in Start, Messenger listeners added on show, and the countdown polled in Update drive later
 * refreshes and closing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatTreasure;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Data.Setting;


/// <summary>
/// Window class keyed by UIFlag.ui_cattreasure. Several serialized references, such as
/// m_CritEffect, m_Blocking and m_LackyCtrl, are used without null checks, so they must be assigned
/// in the inspector.
/// </summary>
public class CatTreasure_Control : UIWnd 
{
   	[SerializeField] private UILabel        m_MBCount;                 // MB 数量  
	[SerializeField] private UILabel        m_MoneyOrBindMb;           // 剩下的mb数量
	[SerializeField] private UILabel        m_OneCallNeedMB;            // 喵一下需要用的MB
	[SerializeField] private UILabel        m_TenCallNeedMB;            // 喵十下需要用的MB
	[SerializeField] private UILabel        m_TimeCutDownLab;          // 倒计时
	[SerializeField] private UILabel        m_OpenTimeLabel;           // 喵星铲屎官开启时间
	[SerializeField] private UILabel        m_FreeBtnLabel;            // 免费按钮上的字 “喵一下”
	[SerializeField] private UILabel        m_FreeNeedLabel;           // 需要多少mb或者免费字样
	[SerializeField] private UILabel        m_RockNumber;              // 显示摇的次数
	[SerializeField] private UISprite       m_FreeLabelMask;
	[SerializeField] private UISprite       m_OtherCoinSprite;
	[SerializeField] private UIPanel   		m_SpecialProgress;
	[SerializeField] private GameObject     m_SpecialSprite;
	[SerializeField] private GameObject     m_FreeBtn;                 // 自由按钮
	[SerializeField] private GameObject     m_NotFreeBtn;              // 摇一下、十下按钮
	[SerializeField] private GameObject     m_TimeCutDown;             // 右边时间显示：倒计时或者开启时间
	[SerializeField] private Glob_HelpCtrl  m_HelpUI;                  // 帮助界面
	[SerializeField] private CatTreasureRewardCtrl m_RewardUICtl;      // 喵星铲屎官奖励
	[SerializeField] private CatTreasure_LuckyPlayer m_LackyCtrl;      // 跑马灯
	[SerializeField] private Animation		m_BindCatAni;              // 绑定mb猫动画播放实例
	[SerializeField] private Animation      m_GlodCoinCatAni;          // 金币动画播放实例
	[SerializeField] private Animation      m_DiPanAni;                // 底盘动画播放实例
	[SerializeField] private Animation      m_SpecialAni;              // 特效动画的播放
	[SerializeField] private Animation      m_JinBiFlyAni;             // 金币飞
	[SerializeField] private GameObject     m_LeftBtn;                 // 左边按钮
	[SerializeField] private GameObject     m_RightBtn;                // 右边按钮
	/// <summary>
	/// Indexed by the byte value of each CatTreasureAni member, so the array order must follow the
	/// enum order. Members whose value is past the array's end get no entry in GetAniName.
	/// </summary>
	[SerializeField] private AnimationClip [] m_AnimationClips;        // 动画集合
	[SerializeField] private GameObject     m_Blocking;                // 遮罩层
	/// <summary>
	/// X offset that ShowSpecialProgress adds to the progress clip position.
	/// </summary>
	[SerializeField] private Vector2        m_OriginVec = Vector2.zero;
	/// <summary>
	/// Indexed by byte values: CatParticle members in SelectPlayAni and literal indices in
	/// PlaySpecialEffect. PlayTreasureEffect ignores indices outside the array.
	/// </summary>
	[SerializeField] private ParticleSystem [] m_TreasureParticle;     // 特效集合
	[SerializeField] private GameObject     m_CritEffect;              // 暴击特效
	[SerializeField] private GameObject     m_BindMBStartEffect;       // 绑定mb开启特效
	[SerializeField] private Transform      m_CloseCatTreasureDock;    // 关闭喵星铲屎官界面的那个按钮
	/// <summary>
	/// Set from the window data in OnShowWnd and shown again by OnClickClose. It stays at the enum
	/// default if no data was passed.
	/// </summary>
	private UIFlag                          m_UIFrom;                  // 这个UI从哪个界面来 
	/// <summary>
	/// Written by SelectPlayAni with the treasure type byte from the server reply.
	/// </summary>
	public byte                             m_CurAniTreasure;          // 当前是那个动画类型
	/// <summary>
	/// While true, Update refreshes the countdown label every 15 frames. SetCountDownTime clears it
	/// once the remaining time is exactly zero.
	/// </summary>
	private bool                            m_NeedCountDown;           // 开启后需不需要倒计时
	public bool                             m_NeedShowBindMB;          // 接收进入界面的开启绑定mb的信息结合m_NeedCountDown缺一不可(表情开那么关闭才会出现)
	/// <summary>
	/// Cleared by RefreshMainWnd and set by ShowRockResult when the reply carries any special item,
	/// bound money or money. PlaySpecialEffect reads it.
	/// </summary>
	public bool                             m_HasSpecial;              // 特殊奖励
	/// <summary>
	/// Set when a bound-MB start message arrives. RefreshCatModel shows the start effect once in
	/// bound-MB mode and then clears this flag.
	/// </summary>
	private bool                            m_StartEffect;             // 开启绑定mb猫特效
	/// <summary>
	/// Holds only the hour part of the start message's remaining time, which is shown in the
	/// trigger-start tip.
	/// </summary>
	public int                              m_LastTime;                // 开启剩余时间
	private int                             m_OneTimes = 1;            // 一次
	/// <summary>
	/// Also the number of segments the special progress strip is divided into.
	/// </summary>
	private int                             m_FiveTimes = 5;           // 五次
	/// <summary>
	/// Cost handed to CheckMoney. For a free bound-MB draw it is fixed at 1.
	/// </summary>
	private uint                            m_NeedUsedMB;              // 七爪需要使用的mb数量
	/// <summary>
	/// Must be set before RequestByTimes sends it. It is read again when the reply arrives, to pick
	/// the once or five-times animation.
	/// </summary>
	private DrawTimeType                    m_CurrentTimeType;         // 当前是一次 还是 5次
	
	/// <summary>
	/// Filled once in Awake by GetAniName. Dictionary.Add throws on a repeated key, so GetAniName
	/// must not run twice on one instance.
	/// </summary>
	private Dictionary<CatTreasureAni, string> m_AniNameDic = new Dictionary<CatTreasureAni, string>(); // 动画名字类型
    
    public override UIFlag UIID
    {
        get { return UIFlag.ui_cattreasure; }
    }
    
    /// <summary>
    /// Reads the return target and hides the reward panel and the crit, start and special effects.
    /// It then refreshes labels and buttons, plays the cat switch animation and starts the
    /// lucky-player scroll.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        // ExData is unboxed as UIFlag, so it must hold a boxed UIFlag; any other type throws
        // InvalidCastException.
        if (null != wndData && null != wndData.ExData)
        {
            m_UIFrom = (UIFlag)wndData.ExData;
        }

        if (null != m_RewardUICtl)
        {
            m_RewardUICtl.gameObject.SetActive(false);
            m_RewardUICtl.CloseFlyEffect();
        }
        m_CritEffect.SetActive(false);
        m_BindMBStartEffect.SetActive(false);
        m_SpecialAni.gameObject.SetActive(false);
        RefreshMainWnd();
        RefreshCatModel(null);
        m_LackyCtrl.StartScroll();
        ShowGuideDialog();

        // These two listeners are removed in OnHideWnd, keeping each show paired with one hide.
        Messenger.AddListener("CatTreasure_CloseBindMB", RefreshBindMBState);
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);

        base.OnShowWnd(wndData);
    }

    #region 刷新界面
    /// <summary>
    ///  刷新主界面(刚进去时候的信息，喵了一发后刷新界面)
    /// </summary>
    public void RefreshMainWnd()
    {
        // m_Blocking is shown for the whole refresh and hidden at its end. ShowRockResult and
        // RefreshCatModel also show it, and ShowEndReward hides it.
        StopAllEffect();
        m_CritEffect.SetActive(false);
        m_HasSpecial = false;
        m_Blocking.SetActive(true);
        ShowPersonalCoin();
        // The free flag picks which button group is visible. Paid costs are only computed when no
        // free draw is available.
        DoCountDown(CatTreasureData.IsFree);
        if (!CatTreasureData.IsFree)
        {
            ShowComputeUsedMB();
        }
        RefreshRockNumber();
        // Only bound-MB mode shows the right-side time panel.
        if (CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
        {
            m_TimeCutDown.SetActive(true);
            ShowTimeCatDown();
        }
        else
        {
            m_TimeCutDown.SetActive(false);
        }
        SetSelectBtn();

        ShowSpecialProgress();

        m_Blocking.SetActive(false);
    }

    /// <summary>
    ///  开启时候的提示
    /// </summary>
    /// <param name="startType">开启类型</param>
    /// <param name="callBackFun">回调</param>
    public void ShowOpenTips(StartType startType, CallBKNoData callBackFun)
    {
        // For a trigger start the tip is filled with m_LastTime, the hours from the last start
        // message. Any other type uses the activity tip with no arguments. The callback runs from
        // the OK box.
        string tips = null;
        if (startType == StartType.TriggerStart)
        {
            tips = SystemTips.GetTipsContent("CatTreasure_OpenTrigger", new string[] { string.Empty, m_LastTime.ToString() });
        }
        else
        {
            tips = SystemTips.GetTipsContent("CatTreasure_OpenActivity");
        }
        TipsBoxControl.ShowOKTipsBox(tips, callBackFun);
    }

    /// <summary>
    /// 播放最终特殊奖励动画
    /// </summary>
    public void PlaySpecialAni()
    {
        // The object is activated before its clip plays. The SpecialReward clip's end event, added
        // in GetAniName, calls ShowEndReward.
        m_SpecialAni.gameObject.SetActive(true);
        CatTreasureAni  AniType = CatTreasureAni.SpecialReward;
        if (m_AniNameDic.ContainsKey(AniType))
        {
            string AniName = m_AniNameDic[AniType];
            if (null != m_SpecialAni)
            {
                PlayAnimation(AniName, m_SpecialAni, 1);
            }
        }
    }
    /// <summary>
    /// 有免费几次后的特效
    /// </summary>
    public void PlaySpecialEffect()
    {
        // Index 5 of m_TreasureParticle always plays. Index 4 and the progress reset follow only
        // when the last draw reply carried a special reward.
        PlayTreasureEffect(5);
        if(m_HasSpecial)
        {
            ShowSpecialEffect();
        }
    }

    /// <summary>
    /// 显示出来进度条
    /// </summary>
    private void ShowSpecialEffect()
    {
        // Setting the clip x to zero keeps the width and height and moves the strip back to its
        // start.
        m_SpecialProgress.clipRange = new Vector4(0, 0, m_SpecialProgress.clipRange.z, m_SpecialProgress.clipRange.w);
        m_SpecialSprite.SetActive(true);
        PlayTreasureEffect(4);
    }

    /// <summary>
    /// 显示进度条
    /// </summary>
    private void ShowSpecialProgress()
    {
        m_SpecialSprite.SetActive(false);

        // Example: a clip width of 200 and five segments give dis 40. With NowRockTimes at 7 the
        // remainder is 2, so clipWidth is 80 and the clip x becomes m_OriginVec.x plus 80. Integer
        // division drops any leftover width. After every fifth rock the remainder is zero and the
        // strip returns to its origin.
        int dis = (int)m_SpecialProgress.clipRange.z / this.m_FiveTimes;
        float clipWidth = 0;
        int nowTime = CatTreasureData.NowRockTimes;
        int yu = nowTime % this.m_FiveTimes;
        if (nowTime < this.m_FiveTimes)         //摇的次数小于5次这时候应该加的宽度
        {
            clipWidth = dis * nowTime;
        }
        else
        {
            clipWidth = dis * yu;
        }
        m_SpecialProgress.clipRange = new Vector4(m_OriginVec.x + clipWidth, 0, m_SpecialProgress.clipRange.z, m_SpecialProgress.clipRange.w);
    }

    /// <summary>
    /// 刷新按钮中的事情
    /// </summary>
    private void RefreshFreeBtn()
    {
        //如果刷新免费按钮有几种， 再次根据类型
        if (CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
        {
            m_FreeLabelMask.gameObject.SetActive(true);
            m_FreeBtnLabel.text = SystemTips.GetTipsContent("CatTreasure_OneMB");
            // In bound-MB mode the free button shows the cost of the next rock. The ++ acts on a
            // local copy, so FindByTimes gets NowRockTimes plus one and the stored count is
            // unchanged.
            ushort nowTimes = CatTreasureData.NowRockTimes;
            uint needMB = CatTreasureData.FindByTimes(++nowTimes);
            m_FreeNeedLabel.text = (needMB).ToString();
        }
        else
        {
            m_FreeLabelMask.gameObject.SetActive(false);
            m_FreeBtnLabel.text = SystemTips.GetTipsContent("CatTreasure_Free");
            // In money mode the free draw shows a cost of 0.
            m_FreeNeedLabel.text = "0";
        }


    }

    /// <summary>
    /// 显示摇的此数
    /// </summary>
    private void RefreshRockNumber()
    {
        // The argument array starts with an empty string, as in the other tip calls here, followed
        // by the current and maximum rock counts.
        string tips = SystemTips.GetTipsContent("CatTreasure_RockNumber", new string[]{ string.Empty, CatTreasureData.NowRockTimes.ToString(),CatTreasureData.MaxRockTimes.ToString()});
        if (null != m_RockNumber)
        {
            m_RockNumber.text = tips;
        }
    }

    /// <summary>
    /// 根据猫的游戏币显示，显示mb
    /// </summary>
    private void ShowPersonalCoin()
    {
        // Nothing is updated if the main player or its attributes are missing. Pt is always shown.
        // The second label shows PtBind in bound-MB mode and Money otherwise, and the matching
        // sprite is rescaled by GlobalFunc.SpriteScale.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (null != mainPlayer && null != mainPlayer.RoleAttr)
        {
            m_MBCount.text = mainPlayer.RoleAttr.Pt.ToString();
            if (CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
            {
                m_OtherCoinSprite.spriteName = "Mbpink";
                m_OtherCoinSprite.transform.localScale = GlobalFunc.SpriteScale(m_OtherCoinSprite.atlas, m_OtherCoinSprite.spriteName);
                m_MoneyOrBindMb.text = mainPlayer.RoleAttr.PtBind.ToString();
            }
            else
            {
                m_OtherCoinSprite.spriteName = "jinquan";
                m_OtherCoinSprite.transform.localScale = GlobalFunc.SpriteScale(m_OtherCoinSprite.atlas, m_OtherCoinSprite.spriteName);
                m_MoneyOrBindMb.text = mainPlayer.RoleAttr.Money.ToString();
            }
        }
    }

    /// <summary>
    /// 计算一下一次，五次用mb
    /// </summary>
    private void ShowComputeUsedMB()
    {
        // Both costs use the upcoming rock numbers, not the ones already used.
        m_OneCallNeedMB.text = ComputeUsedMB(this.m_OneTimes).ToString();
        m_TenCallNeedMB.text = ComputeUsedMB(this.m_FiveTimes).ToString();
    }

    /// <summary>
    /// 计算得多少mb
    /// </summary>
    /// <param name="count">几次累加</param>
    /// <returns>mb</returns>
    private uint ComputeUsedMB(int count)
    {
        // Sums the per-rock price for the next count rocks after NowRockTimes. Example:
        // NowRockTimes 3 and count 5 add FindByTimes for 4, 5, 6, 7 and 8. A count of zero or less
        // returns 0. As unchecked arithmetic, the ushort counter wraps past 65535 and the uint sum
        // wraps on overflow.
        uint needUsedMB = 0;
        ushort time = CatTreasureData.NowRockTimes;
        time++;
        for (int i = 0; i < count; i++)
        {
            needUsedMB += CatTreasureData.FindByTimes(time);
            time++;
        }
        return needUsedMB;
    }

    /// <summary>
    /// 摇一下  五下 按钮的转变
    /// </summary>
    private void DoCountDown(bool isFree)
    {
        // When free, only the free button shows, and its text is refreshed first. Otherwise only
        // the once and five-times buttons show.
        if (!isFree)
        {
            m_FreeBtn.SetActive(false);
            m_NotFreeBtn.SetActive(true);
        }
        else
        {
            RefreshFreeBtn();
            m_FreeBtn.SetActive(true);
            m_NotFreeBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 右边时间的显示：倒计时 or 开放时间
    /// </summary>
    private void ShowTimeCatDown()
    {
        // Does nothing while bound MB is not open. A trigger start shows the live countdown label
        // and sets m_NeedCountDown so Update keeps it current. An activity start shows fixed start
        // and end times formatted by CommonFunc.GetDateTimeByInt32From1970 and joined with two
        // dashes. Other start types change nothing.
        if (CatTreasureData.IsOpenBindMB)
        {
            if (CatTreasureData.NowStartType == StartType.TriggerStart)
            {
                //倒计时
                m_NeedCountDown = true;
                m_TimeCutDownLab.gameObject.SetActive(true);
                m_OpenTimeLabel.gameObject.SetActive(false);
            }
            else if (CatTreasureData.NowStartType == StartType.ActivityStart)
            {
                //开启时间
                StringBuilder openTime = new StringBuilder();
                string holdTime = CommonFunc.GetDateTimeByInt32From1970(CatTreasureData.m_StartTime).ToString("yyyy-MM-dd HH:mm");
                openTime.Append(holdTime);
                openTime.Append("--");
                holdTime = CommonFunc.GetDateTimeByInt32From1970(CatTreasureData.m_EndTime).ToString("yyyy-MM-dd HH:mm");
                openTime.Append(holdTime);
                m_TimeCutDownLab.gameObject.SetActive(false);
                m_OpenTimeLabel.gameObject.SetActive(true);
                m_OpenTimeLabel.text = openTime.ToString();
            }
        }
    }
    /// <summary>
    /// 根据秒得到时分秒字符串
    /// </summary>
    /// <param name="times">时分秒</param>
    /// <returns>时分秒的字符串形式</returns>
    private string GetTimeString(int times)
    {
        // Builds year, month, day, hour and minute from a GameTime of the given value into the
        // activity-time tip.
        string hourStr = string.Empty;
        GameTime time = new GameTime(times);
        hourStr = SystemTips.GetTipsContent("CatTreasure_ActivitTime", new string[] { string.Empty, time.Year.ToString(), time.Mounth.ToString(), time.Day.ToString(), time.Hour.ToString(), time.Minute.ToString() });
        return hourStr;
    }

    /// <summary>
    /// 右边时间显示：倒计时
    /// </summary>
    /// <param name="times"></param>
    private void SetCountDownTime(float times)
    {
        // Update calls this with m_LastCD. The label is always written first. Only an exact zero
        // stops the countdown, and bound MB then closes only if m_BindLastTime is also zero or
        // less.
        string hourStr = string.Empty;
        GameTime time = new GameTime(times);
        hourStr = SystemTips.GetTipsContent("CatTreasure_TriggerTime", new string[] { string.Empty, time.Hour.ToString(), time.Minute.ToString(), time.Second.ToString() });
        m_TimeCutDownLab.text = hourStr;
        if (times == 0)
        {
            m_NeedCountDown = false;
            if (CatTreasureData.m_BindLastTime <= 0)
            {
                //要显示的，这个消失后在模块关闭界面
                BindMBClosed();
            }
        }
    }
    #endregion
    /// <summary>
    /// 显示左右按钮
    /// </summary>
    private void SetSelectBtn()
    {
        // While bound MB is open exactly one switch button is shown: left in bound-MB mode and
        // right in money mode. With bound MB closed, neither button is shown.
        if (CatTreasureData.IsOpenBindMB)
        {
            if (CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
            {
                m_RightBtn.SetActive(false);
                m_LeftBtn.SetActive(true);
            }
            else if (CatTreasureData.TreasureType == CatTreasureType.MoneyTreasure)
            {
                m_RightBtn.SetActive(true);
                m_LeftBtn.SetActive(false);
            }
        }
        else
        {
            m_LeftBtn.SetActive(false);
            m_RightBtn.SetActive(false);
        }

    }
    /// <summary>
    /// 请求喵的是金币
    /// </summary>
    /// <param name="coust">需要花费的mb</param>
    private void CheckMoney(object coust)
    {
        // Takes object so it can serve as the Yes callback of the confirmation box. The argument
        // must be a boxed uint, because unboxing to uint fails for any other type. PayUtility
        // chooses between the RequestRecharge and RequestByTimes callbacks using the player
        // attributes and the cost.
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (null != mainPlayer && null != mainPlayer.RoleAttr)
        {
            PayUtility.CheckMoney(1, mainPlayer.RoleAttr, (uint)coust,
                new Callback(RequestRecharge), new CallBKNoData(RequestByTimes), null, null);

        }
    }

    /// <summary>
    /// 请求充值回调函数
    /// </summary>
    private void RequestRecharge()
    {
        string tips = string.Empty;
        // Recharge is offered only when both the recharge function switch and the charge setting
        // are on. Otherwise a plain not-enough-MB notice is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            tips = SystemTips.GetTipsContent("CatTreasure_NotEnoughAndCharge");
            string btnOkMsg = SystemTips.GetTipsContent("Goods_Recharge");
            //提示充值
            TipsBoxMgr.ShowYesNoTipsBox(tips, btnOkMsg, new CallBKNoData(DoRecharge), null);
        }
        else
        {
            tips = SystemTips.GetTipsContent("CatTreasure_NotEnoughMB");
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    /// <summary>
    /// 请求充值
    /// </summary>
    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    /// <summary>
    /// 根据次数请求
    /// </summary>
    private void RequestByTimes()
    {
        
        // Sends the current mode and draw kind as bytes, then waits for the success message that
        // ShowRockResult handles.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestTreasureTimes() { m_TreasureType = (byte)CatTreasureData.TreasureType, 
                                                                    m_ShakeType = (byte)m_CurrentTimeType });
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_RequestTreasureTimesSuc });
    }

    /// <summary>
    /// 摇的结果
    /// </summary>
    /// <param name="msg"></param>
    private void ShowRockResult(GameMsgBase msg)
    {
        // A result type of 0 means success. Any other value builds a tip key by appending the
        // number to "CatTreasure_RockErroe_".
        GameMsg_S2C_RequestTreasureTimesSuc resultMsg = msg as GameMsg_S2C_RequestTreasureTimesSuc;
        if (resultMsg != null)
        {
            if (resultMsg.m_ReslutType == 0)
            {
                m_Blocking.SetActive(true);
                // A free draw clears the free flag of the drawn type: treasure type 1 clears
                // MoneyIsFree and 2 clears BindMBIsFree.
                if (m_CurrentTimeType == DrawTimeType.CallFree && resultMsg.m_TreasureType == 1)
                {
                    CatTreasureData.MoneyIsFree = false;
                }
                if (m_CurrentTimeType == DrawTimeType.CallFree && resultMsg.m_TreasureType == 2)
                {
                    CatTreasureData.BindMBIsFree = false;
                }

                bool flay = false;
                RewardItem way = resultMsg.m_SpecialReward;
                // Any special item, bound money or money marks the draw as special for
                // PlaySpecialEffect.
                if (way.m_ListRewardItems.Count > 0 || way.m_nBindMoney > 0 || way.m_nMoney > 0)
                {
                    m_HasSpecial = true;
                }
                List<TraesureEndInfo> endReward = resultMsg.m_EndRewardList;
                // flay becomes true at the first end reward whose Multiple is above zero, which
                // shows the crit effect. A null list shows no crit.
                if (null != endReward)
                {
                    //pt,大于0显示暴击
                    for (int i = 0; i < endReward.Count; i++)
                    {
                        if (endReward[i].m_Multiple > 0)
                        {  
                            flay = true;
                            break;
                        }
                    }
                }
                if (flay)
                {
                    m_CritEffect.SetActive(true);
                }
                //确定那个类型的动画
                SelectPlayAni(resultMsg.m_TreasureType);

            }
            else
            {
                string errorMsg = SystemTips.GetTipsContent("CatTreasure_RockErroe_" + resultMsg.m_ReslutType);
                TipsBoxControl.ShowOKTipsBox(errorMsg);
            }

        }
    }

    /// <summary>
    /// 选择那个猫来播放动画
    /// </summary>
    public void SelectPlayAni(byte treasureType)
    {
        // The five-times kind picks the five clip and particle, while free and once both pick the
        // once variants. A type that matches neither mode leaves animation null, so PlayAnimation
        // does nothing. The particle then uses CatParticle.Max, which PlayTreasureEffect ignores
        // if it is outside the array.
        string aniName = null;
        CatTreasureAni aniType = CatTreasureAni.End;
        CatParticle potionType = CatParticle.Max;
        Animation animation = null;
        m_CurAniTreasure = treasureType;
        if (treasureType == (byte)CatTreasureType.BindMBTreasure)
        {
            animation = m_BindCatAni;
            if (m_CurrentTimeType == DrawTimeType.CallFiveTimes)
            {
                aniType = CatTreasureAni.RockBindMBFive;
                potionType = CatParticle.BindMB_FivePs;
            }
            else
            {
                aniType = CatTreasureAni.RockBindMBOnce;
                potionType = CatParticle.BindMB_OncePs;
            }

        }
        else if (treasureType == (byte)CatTreasureType.MoneyTreasure)
        {
            animation = m_GlodCoinCatAni;
            if (m_CurrentTimeType == DrawTimeType.CallFiveTimes)
            {
                aniType = CatTreasureAni.RockJinquanFive;
                potionType = CatParticle.Jinquan_FivePs;
            }
            else
            {
                aniType = CatTreasureAni.RockJinquanOnce;
                potionType = CatParticle.Jinquan_OncePs;
            }

        }

        if (m_AniNameDic.ContainsKey(aniType))
        {
            aniName = m_AniNameDic[aniType];
            if (null != aniName)
            {
                PlayAnimation(aniName, animation, 1);
            }
        }

        PlayTreasureEffect((byte)potionType);
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="clipName">动画名字</param>
    /// <param name="palyAnimation">播放动画实例</param>
    /// <param name="playSpeed">播放速度，可正可倒</param>
    private void PlayAnimation(string clipName, Animation palyAnimation,float playSpeed)
    {
        // A speed of 1 starts the state at normalizedTime 0. Any other speed, including -1, starts
        // at 1, so backward playback runs from the end. A missing state is logged, and Play is
        // still called with the name.
        AnimationState m_CurAniState = null;
        if (null != palyAnimation)
        {
            m_CurAniState = palyAnimation[clipName];
            if (null != m_CurAniState)
            {
                m_CurAniState.speed = playSpeed;
                if (playSpeed == 1)
                {
                    m_CurAniState.normalizedTime = 0;
                }
                else
                {
                    m_CurAniState.normalizedTime = 1;
                }
                
            }
            else
            {
                Debug.LogError(@"CatTreasure_Control.PlayAniEvents m_CurAniState can note be null");
            }
            palyAnimation.Play(clipName);
        }
    }

    /// <summary>
    /// 添加动画事件
    /// </summary>
    /// <param name="clipName">动画名字</param>
    /// <param name="eventsName">需要添加的事件</param>
    /// <param name="palyAnimation">动画播放实例</param>
    private void AddAniEvents(string clipName,string eventsName, Animation palyAnimation)
    {
        // Adds one event at the clip's end, at the state's length, that calls eventsName. The
        // Array.Exists check keeps a second copy of the same function off the clip. With
        // RequireReceiver, Unity logs an error if no component on the object has that method. A
        // null animation, clip or event name adds nothing.
        AnimationClip m_CurAniClip = null;
        AnimationState m_CurAniState = null;
        if (null != palyAnimation)
        {
            m_CurAniClip = palyAnimation.GetClip(clipName);
            if (null != m_CurAniClip)
            {
                m_CurAniState = palyAnimation[m_CurAniClip.name];
                if (null != m_CurAniState)
                {
                    if (null != eventsName && !System.Array.Exists(m_CurAniClip.events, e => e.functionName == eventsName))
                    {
                        AnimationEvent eventHandle = new AnimationEvent();
                        eventHandle.functionName = eventsName;
                        eventHandle.messageOptions = SendMessageOptions.RequireReceiver;
                        eventHandle.time = m_CurAniState.length;

                        m_CurAniClip.AddEvent(eventHandle);
                    }

                }
                else
                {
                    Debug.LogError(@"CatTreasure_Control.PlayAniEvents m_CurAniState can note be null");
                }
            }
        }
    }

    /// <summary>
    /// 显示最后所有奖励界面(这个为最后动画执行到end的回调函数)
    /// </summary>
    public void ShowEndReward()
    {
        // Called by the SpecialReward clip's end event. It hides the blocking layer and hands the
        // stored end and special reward lists to the reward panel.
        m_Blocking.SetActive(false);
        m_RewardUICtl.ShowRewardUI(CatTreasureData.EndRewardList, CatTreasureData.SpecialRewardlist);
    }
    /// <summary>
    /// 开始
    /// </summary>
    /// <param name="msg"></param>
    private void RefreshBindMBOpen(GameMsgBase msg)
    {
        // Sets m_StartEffect so the next RefreshCatModel in bound-MB mode shows the start effect.
        // Start type 1 only sets the countdown and show flags. Any other type shows the opening
        // tip: if a countdown is already running, the time panel is refreshed; otherwise the tip's
        // OK button requests fresh treasure info.
        GameMsg_S2C_BindMBTreasureStart resultMsg = msg as GameMsg_S2C_BindMBTreasureStart;
        if(resultMsg != null)
        {
            m_StartEffect = true;
            GameTime result = new GameTime(resultMsg.m_nLastTime);
            if(null != result)
            {
                // Only the hour part is kept, so a remaining time under one hour shows as 0 in the
                // tip.
                m_LastTime = result.Hour;
            }
            //触发开始,开始处理
            if(resultMsg.m_StartType == 1)
            {
                m_NeedCountDown = true;
                m_NeedShowBindMB = true;

            }
            else          //活动时间内，开启，无需做处理
            {
                if (m_NeedCountDown)
                {
                    ShowOpenTips(CatTreasureData.NowStartType, null);
                    ShowTimeCatDown();
                }
                else
                {
                    ShowOpenTips(CatTreasureData.NowStartType, CatTreasureLogic.RequestTreasureInfo);
                }


            }

        }
    }
    /// <summary>
    /// 根据请求到的信息刷新页面
    /// </summary>
    /// <param name="msg">请求根据充值时间回来的消息</param>
    private void RefreshByGetNewInfo(GameMsgBase msg)
    {
        // Replays the switch animations for the stored mode and restarts the scroll list when new
        // treasure info arrives.
        RefreshCatModel("SwitchRefreshWnd");
        m_LackyCtrl.StartScroll();
    }

    /// <summary>
    /// 免费时间到，刷新界面
    /// </summary>
    /// <param name="msg"></param>
    private void RefreshFreeCall(GameMsgBase msg)
    {
        // Rebuilds the whole window from CatTreasureData when the free-draw refresh message
        // arrives.
        RefreshMainWnd();
    }
    
    /// <summary>
    /// 绑定mb触发结束
    /// </summary>
    private void RefreshBindMBState()
    {
        // If countdown time is left, the mode becomes a trigger start, the countdown panel is
        // shown and a close notice appears. If none is left, bound MB closes at once.
        if (CatTreasureData.m_LastCD > 0)
        {
            CatTreasureData.NowStartType = StartType.TriggerStart;
            ShowTimeCatDown();
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("CatTreasure_ActivityClose"));
        }
        else
        {
            BindMBClosed();
        }
    }
    /// <summary>
    /// 绑定MB触发结束， 模块自动关闭
    /// </summary>
    private void BindMBClosed()
    {
        // Marks bound MB closed. The OK button runs OnClickLeftBtn, which switches to money mode
        // and requests info.
        CatTreasureData.IsOpenBindMB = false;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("CatTreasure_IsClose"), OnClickLeftBtn);
    }
    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="effectType">特效类型</param>
    private void PlayTreasureEffect(byte effectType)
    {
        // Only activates the particle object. Activated objects stay on until StopAllEffect runs
        // at the start of RefreshMainWnd.
        if (null != m_TreasureParticle)
        {
            if (effectType >= 0 && effectType < m_TreasureParticle.Length)
            {
                m_TreasureParticle[effectType].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 关闭所有特效
    /// </summary>
    private void StopAllEffect()
    {
        if (null != m_TreasureParticle)
        {
            for (int i = 0; i < m_TreasureParticle.Length; i++)
            {
                m_TreasureParticle[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 切换猫、切换盘子
    /// </summary>
    private void RefreshCatModel( string eventsName)
    {
        // The two cats' switch clips always play in opposite directions, and the plate follows the
        // bound-MB cat's direction. Example: bound-MB mode gives playSpeed -1, so the gold cat's
        // clip plays forward at 1, while the bound cat's clip and the plate clip play backward
        // from their ends. Money mode reverses all three. m_Blocking is shown here and not hidden
        // in this method.
        m_Blocking.SetActive(true);
        float playSpeed = 0f;
        string curAniName = null;
        string otherAniName = null;
        AnimationState curAnimation = null;
        AnimationState othertAnimation = null;
        CatTreasureAni curAni = CatTreasureAni.JinquanSwitch;
        CatTreasureAni otherAni = CatTreasureAni.BindMbSwitch;
        // Both switch clip names must be present, or neither cat animates; the plate can still
        // play.
        if (m_AniNameDic.ContainsKey(curAni) && m_AniNameDic.ContainsKey(otherAni))
        {
            curAniName = m_AniNameDic[curAni];
            curAnimation = m_GlodCoinCatAni[curAniName];
            otherAniName = m_AniNameDic[otherAni];
            othertAnimation = m_BindCatAni[otherAniName];
        }
        if (CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
        {
            playSpeed = -1f;
            if (m_StartEffect)
            {
                m_BindMBStartEffect.SetActive(true);
                m_StartEffect = false;
            }
            else
            {
                m_BindMBStartEffect.SetActive(false);
            }

        }
        else
        {
            playSpeed = 1f;
        }


        if(null != curAnimation && null != othertAnimation)
        {
            curAnimation.speed = -playSpeed;
            PlayAnimation(curAniName, m_GlodCoinCatAni, -playSpeed);
            othertAnimation.speed = playSpeed;
            PlayAnimation(otherAniName, m_BindCatAni, playSpeed);
        }

        if (m_AniNameDic.ContainsKey(CatTreasureAni.RotarySwitch))
        {
            string aniName = m_AniNameDic[CatTreasureAni.RotarySwitch];
            if (null != m_DiPanAni)
            {
                PlayAnimation(aniName, m_DiPanAni,playSpeed);
            }
        }
    }

    private void OnClickLeftBtn()
    {
        // Changes the stored mode first, so RequestTreasureInfo runs with the new mode already
        // set.
        CatTreasureData.TreasureType = CatTreasureType.MoneyTreasure;
        CatTreasureLogic.RequestTreasureInfo();
    }
    private void OnClickRightBtn()
    {
        CatTreasureData.TreasureType = CatTreasureType.BindMBTreasure;
        CatTreasureLogic.RequestTreasureInfo();
    }
    private void OnClickFree()
    {
        // A free bound-MB draw still goes through the cost check, with a cost of 1. A free money
        // draw is requested directly.
        m_CurrentTimeType = DrawTimeType.CallFree;
        if (CatTreasureData.TreasureType == CatTreasureType.BindMBTreasure)
        {
            m_NeedUsedMB = 1;
            CheckMoney(m_NeedUsedMB);
        }
        else
        {
            RequestByTimes();
        }
    }
    private void OnClickOneTime()
    {
        m_CurrentTimeType = DrawTimeType.CallOnce;
        m_NeedUsedMB = ComputeUsedMB(m_OneTimes);
        CheckMoney(m_NeedUsedMB);
    }
    private void OnClickFiveTimes()
    {
        m_CurrentTimeType = DrawTimeType.CallFiveTimes;
        // A five-times draw asks for confirmation with the total cost first. The Yes button calls
        // CheckMoney with m_NeedUsedMB as its argument.
        m_NeedUsedMB = ComputeUsedMB(m_FiveTimes);
        string tip = SystemTips.GetTipsContent("CatTreasure_UsedMBTips", new string[] { string.Empty, m_NeedUsedMB.ToString() });
        TipsBoxMgr.ShowYesNoTipsBox(tip, CheckMoney, m_NeedUsedMB, null, null);
    }
    private void OnClickHelp()
    {
        m_HelpUI.SetHelp(null, CatTreasureData.m_Rules);
        m_HelpUI.Show();
    }
    private void OnClickClose()
    {
        // Clears the treasure data before showing the window recorded in m_UIFrom.
        CatTreasureData.ClearTreasureData();//清理数据;
        UIMgr.ShowUISync(m_UIFrom, null, UIID);
    }

    /// <summary>
    /// 存储动画名字
    /// </summary>
    private void GetAniName()
    {
        // Walks every CatTreasureAni from RockJinquanOnce up to Max, using each value's byte as an
        // index into m_AnimationClips. Each clip name found is stored. The switch then picks the
        // animation and the event added at clip end: rock clips call ShowRewardOrSpecial, the
        // plate switch calls SwitchRefreshWnd, the special reward calls ShowEndReward and the coin
        // flight calls RefreshAfterCloseEnd. The two cat switch clips get no event.
        string aniName = null;
        string events = null;
        Animation animation = null;
        for (CatTreasureAni i = CatTreasureAni.RockJinquanOnce; i < CatTreasureAni.Max; i++)
        {
            
            if ((byte)i < m_AnimationClips.Length)
            {
                aniName = m_AnimationClips[((byte)i)].name;
                m_AniNameDic.Add(i, aniName);
                switch (i)
                {
                    case CatTreasureAni.RotarySwitch:
                        animation = m_DiPanAni;
                        events = "SwitchRefreshWnd";
                        break;
                    case CatTreasureAni.RockBindMBFive:
                        animation = m_BindCatAni;
                        events = "ShowRewardOrSpecial";
                        break;
                    case CatTreasureAni.RockBindMBOnce:
                        animation = m_BindCatAni;
                        events = "ShowRewardOrSpecial";
                        break;
                    case CatTreasureAni.RockJinquanFive:
                        animation = m_GlodCoinCatAni;
                        events = "ShowRewardOrSpecial";
                        break;
                    case CatTreasureAni.RockJinquanOnce:
                        animation = m_GlodCoinCatAni;
                        events = "ShowRewardOrSpecial";
                        break;
                    case CatTreasureAni.JinquanSwitch:
                        animation = null;
                        events = null;
                        break;
                    case CatTreasureAni.BindMbSwitch:
                        animation = null;
                        events = null;
                        break;
                    case CatTreasureAni.SpecialReward:
                        animation = m_SpecialAni;
                        events = "ShowEndReward";
                        break;
                    case CatTreasureAni.JinBiFly:
                        animation = m_JinBiFlyAni;
                        events = "RefreshAfterCloseEnd";
                        break;
                    default:
                        break;
                }
                AddAniEvents(aniName, events, animation);
            }

        }
    }

    /// <summary>
    /// 显示介绍气泡
    /// </summary>
    private void ShowGuideDialog()
    {
        
        // The introduction bubble is broadcast only during the new-function guide step and while
        // the quest state equals 4.
        if (NeedShowGudie())
        {
            if (NewGuideData.m_GuideQuestState == 4)
            {
                Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", "yd_npc_2", SystemTips.GetTipsContent("CatTreasure_Introduction"), MessengerMode.DONT_REQUIRE_LISTENER);            
            }
        }
    }

    /// <summary>
    /// 显示引导箭头
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // Uses the same checks as the dialog. The arrow points right at the close button, and
        // m_NeedShowGuide is cleared.
        if (NeedShowGudie())
        {
            if (NewGuideData.m_GuideQuestState == 4)
            {
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_CloseCatTreasureDock,GuideArrowDir.Right);
                CatTreasureData.m_NeedShowGuide = false;
            }
        }

    }

    public override void OnHideWnd()
    {
        // Removes the two Messenger listeners that OnShowWnd added.
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("CatTreasure_CloseBindMB", RefreshBindMBState);
    }
    
    protected override void Awake()
    {
        // Builds the clip-name table and clip-end events before base.Awake, so later refreshes can
        // look clips up by CatTreasureAni.
        GetAniName();
        base.Awake();
    }
    private void Start()
    {
        // Each network processor maps a server message to its handler. They are registered once
        // per instance here, not on each show.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestTreasureTimesSuc, ShowRockResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BindMBTreasureStart, RefreshBindMBOpen);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetCatTreasureInfoSuc, RefreshByGetNewInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FreeCallRefresh, RefreshFreeCall);
    }
	// Update is called once per frame
	void Update () {
        // With a 15-frame step the label updates about four times a second at 60 frames per
        // second. This method only reads m_LastCD and never lowers it.
        if (m_NeedCountDown && Time.frameCount % 15 == 0)
        {
            SetCountDownTime(CatTreasureData.m_LastCD);
        }
	}

    /// <summary>
    /// 引导操作
    /// </summary>
    /// <returns></returns>
    private bool NeedShowGudie()
    {
        // Returns true only while the guide step is incomplete and the current step is
        // GuideNewFunction.
        if (!NewGuideData.m_GuideStepComplete && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideNewFunction)
        {
            return true;
        }
        return false;
    }
}
