using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;

/// <summary>
/// Ends the current relationship: separate when not married, divorce when married.
/// </summary>
public class CoupleUI_SeparateControl : UIWnd
{
    [SerializeField]
    GameObject m_Separate;
    [SerializeField]
    GameObject m_Divorce;

    [SerializeField]
    UILabel m_RoleName_s;
    [SerializeField]
    UILabel m_RoleName_d;

    uint m_RoleId;
    string m_RoleName = string.Empty;
    bool m_HasMarried = false;

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get
        {
            return PrideLor.Client.Common.UIFlag.ui_couple_separate;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // With no couple info the previous values are kept, and the id may be 0.
        if (PrideLor.Client.Logic.Couple.CoupleData.m_MyCoupleInfo != null)
        {
            m_RoleId = PrideLor.Client.Logic.Couple.CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
            m_RoleName = PrideLor.Client.Logic.Couple.CoupleData.m_MyCoupleInfo.m_CoupleName;
            m_HasMarried = PrideLor.Client.Logic.Couple.CoupleData.m_MyCoupleInfo.m_HasMarried;
        }
        else
        {
            Debug.Log("CoupleUI_SeparateControl Show Wnd Error: Couple Info is null");
        }

        // Only one of the two panels is shown, chosen by marriage status.
        if (m_HasMarried)
        {
            m_Separate.SetActive(false);
            m_Divorce.SetActive(true);
            m_RoleName_d.text = m_RoleName;
        }
        else
        {
            m_Separate.SetActive(true);
            m_Divorce.SetActive(false);
            m_RoleName_s.text = m_RoleName;
        }

        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestSeparateSuc, OnRequestSeparateSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestSeparateFail, OnRequestSeparateFail);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestDivorceSuc, OnRequestDivorceSuc);
        NetObserver.AddNetMsgProcessor(PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestDivorceFail, OnRequestDivorceFail);
    }

    //查看
    void OnClickViewBtn()
    {
        if (m_RoleId != 0
            && !PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(m_RoleId))
        {
            MainLogic.RequestViewInfocard(m_RoleId);
        }
    }

    //确定
    void OnClickConfirmBtn()
    {
        if (m_HasMarried)
        {
            // When the NewDivorce switch is on, nothing is sent from here.
            if (!PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(PrideLor.Client.Common.FunctionSwitch.NewDivorce))
            {
                var msg = new PrideLor.Client.Network.Couple.GameMsg_C2S_RequestDivorce()
                {
                    m_TargetId = m_RoleId
                };
                NetworkMgr.SendMsg(msg);
                PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(
                    PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestDivorceSuc,
                    PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestDivorceFail);
            }
        }
        else
        {
            var msg = new PrideLor.Client.Network.Couple.GameMsg_C2S_RequestSeparate()
            {
                m_TargetId = m_RoleId
            };
            NetworkMgr.SendMsg(msg);
            PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(
                PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestSeparateSuc,
                PrideLor.Client.Network.GameMsgType.MSG_S2C_RequestSeparateFail);
        }
    }

    //取消
    void OnClickCancelBtn()
    {
        UIMgr.HideUI(UIID);
    }

    //解除关系成功
    void OnRequestSeparateSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        // Local couple state is cleared before the tip is shown.
        PrideLor.Client.Logic.Couple.CoupleData.BeSeparate();
        string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_SeparateSuc", new string[] { string.Empty, m_RoleName});
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, OnClickCancelBtn);
    }

    //解除关系失败
    void OnRequestSeparateFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Couple.GameMsg_S2C_RequestSeparateFail failMsg = msg as PrideLor.Client.Network.Couple.GameMsg_S2C_RequestSeparateFail;
        if (failMsg != null)
        {
            string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(failMsg.m_Error);
            PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, null);
        }
    }
    void OnRequestDivorceSuc(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Logic.Couple.CoupleData.BeSeparate();
        string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Couple_DivorceSuc", new string[] { string.Empty, m_RoleName });
        PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, OnClickCancelBtn);
    }
    void OnRequestDivorceFail(PrideLor.Client.Network.GameMsgBase msg)
    {
        PrideLor.Client.Network.Couple.GameMsg_S2C_RequestDivorceFail failMsg = msg as PrideLor.Client.Network.Couple.GameMsg_S2C_RequestDivorceFail;
        if (failMsg != null)
        {
            // The tip key is built from the error number, e.g. type 2 gives
            // "RequestDivorceError_2".
            string tips = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("RequestDivorceError_" + failMsg.m_ErrorType.ToString());
            // Type 2 offers to buy item 31019 through the cart.
            if (failMsg.m_ErrorType == 2)
            {
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowYesNoTipsBox(
                     tips,
                     PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart,
                     31019u, null, null);
            }
            else
            {
                PrideLor.Client.Logic.Tips.TipsBoxMgr.ShowOKTipsBox(tips, null);
            }

        }
    }
    void OnGotoMallCart(object idObj)
    {
        uint protoId = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.ECart_TogetherGoods, new List<uint>() { protoId });
    }

}
