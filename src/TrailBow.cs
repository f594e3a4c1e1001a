using UnityEngine;

/// <summary>
/// Keeps a UI marker over a world object by mapping through viewport coordinates from the main
/// camera to the UI camera.
/// </summary>
public class TrailBow : MonoBehaviour {
	
	public Transform target;
	
	public Camera mainCam;
	public Camera uiCam;
	
	private Transform myTrans;
	
	void Awake()
	{
		if(mainCam == null){
			mainCam = Camera.main;
		}
		
		myTrans = transform;
	}

	// Update is called once per frame
	void Update () {
		Vector3 pos = mainCam.WorldToViewportPoint(this.target.position);
		myTrans.localPosition = myTrans.parent.InverseTransformPoint(uiCam.ViewportToWorldPoint(pos));
		// Z is flattened so the marker stays on the canvas plane whatever the depth.
		myTrans.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, 0); // setting the object on a plane in front of us
	}
}
