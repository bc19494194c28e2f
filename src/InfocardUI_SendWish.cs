/*
 * Drives the panel for sending a wish item to another player. InitInfo stores the target player
 * and takes the first good from the goods map. It starts that good's icon load and shows up to
 * three option buttons for the positive price slots. OnExpTypeChoose switches m_SendItem to the
 * map entry keyed by the chosen button's Type and updates the price. OnClickSendBtn sends the
 * current choice and the typed words as a network message, and closing releases the icon and hides
 * the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Loader;

public class InfocardUI_SendWish : MonoBehaviour
{
    //---------init data---------
    [SerializeField]
    private UILabel m_PlayerName = null;
    [SerializeField]
    private UITexture m_ItemIcon = null;
	[SerializeField]
	private GameObject m_LoadingTexture = null;
    [SerializeField]
    private UILabel m_ItemName = null;
    [SerializeField]
    private UILabel m_ItemPrice = null;
    [SerializeField]
    private UIInput m_SendWords = null;
	[SerializeField]
	private List<InfocardUI_SendWishExpType> m_ExpTypes = null;
    //---------------------------
    private uint m_PlayerId = 0;    
	private MallGood m_SendItem = null;
	/// <summary>
	/// Goods keyed by the byte slot index that InitInfo writes into each option's Type.
	/// </summary>
	private XQHashtable m_SendItemMap = null;

	private void EnableLoadingTexture(bool isEnable)
	{
		if (m_LoadingTexture != null)
		{
			m_LoadingTexture.SetActive(isEnable);
		}
		else
		{
			Debug.LogError("InfocardUI_SendWish failed. LoadingTexture can not be null.");
		}

	}

    private void LoadIconFinish(string strIcon)
    {
        Texture icon = IconLoader.GetTexture(strIcon);
        if (icon != null)
        {
            if (m_ItemIcon != null)
            {
                m_ItemIcon.mainTexture = icon;
                Vector3 vec = CommonFunc.GetTextureScale(icon);
                m_ItemIcon.cachedTransform.localScale = vec;
            }
        }
        else
        {
            Debug.Log("InfocardUI_SendWish LoadIconFinish,there is no Icon: " + strIcon);
        }

        EnableLoadingTexture(false);
    }

    public void InitInfo(PlayerCardInfo playerInfo, MallGood good, XQHashtable goodMap)
    {
        if (playerInfo != null)
        {
            m_PlayerId = playerInfo.m_nRoleID;
            m_PlayerName.text = playerInfo.m_strName;
        }
        else
        {
            Debug.Log("Init Infocard Send Wish Info Error: playerInfo is null");
        }
		m_SendItemMap = goodMap;
		m_SendItem = MallBase.GetFirstGood(m_SendItemMap);

        if (m_SendItem != null && m_SendItem.IsValid() && m_SendItemMap != null && m_SendItemMap.Count>0)
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(m_SendItem.m_ItemInfo.m_strIcon, LoadIconFinish);
            m_ItemName.text = m_SendItem.m_ItemInfo.m_strName;
            // The shown price is price times discount over 100, e.g. 200 at discount 80 gives 160.
            m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();

            {
                int maxNum = m_ExpTypes.Count;
                // All options are hidden first so that buttons from an earlier good do not stay
                // visible.
                for (int i = 0; i < maxNum; ++i)
                {
                    m_ExpTypes[i].gameObject.SetActive(false);
                }

                List<string> strList = MallUtil.GetNumsLabel(good);
                // count fills buttons from index 0 in slot order, skipping slots with no price. At
                // most three buttons are filled, and never more than m_ExpTypes holds. Example:
                // prices 0, 30, 50, 80 put slots 1, 2 and 3 on buttons 0, 1 and 2.
                int count = 0;
                // The price slots are read from the good argument, while the name and price come
                // from the first good in goodMap.
                if (good.m_nPrice > 0 && count < 3 && count < m_ExpTypes.Count)
                {
                    m_ExpTypes[count].gameObject.SetActive(true);
                    m_ExpTypes[count].Type = 0;
                    m_ExpTypes[count].SetLabel(strList[0]);
                    count++;
                }

                if (good.m_nPrice1 > 0 && count < 3 && count < m_ExpTypes.Count)
                {
                    m_ExpTypes[count].gameObject.SetActive(true);
                    m_ExpTypes[count].Type = 1;
                    m_ExpTypes[count].SetLabel(strList[1]);
                    count++;
                }

                if (good.m_nPrice2 > 0 && count < 3 && count < m_ExpTypes.Count)
                {
                    m_ExpTypes[count].gameObject.SetActive(true);
                    m_ExpTypes[count].Type = 2;
                    m_ExpTypes[count].SetLabel(strList[2]);
                    count++;
                }

                if (good.m_nPrice3 > 0 && count < 3 && count < m_ExpTypes.Count)
                {
                    m_ExpTypes[count].gameObject.SetActive(true);
                    m_ExpTypes[count].Type = 3;
                    m_ExpTypes[count].SetLabel(strList[3]);
                    count++;
                }

                // The first button is checked instantly, whichever slot it holds.
                m_ExpTypes[0].GetComponent<UICheckboxExtern>().CheckedInstantly = true; 
            }
        }
    }

    void OnExpTypeChoose(GameObject go)
    {
        if (go != null)
        {
            if (m_SendItemMap != null)
            {
                InfocardUI_SendWishExpType expType = go.GetComponent<InfocardUI_SendWishExpType>();
                if (expType != null)
                {
                    byte key = expType.Type;
                    // A key that is not in the map leaves the current choice unchanged.
                    if (m_SendItemMap.Contains(key))
                    {
                        MallGood good = (MallGood)m_SendItemMap[key];
                        // m_SendItem takes the entry before any check. The price label changes
                        // only when the entry is valid and its m_nIndexInMap equals the key.
                        m_SendItem = good;

                        if (m_SendItem != null && m_SendItem.IsValid() && m_SendItem.m_nIndexInMap == key)
						{
                            m_ItemPrice.text = (m_SendItem.m_nPrice * m_SendItem.m_nDiscount / 100).ToString();
                        }
                    }
                }
            }
        }
    }

    void OnClickCloseBtn()
    {
        if (m_SendItem != null)
        {
            // Releases the current good's icon, passing LoadIconFinish as the callback.
            IconLoader.ReleaseTexture(m_SendItem.m_ItemInfo.m_strIcon, LoadIconFinish);
        }

        gameObject.SetActive(false);
    }

    void OnClickSendBtn()
    {
        // Without a good or a target player, nothing is sent and the panel stays open. The message
        // carries one good and the typed words.
        if ((m_SendItem != null) && (m_PlayerId > 0))
        {
            GameMsg_C2S_SendFriendDesire msg = new GameMsg_C2S_SendFriendDesire();
            msg.m_nFriendRoleID = m_PlayerId;
            msg.AddGood(MallUtil.TransGoodToPeddle(m_SendItem));
            msg.m_strInfo = m_SendWords.text;
            NetworkMgr.SendMsg(msg);

            gameObject.SetActive(false);
        }
    }
}
