/*
 * Shows or hides the download panel. When shown, it displays a download button for a new-style
 * package or a label for any other package type. The button asks for confirmation, showing the
 * package size, before starting the package download.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Setting;

using PrideLor.Client.Data.Tips;

using UnityEngine;

public class UIDownload_Ctrl : MonoBehaviour
{
    [SerializeField]
    private GameObject m_DownLoadButton;
    [SerializeField]
    private UILabel m_DownLoadLabel;
    public void ShowDownload(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            InitDownloadData();
        }
    }
    private void InitDownloadData()
    {
        // Both are hidden first so that exactly one of them ends up visible.
        m_DownLoadButton.gameObject.SetActive(false);
        m_DownLoadLabel.gameObject.SetActive(false);
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            m_DownLoadButton.gameObject.SetActive(true);
        }
        else
        {
            m_DownLoadLabel.gameObject.SetActive(true);
        }
    }
    private void OnClickDownloadBtn()
    {
        TipsBoxMgr.ShowYesNoTipsBox(
            SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize),
            OnClickYesCallBk, null);
    }
    private void OnClickYesCallBk()
    {
        // Runs only after the player confirms the tips box.
        PAutoUpdateLogic.DownloadPackage();
    }
}
