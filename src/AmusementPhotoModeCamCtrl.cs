/*
 * Turns the photo-mode camera pivot from one-finger drags and changes player scale with a
 * two-finger pinch. InitTrans must supply the pivot first; until then, drags change nothing.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using PrideLor.Client.Logic.Amusement;

public class AmusementPhotoModeCamCtrl : MonoBehaviour 
{
	private Vector2 m_TouchArea = new Vector2(900.0f, 1500.0f);
	
	private float mCamRotationSide = 0.0f;
	private float mCamRotationUp   = 0.0f;

	private Transform	 mCamCtrl;
	private Transform	 mCamTrans;
	private Vector2		 mRotationAngle	   = new Vector2 (180, 180);

    private Vector2		 mPosition         = Vector2.zero;
    private Vector3 m_Min = new Vector3(-1.7f, -2.1f, -7f);
    private Vector3 m_Max = new Vector3(1.7f, 1.2f, -1f);
    private float m_MultiTouchDistance;
    private float m_Vertical = 440f;

	public void InitTrans(Transform canCtrl,Transform canTrans)
	{
		mCamCtrl  = canCtrl;
		mCamTrans = canTrans;
		
		Init();
	}

	/// <summary>
	/// Angles accumulate without limits, and a drag across a full touch-area width adds 180
	/// degrees.
	/// </summary>
	void SpringCamera (Vector2 pos)
	{
		if( mCamCtrl != null )
		{
			mCamRotationSide += pos.x * mRotationAngle.x;
			mCamRotationUp   -= pos.y * mRotationAngle.y;
			
			mCamCtrl.rotation = Quaternion.Euler(mCamRotationUp,mCamRotationSide, 0);
		}
	}

	void Init()
	{
		mCamRotationSide = 0;
		mCamRotationUp = 0;
	}

    /// <summary>
    /// Stores the starting finger spread so that the first pinch drag measures the change from the
    /// press.
    /// </summary>
    void OnPress(bool bPress)
    {
        if (bPress && Input.touchCount > 1)
        {
            m_MultiTouchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
        }
    }

	void OnDrag(Vector2 delta)
	{
        if (Input.touchCount > 1)
        {
            float touchDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            // Example: fingers moving 44 pixels further apart give 44 / 440 = 0.1 for
            // ChangePlayerScale, and pinching in gives a negative value.
            float offset = (touchDistance - m_MultiTouchDistance) / m_Vertical;
            m_MultiTouchDistance = touchDistance;
            SetScale(offset);
        }
        else
        {
            // Only the larger axis is kept, so one drag turns the camera either sideways or up and
            // down. Example: delta (9, 3) becomes (9, 0), 9 / 900 = 0.01, and times 180 that turns
            // the camera 1.8 degrees sideways.
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
            {
                delta.y = 0f;
            }
            else
            {
                delta.x = 0f;
            }
            mPosition.x = delta.x / m_TouchArea.x;
            mPosition.y = delta.y / m_TouchArea.y;
            SpringCamera(mPosition);
        }
	}

    void SetScale(float scale)
    {
        AmusementData.ChangePlayerScale(scale);
    }
}
