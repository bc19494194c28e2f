/*
 * Drives the magic array draw window: it shows the selected array's costs, a free-draw countdown
 * and the player's balances, then sends single or ten-draw requests to the server and shows the
 * rewards from the reply. A draw click goes through PrepareCallMagicArray, which prefers a held
 * draw item over currency and may open a confirmation box first; the confirmation leads, sometimes
 * through CheckMoney, to RequestCallMagicArray. Network handlers registered in Start refresh the
 * balances, the free-draw signs and the countdown whenever the server pushes changes. The flags
 * m_bFirstUseMoney and m_bNeedTips are shared between selection, item checking and draw
 * preparation to decide when a confirmation box appears. A separate step counter moves the
 * new-player guide arrow between the button docks.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Common.Messengers;

public class MagicArray_ControlWnd : UIWnd {
    // MagicList
    [SerializeField] private MagicArray_MagicList          m_MagicList;                // 魔法阵列表

    // Sub UI
    [SerializeField] private MagicArray_PreviewControl     m_PreviewCtrl;              // 预览模块
    [SerializeField] private MagicArray_ExchangeControl    m_ExchangeCtrl;             // 兑换模块
    [SerializeField] private MagicArray_RewardControl      m_RewardCtrl;               // 奖品模块
    [SerializeField] private MagicArray_TipsControl        m_TipsCtrl;                 // 提示模块

    [SerializeField] private GameObject                    m_GoMainUI;                 // Main界面
    [SerializeField] private GameObject                    m_GoArrayInfo;              // 阵列信息
    [SerializeField] private GameObject                    m_GoShowArea;               // 预览区域
    [SerializeField] private ParticleSystem[]              m_ParticleSys;              // 背景特效

    [SerializeField] private UILabel                       m_LabelPlayerMB;            // 魔币
    [SerializeField] private UILabel                       m_LabelPlayerMBind;         // 绑定魔币
    [SerializeField] private UILabel                       m_LabelPlayerGold;          // 金币

    [SerializeField] private UISprite                      m_SpriteCallOnceMoney;      // 单抽标志
    [SerializeField] private UILabel                       m_LabelCallOnceMoney;       // 单抽魔币
    [SerializeField] private UILabel                       m_LabelCallOnceTip;         // 单抽次提示

    [SerializeField] private UISprite                      m_SpriteCallTenMoney;       // 十连标志
    [SerializeField] private UILabel                       m_LabelCallTenMoney;        // 十连魔币
    [SerializeField] private UILabel                       m_LabelCallTenTip;          // 十连提示
    
    [SerializeField] private UILabel                       m_LabelFreeCallCD;          // 免费抽取剩余时间
    [SerializeField] private UIImageButton                 m_BtnPreviewBtn;            // 预览按钮
    [SerializeField] private UISprite                      m_SpriteTitle;              // 阵列标题

    [SerializeField] private UISprite[]                    m_SpriteGoldFree;           // 金币抽取点标志
    [SerializeField] private UISprite[]                    m_SpriteMBFree;             // 魔币抽取点标志

    [SerializeField] private GameObject                    m_GoFreeEffect;             // 免费抽取时显示的特效
    
    [SerializeField] private GameObject                    m_GoGoldArrayTip;			// 金币阵列砸蛋提示图片
	[SerializeField] private GameObject 				   m_GoMBArrayTip;				// 魔币阵列砸蛋提示图片

    [SerializeField] private Transform                     m_NewGuideMbBtnDock;         // 新手指引单抽箭头座位1
    [SerializeField] private Transform                     m_NewGuideCloseDock;         // 新手指引单抽箭头座位2
    [SerializeField] private Transform                     m_NewGuideOnceDock;         // 新手指引单抽箭头座位3
	
	private MagicArrayInfo                                 m_CurMagicArray;            // 当前魔法阵
    private ushort                                         m_nLastArrayIndex;          // 最近一次选择的魔法阵
    /// <summary>
    /// Remaining free-draw cooldown in seconds; Update lowers it by Time.deltaTime and clamps it at
    /// zero.
    /// </summary>
    private float                                          m_fCDTime;                  // 免费倒计时
    /// <summary>
    /// Gates the per-frame countdown in Update; DoCountDown sets it true while time remains and
    /// false once it reaches zero.
    /// </summary>
    private bool                                           m_bCountDown;               // 是否进行倒计时
    /// <summary>
    /// Set by DoCountDown when the cooldown is zero; a single draw then skips the confirmation path
    /// and is sent at once.
    /// </summary>
    private bool                                           m_bIsFreeCall;              // 是否免费抽取
    /// <summary>
    /// Kept between the click and the request so RequestCallMagicArray and the result handler know
    /// whether the draw was single or ten.
    /// </summary>
    private byte                                           m_nCurCallType;             // 当前抽取方式
    /// <summary>
    /// Last item chosen by CheckCallItem; a change of item resets the confirmation flags.
    /// </summary>
    private uint                                           m_nCurCallItemID;           // 当前使用的道具ID
    private MagicArrayGuideStep                            m_CurGuideStep;             // 当前教学步骤

    /// <summary>
    /// While true, the next currency-paid draw forces m_bNeedTips back on, so the first paid draw
    /// after a reset always asks for confirmation.
    /// </summary>
    private bool                                           m_bFirstUseMoney = true;   // 当前抽取，是否第一次使用钱
    private bool                                           m_bNeedTips = true;        // 是否需要消耗提示

    public override UIFlag UIID
    {
        get { return UIFlag.ui_magicarray; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // The guide always restarts at its first step each time the window opens.
        m_CurGuideStep = MagicArrayGuideStep.ClickMBindBtn;
        // All sub-panels and array details start hidden; only the main UI is shown until an array
        // is selected.
        m_PreviewCtrl.gameObject.SetActive(false);
        m_ExchangeCtrl.gameObject.SetActive(false);
        m_RewardCtrl.gameObject.SetActive(false);
        m_TipsCtrl.gameObject.SetActive(false);
        m_GoArrayInfo.SetActive(false);
        m_GoShowArea.SetActive(false);
        m_GoGoldArrayTip.SetActive(false);
        m_GoMBArrayTip.SetActive(false);

        m_MagicList.InitMagicArrayList();
        ShowMainUI();

        m_bFirstUseMoney = true;
        m_bNeedTips = true;
        // Both guide events redraw the arrow; they are removed in OnHideWnd, matching these two
        // registrations.
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.AddListener("NewGuide_OpenMbMagic", ShowNewGuideArrow);

        base.OnShowWnd(wndData);
    }
    
    public override void OnHideWnd()
    {
        m_PreviewCtrl.ClearPreview();
        m_ExchangeCtrl.ClearExchangeInfo();
        m_RewardCtrl.ClearReward();
        m_TipsCtrl.ClearTipBox();
        // Clearing the step means ShowNewGuideArrow attaches no button arrow until the window is
        // shown again.
        m_CurGuideStep = MagicArrayGuideStep.None;
        HideNewGuideArrow();
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        Messenger.RemoveListener("NewGuide_OpenMbMagic", ShowNewGuideArrow);
		base.OnHideWnd();
    }

    public void ChangeToNextStep()
    {
        // Advances one step at a time and stops at CallOnce, so repeated calls cannot run past the
        // last guide step.
        if ((byte)m_CurGuideStep < (byte)MagicArrayGuideStep.CallOnce)
        {
            m_CurGuideStep = (MagicArrayGuideStep)((byte)m_CurGuideStep + 1);
        }
    }

    public void ChangeToPreStep()
    {
        // Steps back by one but never below ClickMBBtn.
        if ((byte)m_CurGuideStep > (byte)MagicArrayGuideStep.ClickMBBtn)
        {
            m_CurGuideStep = (MagicArrayGuideStep)((byte)m_CurGuideStep - 1);
        }
    }

    public void ShowMagicArrayInfo(ushort index)
    {
        // A null result leaves m_CurMagicArray null, so later clicks that read it depend on a
        // valid array having been selected.
        m_CurMagicArray = MagicArrayData.GetMagicArrayInfoByIndex(index);
        if (m_CurMagicArray != null)
        {
            // Picking a different array than last time re-enables the confirmation box;
            // reselecting the same array keeps the player's choice.
            if (m_nLastArrayIndex != index)
            {
                m_bFirstUseMoney = true;
                m_bNeedTips = true;
            }
            m_GoArrayInfo.SetActive(true);
			m_GoGoldArrayTip.SetActive(true);
			m_GoMBArrayTip.SetActive(true);
            m_nLastArrayIndex = index;
            string moneyStr = string.Empty;
            // The currency type picks both the currency name used in the first-draw notice and the
            // coin sprite on both buttons; an unlisted type leaves the name empty and the sprites
            // unchanged.
            if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_MCoin)
            {
                moneyStr = SystemTips.GetTipsContent("Goods_Mcoin");
                m_SpriteCallOnceMoney.spriteName = "Mb";
                m_SpriteCallTenMoney.spriteName = "Mb";
            }
            else if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_MBindCoin)
            {
                moneyStr = SystemTips.GetTipsContent("Goods_MbindCoin");
                m_SpriteCallOnceMoney.spriteName = "Mbpink";
                m_SpriteCallTenMoney.spriteName = "Mbpink";
            }
            else if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_Money)
            {
                moneyStr = SystemTips.GetTipsContent("Goods_Gold");
                m_SpriteCallOnceMoney.spriteName = "jinquan";
                m_SpriteCallTenMoney.spriteName = "jinquan";
            }
            // Each coin sprite is rescaled after its name changes, since the three coin sprites
            // can differ in size.
            Vector3 destSize = GlobalFunc.SpriteScale(m_SpriteCallOnceMoney.atlas, m_SpriteCallOnceMoney.spriteName);
            m_SpriteCallOnceMoney.cachedTransform.localScale = destSize;
            destSize = GlobalFunc.SpriteScale(m_SpriteCallTenMoney.atlas, m_SpriteCallTenMoney.spriteName);
            m_SpriteCallTenMoney.cachedTransform.localScale = destSize;

            // After the first paid single draw on this array the first-draw notice is cleared; the
            // result handler sets this flag.
            if (m_CurMagicArray.m_bHasMoneyCall)
            {
                m_LabelCallOnceTip.text = string.Empty;
            }
            else
            {
                string noticeStr = SystemTips.GetTipsContent("MagicArray_FirstTips", string.Empty, moneyStr);
                m_LabelCallOnceTip.text = noticeStr;
            }
            m_LabelCallTenTip.text = SystemTips.GetTipsContent("MagicArray_TenCallTips");
            m_LabelCallTenMoney.text = m_CurMagicArray.m_nMoneyCountTen.ToString();

            string rootName = string.Empty;
            // Only arrays 1 and 2 have a title and preview sprite; any other index gives the
            // preview button an empty sprite name.
            if (index == 1)
            {
                m_SpriteTitle.spriteName = "xymfz_taitou_";
                rootName = "xymfz_chanchu";
            }
            else if (index == 2)
            {
                m_SpriteTitle.spriteName = "xymfz_taitou_2";
                rootName = "xymfz_chanchu_1";
            }
            m_BtnPreviewBtn.target.spriteName = rootName;
            m_BtnPreviewBtn.target.MakePixelPerfect();
            m_BtnPreviewBtn.normalSprite = rootName;
            m_BtnPreviewBtn.hoverSprite = rootName;
            m_BtnPreviewBtn.pressedSprite = rootName;
            m_BtnPreviewBtn.disabledSprite = rootName;

            // A nonzero cooldown gets one extra second, e.g. 3600 becomes 3601, while zero stays
            // zero so the array shows as free at once.
            if (m_CurMagicArray.m_nFreeChanceCD != 0.0f)
            {
                m_fCDTime = m_CurMagicArray.m_nFreeChanceCD + 1;
            }
            else
            {
                m_fCDTime = m_CurMagicArray.m_nFreeChanceCD;
            }
            // Sets the free or paid state and the single-draw price label straight away instead of
            // waiting for Update.
            DoCountDown(m_fCDTime);
        }
        else
        {
            Debug.LogError("Magic Array not Exist ! Index: " + index.ToString());
        }
    }

    public void ShowMainUI()
    {
        m_GoMainUI.SetActive(true);
        ShowPlayerMoney();
        ShowFreeCallSign();
        ShowNewGuideArrow();
    }

    public void SetNeedShowTips(bool need)
    {
        // Lets other code switch confirmation boxes off; it turns back on when another array is
        // chosen, another draw item is picked, or the first paid draw after a reset.
        m_bNeedTips = need;
    }

	// ===========================================================================
	// private functions.
	// ===========================================================================
    private void Start()
    {
        // These handlers live for the component's lifetime, unlike the guide listeners tied to
        // show and hide.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray, OnNoticeFreeCall);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestCallMagicArrayRes, OnGetCallMagicArrayRes);
        // All three balance refresh messages go to the same handler, which redraws all three
        // balances together.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPt, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshPtBind, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshMoney, OnRefreshMoney);

        // Each background effect's local scale is multiplied componentwise by its root scale, e.g.
        // (1,1,1) with a root scale of (0.5,0.5,0.5) becomes (0.5,0.5,0.5); this runs once in
        // Start, so reopening the window does not compound it.
        for (int i = 0; i < m_ParticleSys.Length; i++)
        {
            ParticleSystem ps = m_ParticleSys[i];
            Vector3 bindSize = ps.transform.localScale;
            bindSize = Vector3.Scale(bindSize, CommonFunc.GetRootScale(ps.gameObject));
            ps.transform.localScale = bindSize;
        }
    }

    private void Update()
    {
        if (m_bCountDown)
        {
            // The time keeps falling every frame, but the label is redrawn only below.
            if (m_fCDTime > 0.0f)
            {
                m_fCDTime -= Time.deltaTime;
                if (m_fCDTime <= 0.0f)
                {
                    m_fCDTime = 0.0f;
                }
            }
            // Redraws every 15th frame, about four times a second at 60 fps; the zero state is
            // only applied on such a frame, which also turns m_bCountDown off.
            if (Time.frameCount % 15 == 0)
            {
                DoCountDown(m_fCDTime);
            }
        }
    }

    private void OnNoticeFreeCall(GameMsgBase msg)
    {
        GameMsg_S2C_NoticeFreeCallMagicArray notice = msg as GameMsg_S2C_NoticeFreeCallMagicArray;
        if (notice != null)
        {
            // 是否需要刷新当前阵列
            if (m_CurMagicArray != null
                && m_CurMagicArray.m_nIndex == notice.m_nIndex)
            {
                m_fCDTime = 0.0f;
                DoCountDown(m_fCDTime);
            }
            ShowFreeCallSign();
        }
    }

    private void OnGetCallMagicArrayRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCallMagicArrayRes res = msg as GameMsg_S2C_RequestCallMagicArrayRes;
        if (res != null)
        {
            if (res.m_nErrorType == (byte)MagicArrayCallErrorType.Succeeded)
            {
                // Any successful draw on array 2 other than a ten-draw broadcasts a quest notice.
                if(res.m_nIndex == 2 && m_nCurCallType != (byte)MagicArrayCallType.Ten) {
                    Messenger<uint>.Broadcast("QuestFunction", (uint)QuestFunctionNoticeType.OnceMagicArray);
                }
                HideNewGuideArrow();
                // 第一次使用金币抽取的话，修改一下当前阵列的数据
                if (!m_bIsFreeCall 
                    && m_nCurCallType == (byte)MagicArrayCallType.Once)
                {
                    MagicArrayInfo info = MagicArrayData.GetMagicArrayInfoByIndex(res.m_nIndex);
                    if(info != null)
                    {
                        info.m_bHasMoneyCall = true;
                    }
                }

                // Redrawing the shown array reloads its data, including the cooldown, so a free
                // draw that was just used turns back into a countdown.
                if (m_CurMagicArray.m_nIndex == res.m_nIndex)
                {
                    ShowMagicArrayInfo(res.m_nIndex);
                }
                ShowPlayerMoney();

                // The main UI is hidden while the reward panel shows the result.
                m_GoMainUI.SetActive(false);
                m_RewardCtrl.gameObject.SetActive(true);
                m_RewardCtrl.InitReward(res.m_nIndex, res.m_nItemType, res.m_nItemCount, res.m_ListReward);
            }
            else
            {
                // The error code selects the message key, e.g. error 3 reads the tip
                // "MagicArray_CallMagicArrayRes_3".
                string msgStr = SystemTips.GetTipsContent("MagicArray_CallMagicArrayRes_" + res.m_nErrorType.ToString());
                TipsBoxMgr.ShowOKTipsBox(msgStr, null);
            }
            // Runs for success and failure alike, so the free signs always match the latest data.
            ShowFreeCallSign();
        }
    }

    private void OnRefreshMoney(GameMsgBase msg)
    {
        ShowPlayerMoney();
    }

    private void DoCountDown(float cdTime)
    {
        // A positive time means a paid state: the countdown runs and the single price comes from
        // the array data. Zero or less means a free state: the single price shows 0 and the free
        // effect is on.
        if (cdTime > 0.0f)
        {
            m_bIsFreeCall = false;
            m_bCountDown = true;
            GameTime gt = new GameTime(cdTime);
            // Each part is zero-padded to two digits, e.g. 5 hours, 3 minutes and 9 seconds shows
            // 05:03:09.
            string cd = gt.Hour.ToString("D2") + ":" + gt.Minute.ToString("D2") + ":" + gt.Second.ToString("D2");
            m_LabelFreeCallCD.text = SystemTips.GetTipsContent("MagicArray_FreeCallCD", string.Empty, cd);
            m_LabelCallOnceMoney.text = m_CurMagicArray.m_nMoneyCount.ToString();
            m_GoFreeEffect.SetActive(false);
        }
        else
        {
            m_bIsFreeCall = true;
            m_bCountDown = false;
            m_LabelFreeCallCD.text = SystemTips.GetTipsContent("MagicArray_FreeCall");
            m_LabelCallOnceMoney.text = "0";
            m_GoFreeEffect.SetActive(true);
        }
    }

    private void ShowPlayerMoney()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        // Without a player or role attributes the labels keep their previous text.
        if (player != null && player.RoleAttr != null)
        {
            m_LabelPlayerMB.text = player.RoleAttr.Pt.ToString();
            m_LabelPlayerMBind.text = player.RoleAttr.PtBind.ToString();
            m_LabelPlayerGold.text = player.RoleAttr.Money.ToString();
        }
    }

    private void ShowFreeCallSign()
    {
        // The gold and bind-coin arrays each have their own set of free signs, each set switched
        // on or off together.
        bool bHasFreeCall = MagicArrayData.HasFreeCallByIndex((byte)MagicArrayType.Gold);
        for (int i = 0; i < m_SpriteGoldFree.Length; i++)
        {
            m_SpriteGoldFree[i].gameObject.SetActive(bHasFreeCall);
        }
        bHasFreeCall = MagicArrayData.HasFreeCallByIndex((byte)MagicArrayType.MBind);
        for (int i = 0; i < m_SpriteMBFree.Length; i++)
        {
            m_SpriteMBFree[i].gameObject.SetActive(bHasFreeCall);
        }
    }

    private void PrepareCallMagicArray(byte callType)
    {
        if (m_CurMagicArray != null)
        {
            m_nCurCallType = callType;
            bool bCanCall = false;
            uint itemID = 0;
            uint itemCount = 0;
            // A held draw item takes priority; itemID and itemCount stay 0 when no listed item is
            // held in the needed amount.
            CheckCallItem(callType, ref itemID, ref itemCount);
            uint moneyCost = 0;
            string noticeStr = string.Empty;
            if (itemID != 0 && itemCount != 0)
            {
                bCanCall = true;
                string itemName = GetItemName(itemID);
                noticeStr = SystemTips.GetTipsContent("MagicArray_UseItemCall", string.Empty, itemCount.ToString(), itemName);
            }
            else
            {
                moneyCost = GetMoneyCostCount(callType);
                string moneyName = GetMoneyName(m_CurMagicArray.m_nMoneyType);
                noticeStr = SystemTips.GetTipsContent("MagicArray_UseMoneyCall", string.Empty, moneyCost.ToString(), moneyName);
                // The first paid draw since the flags were reset switches confirmation back on,
                // even if SetNeedShowTips had turned it off.
                if (m_bFirstUseMoney)
                {
                    m_bFirstUseMoney = false;
                    m_bNeedTips = true;
                }
            }
            if (m_bNeedTips)
            {
                // An item draw confirms straight into the request; a currency draw confirms into
                // CheckMoney, which receives the cost as the box's data.
                if (bCanCall)
                {
                    m_TipsCtrl.gameObject.SetActive(true);
                    m_TipsCtrl.ShowTipBoxNoData(noticeStr, RequestCallMagicArray, null, this.gameObject);
                }
                else
                {
                    m_TipsCtrl.gameObject.SetActive(true);
                    m_TipsCtrl.ShowTipBoxWithData(noticeStr, CheckMoney, moneyCost, null, null, this.gameObject);
                }
            }
            else
            {
                // With confirmation off the request goes out immediately, for items and currency
                // alike.
                RequestCallMagicArray();
            }
        }
    }

    private void CheckMoney(object moneyCost)
    {
        // The value arrives boxed from the tip box and is a uint from PrepareCallMagicArray, so
        // the unboxing cast matches.
        uint cost = (uint)moneyCost;
        uint playerMoney = 0;
        if (m_CurMagicArray != null)
        {
            playerMoney = GetMoneyPlayerCount(m_CurMagicArray.m_nMoneyType);
        }
        // Equal balances pass, e.g. a cost of 300 with exactly 300 held sends the request.
        if (playerMoney >= cost)
        {
            RequestCallMagicArray();
        }
        else
        {
            string notEnoughStr = string.Empty;
            // Only the paid currency leads to the recharge prompt; the other two show a plain
            // notice box, and an unlisted type shows nothing.
            if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_MCoin)
            {
                RequestRecharge();
            }
            else if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_MBindCoin)
            {
                notEnoughStr = SystemTips.GetTipsContent("MagicArray_NotEnoughMBbind_no");
                TipsBoxMgr.ShowYesNoTipsBox(notEnoughStr, null, null);
            }
            else if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_Money)
            {
                notEnoughStr = SystemTips.GetTipsContent("MagicArray_NotEnoughGlodCoin_no");
                TipsBoxMgr.ShowYesNoTipsBox(notEnoughStr, null, null);
            }
        }
    }

    private void RequestRecharge()
    {
        string noticeStr = string.Empty;
        // The recharge offer appears only when both the recharge function switch and the charge
        // setting are on; otherwise a plain notice says there is not enough money.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            noticeStr = SystemTips.GetTipsContent("MagicArray_NotEnoughMB");
            string yesStr = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(noticeStr, yesStr, DoRecharge, null);
        }
        else
        {
            noticeStr = SystemTips.GetTipsContent("MagicArray_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(noticeStr, null);
        }
    }

    private void DoRecharge()
    {
        MainLogic.RequestRecharge();
    }

    private void CheckCallItem(byte callType, ref uint itemID, ref uint itemCount)
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null && player.RoleItem != null)
        {
            // Items are tried in list order and the first one held in the needed amount wins, e.g.
            // with A needing 1 (none held) and B needing 1 (5 held) it picks B with a count of 1.
            for (int i = 0; i < m_CurMagicArray.m_ListCallItemInfo.Count; i++)
            {
                MagicArrayCallItemInfo info = m_CurMagicArray.m_ListCallItemInfo[i];
                uint itemCount1 = player.RoleItem.GetAllItemTotalCount(info.m_nItemType);
                uint needCount = 0;
                // Type 0 reads the single count and type 1 the ten count; any other type needs 0,
                // and a need of 0 means the item cannot pay for that draw.
                if (callType == 0)
                {
                    needCount = (uint)info.m_nItemCount;
                }
                else if(callType == 1)
                {
                    needCount = (uint)info.m_nItemCountTen;
                }
                if (needCount != 0 && itemCount1 >= needCount)
                {
                    itemID = info.m_nItemType;
                    itemCount = needCount;
                    // Switching to a different item re-enables confirmation so the player sees
                    // which item will be spent.
                    if(m_nCurCallItemID != itemID)
                    {
                        m_nCurCallItemID = itemID;
                        m_bFirstUseMoney = true;
						m_bNeedTips = true;
                    }
                    break;
                }
            }
        }
    }

    private uint GetMoneyCostCount(byte callType)
    {
        uint cost = 0;
        // Same 0 and 1 mapping as CheckCallItem; any other type costs 0.
        if (callType == 0)
        {
            cost = (uint)m_CurMagicArray.m_nMoneyCount;
        }
        else if(callType == 1)
        {
            cost = (uint)m_CurMagicArray.m_nMoneyCountTen;
        }
        return cost;
    }

    private uint GetMoneyPlayerCount(byte moneyType)
    {
        uint playerMoney = 0;
        PlayerBase player = CommonLogicData.MainPlayer;
        // Each currency type maps to one balance; an unlisted type or a missing player gives 0,
        // which fails any nonzero cost in CheckMoney.
        if (player != null && player.RoleAttr != null)
        {
            if (moneyType == (byte)MagicArrayMoneyType.MAMT_MCoin)
            {
                playerMoney = player.RoleAttr.Pt;
            }
            else if (moneyType == (byte)MagicArrayMoneyType.MAMT_MBindCoin)
            {
                playerMoney = player.RoleAttr.PtBind;
            }
            else if (moneyType == (byte)MagicArrayMoneyType.MAMT_Money)
            {
                playerMoney = player.RoleAttr.Money;
            }
        }
        return playerMoney;
    }
    
    private string GetItemName(uint itemID)
    {
        string itemName = string.Empty;
        // An unknown item ID gives an empty name in the confirmation text.
        CItemInfo item = ItemDataMgr.GetByID(itemID);
        if (item != null)
        {
            itemName = item.m_strName;
        }
        return itemName;
    }

    private string GetMoneyName(byte moneyType)
    {
        // Uses the same tip keys as ShowMagicArrayInfo, so notices and button labels name the
        // currency the same way.
        string moneyName = string.Empty;
        if (moneyType == (byte)MagicArrayMoneyType.MAMT_MCoin)
        {
            moneyName = SystemTips.GetTipsContent("Goods_Mcoin");
        }
        else if (moneyType == (byte)MagicArrayMoneyType.MAMT_MBindCoin)
        {
            moneyName = SystemTips.GetTipsContent("Goods_MbindCoin");
        }
        else if (moneyType == (byte)MagicArrayMoneyType.MAMT_Money)
        {
            moneyName = SystemTips.GetTipsContent("Goods_Gold");
        }
        return moneyName;
    }
    
    // Button
    private void OnClickBackBtn()
    {
        UIMgr.CloseUI(this);
    }

    private void OnClickPreviewBtn()
    {
        // Does nothing until an array has been selected.
        if (m_CurMagicArray != null)
        {
            m_PreviewCtrl.gameObject.SetActive(true);
            m_PreviewCtrl.InitPreview(m_CurMagicArray.m_nIndex);
        }
    }

    private void OnClickExchangeBtn()
    {
        m_ExchangeCtrl.gameObject.SetActive(true);
        // The exchange panel loads its list through its own request each time it opens.
        m_ExchangeCtrl.RequestExchangeList();
    }

    private void OnClickCallOnceBtn()
    {
        // An analytics event is sent for the paid currency and gold arrays only; the bind-coin
        // array sends none.
        if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_MCoin)
        {
            GlobalFunc.SendUmengEventName("mbi_mfz_one");
        }
        else if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_Money)
        {
            GlobalFunc.SendUmengEventName("jinquan_mzd_one");
        }
        // A free draw sets the call type itself and bypasses item checks and confirmation, since
        // PrepareCallMagicArray is skipped.
        if (m_bIsFreeCall)
        {
            m_nCurCallType = (byte)MagicArrayCallType.Once;
            RequestCallMagicArray();
        }
        else
        {
            PrepareCallMagicArray((byte)MagicArrayCallType.Once);
        }
    }

    private void OnClickCallTenBtn()
    {
        if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_MCoin)
        {
            GlobalFunc.SendUmengEventName("mbi_mfz_ten");
        }
        else if (m_CurMagicArray.m_nMoneyType == (byte)MagicArrayMoneyType.MAMT_Money)
        {
            GlobalFunc.SendUmengEventName("jiquan_mfz_ten");
        }
        // Ten-draws always go through preparation, whatever the free state.
        PrepareCallMagicArray((byte)MagicArrayCallType.Ten);
    }

    private void RequestCallMagicArray()
    {
        GameMsg_C2S_RequestCallMagicArray req = new GameMsg_C2S_RequestCallMagicArray();
        // The call type must already be set by PrepareCallMagicArray or the free single-draw path.
        req.m_nCallType = m_nCurCallType;
        req.m_nIndex = m_CurMagicArray.m_nIndex;
        NetworkMgr.SendMsg(req);
        // Waits for the draw result message, which OnGetCallMagicArrayRes handles.
        MsgWaitMgr.StartWaiting(new GameMsgType[] {
			GameMsgType.MSG_S2C_RequestCallMagicArrayRes
		});
    }

    public void ShowNewGuideArrow()
    {
        //加载新手指引箭头
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        // Any existing arrow is removed first, so at most one guide arrow is attached at a time.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMagicArray)
        {
            // Before the battle step finishes the arrow follows m_CurGuideStep between the button
            // docks; other steps show no arrow.
            if (NewGuideData.m_GuideQuestState < NewGuideQuestStep.QuestStepFinishBattleOK)            
            {
                if (m_CurGuideStep == MagicArrayGuideStep.ClickMBindBtn)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideMbBtnDock, GuideArrowDir.ARR_DIR_DOWN);
                }
                else if (m_CurGuideStep == MagicArrayGuideStep.CallOnce)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideOnceDock, GuideArrowDir.ARR_DIR_DOWN);
                }
            }
            else if(NewGuideData.m_GuideQuestState == NewGuideQuestStep.QuestStepFinishBattleOK)
            {
                //新手指引-完成战斗提示箭头
                DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.ARR_DIR_LEFT);
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Only removes arrows from the stage before the battle step finishes, so the close-dock
        // arrow stays after a draw.
        if (NewGuideData.m_GuideQuestState < NewGuideQuestStep.QuestStepFinishBattleOK
            && NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideMagicArray) {
            //卸载新手指引箭头
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
}
