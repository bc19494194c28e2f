/// <summary>
/// What a transform card asks of the screen that holds it.
/// </summary>
public abstract class UITransformItemCtrl : IOvrelappedItemCtrl
{
    public abstract bool IsCurSuit(uint clothEffectTransformID);

    public abstract void OnDragItem();

    public abstract void OnClickItem(UITransform_Item item);

    public abstract void ShowPreview(UITransform_Item item);
}
