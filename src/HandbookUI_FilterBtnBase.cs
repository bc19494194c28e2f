/*
 * Base class for handbook filter buttons that holds the library controller the subclasses report
 * clicks to. It also holds the icon and label that FilterBtn.Init copies into the summary button,
 * and a check mark toggled through the write-only IsCheck.
 */
using UnityEngine;

public class HandbookUI_FilterBtnBase : MonoBehaviour
{
  [SerializeField]
  private HandbookUI_ClothLibraryCtrl mLibraryCtrl;
  [SerializeField]
  private UISprite mSpriteIcon;
  [SerializeField]
  private UILabel mLabelName;
  [SerializeField]
  private GameObject mCheck;

  public bool IsCheck
  {
    set
    {
      this.mCheck.SetActive(value);
    }
  }

  public UISprite SpriteIcon
  {
    get
    {
      return this.mSpriteIcon;
    }
  }

  public UILabel LabelName
  {
    get
    {
      return this.mLabelName;
    }
  }

  protected HandbookUI_ClothLibraryCtrl LibraryCtrl
  {
    get
    {
      return this.mLibraryCtrl;
    }
  }
}
