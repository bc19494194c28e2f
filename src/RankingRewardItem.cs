/*
 * Draws one rank bracket of the rewards table: a rank sprite or rank text, followed by reward
 * elements filled in slot order. InitItem puts nonzero bindMB and money rewards into the first
 * slots, then the RewardInfoList entries, and deactivates the slots left over. ReleaseItemIcon
 * releases every slot's icon.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankingRewardItem : MonoBehaviour
{
    #region show rules
    [SerializeField]
    UISprite m_RankSprite;
    [SerializeField]
    UILabel m_RankLabel;
    #endregion

    [SerializeField]
    RankingRewardElement[] m_RewardElement;

    public void InitItem(CRankingRewardsInfo item)
    {
        if (item != null)
        {
            // A single rank below 4 uses sprite "pf_<rank>", so rank 2 gives "pf_2". A single
            // higher rank shows its number, and a range shows "start-end", so 4 to 10 gives
            // "4-10".
            if (item.LevelStart == item.LevelEnd && item.LevelStart < 4)
            {
                m_RankSprite.spriteName = "pf_" + item.LevelStart;
                m_RankSprite.MakePixelPerfect();
                m_RankLabel.gameObject.SetActive(false);
                m_RankSprite.gameObject.SetActive(true);
            }
            else
            {
                string strRank = string.Empty;
                if (item.LevelStart == item.LevelEnd)
                {
                    strRank = item.LevelStart.ToString();
                }
                else
                {
                    strRank = item.LevelStart.ToString() + "-" + item.LevelEnd.ToString(); // xx-xx
                }

                m_RankLabel.text = strRank;
                m_RankSprite.gameObject.SetActive(false);
                m_RankLabel.gameObject.SetActive(true);
            }

            if (m_RewardElement != null)
            {
                // nRewardIndex counts the slots already used by currency rewards, so item rewards
                // start after them. With BindMBill and Money both nonzero and 5 slots, list
                // entries go to slots 2-4.
                int nRewardIndex = 0;
                if (item.BindMBill != 0)
                {
                    SetRewardElement(nRewardIndex, item.BindMBill, 0, null);
                    nRewardIndex++;
                }

                if (item.Money != 0)
                {
                    SetRewardElement(nRewardIndex, 0, item.Money, null);
                    nRewardIndex++;
                }

                int rewardIndex = 0;
                int rewardCount = item.RewardInfoList.Count;
                // List entries beyond the remaining slots are not shown; slots left after the list
                // runs out are hidden.
                for (int i = nRewardIndex; i < m_RewardElement.Length; i++)
                {
                    if (rewardIndex < rewardCount)
                    {
                        SetRewardElement(i, 0, 0, item.RewardInfoList[rewardIndex]);
                        rewardIndex++;
                    }
                    else
                    {
                        m_RewardElement[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void ReleaseItemIcon()
    {
        // Releases the icon of every slot, active or not, so each element goes back to its default
        // texture.
        for (int i = 0; i < m_RewardElement.Length; i++)
        {
            m_RewardElement[i].ReleaseRewardElem();
        }
    }

    void SetRewardElement(int index, int bindMB, int menoy, RewardItemElem itemElem)
    {
        m_RewardElement[index].gameObject.SetActive(true);
        m_RewardElement[index].LoadIcon(bindMB, menoy, itemElem);
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }
}
