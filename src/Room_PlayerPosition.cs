/*
 * Marks a spot in a room with a role room type, a position number and a head offset, all set in
 * the inspector and exposed as read-only properties. HeadOffset defaults to zero.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class Room_PlayerPosition : MonoBehaviour
{
    [SerializeField]
    private RoleRoomType m_Type;

    [SerializeField]
    private int m_Pos;

    [SerializeField]
    private Vector3 m_HeadOffset = Vector3.zero;

    public RoleRoomType PlayerType { get { return m_Type; } }

    public int PlayerPos { get { return m_Pos; } }

    public Vector3 HeadOffset { get { return m_HeadOffset; } }
}
