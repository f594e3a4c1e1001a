/*
 * Shows the time and wind gauges and detects from touch input when aiming starts. The touch
 * handlers are subscribed only while this object is enabled. A touch that begins while the
 * storyboard FSM is in waitForAim or waitForAim-bonus records its start point. A later move more
 * than 0.05 camUI world units away from that point marks aiming as started, stores the shot start
 * time, sends AIMSTART and shows the time gauge. Calling Startup with "ready" shows only the wind
 * gauge; any other argument shows both gauges and marks aiming as started.
 */
using UnityEngine;
using DigitalRubyShared;

public class HudUI : DCObject {
	public GameObject timeGauge;
	public GameObject windGauge;
	
	private bool aimIsStart;
	
	private Vector3 startPos;
	private bool pressStart;
	
	void OnDisable(){
		TouchHandler.Instance.OnTouchBegin.OnAction -= OnTounchBegin;
		TouchHandler.Instance.OnTouchMove.OnAction -= OnTouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction -= OnTouchRelease;	
		aimIsStart = false;
	}
	
	void OnEnable(){
		TouchHandler.Instance.OnTouchBegin.OnAction += OnTounchBegin;
		TouchHandler.Instance.OnTouchMove.OnAction += OnTouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction += OnTouchRelease;
	}
	
	public override void Startup(object arg)
	{	
		string readySetting = arg as string;	
		if(!string.IsNullOrEmpty(readySetting) && readySetting == "ready"){
			timeGauge.SetActive(false);
			windGauge.SetActive(true);
		} else {
			timeGauge.SetActive(true);
			windGauge.SetActive(true);
			aimIsStart = true;
		}
		
		base.Startup(arg);
	}
	
	void OnTounchBegin(Vector2 pos){
		if(GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim" ||
			GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim-bonus"){
				
			startPos = pos;
			pressStart = true;
		}
	}
	
	void OnTouchMove(Vector2 pos){
		if(!pressStart){
			return;
		}
		
		if(GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim" ||
			GameObjectProvider.Instance.GetFSM("storyboard").ActiveStateName == "waitForAim-bonus"){
			
			// The distance threshold stops the small jitter of a tap from starting the aim.
			if(Vector2.Distance(startPos, pos) > 0.05f)
			{
				aimIsStart = true;
				
				DataClass.Instance.gameData.shotStartTime = Time.time;
				GameObjectProvider.Instance.GetFSM("storyboard").SendEvent("AIMSTART");
				timeGauge.SetActive(true);
			}			
		}
	}
	
	void OnTouchRelease(Vector2 pos){
		
		pressStart = false;
	}
}
