/*
 * Runs the dialog for praising a rookie: InitPraiseCtrl fills in the VIP-coloured name, resets the
 * count to 1 and loads the payment type and unit price from DanceGroupCeremonyData. Update watches
 * the count field and commits typed text through FinishInput, which clamps the count and refreshes
 * the cost line. The confirm button commits the text and, for a positive count, passes the total
 * price to PayUtility.CheckMoney with RequestRecharge and DoConfirm as handlers. DoConfirm sends
 * the praise request and hides the dialog. m_nInputNum, m_nUnitCost and m_nPayType are shared by
 * the cost display, the money check and the request.
 */
using UnityEngine;
using System.Text;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.DanceGroup;

public class DanceGroup_CeremonyPraiseControl : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelName = null;

    [SerializeField]
    private UILabel m_LabelTips = null;

    [SerializeField]
    private UIInput m_InputNum = null;

    private int m_nRookieIndex = 0;

    private uint m_nRookieRoleID = 0;

    private bool m_bIsInput = false;

    private int m_nInputNum = 0;

    private int m_nMaxNum = 999;

    private byte m_nPayType = 0;

    private uint m_nUnitCost = 0;

    public void InitPraiseCtrl(CeremonyPlayerShowInfo playerInfo)
    {
        if (playerInfo != null)
        {
            m_nRookieIndex = playerInfo.m_nRookieIndex;
            m_nRookieRoleID = playerInfo.m_nPlayerID;

            string strColor = GetVIPColorString(playerInfo.m_bIsVIP, playerInfo.m_nVIPLevel);
            // The colour prefix opens an NGUI colour tag and "[-]" closes it, so only the name is
            // tinted.
            string strName = strColor + playerInfo.m_strPlayerName + "[-]";
            m_LabelName.text = SystemTips.GetTipsContent("Ceremony_PraiseName", string.Empty, strName);

            // The cap and count are reset on every init so a value from an earlier opening does
            // not carry over.
            m_nMaxNum = 999;
            m_nInputNum = 1;
            m_InputNum.text = m_nInputNum.ToString();

            m_nPayType = DanceGroupCeremonyData.m_nPraiseMoneyType;
            m_nUnitCost = DanceGroupCeremonyData.m_nPraiseMoneyCount;
            ShowCostTips();
        }
        else
        {
            Debug.Log("Init Ceremony Praise Control Error: playerInfo is null");
        }
    }

    void Update()
    {
        // StartInput raises the flag; once the field loses selection the text is committed once,
        // because FinishInput clears the flag again.
        if (m_bIsInput && !m_InputNum.selected)
        {
            FinishInput();
        }
    }

    private void StartInput()
    {
        m_bIsInput = true;
    }

    private void FinishInput()
    {
        m_bIsInput = false;
        if (!string.IsNullOrEmpty(m_InputNum.text))
        {
            m_nInputNum = 0;
            // Text that does not parse counts as 0, for example "abc" becomes 0, and "1500" later
            // becomes 999 through the cap below.
            bool bResult = int.TryParse(m_InputNum.text, out m_nInputNum);
            if (!bResult)
            {
                m_nInputNum = 0;
            }
        }
        else
        {
            m_nInputNum = 0;
        }
        if (m_nInputNum > m_nMaxNum)
        {
            m_nInputNum = m_nMaxNum;
        }
        // The normalised count is written back so the field always shows the value that will be
        // charged and sent.
        m_InputNum.text = m_nInputNum.ToString();

        ShowCostTips();
    }

    private void ShowCostTips()
    {
        // The total is unit price times count, for example 10 per praise and 3 praises gives 30.
        uint nCost = (uint)(m_nUnitCost * m_nInputNum);
        string strCost = string.Empty;
        // Pay types MB, MBbind and GoldCoin each choose a currency name; any other type leaves the
        // name empty.
        if (m_nPayType == (byte)Money_Type.MB)
        {
            strCost = SystemTips.GetTipsContent("Goods_Mcoin");
        }
        else if (m_nPayType == (byte)Money_Type.MBbind)
        {
            strCost = SystemTips.GetTipsContent("Goods_MbindCoin");
        }
        else if (m_nPayType == (byte)Money_Type.GoldCoin)
        {
            strCost = SystemTips.GetTipsContent("Goods_Gold");
        }
        m_LabelTips.text = SystemTips.GetTipsContent("Ceremony_PraiseCost", string.Empty, nCost.ToString(), strCost);
    }

    private void CheckMoney()
    {
        PlayerBase pPlayer = CommonLogicData.MainPlayer;
        if (pPlayer != null && pPlayer.RoleAttr != null)
        {
            // The total is computed the same way as in ShowCostTips, so the price shown matches
            // the price checked.
            PayUtility.CheckMoney(m_nPayType, pPlayer.RoleAttr, (uint)(m_nUnitCost * m_nInputNum),
                new Callback(RequestRecharge), new CallBKNoData(DoConfirm),
                "Ceremony_NotEnoughMBbind", "Ceremony_NotEnoughGlodCoin");
        }
    }

    private void RequestRecharge()
    {
        string strBuyContent = string.Empty;
        // Recharge is offered only when both the function switch and the charge setting allow it;
        // otherwise only an OK box is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            strBuyContent = SystemTips.GetTipsContent("Ceremony_NotEnoughMB");
            string strRecharge = SystemTips.GetTipsContent("Goods_Recharge");
            TipsBoxMgr.ShowYesNoTipsBox(strBuyContent, strRecharge, DoRecharge, null);
        }
        else
        {
            strBuyContent = SystemTips.GetTipsContent("Ceremony_NotEnoughMoney");
            TipsBoxMgr.ShowOKTipsBox(strBuyContent, null);
        }
    }

    private void DoRecharge()
    {
		MainLogic.RequestRecharge();
    }

    private void DoConfirm()
    {
        // The request carries the role id and rookie index kept by InitPraiseCtrl and the count
        // committed by FinishInput.
        NetworkMgr.SendMsg(new GameMsg_C2S_RequestPraiseRookie()
        {
            m_nRoleID = this.m_nRookieRoleID,
            m_nRookieIndex = this.m_nRookieIndex,
            m_nCount = this.m_nInputNum,
        });
        gameObject.SetActive(false);
    }

    private void OnClickConfirmBtn()
    {
        // Commits the field first, so a value still being edited is parsed before it is checked.
        FinishInput();
        // An empty, unparsable or zero count ends up here as 0 and shows a prompt instead of a
        // money check.
        if (m_nInputNum > 0)
        {
            CheckMoney();
        }
        else
        {
            string strTips = SystemTips.GetTipsContent("Ceremony_PraiseInpuNum");
            TipsBoxMgr.ShowOKTipsBox(strTips, null);
        }
    }

    private void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds an NGUI "[rrggbb]" tag from the VIP name colour; a non-VIP or level 0 falls back to
    /// level 0 with white as the default.
    /// </summary>
    private string GetVIPColorString(bool isVIP, ushort vipLevel)
    {
        StringBuilder strbColor = new StringBuilder();
        string strLevelColor = string.Empty;
        ushort nLevel = 0;
        if (isVIP && vipLevel > 0)
        {
            nLevel = vipLevel;
        }
        Color32 cLevel = VIPData.GetVIPNameColor(nLevel, Color.white);
        strbColor.Append("[");
        // Each channel becomes two hex digits, for example 255 gives "ff" and 5 gives "05" after
        // padding.
        strLevelColor = System.Convert.ToString(cLevel.r, 16).PadLeft(2, '0');
        strbColor.Append(strLevelColor);
        strLevelColor = System.Convert.ToString(cLevel.g, 16).PadLeft(2, '0');
        strbColor.Append(strLevelColor);
        strLevelColor = System.Convert.ToString(cLevel.b, 16).PadLeft(2, '0');
        strbColor.Append(strLevelColor);
        strbColor.Append("]");
        return strbColor.ToString();
    }
}
