/// <summary>
/// One selectable level row in an effect detail preview. InitItem stores the level and the owning
/// preview, writes the level text and clears the highlight. A click hands this item back to the
/// preview, while OnChooseItem only toggles the highlight object.
/// </summary>
public class ClothEffect_DetailItem : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UILabel m_LabelLevel;
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject m_CkExtern;
    private ushort m_Level;
    private ClothEffect_DetailPreview m_Preview;

    public ClothEffect_DetailItem()
    {
    }

    #region Property
    public ushort Level
    {
        get
        {
            return m_Level;
        }
    }
    #endregion

    #region Public API
    public void InitItem(ushort level, ClothEffect_DetailPreview priview)
    {
        m_Level = level;
        m_Preview = priview;
        m_LabelLevel.text = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("ClothEffect_Level", new string[] { "", level.ToString() });
        OnChooseItem(false);
    }


    public void OnChooseItem(bool state)
    {
        if (m_CkExtern != null)
        {
            m_CkExtern.SetActive(state);
        }
    }
    #endregion

    #region Private API
    /// <summary>
    /// Does nothing until InitItem has supplied a preview.
    /// </summary>
    private void OnClickItem()
    {
        if (m_Preview != null)
        {
            m_Preview.RefreshClothEffectItem(this);
        }
    }
    #endregion
}
