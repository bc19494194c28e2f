/*
 * Fills one end-of-activity reward row: picks the coin sprite by treasure type and rescales it to
 * that sprite's size. It then writes the amount and shows a multiplier badge only when a
 * multiplier is set.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.CatTreasure;

/// <summary>
/// 金猫宝藏活动结束奖励条目
/// </summary>
public class CatTreasure_EndRewardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_CoinNumber;

    [SerializeField]
    private UISprite m_CoinSprite;

    [SerializeField]
    private UISprite m_Multiple;

    /// <summary>
    /// 绑死喵币的名字
    /// </summary>
    private string m_BindMBName = "Mbpink";

    /// <summary>
    /// 喵币的名字
    /// </summary>
    private string m_MoneyNmae = "jinquan";

    private string m_MultipleName = "mb__x";

    /// <summary>
    /// 活动条目初始化
    /// </summary>
    /// <param name="itemInfo">Item info.</param>
    public void InitEndRewardItem(TraesureEndInfo itemInfo)
    {
        if (itemInfo != null)
        {
            // Type 2 uses the bound-coin sprite; every other value falls back to the plain coin
            // sprite.
            if (itemInfo.m_TreasureType == 2)
            {
                m_CoinSprite.spriteName = m_BindMBName;
            }
            else
            {
                m_CoinSprite.spriteName = m_MoneyNmae;
            }
            // Scale is recomputed after the sprite name changes, since the two sprites can differ
            // in size.
            m_CoinSprite.transform.localScale = GlobalFunc.SpriteScale(m_CoinSprite.atlas, m_CoinSprite.spriteName);
            m_CoinNumber.text = itemInfo.m_GetMoney.ToString();

            if (itemInfo.m_Multiple != 0)
            {
                m_Multiple.gameObject.SetActive(true);
                // The badge name is the prefix plus the number, so a multiple of 3 selects
                // "mb__x3"; that sprite must exist in the atlas.
                m_Multiple.spriteName = m_MultipleName + itemInfo.m_Multiple.ToString();
            }
            else
            {
                m_Multiple.gameObject.SetActive(false);
            }
        }
    }
}
