using UnityEngine;

/// <summary>
/// Keeps the object it sits on turned towards a target each frame: at once, or at a limited turn
/// speed when hasSpeed is set.
/// </summary>
public class LookAtTarget : MonoBehaviour
{
    public Transform target;

    public bool hasSpeed = true;

    public float speed = 8f;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        if (!hasSpeed)
        {
            transform.LookAt(target);
            return;
        }

        Vector3 dir = target.position - transform.position;
        if (dir.sqrMagnitude > 0f)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(Time.deltaTime * speed));
        }
    }
}
