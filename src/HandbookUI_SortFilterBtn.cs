/*
 * Sort filter button that holds a sort type, Collect unless set otherwise in the inspector, and
 * reports itself to the library controller when clicked.
 */
using PrideLor.Client.Logic.Handbook;
using UnityEngine;

public class HandbookUI_SortFilterBtn : HandbookUI_FilterBtnBase
{
  [SerializeField]
  private HandbookSortType mSortFilter = HandbookSortType.Collect;

  public HandbookSortType SortType
  {
    get
    {
      return this.mSortFilter;
    }
  }

  private void OnClick()
  {
    this.LibraryCtrl.OnSortFilter(this);
  }
}
