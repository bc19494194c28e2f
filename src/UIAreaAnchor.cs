/*
 * On an OnRootChangeScale message it waits for the end of the frame. It then centers this object
 * between the two corner objects and sizes its BoxCollider to the screen-space distance between
 * them as seen by m_SourceCamera. The collider is added when missing, and its depth is fixed at 1.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("NGUI/Extern/UIAreaAnchor")]
public class UIAreaAnchor : MonoBehaviour
{
    [SerializeField]
    GameObject m_LeftTop;
    [SerializeField]
    GameObject m_RightBotton;
    [SerializeField]
    Camera m_SourceCamera;

    void OnRootChangeScale()
    {
        StartCoroutine(OnAnchorChagePos());
    }

    IEnumerator OnAnchorChagePos()
    {
        // The corner positions are read only after this frame's updates have run.
        yield return new WaitForEndOfFrame();
        if (m_LeftTop != null && m_RightBotton != null)
        {
            Vector3 NewPos = transform.position;
            NewPos.x = (m_LeftTop.transform.position.x + m_RightBotton.transform.position.x) / 2;
            NewPos.y = (m_LeftTop.transform.position.y + m_RightBotton.transform.position.y) / 2;
            NewPos.z = (m_LeftTop.transform.position.z + m_RightBotton.transform.position.z) / 2;

            Vector3 lt = m_SourceCamera.WorldToScreenPoint(m_LeftTop.transform.position);
            Vector3 rb = m_SourceCamera.WorldToScreenPoint(m_RightBotton.transform.position);

            Vector3 size = new Vector3(0, 0, 1);
            // The collider size is taken in screen pixels, not world units. Corners 200 and 600
            // pixels apart in x give a size.x of 400.
            size.x = Mathf.Abs(lt.x - rb.x);
            size.y = Mathf.Abs(lt.y - rb.y);
            BoxCollider bc = GetComponent<BoxCollider>();

            if (bc == null)
            {
                bc = gameObject.AddComponent<BoxCollider>();
            }
            bc.size = size;

            transform.position = NewPos;
        }
    }
}
