/// <summary>
/// Shows one material requirement for a level-up as an owned/needed pair of labels, reading the
/// held count from the main player's inventory. The goods icon widget is exposed through GlobItem
/// so the list can set it up separately. If the config, the player or the inventory is missing,
/// Init only logs and leaves the labels as they were.
/// </summary>
public class ClotEffectLevelUp_StuffItem : DragpanelItem
{
    [UnityEngine.SerializeField]
    private UILabel m_LabelOwned;
    [UnityEngine.SerializeField]
    private UILabel m_LabelCount;
    [UnityEngine.SerializeField]
    private GlobUI_GoodsItem m_GlobItem;
    #region Property
    public GlobUI_GoodsItem GlobItem
    {
        get
        {
            return m_GlobItem;
        }
    }
    #endregion

    #region Public API
    public void Init(PrideLor.Client.Data.Cloth.ClothEffectItemConfig itemInfo)
    {
        if (itemInfo == null)
        {
            UnityEngine.Debug.Log("Init Cloth Effect Levelup Stuff Item Error: itemInfo is null");
            return;
        }
        if (PrideLor.Client.Logic.CommonLogicData.MainPlayer == null)
        {
            UnityEngine.Debug.Log("Init Cloth Effect Levelup Stuff Item Error: MainPlayer is null");
            return;
        }
        if (PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleItem == null)
        {
            UnityEngine.Debug.Log("Init Cloth Effect Levelup Stuff Item Error: RoleItem is null");
            return;
        }

        uint playerCnt = PrideLor.Client.Logic.CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(itemInfo.ItemID);
        // Caps the shown amount at the requirement: holding 7 of 5 shows 5/5, while holding 3 of 5
        // shows 3/5 with the 3 wrapped in an NGUI color tag.
        if (playerCnt >= itemInfo.ItemCount)
        {
            m_LabelOwned.text = itemInfo.ItemCount.ToString();
        }
        else
        {
            m_LabelOwned.text = string.Format("[ff3300]{0}", playerCnt);
        }
        m_LabelCount.text = string.Format("/{0}", itemInfo.ItemCount);
    }

    #endregion
}
