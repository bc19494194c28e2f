/*
 * Handles the server's answers for the medal activities. Bought-count updates and successful
 * reward claims go into AllActivityData, named by tier index or by level. Each failed claim shows
 * the server's error key, turned into text through SystemTips, in an OK tips box. A message of
 * another type is ignored.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// The bought count of a buy-item-for-medal tier changed.
    /// </summary>
    private void OnMsg_UpdateBuyItemGotMedal(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount m = msg as GameMsg_S2C_UpdateBuyItemGotMedalCurrentCount;
        if (m != null)
        {
            AllActivityData.UpdateBuyItemGotMedal(m.m_nIndex, m.m_nCurrentCount);
        }
    }

    private void OnMsg_SpendForMedalRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc m = msg as GameMsg_S2C_GetCumulativeSpendForMedalRewardSuc;
        if (m != null)
        {
            AllActivityData.SetSpendForMedalRewardSuc(m.n_nLevel);
        }
    }

    private void OnMsg_SpendForMedalRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeSpendForMedalRewardFail m = msg as GameMsg_S2C_GetCumulativeSpendForMedalRewardFail;
        if (m != null)
        {
            // m_strError is a tips key, not shown text; SystemTips turns it into the message.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(m.m_strError));
        }
    }

    private void OnMsg_BuyItemGotMedalRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyItemGotMedalRewardSuc m = msg as GameMsg_S2C_RequestBuyItemGotMedalRewardSuc;
        if (m != null)
        {
            // The buy-item reward is named by its tier's index, while the spend reward above is
            // named by its level.
            AllActivityData.SetBuyItemGotMedalSuc(m.m_nIndex);
        }
    }

    private void OnMsg_BuyItemGotMedalRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyItemGotMedalRewardFail m = msg as GameMsg_S2C_RequestBuyItemGotMedalRewardFail;
        if (m != null)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(m.m_strError));
        }
    }
}
