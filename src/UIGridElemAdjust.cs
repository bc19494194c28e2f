/*
 * Finds, among this object's children that carry a BoxCollider, the one whose collider center in
 * world space lies nearest to the dock marker's world position. GetDockOffset returns the vector
 * from that center to the marker, and GetDockElement returns the child itself. Both scan children
 * in index order with the same seeding rule and a strict less-than test, so a tie keeps the
 * earlier child in both. If the marker is unset or no child has a BoxCollider, they return a zero
 * vector or null.
 */
using UnityEngine;

public class UIGridElemAdjust : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_DockPos;

    public UIGridElemAdjust()
    {

    }

    public Vector3 GetDockOffset()
    {
        Vector3 ret = Vector3.zero;
        bool seeded = false;
        if (m_DockPos != null)
        {
            Vector3 posDock = m_DockPos.transform.position;
            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {
                Transform child = gameObject.transform.GetChild(i);
                GameObject obj = child.gameObject;
                BoxCollider col = obj.GetComponent<BoxCollider>();
                if (col != null)
                {
                    // TransformPoint puts the collider's local center into world space, so the
                    // child's scale and rotation count; e.g. center (0,1,0) on an unrotated child
                    // at (5,0,0) with scale 2 gives (5,2,0).
                    Vector3 posCen = child.TransformPoint(col.center);

                    // The nearest pick is seeded at the first child that has a BoxCollider.
                    if (!seeded)
                    {
                        ret = posDock - posCen;
                        seeded = true;
                    }
                    else
                    {
                        Vector3 vec = posDock - posCen;
                        // Keeps the shortest offset, and an equal length keeps the earlier child.
                        if (vec.magnitude < ret.magnitude)
                            ret = vec;
                    }
                }
            }
        }
        // A zero result also comes back when nothing was found, so it cannot be told apart from a
        // child that already sits on the dock.
        return ret;
    }

    public GameObject GetDockElement()
    {
        GameObject fixedObj = null;
        if (m_DockPos != null)
        {
            Vector3 posDock = m_DockPos.transform.position;
            // The value 0 is only a placeholder: a null fixedObj marks the unseeded state, so the
            // first collider child is always taken before any comparison.
            float minDist = 0f;
            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {
                Transform child = gameObject.transform.GetChild(i);
                GameObject obj = child.gameObject;
                BoxCollider col = obj.GetComponent<BoxCollider>();
                if (col != null)
                {
                    Vector3 posCen = child.TransformPoint(col.center);
                    // As in GetDockOffset, seeding happens at the first child with a BoxCollider.
                    if (fixedObj == null)
                    {
                        fixedObj = obj;
                        minDist = Vector3.Distance(posCen, posDock);
                    }
                    else
                    {
                        float dist = Vector3.Distance(posCen, posDock);
                        if (dist < minDist)
                        {
                            fixedObj = obj;
                            minDist = dist;
                        }
                    }
                }
            }
        }
        return fixedObj;
    }
}
