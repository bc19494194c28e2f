/*
 * Window that attaches the photo capture control to its dock while the divorce animation is shown
 * and detaches it when hidden. It hides m_HideUI during a capture and shows it again when the
 * capture finishes. The back button leaves the divorce room.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Divorce;

  public class DivorceUI_Animation : UIWnd
  {
    [SerializeField]
    private GameObject m_HideUI;
    [SerializeField]
    private Transform m_PhotoCaptureDock;

    public override UIFlag UIID
    {
      get
      {
        return UIFlag.ui_divorceanimation;
      }
    }

    public override void OnShowWnd(WndData wndData)
    {
      PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, true, OnStartPhoto, OnFinishPhoto);
      base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
      PhotoCaptureControl.DettachPhotoCapture();
      base.OnHideWnd();
    }

    void OnStartPhoto()
    {
      m_HideUI.SetActive(false);
    }

    void OnFinishPhoto()
    {
      m_HideUI.SetActive(true);
    }

    void OnClickBackBtn()
    {
      // The coroutine runs on the shared MainCoroutine host, not on this window.
      MainCoroutine.mainCoroutine.StartCoroutine(DivorceData.QuitDivorceRoom());
    }
  }
