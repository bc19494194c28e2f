/*
 * Stores from and to vectors as public, inspector-editable component fields.
 */
using UnityEngine;

public class UIiTweenParm : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
}
