/*
 * Cloth-type filter button that holds a cloth type set in the inspector and, when clicked, reports
 * itself to the library controller.
 */
using PrideLor.Client.Logic.Handbook;
using UnityEngine;

public class HandbookUI_ClothTypeFilterBtn : HandbookUI_FilterBtnBase
{
  [SerializeField]
  private HandbookClothTypeFilter mClothTypeFilter;

  public HandbookClothTypeFilter ClothType
  {
    get
    {
      return this.mClothTypeFilter;
    }
  }

  private void OnClick()
  {
    this.LibraryCtrl.OnClothTypeFilter(this);
  }
}
