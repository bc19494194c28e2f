/*
 * Clothing handbook page that shows or hides the library and detail views, requests costume data
 * from the server on first use, lazily creates a search dialog that reports to the library, and
 * returns to the main handbook UI on close.
 */
using PrideLor.Client.Logic.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;
using UnityEngine;

public class HandbookUI_ClothCtrl : NetMonoBehaviour
{
  [SerializeField]
  private HandbookUI_ClothLibraryCtrl mLibraryCtrl;
  [SerializeField]
  private HandbookUI_DetailCtrl mDetailCtrl;
  [SerializeField]
  private HandbookUI_Ctrl m_MainUICtrl;
  [SerializeField]
  private CreatePrefab m_PrefabSearchUI;
  private SearchUI m_Search;

  public void Show(bool bShow)
  {
    this.gameObject.SetActive(bShow);
    // The detail view is closed on every call, whether the page is being shown or hidden.
    this.mDetailCtrl.OnHide();
    if (!bShow)
      return;
    this.mLibraryCtrl.Show(true);
    this.RequestHandbookCostumeInfo();
  }

  private void OnClickSearch()
  {
    // The search UI is created from the prefab only once and reused. Each click re-binds it to the
    // library, which handles the search results.
    if (this.m_Search == null)
      this.m_Search = this.m_PrefabSearchUI.CreateItemPrefab<SearchUI>();
    if (!(this.m_Search != null))
      return;
    this.m_Search.gameObject.SetActive(true);
    this.m_Search.SetHandler(this.mLibraryCtrl);
  }

  private void RequestHandbookCostumeInfo()
  {
    // Skips the request once HandbookData reports that the info has been received, so reopening
    // the page does not ask the server again.
    if (HandbookData.HasGetHandbookInfo)
      return;
    GameMsg_C2S_RequestHandbookCostumeInfo msg = new GameMsg_C2S_RequestHandbookCostumeInfo();
    NetworkMgr.SendMsg((GameMsgBase) msg);
  }

  private void OnClickCloseBtn()
  {
    this.m_MainUICtrl.BackToMainUI();
  }
}
