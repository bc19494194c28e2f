/*
 * Fades a coloured quad in front of m_Camera, using an animation of the material's alpha that is
 * built at runtime. Gray(true) creates the quad just past the near clip plane and parents it to
 * the camera. It then plays a clip that raises the alpha from 0 to m_Color.a over m_Time seconds.
 * Gray(false) plays the reverse clip on the same Animation and destroys the quad after m_Time.
 * m_Plane and m_AI carry the state between the two calls, so Gray(false) does nothing unless
 * Gray(true) created a quad first.
 */
using UnityEngine;

public class Grayable : MonoBehaviour {

	/*****************************
	 *** member
	*****************************/

    #region Serialize member
    [SerializeField] Camera m_Camera;
    /// <summary>
    /// Fade duration in seconds, used both as the clip length and as the delay before the quad is
    /// destroyed.
    /// </summary>
    [SerializeField] float m_Time;
    [SerializeField] Shader m_Shader;
    /// <summary>
    /// Extra distance beyond the near clip plane at which the quad is placed.
    /// </summary>
    [SerializeField] float m_offset;
    [SerializeField] Color m_Color = Color.white;
    #endregion


    #region Help Member
    private Animation m_AI;
    private GameObject m_Plane;
    #endregion

	/*****************************
	 *** method
	*****************************/
    #region help method

    private AnimationClip GetClip(bool bGray)
    {
        AnimationClip ac = new AnimationClip();

        if (bGray)
        {
            Keyframe[] keyFrameMa = new Keyframe[2];
            keyFrameMa[0].value = 0f;
            keyFrameMa[0].time = 0f;

            keyFrameMa[1].value = m_Color.a;
            keyFrameMa[1].time = m_Time;

            // The empty path makes the curve drive the _Color alpha of the material on the
            // animated quad itself.
            ac.SetCurve(string.Empty, typeof(Material), "_Color.a", new AnimationCurve(keyFrameMa));
        }
        else
        {
            Keyframe[] keyFrameMa = new Keyframe[2];
            // The fade-out keys are reversed: alpha is m_Color.a at time 0 and 0 at m_Time.
            keyFrameMa[1].value = m_Color.a;
            keyFrameMa[1].time = 0f;

            keyFrameMa[0].value = 0f;
            keyFrameMa[0].time = m_Time;
            ac.SetCurve(string.Empty, typeof(Material), "_Color.a", new AnimationCurve(keyFrameMa));
        }

        return ac;

    }

    /// <summary>
    /// Removes the quad at once, with no fade; it does nothing when there is no quad.
    /// </summary>
    void OnEndGary()
    {
        if (m_Plane != null)
        {
            Destroy(m_Plane);
            m_Plane = null;
        }
    }

    void Gray(bool bGray)
    {
        if (bGray)
        {
            m_Plane = GameObject.CreatePrimitive(PrimitiveType.Quad);
            m_Plane.GetComponent<MeshRenderer>().material = new Material(m_Shader);
            m_Plane.GetComponent<MeshRenderer>().material.color = m_Color;
            Quaternion rOfPlane;
            rOfPlane.x = 0f;
            rOfPlane.y = 0f;
            rOfPlane.z = 0f;
            rOfPlane.w = 0f;

            Vector3 vOfPlane = Vector3.zero;
            vOfPlane.x = 0;
            rOfPlane.eulerAngles = vOfPlane;


            vOfPlane = Vector3.zero;
            // The quad goes at viewport point (0,0) at depth near + offset; e.g. near 0.3 and
            // offset 0.1 place it 0.4 units in front of the camera, at the viewport's bottom-left
            // corner.
            vOfPlane.z = m_Camera.nearClipPlane + m_offset;
            vOfPlane = m_Camera.ViewportToWorldPoint(vOfPlane);


            m_Plane.transform.parent = m_Camera.transform;
            m_Plane.transform.position = vOfPlane;
            m_Plane.transform.localRotation = rOfPlane;

            m_AI = m_Plane.AddComponent<Animation>();
            AnimationClip ac = GetClip(bGray);
            if (ac != null)
            {
                m_AI.AddClip(ac, "Gray");
                // ClampForever holds the last key, so the tint stays at full alpha until
                // Gray(false) runs.
                m_AI["Gray"].wrapMode = WrapMode.ClampForever;
                m_AI.Play("Gray");
            }
            else
            {
                DestroyObject(m_Plane);
                m_Plane = null;
            }
        }
        else
        {
            if (m_Plane != null && m_AI != null)
            {
                AnimationClip ac = GetClip(bGray);
                if (ac != null)
                {
                    m_AI.AddClip(ac, "Gray1");
                    m_AI["Gray1"].wrapMode = WrapMode.Once;
                    m_AI.Play("Gray1");
                }
                // Destruction waits m_Time so the fade-out clip can finish. Clearing the field at
                // once means a later Gray(true) builds a fresh quad.
                Destroy(m_Plane,m_Time);
                m_Plane = null;
            }
        }
    }

    #endregion
}
