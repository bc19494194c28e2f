/*
 * Lists the blessing reward tiers from AllActivityData.m_BlessInfo.m_BlessGiftItemList one below
 * another and scrolls so the first tier not yet claimed lines up with m_Dock. Each tier item
 * reports its height back through SetChargeRewardPos while it is set up, which moves m_RewardPos
 * down for the next tier. Claim clicks go through ClickGetReward to
 * FestivalUI_Control.RequestGetBlessReward.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

public class FestivalUI_BlessReward : MonoBehaviour
{

    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_RewardPanel;
    [SerializeField]
    private UISimpleGrid m_RewardGrid;
    [SerializeField]
    private GameObject m_RewardPrefab;
    [SerializeField]
    private Transform m_Dock;

    private DragpanelItemCache<FestivalUI_BlessRewardItem> m_ItemCache;
    private Vector3 m_RewardStartPos;

    /// <summary>
    /// The next tier's local position. Its inspector value becomes the layout start, and it is
    /// moved down as tiers are laid out.
    /// </summary>
    public Vector3 m_RewardPos = Vector3.zero;

    public void SetRewardInfo()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<FestivalUI_BlessRewardItem>(m_RewardPrefab, m_RewardGrid);
            // The start is captured once because later layouts change m_RewardPos; each call
            // restarts from this saved value.
            m_RewardStartPos = m_RewardPos;
        }

        m_ItemCache.ResetCache();
        m_RewardPos = m_RewardStartPos;
        bool firstGetFlag = false;
        Vector3 firstGetPos = Vector3.zero;

        for (int i = 0; i < AllActivityData.m_BlessInfo.m_BlessGiftItemList.Count; i++)
        {
            FestivalUI_BlessRewardItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                // The position is set before SetRewardItem, because that call moves m_RewardPos
                // down for the next tier.
                item.transform.localPosition = m_RewardPos;
                item.transform.localScale = new Vector3(1f, 1f, 1f);

                item.SetRewardItem(AllActivityData.m_BlessInfo.m_BlessGiftItemList[i], this);

                if (!AllActivityData.m_BlessInfo.m_BlessGiftItemList[i].m_AlreadyGet)
                {
                    if (!firstGetFlag)
                    {
                        firstGetFlag = true;
                        // The world position is read after localPosition was set, so it reflects
                        // the tier's new place.
                        firstGetPos = item.transform.position;
                    }
                }
            }
        }

        // If every tier is already claimed, firstGetPos stays Vector3.zero and the scroll is
        // worked out against that point.
        Vector3 targetPos = m_RewardPanel.transform.InverseTransformPoint(firstGetPos);
        Vector3 dockPos = m_RewardPanel.transform.InverseTransformPoint(m_Dock.position);
        // Only vertical movement is applied: the gap between the dock and the target tier in panel
        // space.
        Vector3 scrollAmount = new Vector3(0, dockPos.y - targetPos.y, 0);

        m_RewardPanel.DisableSpring();
        m_RewardPanel.MoveRelative(scrollAmount, true);
        m_RewardPanel.RestrictWithinBounds(true);
    }

    /// <summary>
    /// Moves the next tier down by offset.y; for example, a start y of 0 and an offset of 240 puts
    /// the next tier at y -240.
    /// </summary>
    public void SetChargeRewardPos(Vector3 offset)
    {
        Vector3 pos = m_RewardPos;
        pos.y -= offset.y;
        m_RewardPos = pos;
    }

    public void ClickGetReward(byte index)
    {
        m_Control.RequestGetBlessReward(index);
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
