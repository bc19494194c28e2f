/*
 * Turns touch input into camera motion. Each frame, Update sends a one-finger drag to Roletation
 * or Move, and a two-finger pinch to scale. Roletation orbits m_RenderCamera around the world
 * origin on the vertical axis. Move shifts the camera up or down within the height range set in
 * Start. scale slides the camera along its own back axis. All three methods are public, so other
 * code can drive the same camera directly.
 */
using UnityEngine;

public class CameraMoveControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
    {
        // Move clamps the camera height to the range [x, y] of this vector. The field is not
        // serialized, so these Start values are the only range.
        m_MinMaxCamreaY.x = 0;
        m_MinMaxCamreaY.y = 5.2f;
	}
	
    public void Roletation(float arc)
    {
        // RotateAround takes arc in degrees; its sign picks the orbit direction.
        m_RenderCamera.transform.RotateAround(Vector3.zero,Vector3.up,arc);
    }

    public void Move(float y)
    {
        Vector3 v3 = m_RenderCamera.transform.position;
        v3.y += y;

        if (v3.y < m_MinMaxCamreaY.x)
        {
            v3.y = m_MinMaxCamreaY.x;
        }

        if (v3.y > m_MinMaxCamreaY.y)
        {
            v3.y = m_MinMaxCamreaY.y;
        }

        m_RenderCamera.transform.position = v3;
    }

    public void scale(float nValue)
    {
        // Translate works in the camera's local space, so a positive nValue pulls the camera back
        // from where it looks; e.g. nValue 50 moves it 0.5 units back.
        m_RenderCamera.transform.Translate( Vector3.back * (nValue / 100f) );
    }

	// Update is called once per frame
	void Update () 
    {
        if(Input.touchCount > 0)
        {
            if(Input.touchCount == 1)
            {
                if(Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    
                    Vector2 v = Input.GetTouch(0).deltaPosition;
                    // The dominant axis of the drag picks the gesture: a mostly horizontal drag
                    // orbits, a mostly vertical drag changes height.
                    if(Mathf.Abs(v.x) > Mathf.Abs(v.y) )
                    {
                        float arc = -1.0f * m_MoveSpeed.x;
                        if(v.x > 0)
                        {
                            arc = m_MoveSpeed.x;
                        }
                        // The step is the speed times the drag length, signed by the drag
                        // direction; e.g. delta (3,4) with m_MoveSpeed.x 0.1 gives 0.1 × 5 = 0.5
                        // degrees.
                        Roletation(arc * Vector2.Distance(Vector2.zero,v));

                    }
                    else
                    {

                        float move = -1.0f * m_MoveSpeed.y;
                        // With a positive m_MoveSpeed.y, dragging down raises the camera and
                        // dragging up lowers it.
                        if(v.y < 0)
                        {
                            move = m_MoveSpeed.y;
                        }

                        Move(move * Vector2.Distance(Vector2.zero,v));
                    }
                    

                }
            }
            else if(Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                // 前一帧的大小
                float mprevTouchDeltaMag = Vector2.Distance(Input.GetTouch(0).position - 
                                    Input.GetTouch(0).deltaPosition,Input.GetTouch(1).position - 
                                    Input.GetTouch(1).deltaPosition);
                float mtouchDeltaMag = Vector2.Distance(Input.GetTouch (0).position, Input.GetTouch (1).position);  

                // When the fingers spread apart, the distance grows, the difference is negative
                // and the camera moves forward; pinching in moves it back. This assumes a positive
                // m_fScaleSpeed.
                scale( (mprevTouchDeltaMag - mtouchDeltaMag) * m_fScaleSpeed );
            }
        }
	}

    void OnDestory()
    {

    }

    #region Serializable Members

    [SerializeField] private Camera m_RenderCamera;
    private Vector2 m_MinMaxCamreaY;
    [SerializeField] private Vector2 m_MoveSpeed = Vector2.zero;
    [SerializeField] private float m_fScaleSpeed = 1.0f;

    #endregion
}
