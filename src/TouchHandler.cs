/*
 * A single input source that turns mouse input (in the editor) or touch input into begin, move and
 * end events, with positions converted to world space through camUI. On a device it follows one
 * finger, the one that began most recently, stored in currentControlTouchID; moves and ends from
 * other fingers are ignored. When no touches remain, a touch still in progress is ended with
 * Vector2.zero. GetCurrentFingerPos reads that same finger's position on demand.
 */
using UnityEngine;

public class TouchHandler : MonoBehaviour {
	
	public static TouchHandler Instance;
	
	public DCAction<Vector2> OnTouchBegin;
	public DCAction<Vector2> OnTouchMove;
	public DCAction<Touch> OnTouchMoveTouch;
	public DCAction<Vector2> OnTouchEnd;
	
	bool touchStart;
	
	public Camera camUI;
	
	/// <summary>
	/// -1 means no finger is being tracked.
	/// </summary>
	public static int currentControlTouchID;
	
	void Awake(){
		if(Instance == null)
		{
			Instance = this; 
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void OnEnable(){
		touchStart = false;
		currentControlTouchID = -1;
	}
	
	public Vector2 GetCurrentFingerPos(){
		if(Application.isEditor){
			return camUI.ScreenToWorldPoint(Input.mousePosition); 
		} else {
			if(currentControlTouchID != -1){
				if(Input.touchCount > 0){
					for (int i = 0; i < Input.touchCount; i++){
						if(Input.touches[i].fingerId == currentControlTouchID){
							return camUI.ScreenToWorldPoint(Input.touches[i].position); 
						}
					}
				}
			}
		}
		return Vector2.zero;
	}
	
	void Update(){
		if(Application.isEditor){
			if(Input.GetMouseButtonDown(0) && !touchStart){
				touchStart = true;
				OnTouchBegin.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			} else if(Input.GetMouseButton(0) && touchStart){
				OnTouchMove.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			} else if(Input.GetMouseButtonUp(0) && touchStart){
				touchStart = false;
				OnTouchEnd.doAction(camUI.ScreenToWorldPoint(Input.mousePosition));
			}
		} else {

			if(Input.touchCount > 0) {
				for (int i = 0; i < Input.touchCount; i++){
					Touch touch = Input.touches[i];
					
					if(touch.phase == TouchPhase.Began)
					{
						// A new finger always takes control, even during an existing touch; later
						// moves of the earlier finger are then dropped.
						currentControlTouchID = touch.fingerId;
						touchStart = true;
						OnTouchBegin.doAction(camUI.ScreenToWorldPoint(touch.position));
					} else if(touch.phase == TouchPhase.Moved){
						if(touchStart && touch.fingerId == currentControlTouchID)
						{
							OnTouchMove.doAction(camUI.ScreenToWorldPoint(touch.position));
							// Move subscribers can also receive the raw Touch; the editor path
							// never raises this event.
							OnTouchMoveTouch.doAction(touch);
						}
					} else if(touch.phase == TouchPhase.Ended){
						if(touchStart && touch.fingerId == currentControlTouchID) 
						{
							touchStart = false;
							OnTouchEnd.doAction(camUI.ScreenToWorldPoint(touch.position));							
						}
					}		
				}
				
			} else {
				if(touchStart)
				{
					touchStart = false;
					// Ends a touch that disappeared without an Ended phase, such as a Canceled
					// one, and reports position zero.
					OnTouchEnd.doAction(Vector2.zero);
				}
				//Caution
				currentControlTouchID = -1;
			}
		}
	}
}
