/*
 * Shows the full-body view of a preview model. ShowPlayer points the model's UI camera at this
 * panel's render area and camera, and attaches photo capture. HidePlayer removes that camera,
 * detaches capture and calls the OnBack callback, which lets the caller rebuild its own camera for
 * the model.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class HandbookUI_FullShowPlayer : MonoBehaviour
{
    public delegate void OnBack();

    #region 外部引用
    [SerializeField]
    private GameObject mFullGo;                             //全身像面板
    [SerializeField]
    private Camera mFullCamera;                             //全身像相机
    [SerializeField]
    private PlayerScrutinizeControl mFullPlayerControl;
    [SerializeField]
    private Transform mFullPlayerTL;                        //数据中的渲染区域
    [SerializeField]
    private Transform mFullPlayerBR;                        //数据中的渲染区域
    [SerializeField]
    private Transform m_FullPhotoDock;                      //拍照点
    #endregion

    /// <summary>
    /// Set by ShowPlayer and cleared after HidePlayer has used it, so a second hide does not call
    /// the callback again.
    /// </summary>
    OnBack m_OnBackHandler;
    PlayerBase m_Player;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        mFullGo.SetActive(false);
    }

    /// <summary>
    /// 展示全身像
    /// </summary>
    /// <param name="player">当前玩家对象</param>
    public void ShowPlayer(PlayerBase player, OnBack onBack)
    {
        if (player == null)
        {
            Debug.Log("Full Show Player Error: player is null");
            return;
        }
        
        m_OnBackHandler = onBack;
        m_Player = player;

        mFullGo.SetActive(true);
                
        // The caller must have destroyed its own UI camera for the model before this, as
        // OnClickFull does.
        player.CreateUIRoleCamera(mFullPlayerTL.position, mFullPlayerBR.position, mFullCamera);
        mFullPlayerControl.TargetPlayer = player;
        player.CurrentStyle = PlayerStyleType.Handbook;

        PhotoCaptureControl.AttachPhotoCapture(m_FullPhotoDock);
    }

    /// <summary>
    /// 隐藏全身像
    /// </summary>
    public void HidePlayer()
    {
        mFullGo.SetActive(false);

        if (m_Player != null)
        {
            m_Player.DestroyUIRoleCamera();
            PhotoCaptureControl.DettachPhotoCapture();
        }
    
        // The callback runs after this view's camera is gone, so the caller can create its own
        // camera again.
        if (m_OnBackHandler != null)
        {
            m_OnBackHandler();
        }

        m_Player = null;
        m_OnBackHandler = null;
        
    }

    void OnClickClose()
    {
        HidePlayer();
    }
}
