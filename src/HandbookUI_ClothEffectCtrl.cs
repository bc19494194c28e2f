/*
 * Handbook page for clothing effects that toggles an effect library and a suit detail preview, and
 * passes close, help and effect requests to the main handbook controller.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Cloth;
using UnityEngine;

public class HandbookUI_ClothEffectCtrl : MonoBehaviour
{
  [SerializeField]
  private ClothEffect_LibraryCtrl mLibraryCtrl;
  [SerializeField]
  private ClothEffect_DetailPreview mDetailPreviewCtrl;
  [SerializeField]
  private HandbookUI_Ctrl m_MainUICtrl;
  [SerializeField]
  private UILabel m_LabelHelp;

  public void Show(bool bShow)
  {
    this.gameObject.SetActive(bShow);
    // The preview is hidden first on every Show call, so the page always opens on the library
    // view.
    this.mDetailPreviewCtrl.Hide();
    if (bShow)
      this.mLibraryCtrl.Show();
    else
      this.mLibraryCtrl.Hide();
  }

  /// <summary>
  /// Hides both sub-views but leaves this page's GameObject active, unlike Show(false).
  /// </summary>
  public void Hide()
  {
    this.mLibraryCtrl.Hide();
    this.mDetailPreviewCtrl.Hide();
  }

  public void ShowDetailPreview(LinkedListNode<ClothEffectSuitData> suitDataNode)
  {
    if (suitDataNode == null)
      return;
    // The preview is chosen by the main player's gender, so a main player must exist.
    this.mDetailPreviewCtrl.Show(suitDataNode, CommonLogicData.MainPlayer.RoleAttr.IsBoy);
  }

  private void OnClickClose()
  {
    this.m_MainUICtrl.BackToMainUI();
  }

  private void OnClickHelpBtn()
  {
    // The help label's text is used as a tips key, and the resolved text is what gets displayed.
    string contentByKey = SystemTips.GetTipsContent(this.m_LabelHelp.text);
    this.m_MainUICtrl.ShowHelp(contentByKey);
  }

  private void OnClothEffectClick()
  {
    this.m_MainUICtrl.OpenClothEffect();
  }
}
