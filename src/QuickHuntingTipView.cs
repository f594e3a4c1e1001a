/*
 * Shows the hunting tip only while its button is held. Enabling hides it.
 */
using UnityEngine;

public class QuickHuntingTipView : MonoBehaviour {
	public GameObject huntingView;
	
	void OnEnable () {
		huntingView.SetActive(false);
	}
	
	public void ButtonDown () {
		huntingView.SetActive(true);
	}
	
	public void ButtonRelease () {
		huntingView.SetActive(false);
	}
}
