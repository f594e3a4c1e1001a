/*
 * Turns this object to follow a drag while a touch is held, and on release casts a ray along its
 * forward axis and spawns a hit marker and an arrow. Start connects Press, Drag and Release to
 * TouchHandler's events. Press records where the pointer started, Drag turns the pointer's offset
 * from that point into a target rotation, and Update eases the real rotation toward that target.
 * Release starts Fire, which sets isFireTime so that all three handlers ignore input for one
 * second, then calls InitPos to reset the rotation.
 */
using UnityEngine;
using System.Collections;

public class AimSystemTest : MonoBehaviour
{
	private Transform myTransform;
	
	public Transform arrowPref;
	public Transform hitPointPref;
	public Transform respawnPos;

	//Touch
	public float sensitive;
	
	private float dpi;

	//Object
	private Vector3 objectRot;
	private Vector3 oldObjectRot;
	private Vector3 currentRot;
	
	private Vector3 backupTouchPoint;
	private Vector3 backupCamRot;
	
	private	bool aimIsStart;
	
	private	bool isFireTime;

	/// <summary>
	/// Only one instance is kept; a later copy destroys its own GameObject in Awake.
	/// </summary>
	public static AimSystemTest Intance;
	
	void Awake()
	{
			if(Intance == null)
			{
					Intance = this; 
			}
			else
			{
					Destroy(gameObject);
			}
	}
	
	// Use this for initialization
	void Start () {
		myTransform = GetComponent<Transform>();
		
		// An unknown density reads as 0 dpi; the 160 dpi baseline stands in for it.
		dpi = Screen.dpi > 0 ? Screen.dpi : 160f;
		
		TouchHandler.Instance.OnTouchMove.OnAction += Drag;
		TouchHandler.Instance.OnTouchBegin.OnAction += Press;
		TouchHandler.Instance.OnTouchEnd.OnAction += Release;
		
		InitPos();
	}
	
	// Update is called once per frame
	void Update () {
		if(aimIsStart){
			UpdateDrag();
		}
	}
	
	void UpdateDrag ()
	{	
		// Each frame closes a 2*deltaTime share of the remaining gap, about 3% per frame at 60
		// fps, so the rotation trails the finger smoothly.
		currentRot.x = Mathf.LerpAngle(currentRot.x, objectRot.x, Time.deltaTime * 2);
		currentRot.y = Mathf.LerpAngle(currentRot.y, objectRot.y, Time.deltaTime * 2);
		
		oldObjectRot = objectRot;
		// The horizontal offset drives yaw and the negated vertical offset drives pitch, and both
		// are clamped to ±15 degrees.
		myTransform.localEulerAngles = new Vector3((Mathf.Clamp(-currentRot.y, -15,15)), (Mathf.Clamp(currentRot.x, -15, 15)), currentRot.z);
	}
	
	void InitPos()
	{
		myTransform.rotation = Quaternion.identity;
		currentRot = Vector3.zero;
		objectRot = Vector3.zero;
		oldObjectRot = Vector3.zero;
	}
	
	void Drag(Vector2 pos)
	{
		if(isFireTime){
			return;
		}

		// Reads Input.mousePosition in pixels, not pos. At 160 dpi the divisor is 4.8, so a
		// 48-pixel drag with sensitive 1 gives 10 degrees.
		objectRot = ((Input.mousePosition - backupTouchPoint) * sensitive) / (0.03f * dpi) + Vector3.zero; 
	}
	
	void Press(Vector2 pos)
	{
		if(isFireTime){
			return;
		}
		
		aimIsStart = true;
		
			backupTouchPoint = Input.mousePosition;
	}
	
	void Release(Vector2 pos)
	{
		if(isFireTime){
			return;
		}
		
		aimIsStart = false;

		StartCoroutine(Fire());
	}

	IEnumerator Fire(){
		RaycastHit hit;
		if (Physics.Raycast(myTransform.position, myTransform.forward, out hit)) {
			Instantiate(hitPointPref, hit.point, respawnPos.rotation);
		}

		isFireTime = true;
		
		Vector3 relativePos = hit.point - respawnPos.position;
		Instantiate(arrowPref, respawnPos.position, Quaternion.LookRotation(relativePos));
		// Hides the respawn point for the one-second lockout, then shows it again.
		respawnPos.gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		respawnPos.gameObject.SetActive(true);
		InitPos();

		isFireTime = false;
	}
}
