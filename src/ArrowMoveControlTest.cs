using UnityEngine;

/// <summary>
/// Launches the arrow once at spawn and freezes it when it touches a Target or EndLine trigger.
/// </summary>
public class ArrowMoveControlTest : MonoBehaviour {

	public float speed;
	
	// Use this for initialization
	void Start () {
    	Vector3 newVelocity = transform.forward * speed;
    	GetComponent<Rigidbody>().velocity = newVelocity;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.tag.Equals("Target") || other.tag.Equals("EndLine")){
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
}
