/*
 * Confines the particles under this object to a UI panel's clip area by writing its bounds into
 * the _MinX, _MinY, _MaxX and _MaxY properties of each child particle system's material. The
 * bounds come from the panel's clip range with a caller-given centre y. They are shifted by the
 * panel's local offset from the camera and scaled by the camera's orthographic size, then adjusted
 * for the parents' scale and an aspect factor.
 */
using UnityEngine;

public class ParticleShowAreaControl : MonoBehaviour {
	
	public void CheckParticleShowArea(Camera cam, UIPanel panel, float clipRangeY)
	{
		if(panel != null)
		{
			int width = Screen.width;
			int height = Screen.height;
			
			float contentWidth = 800;
			float contentHeight = 480;
			
			float contentAspect = contentWidth / contentHeight;
			float screenAspect = (float)width / height;
			
			float contentSacle = 1;
			// Aspect factor against an 800x480 layout: a narrower screen such as 1024x768 (1.33
			// against 1.67) gives 1.25, while wider screens keep 1.
			if(contentAspect > screenAspect)
			{
				contentSacle = contentAspect / screenAspect;
			}
			
			float clipRangeHalfX = panel.clipRange.z * 0.5f;
			float clipRangeHalfY = panel.clipRange.w * 0.5f;
			
			Vector2 minArea = new Vector2(panel.clipRange.x - clipRangeHalfX, clipRangeY - clipRangeHalfY);
			Vector2 maxArea = new Vector2(panel.clipRange.x + clipRangeHalfX, clipRangeY + clipRangeHalfY);
			
			if(cam != null)
			{
				// The offset sums local positions from the panel up to, but not including, the
				// camera transform.
				Vector3 offset = GetOffset(cam.transform, panel.transform);
				minArea.x += offset.x;
				minArea.y += offset.y;
				maxArea.x += offset.x;
				maxArea.y += offset.y;
				
				minArea.x *= cam.orthographicSize;
				minArea.y *= cam.orthographicSize;
				maxArea.x *= cam.orthographicSize;
				maxArea.y *= cam.orthographicSize;
			}
			
			// Passing true includes inactive children.
			ParticleSystem[] arPS = transform.GetComponentsInChildren<ParticleSystem>(true);
			for(int i = 0; i < arPS.Length; ++i)
			{
				SetParticleShowArea(arPS[i], minArea, maxArea, contentSacle);
			}
		}
	}
	
	private Vector3 GetOffset(Transform parent, Transform child)
	{
		Vector3 offset = Vector3.zero;
		
		Transform temp = child;
		// The walk stops at the camera, or at the root when the camera is not an ancestor.
		while(temp.parent != null)
		{
			if(temp != parent)
			{
				offset += temp.localPosition;
			}
			else
			{
				break;
			}
			
			temp = temp.parent;
		}
		
		return offset;
	}
	
	private void SetParticleShowArea(ParticleSystem ps, Vector2 minArea, Vector2 maxArea, float contentScale)
	{
		if(ps != null)
		{
			Vector3 rootScale = GetRootScale();
			
			// Reading renderer.material gives this renderer its own material instance, so other
			// users of the shared material keep their values.
			Material mat = ps.renderer.material;
			if(mat != null)
			{
				if(mat.HasProperty("_MinX"))
				{
					// Dividing by the reciprocal scale multiplies by the parents' combined scale:
					// with parents scaled 0.5 and 0.01, x is multiplied by 0.005 and then divided
					// by the aspect factor.
					mat.SetFloat("_MinX", minArea.x / rootScale.x / contentScale);
				}
				if(mat.HasProperty("_MinY"))
				{
					mat.SetFloat("_MinY", minArea.y / rootScale.y / contentScale);
				}
				if(mat.HasProperty("_MaxX"))
				{
					mat.SetFloat("_MaxX", maxArea.x / rootScale.x / contentScale);
				}
				if(mat.HasProperty("_MaxY"))
				{
					mat.SetFloat("_MaxY", maxArea.y / rootScale.y / contentScale);
				}
			}
		}
	}
	
	private Vector3 GetRootScale()
	{
		Vector3 scale = Vector3.one;
		
		Transform temp = transform;
		// Only ancestor scales are multiplied in, not this transform's own.
		while(temp.parent != null)
		{
			temp = temp.parent;
			
			scale.x *= temp.localScale.x;
			scale.y *= temp.localScale.y;
			scale.z *= temp.localScale.z;
		}
		
		Vector3 rootScale = new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z);
		return rootScale;
	}
}
