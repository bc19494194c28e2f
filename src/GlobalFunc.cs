using System.Collections.Generic;
using System.IO;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;

/// <summary>
/// Helpers that the screens share: the game font, sprite sizes, text widths, exchange prompts,
/// shipped files, the other player's info card and analytics events.
/// </summary>
public class GlobalFunc
{
    /// <summary>
    /// Puts the game's UI font on every label under the object, inactive ones included. Without a
    /// loaded font the labels keep their own.
    /// </summary>
    public static void SetFont(GameObject go)
    {
        if (go == null || GlobalValue.s_UIFont == null)
        {
            return;
        }
        UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < labels.Length; ++i)
        {
            labels[i].font = GlobalValue.s_UIFont;
        }
    }

    /// <summary>
    /// The scale that shows the sprite at its size in the atlas; one when there is no sprite.
    /// </summary>
    public static Vector3 SpriteScale(UIAtlas atlas, string spriteName)
    {
        UIAtlas.Sprite sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite == null)
        {
            return Vector3.one;
        }
        return new Vector3(sprite.outer.width, sprite.outer.height, 1f);
    }

    /// <summary>
    /// The printed size of the text in the game font, in font units.
    /// </summary>
    public static Vector2 GetStringPrintedSize(string text)
    {
        if (GlobalValue.s_UIFont == null || string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        return GlobalValue.s_UIFont.CalculatePrintedSize(text, true, UIFont.SymbolStyle.Uncolored);
    }

    /// <summary>
    /// The printed width of the text on a label whose font scale is fontWidth.
    /// </summary>
    public static float GetStringWidth(string text, float fontWidth)
    {
        return GetStringPrintedSize(text).x * fontWidth;
    }

    /// <summary>
    /// Whether the file ships with the game in the given packaged folder.
    /// </summary>
    public static bool ExistInFile(string dir, string fileName)
    {
        if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(fileName))
        {
            return false;
        }
        return File.Exists(dir + fileName);
    }

    /// <summary>
    /// The confirm text for handing in the items and paying the amounts, in the order gold, M coin,
    /// bound M coin; amounts of 0 are left out. bExchange picks the exchange wording.
    /// </summary>
    public static string GetExchangeTips(List<RewardItemElem> items, uint goldCoin = 0, uint mCoin = 0, uint bindMCoin = 0, bool bExchange = false)
    {
        List<string> costs = new List<string>();
        if (items != null)
        {
            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i] != null)
                {
                    costs.Add(StaticData.ItemDataMgr.GetItemNameAndCount(items[i].m_nItemID, items[i].m_nCount, items[i].m_nMatune));
                }
            }
        }
        AddMoneyCost(costs, goldCoin, "Goods_Gold");
        AddMoneyCost(costs, mCoin, "Goods_Mcoin");
        AddMoneyCost(costs, bindMCoin, "Goods_MbindCoin");

        string list = string.Join(SystemTips.GetTipsContent("All_Comma"), costs.ToArray());
        return SystemTips.GetTipsContent(bExchange ? "Goods_ExchangeConfirm" : "Goods_HandInConfirm", new string[] { string.Empty, list });
    }

    /// <summary>
    /// The same text for one amount of the currency named by moneyType (an ItemNumerical_Type).
    /// </summary>
    public static string GetExchangeTips(List<RewardItemElem> items, uint moneyCount, byte moneyType, bool bExchange)
    {
        uint gold = 0;
        uint mCoin = 0;
        uint bindMCoin = 0;
        if (moneyType == (byte)ItemNumerical_Type.Money)
        {
            gold = moneyCount;
        }
        else if (moneyType == (byte)ItemNumerical_Type.Pt)
        {
            mCoin = moneyCount;
        }
        else if (moneyType == (byte)ItemNumerical_Type.PtBind)
        {
            bindMCoin = moneyCount;
        }
        return GetExchangeTips(items, gold, mCoin, bindMCoin, bExchange);
    }

    private static void AddMoneyCost(List<string> costs, uint count, string moneyKey)
    {
        if (count > 0)
        {
            costs.Add(count + SystemTips.GetTipsContent(moneyKey));
        }
    }

    /// <summary>
    /// Answer to a request for another player's info: ends the wait and opens the info card with
    /// the player's card data.
    /// </summary>
    public static void GetOtherPlayerInfo(GameMsgBase msg)
    {
        GameMsg_S2C_AskPlayInfo info = msg as GameMsg_S2C_AskPlayInfo;
        MsgWaitMgr.StopWaiting();
        if (info != null && info.pPlayerCardInfo != null)
        {
            UIMgr.ShowUISync(UIFlag.ui_infocard, info.pPlayerCardInfo);
        }
        else
        {
            Debug.LogError("GlobalFunc.GetOtherPlayerInfo: message is not a role info answer.");
        }
    }

    /// <summary>
    /// Analytics event (an outside service): not sent anywhere.
    /// </summary>
    public static void SendUmengEventName(string eventName)
    {
    }
}
