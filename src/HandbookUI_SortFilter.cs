/*
 * Sort filter panel that marks the button whose sort type matches the current one and clears the
 * rest.
 */
using PrideLor.Client.Logic.Handbook;
using UnityEngine;

public class HandbookUI_SortFilter : MonoBehaviour
{
  [SerializeField]
  private HandbookUI_SortFilterBtn[] mArrayBtn;

  public void OnInit(HandbookSortType sortType)
  {
    for (int index = 0; index < this.mArrayBtn.Length; ++index)
      this.mArrayBtn[index].IsCheck = sortType == this.mArrayBtn[index].SortType;
  }
}
