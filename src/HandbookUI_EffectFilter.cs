/*
 * Effect-level filter panel that marks the button whose level matches the current one and clears
 * the rest.
 */
using PrideLor.Client.Logic.Handbook;
using UnityEngine;

public class HandbookUI_EffectFilter : MonoBehaviour
{
  [SerializeField]
  private HandbookUI_EffectFilterBtn[] mArrayBtn;

  public void OnInit(EffectLevel effectLevel)
  {
    for (int index = 0; index < this.mArrayBtn.Length; ++index)
      this.mArrayBtn[index].IsCheck = effectLevel == this.mArrayBtn[index].Level;
  }
}
