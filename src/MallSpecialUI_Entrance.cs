/*
 * Entrance panel of the special mall with three sections: group buying, limited edition and
 * auction. SetSpecialMallState fills each section's label with tip text found under
 * "SpecialMall_State_" followed by the string form of that section's state in MallSpecialData.
 * Each section click sends an analytics event name, opens the section through the control and
 * hides this panel. The back button instead asks the control to quit the special mall.
 */
using UnityEngine;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Mall;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

public class MallSpecialUI_Entrance : MonoBehaviour
{
    [SerializeField]
    private MallSpecialUI_Control m_Control;
    [SerializeField]
    private UILabel m_GroupBuyingState;
    [SerializeField]
    private UILabel m_LimitedEditionState;
    [SerializeField]
    private UILabel m_AuctionState;

    public void SetSpecialMallState()
    {
        m_GroupBuyingState.text = SystemTips.GetTipsContent( "SpecialMall_State_" + MallSpecialData.m_GroupBuyingState.ToString() );
        m_LimitedEditionState.text = SystemTips.GetTipsContent( "SpecialMall_State_" + MallSpecialData.m_LimitedEditionState.ToString() );
        m_AuctionState.text = SystemTips.GetTipsContent( "SpecialMall_State_" + MallSpecialData.m_AuctionState.ToString() );
    }

    private void OnClickGroupBuying()
    {
        GlobalFunc.SendUmengEventName( "shangdian_sdj_buy_tuang" );
        m_Control.ShowGroupBuying();
        // The panel deactivates itself after the control opens the section, so only the section
        // stays on screen. The back handler does not deactivate it.
        gameObject.SetActive( false );
    }

    private void OnClickLimitedEdition()
    {
        GlobalFunc.SendUmengEventName( "shangdian_sdj_buy_xianl" );
        m_Control.ShowLimitedEdition();
        gameObject.SetActive( false );
    }

    private void OnClcikAuction()
    {
        GlobalFunc.SendUmengEventName( "shangdian_sdj_buy_jingmh" );
        m_Control.ShowAuction();
        gameObject.SetActive( false );
    }

    private void OnClickBackBtn()
    {
        m_Control.QuitSpecialMall();
    }

}
