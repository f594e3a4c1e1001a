/*
 * Shows the mission view only while its button is held. Enabling hides it.
 */
using UnityEngine;

public class QuickMissionView : MonoBehaviour {
	public GameObject missionView;
	
	void OnEnable () {
		missionView.SetActive(false);
	}
	
	public void ButtonDown () {
		missionView.SetActive(true);
	}
	
	public void ButtonRelease () {
		missionView.SetActive(false);
	}
}
