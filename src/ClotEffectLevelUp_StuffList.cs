/// <summary>
/// Drives a fixed pool of material slots plus a pick button. InitItemList shows one slot per config
/// entry in order and hides the rest. Hide turns every slot off, and both Hide and destruction of
/// this object tell the pick button to destroy its item.
/// </summary>
public class ClotEffectLevelUp_StuffList : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private ClotEffectLevelUp_StuffItem[] m_ArrayItem;
    [UnityEngine.SerializeField]
    private ClothEffect_LevelUpPickBtn m_PickBtn;

    #region Public APIs
    public void Hide()
    {
        for (int idx = 0; idx < m_ArrayItem.Length; idx++)
        {
            m_ArrayItem[idx].gameObject.SetActive(false);
        }
        DestroyPickBtn();
    }

    public void InitItemList(System.Collections.Generic.List<PrideLor.Client.Data.Cloth.ClothEffectItemConfig> itemList)
    {
        int validItemNum = 0;
        if (itemList != null)
        {
            // Entries beyond the slot count are skipped, so validItemNum ends at the smaller of
            // the two counts: with 5 slots and 3 entries, slots 0 to 2 show and slots 3 and 4
            // hide, and a null list hides all of them.
            for (int idx = 0; idx < itemList.Count; idx++)
            {
                if (idx < m_ArrayItem.Length)
                {
                    ClotEffectLevelUp_StuffItem item = m_ArrayItem[idx];
                    item.gameObject.SetActive(true);
                    item.Init(itemList[idx]);
                    item.GlobItem.InitGlobItem(itemList[idx].ItemID, itemList[idx].ItemCount, itemList[idx].ValidTime);
                    validItemNum++;
                }
            }
        }
        for (; validItemNum < m_ArrayItem.Length; validItemNum++)
        {
            m_ArrayItem[validItemNum].gameObject.SetActive(false);
        }
    }

    public void InitIcon(PrideLor.Client.Network.Item.CItemBase itemBase)
    {
        m_PickBtn.InitIcon(itemBase);
    }
    #endregion

    #region Private API
    private void OnDestroy()
    {
        DestroyPickBtn();
    }

    private void DestroyPickBtn()
    {
        if (m_PickBtn != null)
        {
            m_PickBtn.DestroyItem();
        }
    }
    #endregion
}
