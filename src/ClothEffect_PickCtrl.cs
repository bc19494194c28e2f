/*
 * Runs the item-picking panel. Show takes a seed and a listener, reads the listener's filter,
 * preset choice and item prefab, ticks the matching filter checkbox, sets the seal checkbox's
 * visibility and fills the goods grid. m_CurItem holds the live choice, which OnChoose toggles.
 * m_TempItem keeps the choice the panel opened with. Confirm reports the live choice and Close
 * reports the opening one; both hide the panel first. The OnChoose handlers switch filters by
 * refilling the grid.
 */
using PrideLor.Client.Logic.Cloth;
using UnityEngine;

public class ClothEffect_PickCtrl : MonoBehaviour
{
    [SerializeField]
    private ClothEffect_PickGoodsGrid m_GoodsGrid;

    [SerializeField]
    private UICheckboxExtern[] m_ArrayChk;

    [SerializeField]
    private GameObject m_ChkGroup;

    /// <summary>
    /// m_CurItem is the current choice, with 0 for none. m_TempItem is the choice at Show time,
    /// which Close hands back unchanged.
    /// </summary>
    private uint m_CurItem;
    private uint m_TempItem;

    private IClothEffectSeed m_Seed;

    private IClothEffectPickItemListener m_PickListener;

    private ClothEffectFilter m_CurFilter;

    /// <summary>
    /// Passed to the grid's refresh together with the filter and prefab.
    /// </summary>
    private bool m_InGuide;

    private uint m_GuideItemType;

    private GameObject m_PickItemPrefab;

    public IClothEffectSeed Seed
    {
        get { return m_Seed; }
    }

    public void Show(IClothEffectSeed seed, IClothEffectPickItemListener pickUpListener)
    {
        // The listener must not be null, because its filter is read before anything else.
        ClothEffectFilter filter = pickUpListener.Filter;

        ResetChooseListState(true, filter);

        // The filter's enum value is the checkbox index. A value beyond the array ticks nothing.
        int index = (int)filter;

        if (index < m_ArrayChk.Length)
        {
            m_ArrayChk[index].CheckedInstantly = true;
        }

        m_PickListener = pickUpListener;
        m_Seed = seed;
        m_CurItem = pickUpListener.ChooseItem;
        m_TempItem = pickUpListener.ChooseItem;
        m_PickItemPrefab = pickUpListener.PickItemPrefab;
        gameObject.SetActive(true);
        InitGrid(filter);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if (m_GoodsGrid != null)
        {
            m_GoodsGrid.DestroyGrid();  
        }
    }

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public bool IsChooseGoods(uint goodsID)
    {
        return goodsID == m_CurItem;
    }

    public void OnChoose(ClothEffect_PickItem item)
    {
        // Picking the chosen item again clears the choice to 0. The grid refresh then lets items
        // re-read IsChooseGoods.
        if (m_CurItem != item.ItemType)
        {
            m_CurItem = item.ItemType;
        }
        else
        {
            m_CurItem = 0;
        }

        if (m_GoodsGrid != null)
        {
            m_GoodsGrid.RefreshList();	
        }
    }


    private void ResetChooseListState(bool hideSeal, ClothEffectFilter filter)
    {
        // The group and the seal checkbox are made visible again first, because an earlier opening
        // may have hidden them.
        m_ChkGroup.SetActive(true);
        UICheckboxExtern sealCheck = GetCheckbox(ClothEffectFilter.Seal);
        //1.因为复用ItemPickeUpWnd界面需要做状态恢复
        //2.不恢复本来在ItemPickUp界面就隐藏了的勾选按钮会导致显示出错
        if (sealCheck != null)
        {
            sealCheck.gameObject.SetActive(true);
        }
       

        // Show always passes true. The seal filter then hides the whole checkbox group, while any
        // other filter hides only the seal checkbox.
        if (hideSeal)
        {
            if (filter == ClothEffectFilter.Seal)
            {
                m_ChkGroup.SetActive(false);
            }
            else
            {
                if (sealCheck != null)
                {
                    sealCheck.gameObject.SetActive(false);
                }
            }
        }
        
    }


    private void InitGrid(ClothEffectFilter filter)
    {
        // Without a seed the grid is not refilled and m_CurFilter keeps its previous value.
        if (m_Seed != null)
        {
            m_GoodsGrid.RefreshGoodsByType(filter, m_Seed, m_InGuide, m_GuideItemType, m_PickItemPrefab);
            m_CurFilter = filter;
        }
    }

    private void OnClickConfirm()
    {
        BackToMain(m_CurItem);
    }

    private void OnClickClose()
    {
        BackToMain(m_TempItem);
    }

    private void BackToMain(uint itemType)
    {
        // The panel hides and its grid is destroyed before the listener hears the choice.
        Hide();
        if (m_PickListener != null)
        {
            m_PickListener.OnChooseItem(itemType);
        }
    }

    private void OnChooseHair()
    {
        InitGrid(ClothEffectFilter.Hair);
    }

    private void OnChooseCoat()
    {
        InitGrid(ClothEffectFilter.Coat);
    }

    private void OnChoosePant()
    {
        InitGrid(ClothEffectFilter.Pant);
    }

    private void OnChooseFeet()
    {
        InitGrid(ClothEffectFilter.Shoes);
    }

    private void OnChooseSuit()
    {
        InitGrid(ClothEffectFilter.Suit);
    }

    private void OnChooseSeal()
    {
        InitGrid(ClothEffectFilter.Seal);
    }

    private UICheckboxExtern GetCheckbox(ClothEffectFilter filter)
    {
        int index = (int)filter;

        // Returns null when the filter's index is outside the array or the slot is empty.
        if (m_ArrayChk.Length > index && m_ArrayChk[index] != null)
        {
            return m_ArrayChk[index];
        }

        return null;
    }
}
