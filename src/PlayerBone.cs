using UnityEngine;

/// <summary>
/// The bones of a player's body that others follow; m_RootBone is the body's root.
/// </summary>
public class PlayerBone : MonoBehaviour
{
    public Transform m_RootBone;
}
