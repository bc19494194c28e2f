/*
 * End-of-stage score window for lantern stages. OnShowWnd first fills the results, then advances
 * the guide if it is on the SingleChoose step. InitStageEndInfo passes the star count and a Win or
 * Lose event to a PlayMaker FSM, picks which buttons to show (hiding all of them for non-hosts),
 * and writes the local entry's name, score and exp. It also builds the coloured target list. The
 * click handlers and the skip-success handler build a LanternZoneWndParam and switch back to the
 * lantern zone scene. Replay sends an enter request when crystals suffice and otherwise offers the
 * crystal trade window. Skip asks for confirmation, then sends a skip request or opens the mall
 * cart for the skip item.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.FashionValue;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Role;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Item;

public class LanternStageScoreUI_Control : UIWnd
{
    [SerializeField]
    private PlayMakerFSM m_ResFsm;

    [SerializeField]
    private UIImageButton m_BtnReplay;

    [SerializeField]
    private UIImageButton m_BtnNext;

    [SerializeField]
    private UIImageButton m_BtnSkip;

    [SerializeField]
    private UILabel m_MyName;
    [SerializeField]
    private UILabel m_MyScore;
    [SerializeField]
    private UILabel m_MyExp;

    [SerializeField]
    private UILabel m_StageTarget;

    [SerializeField]
    private FunctionGuideDock m_LanternGuideQuitScore;

    [SerializeField]
    private GameObject m_FashionAddition = null;

    /// <summary>
    /// Rebuilt each time a handler switches scenes; it is handed to BackToLanternZoneSceneSwitch.
    /// </summary>
    private LanternZoneWndParam m_Param = null;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get { return PrideLor.Client.Common.UIFlag.ui_lanternstagescore; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        InitStageEndInfo();
        // Order matters: finish SingleChoose, move to the next guide, mark SingleFinish done, then
        // point the player at the quit button.
        if(LanternData.CurLanternGuideStep == LanternGuideStep.SingleChoose)
        {
            LanternData.FinishGuideStep(LanternGuideStep.SingleChoose);
            LanternData.GotoNextGuide();
            LanternData.FinishGuideStep(LanternGuideStep.SingleFinish);
            if(m_LanternGuideQuitScore != null)
            {
                m_LanternGuideQuitScore.ShowGuide(SystemTips.GetTipsContent("LanternGuide_FollowMe"), false,null,null);
            }
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyStageSuc, OnSkipStageSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyStageFail, OnSkipStageFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_EnterStageFail, OnEnterStageFail);
    }

    private void InitStageEndInfo()
    {
        if (m_ResFsm != null)
        {
            
            // The star count is written before the event is sent, so the state entered by Win or
            // Lose already sees it.
            FsmInt starCount = m_ResFsm.FsmVariables.GetFsmInt("StarCount");
            starCount.Value = LanternData.m_Star;
            // A win shows Replay and Next; a loss shows Replay and Skip.
            if (LanternData.m_IsSuc)
            {
                m_ResFsm.SendEvent("Win");
                m_BtnReplay.gameObject.SetActive(true);
                m_BtnNext.gameObject.SetActive(true);
                m_BtnSkip.gameObject.SetActive(false);
            }
            else
            {
                m_ResFsm.SendEvent("Lose");
                m_BtnReplay.gameObject.SetActive(true);
                m_BtnNext.gameObject.SetActive(false);
                m_BtnSkip.gameObject.SetActive(true);
            }
        }
        // Runs after the FSM branch, so for non-hosts it overrides the choice above and hides all
        // three buttons.
        if(!RoomData.IsHost)
        {
            m_BtnReplay.gameObject.SetActive(false);
            m_BtnNext.gameObject.SetActive(false);
            m_BtnSkip.gameObject.SetActive(false);
        }
        m_FashionAddition.SetActive(FashionValueData.HaveFashionAddition);

        List<LanternStageEndInfo> playerScoreInfo = LanternData.m_PlayerScore;
        int count = playerScoreInfo.Count;
        for(int i = 0; i < count; i++)
        {
            LanternStageEndInfo elem = playerScoreInfo[i];
            if (elem != null)
            {
                // The entry at position 0 fills the My* labels. If several have position 0 the
                // last one wins, and if none does, the labels keep their old text.
                if (elem.m_Pos == 0)
                {
                    m_MyName.text = elem.m_Name;
                    m_MyScore.text = elem.m_Score.ToString();
                    m_MyExp.text = LanternData.m_Exp.ToString();
                }
            }
            else
            {
                Debug.LogError("LanternStageScoreUI_Control InitStageEndInfo failed.LanternStageEndInfom can not be null.");
            }
        }
        
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        List<LanternTargetInfo> TargetInfo = LanternData.m_TargetInfo;
        int targetCount = TargetInfo.Count;
        for(int j = 0; j < targetCount; j++)
        {
            LanternTargetInfo elem = TargetInfo[j];
            if (elem != null)
            {
                sb.Append(elem.m_TargetDes);
                // A line reads like "desc   -   [35FF78]80[-][FFD61D]/100[-]" for an achieved
                // target with 80 of 100. Unachieved targets use the other colour tag on the
                // achieved score.
                sb.Append("   -   ");
                if (elem.m_IsAchieve)
                {
                    sb.Append("[35FF78]");
                }
                else
                {
                    sb.Append("[FF5F15]");
                }
                sb.Append(elem.m_ScoreAchieve);
                sb.Append("[-]");
                sb.Append("[FFD61D]/");
                sb.Append(elem.m_ScoreRequest);
                sb.Append("[-]\n");
            }
            else
            {
                Debug.LogError("LanternStageScoreUI_Control InitStageEndInfo failed.LanternTargetInfo can not be null.");
            }
        }
        m_StageTarget.text = sb.ToString();
    }

    private void FinishShowStar()
    {
        // The reward window opens only when there are items, pieces or money to show.
        if (LanternData.m_RewardList.Count > 0 || LanternData.m_PieceRewardList.Count > 0 || LanternData.m_Money > 0)
        {
            RewardWndParam rewardParam = new RewardWndParam();
            rewardParam.m_type = RewardWndType.LanternEndStageReward;
            rewardParam.AddMoney(Money_Type.GoldCoin, (uint)LanternData.m_Money);
            rewardParam.SetReward<RewardItemElem>(LanternData.m_RewardList);
            List<object> extraDataList = new List<object>();
            // Piece rewards are copied into an object list because the reward param carries them
            // as untyped extra data.
            for(int j = 0; j < LanternData.m_PieceRewardList.Count; ++j)
            {
                extraDataList.Add(LanternData.m_PieceRewardList[j]);
            }
            rewardParam.m_ExtraDataList = extraDataList;
            UIMgr.ShowUISync(UIFlag.ui_reward, rewardParam);
        }
    }

    private void OnClickCloseBtn()
    {
        // Only the host switches scenes; a non-host click does nothing.
        if(RoomData.IsHost)
        {
            m_Param = new LanternZoneWndParam();
            if(LanternData.m_IsSuc)
            {
                m_Param.m_EnterZoneType = (byte)LanternWndOpenType.Show_ReadyNext;
            }
            else
            {
                m_Param.m_EnterZoneType = (byte)LanternWndOpenType.Show_Skip;
            }
            m_Param.m_StarCount = LanternData.m_Star;
            m_Param.m_CurStage = LanternData.m_ChoosedStage;
            // Moves on to the newly activated stage only after a win and only when that index
            // passes CheckLanternStageByIndex; otherwise the chosen stage is offered again.
            if(LanternData.m_IsSuc && LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
            {
                m_Param.m_NextStage = LanternData.m_NewActivedStage;
            }
            else
            {
                m_Param.m_NextStage = LanternData.m_ChoosedStage;
            }
            m_Param.m_AutoStart = false;
            // The success flag goes along with the param, so a loss returns with false.
            SceneSwitchMgr.TrySwitch(new BackToLanternZoneSceneSwitch(m_Param,LanternData.m_IsSuc));
        }
        
    }

    private void OnClickNextBtn()
    {
        m_Param = new LanternZoneWndParam();
        m_Param.m_EnterZoneType = (byte)LanternWndOpenType.Show_ReadyNext;
        m_Param.m_StarCount = LanternData.m_Star;
        m_Param.m_CurStage = LanternData.m_ChoosedStage;
        if (LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
        {
            m_Param.m_NextStage = LanternData.m_NewActivedStage;
            // Auto-start is only requested when there is a valid new stage to move to.
            m_Param.m_AutoStart = true;
        }
        else
        {
            m_Param.m_NextStage = LanternData.m_ChoosedStage;
            m_Param.m_AutoStart = false;
        }
        SceneSwitchMgr.TrySwitch(new BackToLanternZoneSceneSwitch(m_Param,true));
    }

    private void OnClickReplayBtn()
    {

        if (LanternData.m_CurStageInfo != null)
        {
            // For example, 5 crystals against a need of 3 sends the enter request, while 2 against
            // 3 asks to buy crystals.
            if (LanternData.m_CurCrystalCount >= LanternData.m_CurStageInfo.m_CrystalNeed)
            {
                GameMsg_C2S_RequestEnterStage msg = new GameMsg_C2S_RequestEnterStage();
                msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                if (LanternData.m_CurZoneInfo != null)
                {
                    msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
                }
                msg.m_StageIndex = LanternData.m_ChoosedStage;
                NetworkMgr.SendMsg(msg);
                // Blocks on the wait manager until the matching enter-stage success or failure
                // arrives.
                PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail);
            }
            else
            {
                string needCrystal = LanternData.m_CurStageInfo.m_CrystalNeed.ToString();
                // The first format argument is left empty; the second is the required crystal
                // count.
                string strBuy = SystemTips.GetTipsContent("LanternCrystal_NotEnough",new string[] { string.Empty, needCrystal });
                TipsBoxMgr.ShowYesNoTipsBox(strBuy, SystemTips.GetTipsContent("All_Buy"), BuyCrystal);
            }
        }
    }

    private void OnClickSkipBtn()
    {
        if (LanternData.m_CurStageInfo != null)
        {
            string itemName = string.Empty;
            CItemInfo item = ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
            if (item != null)
            {
                itemName = item.m_strName;
            }
            string strSkip = SystemTips.GetTipsContent("LanternStage_SkipStage", new string[] { string.Empty, LanternData.m_CurStageInfo.m_SkipItemNeed.ToString(),itemName });
            // Confirming goes to BuyStage, which checks the item and then either sends the request
            // or offers a purchase.
            TipsBoxMgr.ShowYesNoTipsBox(strSkip,BuyStage);
        }
    }
    
    private void BuyStage()
    {
        if(LanternData.m_CurStageInfo != null)
        {
            // Passes when the main player's items contain any item of the skip item's type.
            if (ItemExistChecking(LanternData.m_CurStageInfo.m_SkipItemID))
            {
                GameMsg_C2S_RequestSkipStage msg = new GameMsg_C2S_RequestSkipStage();
                msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
                if (LanternData.m_CurZoneInfo != null)
                {
                    msg.m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex;
                }
                if (LanternData.m_CurStageInfo != null)
                {
                    msg.m_StageIndex = LanternData.m_CurStageInfo.m_StageIndex;
                }
                NetworkMgr.SendMsg(msg);
            }
            else
            {
                string itemName = string.Empty;
                CItemInfo item = ItemDataMgr.GetByID(LanternData.m_CurStageInfo.m_SkipItemID);
                if (item != null)
                {
                    itemName = item.m_strName;
                }
                string strSkip = SystemTips.GetTipsContent("LanternStage_BuySkipStage", new string[] { string.Empty, itemName });
                // The skip item ID is passed as the callback state, so OnGotoMallCart can open the
                // cart for it.
                TipsBoxMgr.ShowYesNoTipsBox(strSkip, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, LanternData.m_CurStageInfo.m_SkipItemID);
            }
        }
    }

    private bool ItemExistChecking(uint id)
    {
        // Stays false when there is no main player, no item component or no item of that type.
        bool bExist = false;
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            PlayerItem roleItem = player.RoleItem;
            if (roleItem != null)
            {
                PrideLor.Client.Network.Item.CItemBase itemBase = roleItem.GetItemByType(id);
                if (itemBase != null)
                {
                    bExist = true;
                }
            }
        }
        return bExist;
    }

    private void OnGotoMallCart(object idObj)
    {
        // Unboxes the ID that BuyStage passed as the callback state.
        uint itemId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.ItemTimeLimit, new List<uint>() { itemId });

    }

    private void BuyCrystal(object ob)
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade,null);
    }

    private void OnSkipStageSuc(GameMsgBase msg)
    {
        m_Param = new LanternZoneWndParam();
        // A successful skip is treated like a win: it uses the ready-next mode, passes true as
        // success and does not auto-start.
        m_Param.m_EnterZoneType = (byte)LanternWndOpenType.Show_ReadyNext; 
        m_Param.m_StarCount = LanternData.m_Star;
        m_Param.m_CurStage = LanternData.m_ChoosedStage;
        if (LanternData.CheckLanternStageByIndex(LanternData.m_NewActivedStage))
        {
            m_Param.m_NextStage = LanternData.m_NewActivedStage;
        }
        else
        {
            m_Param.m_NextStage = LanternData.m_ChoosedStage;
        }
        m_Param.m_AutoStart = false;
        SceneSwitchMgr.TrySwitch(new BackToLanternZoneSceneSwitch(m_Param, true));
    }

    private void OnSkipStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_SkipStageFail msgR = msg as GameMsg_S2C_SkipStageFail;
        // Registered for BuyStageFail. If the message is not a SkipStageFail, a generic refusal
        // tip is shown instead of a server error key.
        if (msgR == null)
        {
            string strRefuse = SystemTips.GetTipsContent("LanternStage_FriendRefuse");
            TipsBoxControl.ShowOKTipsBox(strRefuse);
        }
        else
        {
            string strRefuse = SystemTips.GetTipsContent(msgR.m_strError);
            TipsBoxMgr.ShowOKTipsBox(strRefuse);
        }
    }

    private void OnEnterStageFail(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStageFail msgR = msg as GameMsg_S2C_EnterStageFail;
        if (msgR != null)
        {
            // Climax failures show no tip here.
            if (msgR.m_ErrorType != (byte)LanternStageState.Climax)
            {
                string strRefuse = SystemTips.GetTipsContent(msgR.m_strError);
                TipsBoxMgr.ShowOKTipsBox(strRefuse);
            }
        }
    }
  
}
