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

/// <summary>
/// Window for the first top-up reward: lists reward items, previews the local character wearing the
/// head-part rewards, and links to top-up or to the reward rule window.
/// </summary>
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

    private PlayerBase mModelPlayer = null;
    private bool m_bNeedDestroyModel = false;

    public override PrideLor.Client.Common.UIFlag UIID {
        get { return PrideLor.Client.Common.UIFlag.ui_firstrecharge; }
    }

    public override void OnShowWnd(WndData wndData) {
        m_bNeedDestroyModel = false;
        // The rule and reward data is fetched once; until it arrives, InitData runs from the
        // network reply instead of here.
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

    /// <summary>
    /// Stops the preview coroutine and flags the model for destruction, so a model whose load
    /// finishes after the window hides is destroyed in OnCreatPlayerModelRT rather than left in the
    /// scene.
    /// </summary>
    public override void OnHideWnd() {
        base.OnHideWnd();
        // Stopping by name only works because the coroutine was started with the string overload.
        StopCoroutine("CreateModelPlayer");
        if (mModelPlayer != null) {
            m_bNeedDestroyModel = true;
            mModelPlayer.DestroyUIRoleCamera();
            mModelPlayer.DestroyPlayerImmediate();
            mModelPlayer = null;
        }
    }

    void Start() {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes, OnGetFirstRechargeRewards);
    }

    private void OnGetFirstRechargeRewards(GameMsgBase msg) {
        InitData();
    }

    private void InitData() {
        // Bound M-coin takes priority over gold when both reward flags are set; with neither set
        // the whole coin group is hidden and the two children keep their last state.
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
    /// The first model created becomes the preview; each later creation is merged onto it and then
    /// destroyed by OnCreatPlayerModelRT.
    /// </summary>
    IEnumerator CreateModelPlayer(List<RewardItemElem> rewardList) {
        foreach (var item in rewardList) {
            CItemInfo info = GameItemMgr.GetItemInfo(item.m_nItemID) as CItemInfo;
            if (info != null) {
                int nSex = (MainLogic.GetRoleSex() == eSex.SEX_MALE) ? CDefine.ITEM_SEX_MAN : CDefine.ITEM_SEX_WOMAN;
                // Only head parts for the role's sex, or unisex ones, start the base model.
                if (info.m_nItemType == CDefine.FUSHI_PART_HEAD && (info.m_nSex == nSex || info.m_nSex == CDefine.ITEM_SEX_NONE)) {
                    yield return StartCoroutine(PlayerLoader_RT.Instance.CreatePremodelPlayerRT(GameLogicAPI.GetRoleSex(), item.m_nItemID, ePlatform.Platform_Local, OnCreatPlayerModelRT));
                }
                // Each gene entry may carry an item ID under a key built from this item's type,
                // e.g. key prefix plus type 5; a value of 0 or less means no linked item.
                string sKey = PlayerMode.PART_ITEM_TYPE_KEY + info.m_nItemType;
                IDictionaryEnumerator IDicEnumerator = info.m_cTItemInfoDictionary.GetEnumerator();
                DictionaryEntry kv;
                GeneInfo gene;
                while (IDicEnumerator.MoveNext()) {
                    kv = (DictionaryEntry)IDicEnumerator.Current;
                    gene = kv.Value as GeneInfo;
                    if (gene == null || !gene.Body.ContainsKey(sKey)) {
                        continue;
                    }
                    // int.Parse throws on a non-numeric value, which ends the coroutine.
                    int nItemID = int.Parse(gene.Body[sKey]);
                    if (nItemID > 0) {
                        IEnumerator e = PlayerLoader_RT.Instance.CreatePremodelPlayerRT(GameLogicAPI.GetRoleSex(), nItemID, ePlatform.Platform_Local, OnCreatPlayerModelRT);
                        // Steps the nested coroutine by hand so each of its yields passes through
                        // this one.
                        while (e.MoveNext()) {
                            yield return e.Current;
                        }

                    }
                }
            }
        }
        // No matching head or linked item means no model, so the preview stays disabled.
        if (mModelPlayer == null)
            yield break;
        // Animator state is action ID times 3 plus 1, e.g. IDLE as 0 gives state 1.
        mModelPlayer.Animator.SetInteger(AnimatorKeys.State, (int)ACTION_ID.IDLE * 3 + 1);
        if (m_PlayerScrutinizeCtrl != null) {
            m_PlayerScrutinizeCtrl.ModelPlayerObj = mModelPlayer.PlayerObj;
            m_PlayerScrutinizeCtrl.ModelPlayerCamera = mModelPlayer.UICamera;
            m_PlayerScrutinizeCtrl.enabled = true;
        }
    }

    void OnCreatPlayerModelRT(PlayerBase player) {
        if (mModelPlayer == null) {
            mModelPlayer = player;
            player.SetPlayerPrivate(true);
            player.PlayerObj.transform.localPosition = Vector3.zero;
            player.ChangePlayerLayer(CDefine.PLAYER_LAYER_UI);
            player.ChangeUILightTo(LightProfile.UIPreviewLight);
            // The window was hidden while this model loaded, so it is thrown away at once.
            if (m_bNeedDestroyModel) {
                player.DestroyUIRoleCamera();
                player.DestroyPlayerImmediate();
                mModelPlayer = null;
            }
        }
        else {
            if (player == null)
                return;
            // Later models hand their parts to the existing preview camera before being destroyed.
            player.SetUIRoleCamera(mModelPlayer.UICamera.gameObject);
            player.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// Top-up needs both the function switch and the charge setting; otherwise a tip is shown and
    /// the window stays open.
    /// </summary>
    private void OnClickRechargeBtn() {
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
        UIMgr.ShowUISync(PrideLor.Client.Common.UIFlag.ui_recharge, ChargeData.FirstChargeRewardRuleList);
    }
}
