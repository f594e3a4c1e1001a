/*
 * Simulates the timing of a rival's shot. After startInterval seconds, the gauge fills at a rate
 * set by maxDelay. After a further random delay, RELEASE is sent to the storyboard FSM once per
 * enable.
 */
using UnityEngine;
using HoloToolkit.Unity;
using UnityEngine.UI;

public class RivalShot : DCAnimateClose {

	public Slider gauge;
	public float startInterval = 0.2f;
	public float maxDelay;

	private float startTime;
	private float randInterval;
	private bool isStart;		// started

	void OnEnable(){

		if( DataClass.Instance == null ){ return; }

		startTime = Time.time;
		// The release delay is random, between 0.3 seconds and maxDelay.
		randInterval = Random.Range(0.3f, maxDelay);
		isStart = true;
		gauge.value = 0;
	}

	void Update(){

		if( !isStart ){ return; }

		if( Time.time > startTime + startInterval ){

			// The fill is the elapsed time divided by maxDelay, so the gauge stops at
			// randInterval/maxDelay. With maxDelay 2 and a delay of 1, it stops at 0.5.
			gauge.value = (Time.time - startTime - startInterval)/maxDelay;

			if( Time.time > startTime + startInterval + randInterval ){
				// The flag is cleared before the event is sent, so later frames return early and
				// RELEASE is not sent again.
				isStart = false;
				GameObjectProvider.Instance.GetFSM( "storyboard" ).SendEvent( "RELEASE" );
			}
		}
	}
}
