/*
 * Effect-level filter button that holds a level set in the inspector and reports itself to the
 * library controller when clicked.
 */
using PrideLor.Client.Logic.Handbook;
using UnityEngine;

public class HandbookUI_EffectFilterBtn : HandbookUI_FilterBtnBase
{
  [SerializeField]
  private EffectLevel mEffectLevel;

  public EffectLevel Level
  {
    get
    {
      return this.mEffectLevel;
    }
  }

  private void OnClick()
  {
    this.LibraryCtrl.OnEffectFilter(this);
  }
}
