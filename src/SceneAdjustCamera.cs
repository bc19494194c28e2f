/*
 * Rescales a camera every frame so a design size (800x480 by default) keeps its full width on
 * screens relatively taller than it. Start stores the original field of view and orthographic
 * size. In Perspective mode the field of view changes, otherwise the orthographic size does.
 */
using UnityEngine;

public class SceneAdjustCamera : MonoBehaviour {
	
	private enum ViewType{
		_2D,
		_3D
	}
	
	private Camera m_Camera;
	private float m_fOrthFov;
	private float m_fOrthSize;
	
	[SerializeField] 	private float m_AspectWidth = 800f;
	[SerializeField] 	private float m_AspectHeight = 480f;
	
	[SerializeField] 	private TransparencySortMode m_CameraMode = TransparencySortMode.Perspective;
	
	void Start () {
		m_Camera = this.gameObject.GetComponent<Camera>();
		m_fOrthSize = m_Camera.orthographicSize;
		m_fOrthFov = m_Camera.fieldOfView;
		AdjustOrthographicSize();
	}
	
	void AdjustOrthographicSize() {
		float w0 = Screen.width / m_AspectWidth;
		float h0 = Screen.height / m_AspectHeight;
		//计算缩放比例，保持宽度为800的情况下计算所需的屏幕高度；如果大于当前屏幕高度，证明高更小，所以以高为基准
		if(w0 < h0)
		{
			if(m_CameraMode == TransparencySortMode.Perspective){
				// On an 800x600 screen, w0=1 and h0=1.25, so the half-angle tangent grows by 1.25 and the
				// 800-unit width is kept.
				m_Camera.fieldOfView = 2f * Mathf.Atan(Mathf.Tan(m_fOrthFov * 0.5f * Mathf.Deg2Rad) * h0 / w0) * Mathf.Rad2Deg;
			}else{
				// For 800x600, w0 is 1 and h0 is 1.25, so the size is 1.25 times the stored one.
				m_Camera.orthographicSize = m_fOrthSize * h0 / w0;
			}
		}
		else
		{
			// Screens as wide as the design ratio or wider, such as 1600x480, restore the stored
			// values.
			if(m_CameraMode == TransparencySortMode.Perspective){
				m_Camera.fieldOfView = m_fOrthFov;
			}else{
				m_Camera.orthographicSize = m_fOrthSize;		
			}
		}
	}
	
	void Update(){
		//for debug
		AdjustOrthographicSize();
	}
}
