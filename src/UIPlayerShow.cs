using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Widget that shows a player model inside a screen: the model is filmed by its own UI role camera
/// into the rectangle between the two corner marks, seen through the screen's camera.
/// </summary>
public class UIPlayerShow : MonoBehaviour
{
    [SerializeField]
    private Transform m_TransTopLeft;
    [SerializeField]
    private Transform m_TransBottomRight;
    [SerializeField]
    private Camera m_Camera;

    public void CreateUIPlayer(PlayerBase player)
    {
        CreateUIPlayer(player, new CameraLevel(CameraLevel.UIPlayer));
    }

    public void CreateUIPlayer(PlayerBase player, CameraLevel level)
    {
        if (player != null)
        {
            player.CreateUIRoleCamera(m_TransTopLeft.position, m_TransBottomRight.position, m_Camera, level);
        }
    }

    public void CreateUIPlayer(PlayerBase player, CameraLevel level, GameLayer layer)
    {
        if (player != null)
        {
            player.CreateUIRoleCamera(m_TransTopLeft.position, m_TransBottomRight.position, m_Camera, level, layer);
        }
    }

    public void DestroyUIRoleCamera(PlayerBase player)
    {
        if (player != null)
        {
            player.DestroyUIRoleCamera();
        }
    }
}
