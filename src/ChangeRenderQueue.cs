/*
 * On Awake, raises this object's material render queue by m_nRenderQueue, first clamping a
 * negative offset to zero.
 */
using UnityEngine;

public class ChangeRenderQueue : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
    {
	    if(m_nRenderQueue < 0)
        {
            m_nRenderQueue = 0;
        }
        renderer.material.renderQueue = renderer.material.renderQueue + m_nRenderQueue;
	}
	
	#region Member

    public int m_nRenderQueue;

	#endregion
}
