/// <summary>
/// One checkbox button for an attribute. InitAttrInfo stores the ID, sets the sprite and unchecks
/// the box, and choosing the button forwards the stored ID to the controller, which decides between
/// choose and unchoose.
/// </summary>
public class ItemSearch_AttrChooseItem : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private ItemSearch_AttrChooseCtrl m_ChooseCtrl;
    [UnityEngine.SerializeField]
    private UICheckbox m_Checkbox;
    [UnityEngine.SerializeField]
    private UISprite m_SpriteAttr;
    private byte m_nCurAttribute;

    public ItemSearch_AttrChooseItem()
    {
    }

    #region Public API
    public void InitAttrInfo(byte attrID)
    {
        m_nCurAttribute = attrID;
        m_SpriteAttr.spriteName = PrideLor.Client.Data.StaticData.HandbookInfoMgr.GetAttrSpriteNameByID(attrID);
        ResetChooseState();
    }

    public void ResetChooseState()
    {
        m_Checkbox.isChecked = false;
    }
    #endregion

    #region Private API
    private void OnChooseAttribute()
    {
        m_ChooseCtrl.ChooseAttr(m_nCurAttribute);
    }
    #endregion
}
