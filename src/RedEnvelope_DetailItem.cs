/*
 * Fills one detail row with a player's name and amount, both prefixed with the same colour tag,
 * sets the currency sprite, and shows the leader mark only on the leader row.
 */
using UnityEngine;
using PrideLor.Client.Network.RedEnvelope;

public class RedEnvelope_DetailItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelPlayerName;
    [SerializeField]
    private UILabel m_LabelMoney;
    [SerializeField]
    private GameObject m_Leader;
    [SerializeField]
    private UISprite m_SprMoneyIcon;

    /// <summary>
    /// Leader rows use this colour tag and every other row uses m_strNormalColr; the tag is
    /// prepended to both texts.
    /// </summary>
    private string m_strLeaderColor = "[BA1919]";
    private string m_strNormalColr = "[A26515]";
	
    public void InitItem(RedEnvelope_PlayerDetailInfo info, bool isLeader, string moneyType)
    {
        string playerName = info.m_strRoleName;
        string money = info.m_MoneyAmount.ToString();

        string colorStr = m_strNormalColr;
        if (isLeader)
        {
            colorStr = m_strLeaderColor;
        }

        playerName = colorStr + playerName;
        money = colorStr + money;

        m_LabelPlayerName.text = playerName;
        m_LabelMoney.text = money;

        m_SprMoneyIcon.spriteName = moneyType;
        m_Leader.SetActive(isLeader);
    }
}
