using UnityEngine;

/// <summary>
/// Sits on the photo-mode collider under a player in the amusement park. A drag on the player moves
/// the player over the ground along the photo camera's right and forward directions, so the player
/// follows the finger as seen through TransCam.
/// </summary>
public class AmusementPhotoModePlayer : MonoBehaviour
{
    // A 200-pixel drag moves the player by one unit.
    private const float PIXELS_PER_UNIT = 200f;

    private Transform m_TransCam;

    public Transform TransCam
    {
        get { return m_TransCam; }
        set { m_TransCam = value; }
    }

    void OnDrag(Vector2 delta)
    {
        Transform owner = transform.parent;
        if (m_TransCam == null || owner == null)
        {
            return;
        }

        Vector3 right = m_TransCam.right;
        right.y = 0;
        Vector3 forward = m_TransCam.forward;
        forward.y = 0;
        owner.position += (right.normalized * delta.x + forward.normalized * delta.y) / PIXELS_PER_UNIT;
    }
}
