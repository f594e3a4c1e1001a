/*
 * On enable, stretches the object along x by its depth, from one to ten times defaultScale.
 */
using UnityEngine;

public class TargetMoverScale : MonoBehaviour {
	public float defaultScale = 10.0f;
	
	void OnEnable () 
	{
		UpdateScale();
	}
	
	void UpdateScale()
	{
		float scale = Mathf.Clamp(transform.position.z / 10, 1.0f, 10f);
		transform.localScale = new Vector3(defaultScale * scale, transform.localScale.y, transform.localScale.z);
	}
	
}
