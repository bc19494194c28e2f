/*
 * Fits full-screen backgrounds, half-width backgrounds and two half-screen box colliders to the
 * span between two corner markers. Start measures after waiting three frames, and
 * CatWalkTempoControl.Play calls ChangeView again before play begins.
 */
using System.Collections;
using UnityEngine;

public class CatWalkTempoScreenAdaptation : MonoBehaviour
{
    [SerializeField]
    Transform m_tranLT;
    [SerializeField]
    Transform m_tranRB;

    [SerializeField]
    Transform[] m_MaxBackGround;
    [SerializeField]
    Transform[] m_HHalfBackGround;
    [SerializeField]
    BoxCollider m_LeftHHalfBoxCollider;
    [SerializeField]
    BoxCollider m_RightHHalfBoxCollider;

    /// <summary>
    /// Yields three frames, so the corner markers are read only after those frames have run.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
        yield return null;
        yield return null;
        ChangeView();
    }
    public void ChangeView()
    {
        // Adds the absolute x values, which equals the width only when the markers lie on opposite
        // sides of the origin; markers at -640 and 640 give 1280.
        float ScreenX = Mathf.Abs(m_tranRB.localPosition.x)
            + Mathf.Abs(m_tranLT.localPosition.x);
        float ScreenY = Mathf.Abs(m_tranRB.localPosition.y)
            + Mathf.Abs(m_tranLT.localPosition.y);

        // With a 1280 span, each half is 640 wide and its centre lies 320 from the origin.
        float HalfScreenX = ScreenX / 2.0f;
        //half
        float HalfPosX = HalfScreenX / 2.0f;

        if (m_MaxBackGround != null)
        {
            for (int i = 0; i < m_MaxBackGround.Length; ++i)
            {
                if (m_MaxBackGround[i] != null)
                {
                    // Full backgrounds take both spans as their scale; half backgrounds below
                    // change only their x scale.
                    m_MaxBackGround[i].localScale = new Vector3(ScreenX, ScreenY, 1);
                }
            }
        }

        if (m_HHalfBackGround != null)
        {
            for (int i = 0; i < m_HHalfBackGround.Length; ++i)
            {
                if (m_HHalfBackGround[i] != null)
                {
                    Vector3 vec3 = m_HHalfBackGround[i].localScale;
                    vec3.x = HalfScreenX;
                    m_HHalfBackGround[i].localScale = vec3;
                }
            }
        }

        if (m_LeftHHalfBoxCollider != null)
        {
            Vector3 vecSize = m_LeftHHalfBoxCollider.size;
            vecSize.x = HalfScreenX;
            m_LeftHHalfBoxCollider.size = vecSize;

            Vector3 vecCenter = m_LeftHHalfBoxCollider.center;
            // The left collider is centred at +HalfPosX and the right one at -HalfPosX; each is
            // HalfScreenX wide, so for 1280 they are 640 wide and centred at ±320.
            vecCenter.x = HalfPosX;
            m_LeftHHalfBoxCollider.center = vecCenter;
        }

        if (m_RightHHalfBoxCollider != null)
        {
            Vector3 vecSize = m_RightHHalfBoxCollider.size;
            vecSize.x = HalfScreenX;
            m_RightHHalfBoxCollider.size = vecSize;

            Vector3 vecCenter = m_RightHHalfBoxCollider.center;
            vecCenter.x = 0 - HalfPosX;
            m_RightHHalfBoxCollider.center = vecCenter;
        }
    }
}
