using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Full-screen view of a player model. ShowPlayer opens the panel, creates a role camera on the
/// player framed by the two corners, hands the player to the scrutinize control, and switches it to
/// the Handbook style. Closing removes that camera and hides the panel. The player is not owned
/// here and is never destroyed.
/// </summary>
public class UIFullScreenPreviewPlayer : MonoBehaviour {

    /// <summary>
    /// 收纳层level
    /// </summary>
    [SerializeField]
    private GameObject m_objMain;

    /// <summary>
    /// 玩家摄像机
    /// </summary>
    [SerializeField]
    private Camera m_Camera;

    [SerializeField]
    private PlayerScrutinizeControl m_PlayerControl;

    [SerializeField]
    private Transform m_PlayerTL;
    [SerializeField]
    private Transform m_PlayerBR;

    /// <summary>
    /// 预览的玩家
    /// </summary>
    private PlayerBase m_Player;

    void Start()
    {
        m_objMain.SetActive(false);
    }

    /// <summary>
    /// 回调显示一个玩家
    /// </summary>
    /// <param name="player"></param>
    public void ShowPlayer(PlayerBase player)
    {
        // A null player is only logged; the panel stays as it was.
        if (player == null)
        {
            Debug.Log("UIFullScreenPreviewPlayer ShowPlayer,player can not be null");
            return;
        }

        m_objMain.SetActive(true);
        m_Player = player;
        player.CreateUIRoleCamera(m_PlayerTL.position, m_PlayerBR.position, m_Camera);
        m_PlayerControl.TargetPlayer = player;
        player.CurrentStyle = PlayerStyleType.Handbook;
    }

    /// <summary>
    /// 隐藏玩家
    /// </summary>
    public void HidePlayer()
    {
        if (m_Player != null)
        {
            // Removes only the camera created in ShowPlayer.
            m_Player.DestroyUIRoleCamera();
        }
        m_Player = null;
    }

    /// <summary>
    /// 回调关闭
    /// </summary>
    void OnClickClose()
    {
        HidePlayer();
        m_objMain.SetActive(false);
    }
}
