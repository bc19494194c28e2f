/// <summary>
/// Displays one attribute tag whose sprite, value label and level-up marker are all set in a single
/// InitAttributeTag call. The active flag picks between the plain attribute sprite and its suffixed
/// variant, and each serialized widget is skipped if unassigned.
/// </summary>
public class ClothAttribute_TagItem : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UISprite m_SpriteTag;
    [UnityEngine.SerializeField]
    private UISprite m_SpriteUp;
    [UnityEngine.SerializeField]
    private UILabel m_LabelValue;
    private bool m_bIsActived;

    public ClothAttribute_TagItem()
    {
    }

    public void InitAttributeTag(byte attrID, uint attrValue, bool showValue, bool showLevUp, bool actived)
    {
        // Must be stored before GetTagSpriteName runs, because that method reads it to choose the
        // sprite variant.
        m_bIsActived = actived;
        if (m_SpriteTag != null)
        {
            m_SpriteTag.spriteName = GetTagSpriteName(attrID);
        }
        if (m_LabelValue != null)
        {
            // attrValue is written to the label when it is shown.
            if (showValue)
            {
                m_LabelValue.text = attrValue.ToString();
                m_LabelValue.gameObject.SetActive(true);
            }
            else
            {
                m_LabelValue.gameObject.SetActive(false);
            }
        }
        // Uses Unity's object-to-bool check, which is false for an unassigned or destroyed sprite.
        if (m_SpriteUp)
        {
            m_SpriteUp.gameObject.SetActive(showLevUp);
        }
    }

    #region Tag Sprite
    /// <summary>
    /// An inactive tag uses the looked-up name with "_a" appended, so a name N becomes N_a.
    /// </summary>
    private string GetTagSpriteName(byte attrID)
    {
        string tagSprite = string.Empty;
        if (m_bIsActived)
        {
            tagSprite = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetAttrSpriteNameByID(attrID);
        }
        else
        {
            tagSprite = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetAttrSpriteNameByID(attrID) + "_a";
        }
        return tagSprite;
    }
    #endregion
}
