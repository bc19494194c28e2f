using PrideLor.Client.Data.Transform;
using UnityEngine;

/// <summary>
/// The transform panel: a grid of transform cards with one selected, a preview of the chosen
/// transform and the list of transform titles with one chosen.
/// </summary>
public class UITransform_Ctrl : UITransformItemCtrl
{
    [SerializeField]
    private UITransform_TitleList m_TitleList;

    [SerializeField]
    private UITransform_PreviewCtrl m_Preview;

    private UITransform_Item m_SelectedItem;

    private uint m_CurSuitID;

    private uint m_CurTitleID;

    public override void OnUpdatePage(int curPage, int totalPage)
    {
    }

    public override bool IsCurSuit(uint clothEffectTransformID)
    {
        return m_CurSuitID != 0 && m_CurSuitID == clothEffectTransformID;
    }

    public override void OnDragItem()
    {
    }

    /// <summary>
    /// Selects the card and drops the selection of the card chosen before.
    /// </summary>
    public override void OnClickItem(UITransform_Item item)
    {
        if (item == null)
        {
            return;
        }
        if (m_SelectedItem != null && m_SelectedItem != item)
        {
            m_SelectedItem.IsSelected = false;
        }
        m_SelectedItem = item;
        m_SelectedItem.IsSelected = true;
        if (item.Info != null)
        {
            m_CurSuitID = item.Info.ClothEffectTransformID;
        }
    }

    public override void ShowPreview(UITransform_Item item)
    {
        if (item != null && item.Info != null && m_Preview != null)
        {
            m_Preview.Show(item.Info.ClothEffectTransformID);
        }
    }

    public bool IsCurTitle(uint id)
    {
        return m_CurTitleID != 0 && m_CurTitleID == id;
    }

    public void SetTitle(CClothEffectTransformInfo info)
    {
        m_CurTitleID = info != null ? info.ID : 0;
        if (m_TitleList != null)
        {
            m_TitleList.RefreshList();
        }
    }
}
