/*
 * Cloth-type filter panel that, on first use, shows only the type buttons with at least one
 * handbook entry for the player's gender and packs those buttons into grid positions. On each
 * later call it marks the button matching the current type.
 */
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Handbook;
using UnityEngine;

public class HandbookUI_ClothTypeFilter : MonoBehaviour
{
  [SerializeField]
  private HandbookUI_ClothTypeFilterBtn[] mArrayBtn;
  [SerializeField]
  private UISimpleGrid m_Grid;
  /// <summary>
  /// The layout is built only once, so the entry counts read on first open are not checked again.
  /// </summary>
  private bool m_HasInit;

  public void OnInit(HandbookClothTypeFilter clothType)
  {
    if (!this.m_HasInit)
    {
      this.m_HasInit = true;
      this.OnInitBtn();
    }
    for (int index = 0; index < this.mArrayBtn.Length; ++index)
      this.mArrayBtn[index].IsCheck = clothType == this.mArrayBtn[index].ClothType;
  }

  private void OnInitBtn()
  {
    int count = 0;
    bool isBoy = CommonLogicData.MainPlayer.RoleAttr.IsBoy;
    AllTypeHandbookData allTypeHandbookData = new AllTypeHandbookData(isBoy);
    for (int index = 0; index < this.mArrayBtn.Length; ++index)
    {
      bool isShown = allTypeHandbookData.GetHandbookCountByType(this.mArrayBtn[index].ClothType) > 0;
      // The All button is always visible even when every count is zero.
      if (this.mArrayBtn[index].ClothType == HandbookClothTypeFilter.All)
        isShown = true;
      this.mArrayBtn[index].gameObject.SetActive(isShown);
      if (isShown)
      {
        // count advances only for visible buttons, so hidden types leave no gaps in the layout.
        this.AddItemToGrid(this.mArrayBtn[index].gameObject, count);
        ++count;
      }
    }
  }

  /// <summary>
  /// With MaxPerLine 4 and count 5, the button lands at column 1, row 1, which is position
  /// (CellWidth, -CellHeight). A MaxPerLine of 0 or less puts every button in one row.
  /// </summary>
  private void AddItemToGrid(GameObject go, int count)
  {
    int column = count;
    int row = 0;
    if (this.m_Grid.MaxPerLine > 0)
    {
      column = count % this.m_Grid.MaxPerLine;
      row = count / this.m_Grid.MaxPerLine;
    }
    go.transform.localPosition = new Vector3((float) ((double) this.m_Grid.CellWidth * (double) column), (float) -((double) this.m_Grid.CellHeight * (double) row), 0.0f);
  }
}
