/*
 * Shows a guest-account prompt in two variants, after login or for recharge, with a reward preview
 * from VisitorRewardData. VisitorData carries the variant and an optional coroutine for the first
 * world entry; when that coroutine is present, showing the window sets
 * VisitorRewardData.NeedCallBack. The bind button sends the bind request. Cancel, shown only in
 * the login variant, starts the stored coroutine once on the main coroutine host, clears
 * NeedCallBack and hides the window.
 */
using UnityEngine;
using System.Collections;

using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;
using PrideLor.Client.Logic.Visitor;



public class VisitorData
{
    /// <summary>
    /// Coroutine factory started when the login prompt is cancelled; it is set to null after its
    /// first use, so it starts only once.
    /// </summary>
    public delegate IEnumerator OnShowEnterWorld();
    public OnShowEnterWorld firstEnterOpenUI;
    public VisitorTipsType tipsType;
}

public class VisitorTipsControl : UIWnd
{
    [SerializeField]
    private UILabel m_Titlelbl;
    [SerializeField]
    private UILabel m_TipsPartOne;
    [SerializeField]
    private UILabel m_TipsPartTwo;

    [SerializeField]
    private GameObject m_CloseBtn;
    [SerializeField]
    private GameObject m_CancelBtn;
    [SerializeField]
    private GameObject m_BindBtn;

    [SerializeField]
    private VisitorRewardList m_VisitorRewardList;

    [SerializeField]
    private Vector3 m_Posleft = Vector3.zero;
    [SerializeField]
    private Vector3 m_PosCenter = Vector3.zero;

    private VisitorTipsType m_VistiorType;
    /// <summary>
    /// Starts as an empty instance, so OnClickCancel has an object even before any show.
    /// </summary>
    private VisitorData m_VisitorInfo = new VisitorData();

    public override UIFlag UIID
    {
        get 
        { 
            return UIFlag.ui_vistiortips; 
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            if (wndData.ExData != null)
            {
                // Extra data must be a VisitorData, or this cast throws.
                m_VisitorInfo = (VisitorData)wndData.ExData;
                if(m_VisitorInfo != null && m_VisitorInfo.firstEnterOpenUI != null)
                {
                    VisitorRewardData.NeedCallBack = true;
                }

                m_VistiorType = m_VisitorInfo.tipsType;
                
                ShowVisitorTips(m_VistiorType);
            }
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    /// <summary>
    /// Other tip types set no text or buttons, but the reward list is still filled.
    /// </summary>
    private void ShowVisitorTips(VisitorTipsType tipsType)
    {
        if (tipsType == VisitorTipsType.LoginSuc)
        {
            m_VistiorType = VisitorTipsType.LoginSuc;

            m_Titlelbl.text = SystemTips.GetTipsContent("VistiorTips_LoginTitle");

            m_TipsPartOne.text = SystemTips.GetTipsContent("VistiorTips_LoginTips");
            m_TipsPartTwo.text = SystemTips.GetTipsContent("VistiorTips_LoginPartTwo");
            
            m_CloseBtn.SetActive(false);
            m_CancelBtn.SetActive(true);
            // The login variant shows Cancel beside Bind, so Bind goes to the left slot; the
            // recharge variant shows only Close and puts Bind in the centre.
            m_BindBtn.transform.localPosition = m_Posleft;
        }
        else if (tipsType == VisitorTipsType.Recharge)
        {
            m_VistiorType = VisitorTipsType.Recharge;
            
            m_Titlelbl.text = SystemTips.GetTipsContent("VistiorTips_RechargeTitle");

            m_TipsPartOne.text = SystemTips.GetTipsContent("VistiorTips_RechargeTips");
            m_TipsPartTwo.text = SystemTips.GetTipsContent("VistiorTips_RechargePartTwo");

            m_CloseBtn.SetActive(true);
            m_CancelBtn.SetActive(false);

            m_BindBtn.transform.localPosition = m_PosCenter;
        }

        m_VisitorRewardList.InitItemList(VisitorRewardData.ItemList, VisitorRewardData.Money, VisitorRewardData.BindMCoin);
    }

    private void OnClickBindBtn()
    {
        PUserLogic.SendVisitorBindMessage();
    }

    private void OnClickCancel()
    {
        if (m_VistiorType == VisitorTipsType.LoginSuc && m_VisitorInfo != null && m_VisitorInfo.firstEnterOpenUI != null)
        {
            // Started on the MainCoroutine component, not on this window; the field is cleared
            // next, so a second cancel cannot start it again.
            MainCoroutine.mainCoroutine.StartCoroutine(m_VisitorInfo.firstEnterOpenUI()); 
            m_VisitorInfo.firstEnterOpenUI = null;
        }
        // NeedCallBack is cleared on every cancel, whatever the variant.
        VisitorRewardData.NeedCallBack = false;
        UIMgr.HideUI(UIID);
    }
}
