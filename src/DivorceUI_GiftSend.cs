/*
 * Shows the panel for sending a gift to a player: the icon, name and price of a mall good, plus
 * one toggle per payment option the good has. Each option toggle carries a type index that keys
 * into m_SendItemMap. Choosing a toggle swaps m_SendItem and its shown price, and Send sends that
 * good to m_PlayerId and waits for the success or failure reply.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Divorce;
using PrideLor.Client.Network.Mall;
using UnityEngine;

public class DivorceUI_GiftSend : MonoBehaviour
{
    [SerializeField]
    private UITexture m_ItemIcon;
    [SerializeField]
    GameObject m_LoadingTexture;
    [SerializeField]
    Texture2D m_DefaultTexture;
    [SerializeField]
    UILabel m_ItemName;
    [SerializeField]
    UILabel m_ItemPrice;
    [SerializeField]
    List<InfocardUI_SendWishExpType> m_ExpTypes;

    /// <summary>
    /// Target player; while it is 0, sending is skipped.
    /// </summary>
    uint m_PlayerId = 0;
    MallGood m_SendItem = null;
    XQHashtable m_SendItemMap = null;

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// 发送礼品面板
    /// </summary>
    public void InitInfo(uint playid, MallGood good, XQHashtable goodMap)
    {
        m_PlayerId = playid;

        m_SendItemMap = goodMap;
        m_SendItem = MallBase.GetFirstGood(m_SendItemMap);

        // The icon, labels and toggles are filled in only if the first good of the map is valid
        // and the map is non-empty.
        if (m_SendItem != null && m_SendItem.IsValid() && m_SendItemMap != null && m_SendItemMap.Count > 0)
        {
            EnableLoadingTexture(true);

            IconLoader.LoadTextureAsync(m_SendItem.m_ItemInfo.m_strIcon, new Callback<string>(LoadIconFinish));

            m_ItemName.text = m_SendItem.m_ItemInfo.m_strName;
            // The price uses integer math with the discount as a percent, e.g. 250 * 80 / 100 =
            // 200; a fractional result is truncated, so 99 * 50 / 100 = 49.
            m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();

            // All option toggles are hidden first, so options from a previously shown good don't
            // remain.
            for (int i = m_ExpTypes.Count, j = 0; j < i; j++)
            {
                m_ExpTypes[j].gameObject.SetActive(false);
            }

            List<string> priceList = MallUtil.GetNumsLabel(good);

            // n is the next free toggle. Each positive price field, m_nPrice to m_nPrice3, takes
            // one toggle, with Type set to its field index and the label taken from the same index
            // of priceList. Example: if only m_nPrice1 and m_nPrice3 are positive, toggle 0 gets
            // Type 1 and toggle 1 gets Type 3. At most 3 toggles are used, so when all four prices
            // are positive, Type 3 is not shown.
            int n = 0;
            if (good.m_nPrice > 0 && n < 3 && n < m_ExpTypes.Count)
            {
                m_ExpTypes[n].gameObject.SetActive(true);
                m_ExpTypes[n].Type = 0;
                m_ExpTypes[n].SetLabel(priceList[0]);
                n++;
            }

            if (good.m_nPrice1 > 0 && n < 3 && n < m_ExpTypes.Count)
            {
                m_ExpTypes[n].gameObject.SetActive(true);
                m_ExpTypes[n].Type = 1;
                m_ExpTypes[n].SetLabel(priceList[1]);
                n++;
            }

            if (good.m_nPrice2 > 0 && n < 3 && n < m_ExpTypes.Count)
            {
                m_ExpTypes[n].gameObject.SetActive(true);
                m_ExpTypes[n].Type = 2;
                m_ExpTypes[n].SetLabel(priceList[2]);
                n++;
            }

            if (good.m_nPrice3 > 0 && n < 3 && n < m_ExpTypes.Count)
            {
                m_ExpTypes[n].gameObject.SetActive(true);
                m_ExpTypes[n].Type = 3;
                m_ExpTypes[n].SetLabel(priceList[3]);
                n++;
            }

            // The first toggle is checked as the default option.
            if (m_ExpTypes.Count > 0)
            {
                m_ExpTypes[0].GetComponent<UICheckboxExtern>().CheckedInstantly = true;
            }
        }
    }

    void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            SetIcon(tex);
        }
        else
        {
            // A missing texture falls back to m_DefaultTexture, and the loading image is hidden
            // either way.
            SetIcon(m_DefaultTexture);
        }

        EnableLoadingTexture(false);
    }

    void SetIcon(Texture spName)
    {
        m_ItemIcon.mainTexture = spName;
        m_ItemIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(spName);
    }

    void OnExpTypeChoose(GameObject go)
    {
        if (go != null && m_SendItemMap != null)
        {
            InfocardUI_SendWishExpType item = go.GetComponent<InfocardUI_SendWishExpType>();
            if (item != null)
            {
                byte type = item.Type;
                if (m_SendItemMap.Contains(type))
                {
                    MallGood good = (MallGood)m_SendItemMap[type];
                    m_SendItem = good;

                    // The price label changes only if the looked-up good is valid and was stored
                    // under this same type.
                    if (m_SendItem != null && m_SendItem.IsValid() && m_SendItem.m_nIndexInMap == type)
                    {
                        m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();
                    }
                }
            }
        }
    }
    
    void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    void OnClickSendGiftBtn()
    {
        if (m_SendItem != null && m_PlayerId > 0)
        {
            GameMsg_C2S_DivorceSendGift msg = new GameMsg_C2S_DivorceSendGift();
            msg.m_TargetId = m_PlayerId;
            msg.AddGood(MallUtil.TransGoodToPeddle(m_SendItem));
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_DivorceSendGiftSuc, GameMsgType.MSG_S2C_DivorceSendGiftFail);
        }
    }
}
