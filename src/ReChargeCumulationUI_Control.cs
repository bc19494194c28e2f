/*
 * Runs the cumulative recharge reward window, where the player pages through reward tiers, claims
 * the current one, opens recharge, or previews clothing rewards on a temporary model. OnShowWnd
 * picks the starting tier from ReChargeCumulationData, draws the progress bar and tier details,
 * and asks the server for the scrolling list of recent claimers. Server replies come back through
 * the handlers registered in Start. Those handlers, and the Prev/Next clicks, move m_nShowIndex
 * and redraw from ReChargeCumulationData. The preview coroutine ShowTry builds m_ModelPlayer step
 * by step, and HideTry, OnCloseTry and OnHideWnd tear it down.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Charge;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Charge;
using PrideLor.Client.Network.SystemSetting;

public class ReChargeCumulationUI_Control : UIWnd
{
    #region Const
    /// <summary>
    /// These are upper bounds on a claimer's reward index, used to choose one of four name
    /// templates. For example, index 2 uses template 1, 5 uses template 2, 9 uses template 3 and 11
    /// uses template 4.
    /// </summary>
    private const int NAME_COLOR_1 = 3;

    private const int NAME_COLOR_2 = 6;

    private const int NAME_COLOR_3 = 10;

    /// <summary>
    /// The role name given to the preview model built in CreateModelPlayer.
    /// </summary>
    private const string MODEL_PLAYER_NAME = "UI_ReChargeCumulationModel";
    #endregion

    #region Inspector
    [SerializeField]
    private GameObject m_TryUI = null;

    [SerializeField]
    private Transform m_DockTL = null;

    [SerializeField]
    private Transform m_DockBR = null;

    [SerializeField]
    private Camera m_DockCamera = null;

    [SerializeField]
    private PlayerScrutinizeControl m_PlayerScrutinizeCtrl = null;

    [SerializeField]
    private GameObject m_AwardEffect = null;

    [SerializeField]
    private GameObject m_Loading = null;

    [SerializeField]
    private ReChargeCumulationUI_InfoList m_InfoList = null;

    [SerializeField]
    private ReChargeCumulationUI_NameList m_RollTextList = null;

    [SerializeField]
    private UIImageButton m_BtnPrev = null;

    [SerializeField]
    private UIImageButton m_BtnNext = null;

    [SerializeField]
    private UIImageButton m_BtnAward = null;

    [SerializeField]
    private UIImageButton m_BtnTry = null;

    [SerializeField]
    private UILabel m_LblAward = null;

    [SerializeField]
    private UILabel m_LblTips1 = null;

    [SerializeField]
    private UILabel m_LblTips2 = null;

    [SerializeField]
    private UILabel m_LblTipsCenter = null;

    [SerializeField]
    private UILabel m_ProgressLbl = null;

    [SerializeField]
    private UISprite m_ProgressBg = null;

    [SerializeField]
    private UISprite m_ProgressFg = null;
    #endregion

    #region Field
    /// <summary>
    /// The tier being shown, kept between 0 and m_nLastIndex by OnShowWnd and the Prev/Next/success
    /// handlers. It indexes ReChargeCumulationData.RewardParams.
    /// </summary>
    private uint m_nShowIndex = 0;

    /// <summary>
    /// The highest tier index, equal to RewardParams.Count - 1 as set in OnShowWnd.
    /// </summary>
    private uint m_nLastIndex = 0;

    /// <summary>
    /// The preview model owned by this window. Only DestroyPlayerModel releases it and sets it back
    /// to null.
    /// </summary>
    private PlayerBase m_ModelPlayer = null;
    #endregion

    #region Property
    /// <summary>
    /// UIMgr.HideUI uses this to close the window from inside it.
    /// </summary>
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_rechargecumulation;
        }
    }
    #endregion

    #region Override
    /// <summary>
    /// Any preview left from an earlier showing is removed first.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        HideTry();

        // The starting tier is CurLevel, capped at the last tier. For example, with 5 tiers
        // (m_nLastIndex 4) and CurLevel 7, tier 4 is shown; with CurLevel 2, tier 2 is shown.
        m_nLastIndex = (uint)(ReChargeCumulationData.RewardParams.Count - 1);

        if (ReChargeCumulationData.CurLevel < m_nLastIndex)
        {
            m_nShowIndex = ReChargeCumulationData.CurLevel;
        }
        else
        {
            m_nShowIndex = m_nLastIndex;
        }

        // The progress bar does not depend on m_nShowIndex, so it is drawn here and again only
        // after a successful claim, not on paging.
        RefreshProgressBar();

        RefreshInfoArea();

        // The claimer names arrive later, in OnGetNameInfo. StartWaiting is tied to that reply
        // type.
        GameMsg_C2S_GetLongActingRechargeBroadcast getNamesMsg = new GameMsg_C2S_GetLongActingRechargeBroadcast();
        NetworkMgr.SendMsg(getNamesMsg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast);

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// ShowTry was started by its string name, so it can only be stopped by name. Stopping it
    /// before HideTry keeps the coroutine from going on to build or show a model after the window
    /// closes.
    /// </summary>
    public override void OnHideWnd()
    {
        StopCoroutine("ShowTry");

        HideTry();

        if (m_BtnTry != null)
        {
            m_BtnTry.gameObject.SetActive(true);
        }

        // This also stops the roll. The labels are hidden and kept for reuse when the window is
        // shown again.
        m_RollTextList.DestroyAllItem();

        base.OnHideWnd();
    }
    #endregion

    #region Unity
    /// <summary>
    /// The handlers are registered once for the component's lifetime, not per showing.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeBroadcast, OnGetNameInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeSucess, OnRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetLongActingRechargeFail, OnRewardFail);
    }
    #endregion

    #region Method
    /// <summary>
    /// The message body is not read. The list is rebuilt from ReChargeCumulationData.UserIDList.
    /// </summary>
    private void OnGetNameInfo(GameMsgBase msg)
    {
        InitNameList();
    }

    /// <summary>
    /// One formatted line is built per non-null claimer, and null entries are logged and skipped.
    /// If UserIDList is null, an empty list is passed on; InitList then leaves the roller
    /// uninitialised, so StartRoll has no visible effect.
    /// </summary>
    private void InitNameList()
    {
        List<string> nameList = new List<string>();

        string roleName = string.Empty;
        uint id = 0;

        List<ReChargeUserParam> users = ReChargeCumulationData.UserIDList;

        if (users != null)
        {
            ReChargeUserParam user = null;

            for (int i = 0; i < users.Count; ++i)
            {
                user = ReChargeCumulationData.UserIDList[i];

                if (user != null)
                {
                    roleName = user.m_RoleName;
                    id = user.m_RewardIndex;

                    // The thresholds are checked from lowest to highest, so the first bound the
                    // index does not exceed picks the template. Anything above NAME_COLOR_3 falls
                    // to template 4.
                    if (id <= NAME_COLOR_1)
                    {
                        nameList.Add(SystemTips.GetTipsContent("ReChargeCumulation_RewardNameList1", string.Empty, roleName));
                    }
                    else if (id <= NAME_COLOR_2)
                    {
                        nameList.Add(SystemTips.GetTipsContent("ReChargeCumulation_RewardNameList2", string.Empty, roleName));
                    }
                    else if (id <= NAME_COLOR_3)
                    {
                        nameList.Add(SystemTips.GetTipsContent("ReChargeCumulation_RewardNameList3", string.Empty, roleName));
                    }
                    else
                    {
                        nameList.Add(SystemTips.GetTipsContent("ReChargeCumulation_RewardNameList4", string.Empty, roleName));
                    }
                }
                else
                {
                    Debug.LogError("ReChargeCumulation, InitNameList, ReChargeUserParam in UserIDList can not be null, please index:" + i);
                }
            }
        }
        else
        {
            Debug.LogError("ReChargeCumulation, InitNameList, UserIDList can not be null, please check ReChargeCumulationData");
        }

        m_RollTextList.InitList(nameList);
        m_RollTextList.StartRoll();
    }

    /// <summary>
    /// 必须确保ReChargeCumulationData里相关数据已经更新完!
    /// </summary>
    private void RefreshInfoArea()
    {
        // The spinner is shown and hidden within this one synchronous call, so it is not on screen
        // across frames. The button and label visibility below follow from where m_nShowIndex sits
        // relative to the ends of the list and to CurLevel.
        m_Loading.SetActive(true);

        // Prev is hidden on the first tier, and Next is hidden on the last.
        bool bPrevBtn = m_nShowIndex != 0;
        m_BtnPrev.gameObject.SetActive(bPrevBtn);

        bool bNextBtn = m_nShowIndex < m_nLastIndex;
        m_BtnNext.gameObject.SetActive(bNextBtn);

        // Only the player's current tier can be claimed. Later tiers show a label instead, and
        // earlier tiers show neither.
        bool bShowArawBtn = m_nShowIndex == ReChargeCumulationData.CurLevel;
        m_BtnAward.gameObject.SetActive(bShowArawBtn);

        bool bShowArrawLbl = m_nShowIndex > ReChargeCumulationData.CurLevel;
        m_LblAward.gameObject.SetActive(bShowArrawLbl);

        // The same RequireMCoin threshold is compared whatever tier is shown. The glow appears
        // only when it is met on the claimable tier.
        bool bCanAward = GetMainPlayerCurMCoin() >= ReChargeCumulationData.RequireMCoin;

        m_AwardEffect.SetActive(bCanAward && bShowArawBtn);

        if (m_LblTips1 != null &&
            m_LblTips2 != null &&
            m_LblTipsCenter != null)
        {
            // Tiers below CurLevel show only the centre label. Other tiers show the two-line tips.
            if (m_nShowIndex < ReChargeCumulationData.CurLevel)
            {
                m_LblTips1.gameObject.SetActive(false);
                m_LblTips2.gameObject.SetActive(false);
                m_LblTipsCenter.gameObject.SetActive(true);
            }
            else
            {
                string str1 = string.Empty;
                string str2 = string.Empty;

                // Later tiers get fixed text. The current tier gets the amount still missing and
                // the total required.
                if (m_nShowIndex > ReChargeCumulationData.CurLevel)
                {
                    str1 = SystemTips.GetTipsContent("ReChargeCumulation_NextLvlTips1");
                    str2 = SystemTips.GetTipsContent("ReChargeCumulation_NextLvlTips2");
                }
                else if (m_nShowIndex == ReChargeCumulationData.CurLevel)
                {
                    // nSub stays 0 unless the requirement is larger, because subtracting a larger
                    // uint would wrap. For example, requiring 500 with 320 held gives nSub 180 and
                    // nTotal 500; with 600 held, nSub is 0.
                    uint nSub = 0;
                    uint nTotal = ReChargeCumulationData.RequireMCoin;

                    if (ReChargeCumulationData.RequireMCoin > GetMainPlayerCurMCoin())
                    {
                        nSub = ReChargeCumulationData.RequireMCoin - GetMainPlayerCurMCoin();
                    }

                    str1 = SystemTips.GetTipsContent("ReChargeCumulation_CurLvlTips1", string.Empty, nSub.ToString());
                    str2 = SystemTips.GetTipsContent("ReChargeCumulation_CurLvlTips2", string.Empty, nTotal.ToString());
                }

                m_LblTips1.text = str1;
                m_LblTips2.text = str2;

                m_LblTips1.gameObject.SetActive(true);
                m_LblTips2.gameObject.SetActive(true);
                m_LblTipsCenter.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("ReChargeCumulation, RefreshInfoArea, TipsLabels miss, please check InInspector");
        }

        // The reward grid for the shown tier lists its items plus its money and bind money. The
        // uint amounts are passed as int.
        List<ReChargeRewardParam> rewardParams = ReChargeCumulationData.RewardParams;

        if (m_nShowIndex < rewardParams.Count)
        {
            ReChargeRewardParam reward = rewardParams[(int)m_nShowIndex];

            if (reward != null)
            {
                if (m_InfoList != null)
                {
                    m_InfoList.InitItemList(reward.m_RewardList, (int)reward.m_nMoney, (int)reward.m_nBindMoney);
                }
                else
                {
                    Debug.LogError("ReChargeCumulation, RefreshInfoArea, m_InfoList miss, please check InInspector");
                }
            }
            else
            {
                Debug.LogError("ReChargeCumulation, RefreshInfoArea, ReChargeRewardParam in RewardParams can not be null, please check index:" + m_nShowIndex);
            }
        }
        else
        {
            Debug.LogError("ReChargeCumulation, RefreshInfoArea, Index of ReChargeRewardParam out of range, please check index:" + m_nShowIndex);
        }

        m_Loading.SetActive(false);
    }

    /// <summary>
    /// 必须确保ReChargeCumulationData里相关数据已经更新完!
    /// </summary>
    private void RefreshProgressBar()
    {
        // The label shows "current / required". The foreground's x scale is the background's x
        // scale multiplied by current over required, capped at full width.
        if (m_ProgressLbl != null &&
            m_ProgressBg != null &&
            m_ProgressFg != null)
        {
            uint nCurCoin = GetMainPlayerCurMCoin();
            uint nAwardCoin = ReChargeCumulationData.RequireMCoin;
            m_ProgressLbl.text = SystemTips.GetTipsContent("ReChargeCumulation_CountEnough", string.Empty, nCurCoin.ToString(), nAwardCoin.ToString());

            Vector3 temp = m_ProgressFg.cachedTransform.localScale;

            float value = 0;

            // When RequireMCoin is 0, the unsigned comparison is false, so the bar is drawn full
            // and no division by zero happens.
            if (nCurCoin < nAwardCoin)
            {
                // The float background scale is multiplied first, so no integer division occurs.
                // For example, a background x of 400, 150 held and 600 required gives 400 * 150 /
                // 600 = 100.
                value = m_ProgressBg.cachedTransform.localScale.x * nCurCoin / nAwardCoin;
            }
            else
            {
                value = m_ProgressBg.cachedTransform.localScale.x;
            }

            // A zero result happens when the player holds 0 coin. The foreground is then hidden
            // rather than scaled to zero width.
            if (value > 0)
            {
                m_ProgressFg.cachedTransform.localScale = new Vector3(value, temp.y, temp.z);
                m_ProgressFg.gameObject.SetActive(true);
            }
            else
            {
                m_ProgressFg.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("ReChargeCumulation, RefreshProgressBar, ProgressBar miss, please check InInspector");
        }
    }

    /// <summary>
    /// Each inner iterator is pumped by hand, yielding one frame per step. ShowTry drives this the
    /// same way, so its try UI appears only after the model, its clothes and its camera are ready.
    /// </summary>
    private IEnumerator CreateModelPlayer(List<RewardItemElem> rewardList)
    {
        PlayerBase player = m_ModelPlayer;

        // The preview dummy is never in scene play, so any previous model is destroyed before a
        // new one is made.
        {
            // The previous model is destroyed even if this call then fails on an empty reward
            // list.
            DestroyPlayerModel();

            if (rewardList != null && rewardList.Count != 0)
            {
                BriefAttr attr = new BriefAttr();
                attr.m_strRoleName = MODEL_PLAYER_NAME;
                // The model takes the main player's gender. Without a main player it is built as
                // not-boy.
                attr.m_bIsBoy = CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr.IsBoy;
                m_ModelPlayer = PlayerManager.CreateLogic(attr, true, null, null, false);

                m_ModelPlayer.cachedTransform.parent = transform;
                m_ModelPlayer.cachedTransform.localScale = Vector3.one;
                // The model is placed at the top-left dock's local position, pushed 300 units
                // along z.
                Vector3 vec = m_DockTL.localPosition;
                vec.z += 300;
                m_ModelPlayer.cachedTransform.localPosition = vec;

                // The physics must be fully created before body parts are loaded onto the model.
                IEnumerator itor = m_ModelPlayer.CreatePhysics(false, PhysicsType.FromRef);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                for (int i = 0; i < rewardList.Count; ++i)
                {
                    RewardItemElem item = rewardList[i];

                    if (item != null)
                    {
                        CItemInfo info = new CItemInfo(item.m_nItemID, item.m_nCount, item.m_nMatune);

                        if (info != null)
                        {
                            // Only clothes are worn by the preview; other rewards are not shown on it.
                            if (info.IsCloth())
                            {
                                itor = m_ModelPlayer.LoadBodyPartAsync(info.m_nType, (ItemCloth_Type)info.GetClothPos(), info.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                        }
                        else
                        {
                            Debug.LogWarning("ReChargeCumulationUI_Control, CreateModelPlayer, Create ItemInfo fail, please check ItemID:" + item.m_nItemID);
                        }
                    }
                    else
                    {
                        Debug.LogError("ReChargeCumulationUI_Control, CreateModelPlayer, Item of rewardList can not be null, please check index:" + i);
                    }
                }

                // The role camera frames the area between the two dock corners' world positions.
                m_ModelPlayer.CreateUIRoleCamera(m_DockTL.position, m_DockBR.position, m_DockCamera);

                // Hands the finished model to the scrutinize control.
                m_PlayerScrutinizeCtrl.TargetPlayer = m_ModelPlayer;
            }
            else
            {
                Debug.LogError("ReChargeCumulation, CreateModelPlayer, rewardList can not be null, ");
            }
        }
    }

    /// <summary>
    /// Recharge opens only when both the function switch and the system setting allow it. Otherwise
    /// an OK box explains that it is closed.
    /// </summary>
    private void OnRequestRecharge()
    {
        bool openchargestatus = SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge();
        if (openchargestatus)
        {
            MainLogic.RequestRecharge();
            // This window closes after recharge is requested.
            UIMgr.HideUI(UIID);
        }
        else
        {
            string tips = SystemTips.GetTipsContent("Recharge_RechargeNotOpen");
            TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }

    /// <summary>
    /// The shown tier advances by one, stopping at the last. Both areas are then redrawn from
    /// ReChargeCumulationData as it stands when this message is handled.
    /// </summary>
    private void OnRewardSuc(GameMsgBase msg)
    {
        if (m_nShowIndex < m_nLastIndex)
        {
            ++m_nShowIndex;
        }

        RefreshProgressBar();

        RefreshInfoArea();

        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ReChargeCumulation_AwardSuc"), null);
    }

    /// <summary>
    /// A failure is only logged with the server's error id. The window is left as it was.
    /// </summary>
    private void OnRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetLongActingRechargeFail failMsg = msg as GameMsg_S2C_GetLongActingRechargeFail;

        if (failMsg != null)
        {
            Debug.LogWarning("ReChargeCumulation, Reward Fail, please check with server on ERROR ID:" + failMsg.m_ErrorID);
        }
    }
    #endregion

    #region Click Event
    /// <summary>
    /// With too little coin, a Yes/No box offers recharge, with OnRequestRecharge as the Yes
    /// callback. Otherwise a claim request is sent for the shown tier's reward index.
    /// </summary>
    private void OnClickAward()
    {
        if (GetMainPlayerCurMCoin() < ReChargeCumulationData.RequireMCoin)
        {
            string contentStr = SystemTips.GetTipsContent("ReChargeCumulation_AwardTips");
            string buttonStr = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(contentStr, buttonStr, OnRequestRecharge, null);
        }
        else
        {
            List<ReChargeRewardParam> rewardParams = ReChargeCumulationData.RewardParams;

            if (m_nShowIndex < rewardParams.Count)
            {
                GameMsg_C2S_GetLongActingRechargeReward msg = new GameMsg_C2S_GetLongActingRechargeReward();

                ReChargeRewardParam reward = rewardParams[(int)m_nShowIndex];
                if (reward != null)
                {
                    msg.m_nRewardIndex = reward.m_nRewardIndex;
                }

                NetworkMgr.SendMsg(msg);

                // The wait ends on either the failure or the success reply, and those are handled
                // by OnRewardFail and OnRewardSuc.
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetLongActingRechargeFail, GameMsgType.MSG_S2C_GetLongActingRechargeSucess);
            }
            else
            {
                Debug.LogError("ReChargeCumulation, Click Award, Index of RewardParams out of range, please check index:" + m_nShowIndex+",count" + rewardParams.Count);
            }
        }
    }

    /// <summary>
    /// Paging changes only the tier details. The progress bar is left as it is.
    /// </summary>
    private void OnClickPrev()
    {
        if (m_nShowIndex > 0)
        {
            --m_nShowIndex;

            RefreshInfoArea();
        }
    }
    private void OnClickNext()
    {
        if (m_nShowIndex < m_nLastIndex)
        {
            ++m_nShowIndex;

            RefreshInfoArea();
        }
    }

    private void OnClickTry()
    {
        // Claimed tiers cannot be previewed; the try button is hidden while the preview runs and
        // shown again by OnCloseTry or OnHideWnd.
        if (m_nShowIndex < ReChargeCumulationData.CurLevel)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ReChargeCumulation_HaveReward"), null);
        }
        else
        {
            if (m_BtnTry != null)
            {
                m_BtnTry.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("ReChargeCumulation, Click Try, m_BtnTry miss, please check Inspector");
            }

            StartCoroutine("ShowTry");
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// ShowTry must be stopped by name, as in OnHideWnd. Stopping it before HideTry keeps a preview
    /// that is still loading from showing after it is closed.
    /// </summary>
    private void OnCloseTry()
    {
        if (m_BtnTry != null)
        {
            m_BtnTry.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("ReChargeCumulation, Close Try, Miss m_BtnTry, please check Inspector");
        }

        StopCoroutine("ShowTry");

        HideTry();
    }
    #endregion

    #region Private
    /// <summary>
    /// The field is cleared before the destroy calls, so a repeated call finds nothing and returns.
    /// </summary>
    private void DestroyPlayerModel()
    {
        if (m_ModelPlayer != null)
        {
            var model = m_ModelPlayer;
            m_ModelPlayer = null;

            model.DestroyUIRoleCamera();
            model.DestroyPlayerImmediate();
        }
    }

    /// <summary>
    /// This checks the info list and the shown tier's reward list, builds the preview, and only
    /// then shows the try UI. On any check failure it logs and leaves the try UI hidden, while the
    /// try button stays hidden until OnCloseTry or OnHideWnd.
    /// </summary>
    private IEnumerator ShowTry()
    {
        if (m_InfoList != null)
        {
            List<ReChargeRewardParam> paramList = ReChargeCumulationData.RewardParams;

            if (m_nShowIndex < paramList.Count)
            {
                ReChargeRewardParam param = paramList[(int)m_nShowIndex];

                if (param != null)
                {
                    List<RewardItemElem> rewards = param.m_RewardList;

                    if (rewards != null)
                    {
                        IEnumerator itor = CreateModelPlayer(rewards);

                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        if (m_TryUI != null)
                        {
                            m_TryUI.SetActive(true);
                        }
                        else
                        {
                            Debug.LogError("ReChargeCumulation, Show Try, m_TryUI miss, please check Inspector");
                        }
                    }
                    else
                    {
                        Debug.LogError("ReChargeCumulation, Show Try, rewards in param can not be null, please check");
                    }
                }
                else
                {
                    Debug.LogError("ReChargeCumulation, Show Try, paramList in rewards can not be null, please check index:" + m_nShowIndex);
                }
            }
            else
            {
                Debug.LogError("ReChargeCumulation, Show Try, Index of Rewards of ReChargeData out of range, please check index:" + m_nShowIndex + ", count" + paramList.Count);
            }
        }
        else
        {
            Debug.LogError("ReChargeCumulation, Show Try, m_InfoList miss, please check Inspector");
        }
    }

    /// <summary>
    /// Returns the main player's RoleAttr.PtTotal, or 0 with an error log if the player or its
    /// attributes are missing. With 0, any non-zero requirement is unmet.
    /// </summary>
    private uint GetMainPlayerCurMCoin()
    {
        uint nCoin = 0;

        PlayerBase basePlayer = CommonLogicData.MainPlayer;

        if (basePlayer != null)
        {
            if (basePlayer.RoleAttr != null)
            {
                nCoin = basePlayer.RoleAttr.PtTotal;
            }
            else
            {
                Debug.LogError("ReChargeCumulationUI_Control,GetMainPlayerCurMCoin,RoleAttr of MainPlayer miss, please check");
            }
        }
        else
        {
            Debug.LogError("ReChargeCumulationUI_Control,GetMainPlayerCurMCoin,MainPlayer miss, please check");
        }

        return nCoin;
    }

    /// <summary>
    /// This removes both the preview panel and the model. OnShowWnd, OnHideWnd and OnCloseTry all
    /// call it.
    /// </summary>
    private void HideTry()
    {
        m_TryUI.SetActive(false);
        DestroyPlayerModel();
    }
    #endregion
}
