using UnityEngine;

public class SoomthLookAt : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
		// A frozen rigidbody rotation keeps physics from fighting the look-at.
		if(rigidbody)
		{
			// Put the rigidbody in a better rotation mode
			rigidbody.freezeRotation = true;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(smooth && target != null)
		{
			// Look at and dampen the rotation
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
			// At 60 fps with damping 6, each frame covers 10% of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		}
	}
	
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
}
