/*
 * Shows the first-recharge reward window. It fetches the reward rules once, fills a scrollable
 * reward list, and builds a preview character that wears the matching clothing rewards. OnShowWnd
 * either sends the rewards request and waits for the reply, or calls InitData at once. When a
 * request is sent, the reply handler registered in Start calls InitData later. InitData sets the
 * coin badges, fills the item list and starts the CreateModelPlayer coroutine, which stores its
 * model in mModelPlayer. OnHideWnd stops that coroutine and tears the model down;
 * m_bNeedDestroyModel is set there and cleared on the next show, and while it is set
 * OnCreatPlayerModelRT destroys any model it adopts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;

public class FirstReChargeUI_Control : UIWnd {
    [SerializeField]
    private FirstReChargeUI_ItemList m_ItemList;

    [SerializeField]
    private Transform m_DockTL;

    [SerializeField]
    private Transform m_DockBR;

    [SerializeField]
    private Camera m_DockCamera;

    [SerializeField]
    private PlayerScrutinizeControl m_PlayerScrutinizeCtrl;

    [SerializeField]
    private GameObject m_coinObject;

    [SerializeField]
    private GameObject m_GlodCoinObject;

    [SerializeField]
    private GameObject m_BindMBObject;

    /// <summary>
    /// Preview character built by CreateModelPlayer. It stays null until the first qualifying
    /// clothing reward is found, and it is set back to null whenever the model is destroyed.
    /// </summary>
    private PlayerBase mModelPlayer = null;
    private bool m_bNeedDestroyModel = false;

    public override PrideLor.Client.Common.UIFlag UIID {
        get { return PrideLor.Client.Common.UIFlag.ui_firstrecharge; }
    }

    public override void OnShowWnd(WndData wndData) {
        m_bNeedDestroyModel = false;
        // The rewards request is sent only while ChargeData reports the rule data as not yet
        // loaded; otherwise the cached ChargeData lists are used directly.
        if (!ChargeData.InitFirstRewardRuleFlag) {
            GameMsg_C2S_GetFirstPaymentRewards msg = new GameMsg_C2S_GetFirstPaymentRewards();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes);
        }
        else {
            InitData();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd() {
        base.OnHideWnd();
        // The coroutine was started by name, and Unity only stops a coroutine by name if it was
        // started that way. Stopping it first keeps it from loading body parts onto a model that
        // is about to be destroyed.
        StopCoroutine("CreateModelPlayer");
        if (mModelPlayer != null) {
            m_bNeedDestroyModel = true;
            mModelPlayer.DestroyUIRoleCamera();
            mModelPlayer.DestroyPlayerImmediate();
            mModelPlayer = null;
        }
    }

    /// <summary>
    /// Registered in Start rather than in OnShowWnd, so showing the window repeatedly does not
    /// register the handler again.
    /// </summary>
    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
    }

    private void OnGetFirstRechargeRewards(GameMsgBase msg) {
        InitData();
    }

    private void InitData() {
        // If both flags are false, the parent coin object is hidden and neither badge is touched.
        // If both are true, the bind-coin badge wins because McoinRewardFlag is checked first.
        m_coinObject.SetActive(ChargeData.McoinRewardFlag || ChargeData.MoneyRewardFlag);
        if (ChargeData.McoinRewardFlag) {
            m_BindMBObject.SetActive(true);
            m_GlodCoinObject.SetActive(false);
        }
        else if (ChargeData.MoneyRewardFlag) {
            m_GlodCoinObject.SetActive(true);
            m_BindMBObject.SetActive(false);
        }
        InitRewardItemList(ChargeData.FirstChargeRewardsList);
        StartCoroutine("CreateModelPlayer", ChargeData.FirstChargeRewardsList);
    }

    private void InitRewardItemList(List<RewardItemElem> rewardList) {
        m_ItemList.InitRewardItemList(rewardList);
    }

    /// <summary>
    /// Looks up each reward's static item data. Only items whose type equals
    /// CDefine.FUSHI_PART_HEAD and whose sex matches the main player, or is unisex, are dressed on
    /// the model. The model is created on the first such item, and every step of CreatePhysics and
    /// LoadBodyPartAsync is yielded through, so loading spreads over frames. If no reward
    /// qualifies, no model or camera is created.
    /// </summary>
    IEnumerator CreateModelPlayer(List<RewardItemElem> rewardList) {
        foreach (var item in rewardList) {
            CItemInfo info = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(item.m_nItemID);
            if (info != null) {
                PlayerBase mainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
                // A missing main player falls back to the male variant.
                int nSex = (mainPlayer == null || mainPlayer.RoleAttr.IsBoy) ? CDefine.ITEM_SEX_MAN : CDefine.ITEM_SEX_WOMAN;
                if (info.m_nItemType == CDefine.FUSHI_PART_HEAD && (info.m_nSex == nSex || info.m_nSex == CDefine.ITEM_SEX_NONE)) {
                    if (mModelPlayer == null) {
                        PrideLor.Client.Common.BriefAttr attr = new PrideLor.Client.Common.BriefAttr();
                        attr.m_strRoleName = string.Empty;
                        attr.m_bIsBoy = nSex == CDefine.ITEM_SEX_MAN;
                        PlayerBase player = PlayerManager.CreateLogic(attr, true, null, null, false);
                        IEnumerator e = player.CreatePhysics(false, PrideLor.Client.Common.PhysicsType.FromRef);
                        while (e.MoveNext()) {
                            yield return e.Current;
                        }
                        OnCreatPlayerModelRT(player);
                    }
                    // Checked again because OnCreatPlayerModelRT may have destroyed the new model
                    // when m_bNeedDestroyModel was set.
                    if (mModelPlayer != null && info.IsCloth()) {
                        IEnumerator e = mModelPlayer.LoadBodyPartAsync(info.m_nType, (PrideLor.Client.Common.ItemCloth_Type)info.GetClothPos(), info.m_strAtlas + PrideLor.Client.Common.CommonDef.RES_CLOTH_EXTENSION);
                        while (e.MoveNext()) {
                            yield return e.Current;
                        }
                    }
                }
            }
        }
        if (mModelPlayer == null)
            yield break;
        // The UI role camera is given the world positions of the two dock corners and the dock
        // camera, and only once all clothing has loaded.
        mModelPlayer.CreateUIRoleCamera(m_DockTL.position, m_DockBR.position, m_DockCamera);
        if (m_PlayerScrutinizeCtrl != null) {
            m_PlayerScrutinizeCtrl.TargetPlayer = mModelPlayer;
            m_PlayerScrutinizeCtrl.enabled = true;
        }
    }

    /// <summary>
    /// Adopts the first model it receives: it places the model at the local origin and moves it
    /// onto the UI layer, or destroys it at once if the window was hidden meanwhile. When a model
    /// already exists, the new player is destroyed instead, or ignored if null.
    /// </summary>
    void OnCreatPlayerModelRT(PlayerBase player) {
        if (mModelPlayer == null) {
            mModelPlayer = player;
            player.cachedTransform.localPosition = Vector3.zero;
            player.ChangeCurrentLayer((PrideLor.Client.Common.GameLayer)CDefine.PLAYER_LAYER_UI, PrideLor.Client.Common.GameLayer.NONE);
            if (m_bNeedDestroyModel) {
                player.DestroyUIRoleCamera();
                player.DestroyPlayerImmediate();
                mModelPlayer = null;
            }
        }
        else {
            if (player == null)
                return;
            player.DestroyPlayerImmediate();
        }
    }

    private void OnClickRechargeBtn() {
        // Both the Recharge function switch and SystemSetting.IsOpenCharge must be on. In that
        // case the window hides itself after requesting; otherwise the Recharge_RechargeNotOpen
        // tip box appears.
        if (SystemManager.SysMgr.GetFunctionState(PrideLor.Client.Common.FunctionSwitch.Recharge)
            && PrideLor.Client.Data.Setting.SystemSetting.IsOpenCharge()) {
            MainLogic.RequestRecharge();
            UIMgr.HideUI(UIID);
        }
        else {
            string tips = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnClickCloseBtn() {
        UIMgr.CloseUI(this);
    }

    private void OnClickDetail() {
        // Passes the rule list as extra data, which ReChargeUI_Ctrl.OnShowWnd reads back as a
        // List<ChargeRuleInfo>.
        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_recharge, ChargeData.FirstChargeRewardRuleList);
    }
}
