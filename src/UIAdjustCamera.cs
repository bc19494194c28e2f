/*
 * Rescales an orthographic camera every frame so that a design area of m_AspectWidth by
 * m_AspectHeight stays in view. Start records the camera's original size, which
 * AdjustOrthographicSize uses as its base.
 */
using UnityEngine;

public class UIAdjustCamera : MonoBehaviour
{
    Camera     m_Camera;
    float      m_fOrthSize;
  
    [SerializeField]
    float      m_AspectWidth  = 800;
    [SerializeField]
    float      m_AspectHeight = 480;
  
    // Use this for initialization
    void Start()
    {
        m_Camera = gameObject.GetComponent<Camera>();
     
        m_fOrthSize = m_Camera.orthographicSize;
     
        AdjustOrthographicSize();
    }
  
    void AdjustOrthographicSize()
    {
        float programAspect = Screen.width  / m_AspectWidth;
        float deviceAspect  = Screen.height / m_AspectHeight;

        // The size grows only when the screen is relatively narrower than the design. For example,
        // 1024x768 gives 1.28 across and 1.6 down, so the size becomes base times 1.25. Wider
        // screens keep the base size.
        if (programAspect < deviceAspect)
        {
            m_Camera.orthographicSize = m_fOrthSize * deviceAspect / programAspect;
        }
        else
        {
            m_Camera.orthographicSize = m_fOrthSize;
        }
    }
  
    void Update()
    {
        AdjustOrthographicSize();
    }
}
