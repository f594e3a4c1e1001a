using UnityEngine;

/// <summary>
/// Like TrailBow, but the target is looked up at runtime and retried every frame until one exists.
/// </summary>
public class TrailTarget : MonoBehaviour {
	
	Transform target;
	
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
	
	void OnEnable(){
		target = TargetCenter.GetTargetCenter();
	}

	// Update is called once per frame
	void Update () {
		
		if(target == null){
			target = TargetCenter.GetTargetCenter();
			// Skips this frame so a newly found target is placed from the next frame on.
			return;
		}
		
		
		Vector3 pos = mainCam.WorldToViewportPoint(this.target.position);
		myTrans.localPosition = myTrans.parent.InverseTransformPoint(uiCam.ViewportToWorldPoint(pos));
		myTrans.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, 0); // setting the object on a plane in front of us
	}
}
