using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;

/// <summary>
/// Confirmation window for sending a couple request to another role.
/// </summary>
public class CoupleUI_ApplyControl : UIWnd
{
    [SerializeField]
    UILabel m_RoleName;

    PrideLor.Client.Network.Couple.CoupleApplyData m_TargetRole;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_couple_apply;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // ExData must be CoupleApplyData; another type throws here.
            m_TargetRole = (PrideLor.Client.Network.Couple.CoupleApplyData)wndData.ExData;
            m_RoleName.text = m_TargetRole.m_RoleName;
        }
        base.OnShowWnd(wndData);
    }

	// Use this for initialization
	void Start () 
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SendCoupleApplySuc, OnSendApplySuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_SendCoupleApplyFail, OnSendApplyFail);
	}

    //查看
    void OnClickViewBtn()
    {
        if (m_TargetRole != null 
            && m_TargetRole.m_RoleId != 0
            && !PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(m_TargetRole.m_RoleId))
        {
            MainLogic.RequestViewInfocard(m_TargetRole.m_RoleId);
        }
    }

    //确定
    void OnClickConfirmBtn()
    {
        // While a divorce is pending, a request to the former partner is blocked, and one to
        // anyone else needs a second yes.
        if (PrideLor.Client.Logic.Divorce.DivorceData.m_DivorceState == PrideLor.Client.Logic.Divorce.EDivorceState.EDCS_Divorcing) //离婚中
        {
            string str = string.Empty;
            if (PrideLor.Client.Logic.Divorce.DivorceData.m_ExRoleId == m_TargetRole.m_RoleId)//申请与前任配偶组队
            {
                str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Divorce_ApplySameCouple", new string[]{string.Empty, m_TargetRole.m_RoleName} );
                // Blocked case: the OK button only closes the window.
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(str, OnClickCancelBtn);
            }
            else
            {
                str = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Divorce_ApplyNewCouple", new string[]{string.Empty, m_TargetRole.m_RoleName, PrideLor.Client.Logic.Divorce.DivorceData.m_ExName});
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(str, DoSendCoupleApply, null);
            }
        }
        else
        {
            DoSendCoupleApply();
        }
    }

    void DoSendCoupleApply()
    {
        var msg = new PrideLor.Client.Network.Couple.GameMsg_C2S_SendCoupleApply
        {
            m_TargetId = m_TargetRole.m_RoleId
        };
        NetworkMgr.SendMsg(msg);
        // Input is blocked until success or failure arrives.
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(
            PrideLor.Client.Network.GameMsgType.MSG_S2C_SendCoupleApplySuc,
            PrideLor.Client.Network.GameMsgType.MSG_S2C_SendCoupleApplyFail);
    }

    //取消
    void OnClickCancelBtn()
    {
        UIMgr.HideUI(UIID);
    }

    //申请组队成功
    void OnSendApplySuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_ApplySuc");
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, OnClickCancelBtn);
    }

    //申请组队失败
    void OnSendApplyFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Couple.GameMsg_S2C_SendCoupleApplyFail failMsg = msg as PrideLor.Client.Network.Couple.GameMsg_S2C_SendCoupleApplyFail;
        if (failMsg != null)
        {
            string tips = string.Empty;
            // Error type 5 offers a purchase button that opens the mall cart with item 31017.
            if (failMsg.m_ErrorType == 5)
            {
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(failMsg.m_Error);//缺少道具
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(
                    tips, 
                    PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 
                    31017u, null, null);               
            }
            else if (failMsg.m_ErrorType == 3 || failMsg.m_ErrorType == 8)//等级不足3/3
            {
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(failMsg.m_Error, new string[] { string.Empty, PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.m_MinLevForCouple.ToString() });
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, null);
            }
            else
            {
                tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(failMsg.m_Error);
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, null);
            }
        }
    }

    void OnGotoMallCart(object idObj)
    {
        // The box hands back the item id given above as an object; it must be a boxed uint or the
        // unbox throws.
        uint protoId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.ECart_TogetherGoods, new List<uint>() { protoId });
    }
}
