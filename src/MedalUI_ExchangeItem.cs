/*
 * Shows one exchangeable medal: its name, price, icon and an exchange button. The button's state
 * depends on whether the medal already sits in its type's in-use position and whether the player
 * holds enough credit items. Clicking the button sends the exchange request, but asks for
 * confirmation first when that position is already occupied. MedalUI_Exchange handles the server
 * reply and refreshes the list, which re-runs InitExchangeItem on each item.
 */
using UnityEngine;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network;

public class MedalUI_ExchangeItem : MonoBehaviour
{
    [SerializeField]
    private MedalGlodIcon m_medalIcon;
    [SerializeField]
    private UILabel m_txtName;
    [SerializeField]
    private UILabel m_txtPay;
    [SerializeField]
    private UIImageButton m_btnExchange;
    [SerializeField]
    private UILabel m_txtBtn;

    /// <summary>
    /// Medal shown by this item, set by InitExchangeItem and read by the click handlers; null when
    /// the last ID had no known info.
    /// </summary>
    private MedalInfo m_curMedalInfo;

    /// <summary>
    /// Scale for the button text while the medal can still be exchanged; m_scaleTxtMin is used once
    /// it is the one in use.
    /// </summary>
    [SerializeField]
    private Vector3 m_scaleTxtMax = Vector3.zero;

    [SerializeField]
    private Vector3 m_scaleTxtMin = Vector3.zero;

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
    /// <summary>
    /// 初始化兑换Item 内容
    /// </summary>
    /// <param name="nID"></param>
    public void InitExchangeItem(int nID)
    {
        // If MedalData has no info for nID, nothing below runs and the item keeps its previous
        // texts and button state.
        m_curMedalInfo = MedalData.GetMedalInfo(nID);
        if(null != m_curMedalInfo)
        {
            m_txtName.text = m_curMedalInfo.m_strName;
            m_txtPay.text = SystemTips.GetTipsContent("Medal_ExchangeNeed", System.String.Empty,m_curMedalInfo.m_nMoney.ToString());
            // The type is cast to byte to look up which medal ID occupies that type's in-use
            // position.
            int nIDOnUsing = MedalData.GetMedalIDOnUsingPos((byte)m_curMedalInfo.m_nType);
            // Only when a different medal, or none, occupies the position can this one be
            // exchanged; equal IDs take the else branch, disabling the button with the owned text.
            if (nIDOnUsing != m_curMedalInfo.m_nID)
            {
                CItemInfo itemInfo = ItemDataMgr.GetByID(31295u);
                if (null != itemInfo)
                {
                    PlayerBase newPlayer = CommonLogicData.MainPlayer;
                    if (null != newPlayer)
                    {
                        //勋章积分ID  31295
                        uint nCount = newPlayer.RoleItem.GetAllItemTotalCount(itemInfo.m_nType);
                        // Example: 120 credit items against a price of 100 enable the button; 80
                        // leave it disabled, with the same text and scale either way.
                        if (nCount >= m_curMedalInfo.m_nMoney)
                        {
                            m_btnExchange.isEnabled = true;
                            m_txtBtn.text = SystemTips.GetTipsContent("Medal_ExchangeBtnTxtNoHas");
                            m_txtBtn.cachedTransform.localScale = m_scaleTxtMax;
                        }
                        else
                        {
                            m_btnExchange.isEnabled = false;
                            m_txtBtn.text = SystemTips.GetTipsContent("Medal_ExchangeBtnTxtNoHas");
                            m_txtBtn.cachedTransform.localScale = m_scaleTxtMax;
                        }
                    }
                    else
                    {
                        Debug.LogError("MedalUI_ExchangeItem InitExchangeItem, NewPlayer can not be null.");
                    }
                }
                else
                {
                    Debug.LogError("MedalUI_ExchangeItem InitExchangeItem,Item Info Can not be null. ID: 31295");
                }
            }
            else
            {
                m_btnExchange.isEnabled = false;
                m_txtBtn.text = SystemTips.GetTipsContent("Medal_ExchangeBtnTxtHas");
                m_txtBtn.cachedTransform.localScale = m_scaleTxtMin;
            }
            m_medalIcon.InitIcon(m_curMedalInfo);
        }
    }
    /// <summary>
    /// 按钮兑换点击响应
    /// </summary>
    public void OnClick_Exchange()
    {
        if(null == m_curMedalInfo)
        {
            Debug.Log("Madel_ExchangeItem OnClick_Exchange,m_curMedalInfo can not be null.");
            return;
        }

        // A nonzero ID means the type's position is filled, so the exchange goes through the
        // yes/no box with DoExchangeMadel as the confirm callback; an empty position exchanges at
        // once.
        if (0 != MedalData.GetMedalIDOnUsingPos((byte)m_curMedalInfo.m_nType))
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_ReplaceCheckEquipPos"), DoExchangeMadel);
        }
        else
        {
            DoExchangeMadel();
        }
    }
    /// <summary>
    /// 兑换勋章
    /// </summary>
    public void DoExchangeMadel()
    {
        GameMsg_C2S_Medal_Exchange msg = new GameMsg_C2S_Medal_Exchange();
        msg.m_nID = m_curMedalInfo.m_nID;
        PlayerBase newPlayer = CommonLogicData.MainPlayer;
        if (null != newPlayer)
        {
            // The player's current style goes out as a byte; with no main player the request is
            // still sent with m_nSceneID as constructed.
            msg.m_nSceneID = (byte)newPlayer.CurrentStyle;
        }
        else
        {
            Debug.LogError("MedalUI_ExchangeItem DoExchangeMadel, NewPlayer can not be null.");
        }
        NetworkMgr.SendMsg(msg);
        // 开始等待服务器回应
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MEDAL_EXCHANGE);
    }
    /// <summary>
    /// 回收资源
    /// </summary>
    public void FreeResources()
    {
        // Only the icon releases resources; labels and button are left as they are until the next
        // InitExchangeItem.
        m_medalIcon.FreeResources();
    }
}
