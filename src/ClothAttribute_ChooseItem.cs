/// <summary>
/// Sets up one attribute tag: the first sprite in m_ListSpriteTag takes the sprite name looked up
/// for the attribute ID, and the two flags show or hide the tips label and the level-up sprite,
/// each skipped when unassigned. Only element 0 of the sprite list is used.
/// </summary>
public class ClothAttribute_ChooseItem : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UISprite> m_ListSpriteTag;
    [UnityEngine.SerializeField]
    private UISprite m_SpriteLevUp;
    [UnityEngine.SerializeField]
    private UILabel m_LabelTips;

    public ClothAttribute_ChooseItem()
    {
    }

    public void InitAttributeTag(byte attrID, bool showTips, bool showLevUp)
    {
        string attrSpriteName = (PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetAttrSpriteNameByID(attrID));
        if (m_ListSpriteTag[0] != null)
        {
            m_ListSpriteTag[0].spriteName = attrSpriteName;
        }
        if (m_LabelTips != null)
        {
            m_LabelTips.gameObject.SetActive(showTips);
        }
        if (m_SpriteLevUp != null)
        {
            m_SpriteLevUp.gameObject.SetActive(showLevUp);
        }

    }
}
